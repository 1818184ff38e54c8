using System;
using Microsoft.ManagementConsole;
using Microsoft.Win32;

namespace ValvoRa
{
    /// <summary>
    /// Lists every source that has smart copies with its number of copy sets, followed by the time
    /// the copies were last verified.
    /// </summary>
    public class SolbemexShadowListView : SolbemexFormView
    {
        public SolbemexShadowListView()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);

            // Each row shows the source and its number of copy sets.
            SetColumn(0, Properties.Resources.LBL_CLMN_OBJ_NAME, 250);
            SetColumn(1, Properties.Resources.LBL_CLMN_COUNT, 100);
            Refresh();
        }

        public override void Refresh()
        {
            try
            {
                base.Refresh();
                SolbemexShadowListNode node = (SolbemexShadowListNode)ScopeNode;
                if (node == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }

                for (int i = 0; i < node.Children.Count; i++)
                {
                    SolbemexMasterNode master = (SolbemexMasterNode)node.Children[i];
                    AddProperty(master.ImageIndex, master.DisplayName, master.Children.Count.ToString());
                }

                // Blank line before the time of the last verification.
                AddProperty("", "");
                AddProperty(Properties.Resources.LBL_VIEW_LAST_VALID, LastValidation());
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("SolbemexShadowListView.Refresh > Exception caught. " + e);
            }
        }

        /// <summary>
        /// The time the verification last ran, as stored in the registry, or the not-available
        /// text when it never ran.
        /// </summary>
        private string LastValidation()
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(Properties.InternalResources.REG_ASM);
            if (key == null)
            {
                return Properties.Resources.PARAM_LAST_VALID_NA;
            }
            string lastValid = key.GetValue(Properties.InternalResources.REG_LAST_VALID) as string;
            key.Close();
            if (lastValid == null || lastValid.Length == 0)
            {
                return Properties.Resources.PARAM_LAST_VALID_NA;
            }
            return lastValid;
        }
    }
}
