using System;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
    /// <summary>
    /// One snapshot (one volume) of a copy set, as a backup document or VSS describes it.
    /// </summary>
    public class SolbemexSnapshot : EqlObject
    {
        public _VSS_SNAPSHOT_PROP m_properties;
        public DateTime m_timestamp;
        public bool m_imported;
        public bool m_exposed;
        public bool m_consistent;
        public _VSS_SHADOW_TYPE m_shadowType = _VSS_SHADOW_TYPE.VSS_CT_COPY;
        public _EQL_VSS_SNAPSHOT_TYPE m_snapshotType;
        public bool m_broken = false;
        public bool m_unknown = false;

        public SolbemexSnapshot(_VSS_SNAPSHOT_PROP properties)
        {
            m_properties = properties;
            uint attributes = (uint)properties.m_lSnapshotAttributes;

            // VSS time stamps are file times.
            m_timestamp = DateTime.FromFileTime(properties.m_tsCreationTimestamp);
            m_imported = (attributes & (uint)_VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_IMPORTED) != 0;
            m_exposed = (attributes & (uint)(_VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_EXPOSED_LOCALLY
                                             | _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_EXPOSED_REMOTELY)) != 0;
            // Application consistent unless the copy was made without the writers.
            m_consistent = (attributes & (uint)_VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_NO_WRITERS) == 0;
            // A plex is a full copy (clone); anything else is a differential snapshot. A replica is
            // known only from its document, so the copy set sets that.
            m_snapshotType = ((attributes & (uint)_VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_PLEX) != 0)
                ? _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_CLONE : _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL;
        }

        public override int ImageIndex
        {
            get
            {
                return (int)ICONS.snapshot16;
            }
        }

        public override string ObjectId
        {
            get
            {
                return "Snapshot{" + m_properties.m_SnapshotId.ToString() + "}";
            }
        }

        /// <summary>
        /// Mount point of the volume the snapshot was taken of, or its volume name when that volume
        /// is not on this system.
        /// </summary>
        public string OriginalVolume
        {
            get
            {
                string volumeName = m_properties.m_pwszOriginalVolumeName;
                try
                {
                    SolbemexVolume volume = (volumeName == null) ? null : EqlRequestor.FindVolume(volumeName);
                    if (volume != null)
                    {
                        return volume.m_mount;
                    }
                }
                catch (Exception e)
                {
                    EqlUtil.DebugMessage("SolbemexSnapshot.OriginalVolume > Exception caught. " + e);
                }
                return volumeName;
            }
        }

        /// <summary>
        /// Where the snapshot is mounted now, or null when its exposed name no longer leads to it.
        /// </summary>
        public string ExposedName
        {
            get
            {
                string exposedName = m_properties.m_pwszExposedName;
                string device = m_properties.m_pwszSnapshotDeviceObject;
                if (exposedName == null || exposedName.Length == 0 || device == null)
                {
                    return null;
                }
                try
                {
                    string volumeName = SolbemexStorageApi.GetVolumeName(exposedName);
                    if (volumeName.TrimEnd('\\').Equals(device.TrimEnd('\\'), StringComparison.OrdinalIgnoreCase))
                    {
                        return exposedName;
                    }
                }
                catch (Exception e)
                {
                    EqlUtil.DebugMessage("SolbemexSnapshot.ExposedName > Exception caught. " + e);
                }
                return null;
            }
        }
    }
}
