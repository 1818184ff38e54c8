using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace ValvoRa
{
    /// <summary>
    /// Contains one <see cref="SolbemexVolumeNode"/> per fixed volume of this machine; each volume
    /// node adds its own mount points below it.
    /// </summary>
    public class SolbemexVolumeListNode : SolbemexScopeNode
    {
        public SolbemexVolumeListNode()
        {
            DisplayName = Properties.Resources.TITLE_VOL_LIST;
            NodeID = Properties.InternalResources.LBL_ROOT + "." + DisplayName;

            ImageIndex = SelectedImageIndex = (int)ICONS.diskdrive16;
            EnabledStandardVerbs = StandardVerbs.Refresh;

            AddView(Properties.Resources.LBL_VIEW_VOL_LIST, typeof(SolbemexVolumeListView));

            CreateChildren(true);
        }

        /// <summary>
        /// User initiated refresh: the volume data is gathered again.
        /// </summary>
        protected override void OnRefresh(AsyncStatus status)
        {
            // Refreshing usually does a reselect of the same node, which is ignored so the view
            // does not flicker.
            ((SolbemexSnapIn)SnapIn).m_ignoreNextNodeSelection = true;
            // The devices (WMI) and VDS ids of the volumes are read again too, so volumes
            // mounted since show theirs.
            SolbemexWMI.s_deviceInfoStale = true;
            EqlVdsService.AccessPathsStale = true;
            CreateChildren(true);
            base.OnRefresh(status);
        }

        /// <summary>
        /// Rebuilds the volume nodes from <see cref="EqlRequestor.Volumes"/>.
        /// </summary>
        /// <param name="forceRepoll">Marks the cached volume list stale so it is gathered again.</param>
        public override void CreateChildren(bool forceRepoll)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (forceRepoll)
                {
                    EqlRequestor.VolumesStale = true;
                }

                // Read before the old nodes go, so a failed read keeps the existing ones.
                ArrayList volumes = EqlRequestor.Volumes;

                RemoveChildren();

                foreach (SolbemexVolume volume in volumes)
                {
                    // A volume whose node fails to build is logged and left out.
                    try
                    {
                        AddChildNode(new SolbemexVolumeNode(volume));
                    }
                    catch (Exception e)
                    {
                        EqlUtil.DebugMessage("SolbemexVolumeListNode.CreateChildren > Exception caught. " + e);
                    }
                }

                OnDataChanged(new EventArgs());
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("SolbemexVolumeListNode.CreateChildren > Could not retrieve list of volumes. " + e);
                // A scheduled run gets no modal box, which no one would close.
                if (!EqlRequestor.s_launchedByScheduler)
                {
                    MessageBox.Show(Properties.Resources.MSG_ERR_VOL_LIST + e, Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
