/*
 * Shows the details of one writer node as label and value rows: name, class id, usage type,
 * component count, backup schema flags and instance id, followed by an icon legend.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.ManagementConsole;
using ValvoRa.Properties;
using System.Windows.Forms;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
    public class SolbemexWriterView : SolbemexFormView
    {
        public SolbemexWriterView()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            Refresh();
        }
        public override void Refresh()
        {
            try
            {
                base.Refresh();
                SolbemexWriterNode parent = (SolbemexWriterNode)ScopeNode;

                // Without a writer node, a single error row is shown in place of the properties.
                if (parent == null)
                {
                    AddError(Resources.MSG_ERR_NULL_PARENT);
                    return;
                }
                AddProperty(Resources.LBL_VIEW_APP_NAME, parent.m_writer.m_displayName);
                AddProperty(Resources.LBL_VIEW_CLASS_ID, parent.m_writer.m_classId);
                // Underscores in the usage type name are shown as spaces.
                AddProperty(Resources.LBL_VIEW_USAGE_TYPE, parent.m_writer.m_usageType.ToString().Replace('_', ' '));
                AddProperty(Resources.LBL_VIEW_NUM_COMP, parent.m_writer.m_numComps);
                // Shows the backup schema value as flags of the VSS_BACKUP_SCHEMA enum.
                AddFlags(typeof(VSS_BACKUP_SCHEMA), parent.m_writer.m_backupSchema);
                AddProperty(Resources.LBL_VIEW_INST_ID, parent.m_writer.m_instanceId);

                // Blank rows separate the properties from the icon legend below.
                AddProperty("", "");

                AddProperty("", "");
                AddProperty("", Resources.LBL_VIEW_ICON_DESC);

                AddProperty((int)ICONS.component_not_supported, "", Resources.LBL_VIEW_UNSUPP_COMP);

                AddProperty((int)ICONS.component_supported, "", Resources.LBL_VIEW_BASE_COMP);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, leaving any rows already added.
                EqlUtil.DebugMessage("SolbemexWriterView.Refresh > Exception caught. " + ex);
            }
        }
    }
}
