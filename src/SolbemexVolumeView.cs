/*
 * Property view for a single volume node. It lists the volume's name, label, type, identifiers and
 * capability flags, plus mount and device details where available, as label and value pairs.
 * Refresh rebuilds the list and is called once from OnInitialize.
 */
using System;

using Microsoft.ManagementConsole;


namespace ValvoRa
{
    public class SolbemexVolumeView : SolbemexFormView
    {
        public SolbemexVolumeView()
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
                // A node of another type throws on this cast and ends up in the catch below.
                SolbemexVolumeNode node = (SolbemexVolumeNode)ScopeNode;
                // A missing node, or a node without volume data, shows one error entry instead of
                // properties.
                if (node == null || node.m_volume == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }
                // Rows appear in the order added, starting with the volume's mount value.
                AddProperty(Properties.Resources.LBL_VIEW_VOL, node.m_volume.m_mount);
                AddProperty(Properties.Resources.LBL_VIEW_PSA_VOL_NAME, node.m_volume.m_volumeNameOnPSA);
                AddProperty(Properties.Resources.LBL_VIEW_LABEL, node.m_volume.m_volumeLabel);
                AddProperty(Properties.Resources.LBL_VIEW_DRIVE_TYPE, node.m_volume.VolumeType);
                AddProperty(Properties.Resources.LBL_VIEW_SERIAL_NUM, node.m_volume.m_serialNumber);
                AddProperty(Properties.Resources.LBL_VIEW_MAX_COMP_LEN, node.m_volume.m_maxCompLen);
                AddProperty(Properties.Resources.LBL_VIEW_FILE_SYS, node.m_volume.m_fileSystem);
                AddProperty(Properties.Resources.LBL_VIEW_VOL_SUP_DIFF, node.m_volume.SupportsDifferential);
                AddProperty(Properties.Resources.LBL_VIEW_VOL_SUP_CLONE, node.m_volume.SupportsClone);
                AddProperty(Properties.Resources.LBL_VIEW_VOL_SUP_REPLICA, node.m_volume.SupportsReplica);
                // The read-only row is left out for drives of the invalid type.
                if (node.m_volume.m_driveType != DRIVE_TYPE.invalid_drive)
                {
                    AddProperty(Properties.Resources.LBL_VIEW_READ_ONLY_VOL, node.m_volume.m_isReadOnly);
                }
                AddProperty(Properties.Resources.LBL_VIEW_VOL_ID, node.m_volume.m_volumeName);
                AddProperty(Properties.Resources.LBL_VIEW_VOL_OBJ_ID, node.m_volume.ObjectId);
                // An empty GUID is shown as the text "null" rather than as zeros.
                if (node.m_volume.m_vdsId != Guid.Empty)
                {
                    AddProperty(Properties.Resources.LBL_VIEW_VOL_VDS_ID, node.m_volume.m_vdsId);
                }
                else
                {
                    AddProperty(Properties.Resources.LBL_VIEW_VOL_VDS_ID, "null");
                }
                // Mounted snapshots get two extra rows: the snapshot volume and its creation time.
                if (node.m_volume.m_isMountedSnapshot)
                {
                    AddProperty(Properties.Resources.LBL_VIEW_VOL_MOUNTED_COPY, node.m_volume.m_mountedSnapshotVolume);
                    AddProperty(Properties.Resources.LBL_VIEW_COPY_CREATED, node.m_volume.m_mountedSnapshotTimestamp);
                }
                // Device rows, including the size in GB, appear only when device information is
                // present.
                if (node.m_volume.m_deviceInfo != null)
                {
                    AddProperty(Properties.Resources.LBL_VIEW_PNP_DEV_ID, node.m_volume.m_deviceInfo.PNPDeviceID);
                    AddProperty(Properties.Resources.LBL_VIEW_LEGACY_NAME, node.m_volume.m_deviceInfo.LegacyName);
                    AddProperty(Properties.Resources.LBL_VIEW_DESC, node.m_volume.m_deviceInfo.VolumeDescription);
                    AddProperty(Properties.Resources.LBL_VIEW_MODEL, node.m_volume.m_deviceInfo.Model);
                    AddProperty(Properties.Resources.LBL_VIEW_VOL_SIZE, node.m_volume.m_deviceInfo.DiskSizeInGB);
                }
                // Volume type is the last row, added whenever no earlier step has thrown.
                AddProperty(Properties.Resources.LBL_VIEW_VOL_TYPE, node.m_volume.m_volType);
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed; this method does not remove rows already
                // added.
                EqlUtil.DebugMessage("SolbemexVolumeView.Refresh > Exception caught. " + e);
            }
        }
    }
}
