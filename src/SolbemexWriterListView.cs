/*
 * Fills a form view with one row per writer child of an EqlWriterListNode, followed by the node's
 * warnings and an icon legend.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.ManagementConsole;
using ValvoRa.Properties;
using System.Windows.Forms;

namespace ValvoRa
{
    public class SolbemexWriterListView : SolbemexFormView
    {
        public SolbemexWriterListView()
        {
        }

        /// <summary>
        /// Sets the first two column headers and adds a third for the component count, then calls
        /// Refresh to fill the rows.
        /// </summary>
        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            base.Refresh();
            SetColumn(0, Resources.LBL_CLMN_APP, 200);
            SetColumn(1, Resources.LBL_CLMN_USAGE_TYPE, 100);
            AddColumn(Resources.LBL_CLMN_COMP, 50);
            Refresh();
        }
        public override void Refresh()
        {
            try
            {
                base.Refresh();
                EqlWriterListNode parent = (EqlWriterListNode)ScopeNode;

                if (parent == null)
                {
                    EqlUtil.DebugMessage("SolbemexWriterListView.Refresh > Parent object is null");
                    return;
                }

                for (int count = 0; count < parent.Children.Count; count++)
                {
                    // Assumes every child is a SolbemexWriterNode; any other child throws and the
                    // rest of the list is skipped.
                    SolbemexWriterNode currNode = (SolbemexWriterNode)parent.Children[count];
                    // The usage type name is shown with underscores replaced by spaces, so "A_B"
                    // is displayed as "A B".
                    AddProperty(-1, currNode.m_writer.m_displayName, 
                            currNode.m_writer.m_usageType.ToString().Replace('_', ' '),
                            currNode.m_writer.m_numComps.ToString());
                }
                // Warnings are listed after all writer rows.
                foreach (string warning in parent.m_warningList)
                {
                    AddWarning(warning);
                }
                // Two blank rows separate the list from the icon legend.
                AddProperty("", "");
                AddProperty("", "");
                AddProperty("Icon description", "");
                AddProperty((int)ICONS.component_not_supported, Resources.LBL_VIEW_UNSUPP_COMP);
                AddProperty((int)ICONS.component_supported, Resources.LBL_VIEW_BASE_COMP);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so rows added before the failure stay on the view.
                EqlUtil.DebugMessage("SolbemexWriterListView.Refresh > Exception caught. " + ex);
            }
        }
    }
}
