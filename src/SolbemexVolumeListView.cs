/*
 * Table view for the volume-list node: one row per child volume with its label, copy, clone and
 * replica support and file system, followed by an icon legend. Columns are laid out in
 * OnInitialize, and then Refresh fills the rows.
 */
using System;

using Microsoft.ManagementConsole;


namespace ValvoRa
{
    public class SolbemexVolumeListView : SolbemexFormView
    {
        public SolbemexVolumeListView()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);

            // This first refresh runs before the columns exist; the Refresh at the end of the
            // method fills rows under all six.
            base.Refresh();

            // The first two columns are set and the other four appended, giving the order the row
            // values use.
            SetColumn(0, Properties.Resources.LBL_CLMN_VOL, 50);
            SetColumn(1, Properties.Resources.LBL_CLMN_VOL_LABEL, 150);
            AddColumn(Properties.Resources.LBL_CLMN_COPY, 75);
            AddColumn(Properties.Resources.LBL_CLMN_CLONES, 75);
            AddColumn(Properties.Resources.LBL_CLMN_REPLICA, 75);
            AddColumn(Properties.Resources.LBL_CLMN_FILE_SYS, 75);

            Refresh();
        }
        public override void Refresh()
        {
            try
            {
                base.Refresh();
                // A scope node of another type throws on this cast, and the catch below only logs
                // it.
                SolbemexVolumeListNode node = (SolbemexVolumeListNode)ScopeNode;
                if (node == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }
                for (int i = 0; i < node.Children.Count; i++)
                {
                    // Every child is assumed to be a SolbemexVolumeNode. Any other type throws,
                    // and no further rows are added.
                    SolbemexVolumeNode volumenode = (SolbemexVolumeNode)node.Children[i];
                    // Values follow the column order; each support flag is shown as the text "yes"
                    // or "no".
                    AddProperty(
                        volumenode.ImageIndex,
                        volumenode.m_volume.Label,
                        volumenode.m_volume.m_volumeLabel,
                        (volumenode.m_volume.SupportsDifferential) ? "yes" : "no",
                        (volumenode.m_volume.SupportsClone) ? "yes" : "no",
                        (volumenode.m_volume.SupportsReplica) ? "yes" : "no",
                        volumenode.m_volume.m_fileSystem
                        );
                }
                AddProperty("", ""); // Blank line
                AddProperty("", "");
                AddProperty("", Properties.Resources.LBL_VIEW_ICON_DESC); // Legend header
                // Each legend row pairs an icon index with a blank cell and its description.
                AddProperty((int)ICONS.solbemex_base_vol_disabled, "", Properties.Resources.LBL_VIEW_UNSUPP_VOL);
                AddProperty((int)ICONS.solbemex_base_vol, "", Properties.Resources.LBL_VIEW_BASE_VOL);
                AddProperty((int)ICONS.solbemex_snap_pending_imported, "", Properties.Resources.LBL_VIEW_IMP_BASE_VOL);
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("SolbemexVolumeListView.Refresh > Exception caught. " + e);
            }
        }
    }
}
