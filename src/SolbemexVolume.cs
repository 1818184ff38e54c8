using System;
using System.Text;
using System.Collections;
using System.Security.Principal;

using Interop.VDS;
using Interop.SolbemexVssApi;


namespace ValvoRa
{
	// ===========================================================================================================
	/// <summary>
	/// Encapsulates the locally visible storage volumes (mounted and mount points)
	/// </summary>
	// ===========================================================================================================
	public class SolbemexVolume : EqlObject
	{
		//Members
		public string					m_mount;					///< Mount point or drive letter
		public string					m_volumeName;				///< Name thr OS views the volume as
		public string					m_volumeLabel;				///< Volume Label
		public string					m_fileSystem;				///< File System
		public DRIVE_TYPE				m_driveType;				///< Volume type
		public uint						m_serialNumber;				///< Volume Serial Number
		public uint						m_maxCompLen;				///< Max Component Length
		public uint						m_fileSystemFlags;			///< File System Flags
		public bool						m_isMountedVolume;			///< Is a mounted volume
		public bool						m_isMountedSnapshot;		///< Is a mounted snapshot
		public bool						m_isReadOnly;				///< Is read-only, for mounted snapshots

		public EQL_VOLUME_SUPPORT		m_volType;					///< Is Get Volume Support from the PSA
		public Guid						m_vdsId;					///< VDS DRIVE Object ID for serivces
		public int						m_imageIndex;				///< Image index for icon
		public ArrayList				m_mountPoints;				///< Mount Points for this volume 
        public string                   m_volumeNameOnPSA = "";     ///< Volume as identified by the PSA, that can be different from the OS visible volume

		// Mounted snapshot info loaded from the task properties
		public Guid						m_mountedSnapshotSetId;		///< SnapshotSet.m_id
		public string					m_mountedSnapshotVolume;	///< Original volume name of the snapshot
		public DateTime					m_mountedSnapshotTimestamp;	///< Snapshot creation timestamp

		public SolbemexDeviceInfo			m_deviceInfo;

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Creates an instance of the volume
		/// </summary>
		/// <param name="mount">Full pathname of the mount point or drive letter</param>
		/// ------------------------------------------------------------------------
		public SolbemexVolume(string mount)
		{
			// Cache the inputs
			this.m_mount = mount;
			// Both the volume name and the device info must be set before GetVolumeType, which
			// reads the device's legacy name.
			this.m_volumeName = SolbemexStorageApi.GetVolumeName(mount);
			this.m_deviceInfo = SolbemexWMI.GetDeviceInfo(mount);

			// Get the rest of the info
			StringBuilder volumeName = new StringBuilder(256);
			StringBuilder fileSystem = new StringBuilder(256);
			// Both buffers hold 256 characters and their capacity is passed as the length; a
			// longer label or file system name is not read.
			SolbemexStorageApi.GetVolumeInformation(
				this.m_mount,
				volumeName,
				(uint)volumeName.Capacity,
				ref this.m_serialNumber,
				ref this.m_maxCompLen,
				ref this.m_fileSystemFlags,
				fileSystem,
				(uint)fileSystem.Capacity);

			this.m_driveType = (DRIVE_TYPE)SolbemexStorageApi.GetDriveType(mount);
			this.m_volumeLabel = volumeName.ToString();
			this.m_fileSystem = fileSystem.ToString();

			// Get the type of the volume
			this.m_volType = EqlRequestor.GetVolumeType(this.m_volumeName, EqlSettings.s_defaultProviderId, m_deviceInfo.LegacyName, ref this.m_volumeNameOnPSA);
			this.m_vdsId = EqlVdsService.GetVdsDriveGuid(mount);

			// Get the read-only attribute from the flags
			this.m_isReadOnly = (this.m_fileSystemFlags & WinBase.FILE_READ_ONLY_VOLUME) != 0;

            // Determine the volume/snapshot type
			this.m_isMountedVolume = !mount.EndsWith(":\\");
			this.m_isMountedSnapshot = false;

			// Check if it's a mounted volume or snapshot
			if (m_driveType == DRIVE_TYPE.fixed_disk)
			{
				// The trailing backslash is stripped from the volume name before the snapshot
				// lookup.
				SolbemexSnapshot snapshot = EqlRequestor.FindSnapshot(this.m_volumeName.TrimEnd(new char[] {'\\'}));
				if (snapshot != null)
				{
					this.m_isMountedSnapshot = true;
					this.m_mountedSnapshotSetId = snapshot.m_properties.m_SnapshotSetId;
					this.m_mountedSnapshotVolume = snapshot.m_properties.m_pwszOriginalVolumeName;
					this.m_mountedSnapshotTimestamp = snapshot.m_timestamp;
				}
			}

			// Set the image
            if (this.m_isMountedSnapshot)
            {
                // A mounted snapshot that is also a base volume gets its own icon; every other
                // mounted snapshot uses the mounted-snapshot icon.
                if (this.IsBaseVolume)
                    this.m_imageIndex = (int)SolbemexSnapIn.ImageIndexes.imgMountedSnapshotDnR;
                else
                    this.m_imageIndex = (int)SolbemexSnapIn.ImageIndexes.imgMountedSnapshot;
            }
			else
            {
                if (this.IsBaseVolume)
                    this.m_imageIndex = (int)SolbemexSnapIn.ImageIndexes.imgBaseVolume;
                else
                    this.m_imageIndex = (int)ICONS.solbemex_base_vol_disabled;
            }

			// Pick up sub-mounts for physical volume only
			this.m_mountPoints = new ArrayList();
			// Removable disks are never searched for mount points below them.
			if (this.m_driveType != DRIVE_TYPE.removable_disk)
			{
				StringBuilder submount = new StringBuilder(256);
				uint findHandle = SolbemexStorageApi.FindFirstVolumeMountPoint(m_mount, submount, (uint)submount.Capacity);

				if (findHandle != WinBase.INVALID_HANDLE_VALUE)
				{
					do
					{
						// Each sub-mount path is this mount plus the relative name returned, so
						// "C:\" with "data\" gives "C:\data\". Each child runs this constructor
						// again, so nested mounts build a tree of any depth.
						SolbemexVolume volume = new SolbemexVolume(this.m_mount + submount.ToString());
						this.m_mountPoints.Add(volume);
					}
					while (SolbemexStorageApi.FindNextVolumeMountPoint(findHandle, submount, (uint)submount.Capacity));

				    // The search handle is closed only when the first call returned a valid
				    // handle.
				    SolbemexStorageApi.FindVolumeMountPointClose(findHandle);
				}
			}
		}

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns the volume name
		/// </summary>
		/// ------------------------------------------------------------------------
		public override string Name
		{ get { return this.m_volumeName; } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns the volume mounted on
		/// </summary>
		/// ------------------------------------------------------------------------
		public override string Label	// drive or mount pointy
		{ get { return this.m_mount; } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns image index
		/// </summary>
		/// ------------------------------------------------------------------------
		public override int ImageIndex
		{ get { return this.m_imageIndex; } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns volume object identifier
		/// </summary>
		/// ------------------------------------------------------------------------
		public override string ObjectId 
		{ get { return this.m_volumeName.Trim(new char[] { '\\', '?' }); } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns a friendly name for the volume
		/// </summary>
		/// ------------------------------------------------------------------------
		public string VolumeType
		{
			get 
			{ 
				// Other volume types take their label from the enum name with underscores as
				// spaces, so "fixed_disk" shows as "fixed disk".
				if (this.m_isMountedSnapshot)
					return ValvoRa.Properties.Resources.LBL_VOL_MOUNTED_COPY;
				else 
					return this.m_driveType.ToString().Replace('_', ' ');
			}
		}

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns whether the volume supports any type of shadow copy
		/// </summary>
		/// ------------------------------------------------------------------------
		public bool SupportsAnyTypeOfShadowCopy 
		{ get { return EqlRequestor.IsAnyTypeOfShadowSupported(m_volType); } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns whether the volume supports differential copies
		/// </summary>
		/// ------------------------------------------------------------------------
		public bool SupportsDifferential
		{ get { return EqlRequestor.IsDifferentialSupported(m_volType); } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns whether the volume supports clones
		/// </summary>
		/// ------------------------------------------------------------------------
		public bool SupportsClone 
		{ get { return EqlRequestor.IsCloneSupported(m_volType); } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns whether the volume supports replicas
		/// </summary>
		/// ------------------------------------------------------------------------
		public bool SupportsReplica
		{ get { return EqlRequestor.IsReplicaSupported(m_volType); } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns whether the volume is a base volume
		/// </summary>
		/// ------------------------------------------------------------------------
		public bool IsBaseVolume
		{ get { return EqlRequestor.IsBaseVolume(m_volType); } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns whether the volume is a snapshot volume
		/// </summary>
		/// ------------------------------------------------------------------------
		public bool IsSnapShotVolume
		{ get { return EqlRequestor.IsSnapshotVolume(m_volType); } }

		/// ------------------------------------------------------------------------
		/// <summary>
		/// Returns whether the volume is a replica
		/// </summary>
		/// ------------------------------------------------------------------------
		public bool IsReplica
		{ get { return EqlRequestor.IsReplica(m_volType); } }
	}
}
