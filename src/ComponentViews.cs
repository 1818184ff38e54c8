/*
 * Two MMC form views fill rows of properties from the scope node they are attached to.
 * SolbemexComponentView shows one component's own fields, then the host volumes looked up through
 * EqlRequestor.FindVolume, then its dependent subcomponents, its full path and its WMComponent
 * properties. SolbemexComponentListView sets up five columns and adds one row for each
 * SolbemexComponentNode child of the list node, followed by an icon legend. Both run base.Refresh
 * before adding rows. Both catch every exception in Refresh and only log it, so rows added before
 * a failure stay on screen.
 */
using System;
using System.Collections;
using System.Management;
using Microsoft.ManagementConsole;

namespace ValvoRa
{
    public class SolbemexComponentView : SolbemexFormView
    {
        public SolbemexComponentView() : base()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize (status);

            Refresh();
        }

        override public void Refresh()
        {
            try 
            {
                base.Refresh();

                // A ScopeNode of another type makes this cast throw, and the catch below only logs
                // it. A null ScopeNode casts to null and produces the error row instead.
                SolbemexComponentNode node = (SolbemexComponentNode) this.ScopeNode;
                if (node == null)
                {
                    this.AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }

                AddProperty(Properties.Resources.LBL_VIEW_COMP_NAME, node.m_component.m_name);
                AddProperty(Properties.Resources.LBL_VIEW_COMP_LABEL, node.m_component.Label);
                // Underscores in the enum member name are shown as spaces, so a value named A_B
                // displays as "A B".
                AddProperty(Properties.Resources.LBL_VIEW_VOL_TYPE, node.m_component.m_type.ToString().Replace('_', ' '));
                AddProperty(Properties.Resources.LBL_VIEW_CAPTION, node.m_component.m_caption);
                AddProperty(Properties.Resources.LBL_VIEW_COMP_BACKUP_SEL, node.m_component.m_selectableForBackup);
                AddProperty(Properties.Resources.LBL_VIEW_VOL_SUP_DIFF, node.m_component.SupportsDifferential);
                AddProperty(Properties.Resources.LBL_VIEW_VOL_SUP_CLONE, node.m_component.SupportsClone);
                AddProperty(Properties.Resources.LBL_VIEW_VOL_SUP_REPLICA, node.m_component.SupportsReplica);

                ArrayList volumes = node.m_component.VolumeListString;
                // An empty volume list adds an error row but does not return, so the remaining
                // rows are still added.
                if (volumes.Count == 0)
                {
                    this.AddError(Properties.Resources.MSG_ERR_COMP_NO_HOST_VOL);
                }
                // The counter only advances for volumes that are found, so labels stay
                // consecutive. For volumes a, b and c where b is missing, the rows are "-1" for a
                // and "-2" for c, plus one warning for b.
                int i = 1;
                SolbemexVolume vol;
                foreach (String volId in volumes)
                {
                    vol = EqlRequestor.FindVolume(volId);
                    if (vol != null)
                    {
                        AddProperty(Properties.Resources.LBL_VIEW_HOST_VOL + "-"  + i++, vol.Label);
                    }
                    else 
                    {
                        this.AddWarning(Properties.Resources.LBL_VIEW_HOST_VOL + " " + volId
                            + Properties.Resources.MSG_WARN_NOT_FND_ON_SYS);
                    }
                }

                i = 1;
                // Numbering restarts at 1 for dependent components. Null entries are skipped
                // without using up a number, and these labels have no "-" separator.
                foreach (EqlComponent comp in node.m_component.m_subComponents)
                {
                    if (comp != null)
                    {
                        AddProperty(Properties.Resources.LBL_VIEW_DEP_COMP + i, comp.Label);
                        AddProperty(Properties.Resources.LBL_VIEW_DEP_PATH + i, comp.m_logicalPath);
                        i++;
                    }
                }

                AddProperty(Properties.Resources.LBL_VIEW_FULL_PATH, node.m_component.m_fullPath);

                // The WMComponent rows are added last, so they follow the component's own rows.
                WMComponent.ShowProps(this, node.m_component.m_wmc, "");
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("SolbemexComponentView.Refresh > Exception caught. " + e);
            }
        }

    } // end of class ComponentView

    public class SolbemexComponentListView : SolbemexFormView
    {
        public SolbemexComponentListView() : base() {}

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize (status);

            // base.Refresh runs before the columns are configured. Refresh below calls it a second
            // time before adding the rows.
            base.Refresh();

            // Columns 0 and 1 are replaced and three more are appended. This order must match the
            // values passed to AddProperty in Refresh: label, type, differential, clone and
            // replica.
            this.SetColumn(0, Properties.Resources.LBL_VIEW_COMP_NAME, 150);
            this.SetColumn(1, Properties.Resources.LBL_VIEW_VOL_TYPE, 100);
            this.AddColumn(Properties.Resources.LBL_CLMN_COPY, 75);
            this.AddColumn(Properties.Resources.LBL_CLMN_CLONES, 75);
            this.AddColumn(Properties.Resources.LBL_CLMN_REPLICA, 75);
            Refresh();
        }

        public override void Refresh()
        {
            try
            {
                base.Refresh();

                SolbemexObjectListNode list = (SolbemexObjectListNode) this.ScopeNode;
                if (list == null) 
                {
                    this.AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }

                for (int i = 0; i < list.Children.Count; i++)
                {
                    // Children of any other node type get no row.
                    if (list.Children[i] is SolbemexComponentNode)
                    {
                        SolbemexComponentNode node = (SolbemexComponentNode) list.Children[i];
                        EqlComponent comp = node.m_component;
                        
                        this.AddProperty(comp.ImageIndex, comp.Label,
                            comp.m_type.ToString().Replace('_', ' '),
                            comp.SupportsDifferential ? "yes" : "no",
                            comp.SupportsClone ? "yes" : "no",
                            comp.SupportsReplica ? "yes" : "no");
                    }
                }
                // One blank row here and one more below separate the component rows from the icon
                // legend.
                this.AddProperty ("","");

                // Explain the icons:
                this.AddProperty ("","");
                this.AddProperty ("Icon description", "");
                this.AddProperty ((int)ICONS.component_not_supported, Properties.Resources.LBL_VIEW_UNSUPP_COMP);
                this.AddProperty ((int)ICONS.component_supported, Properties.Resources.LBL_VIEW_BASE_COMP);
            }
            catch (Exception e) 
            {
                EqlUtil.DebugMessage ("SolbemexComponentListView.Refresh > Exception caught. " + e);
            }
        }

    } // end of class
}
