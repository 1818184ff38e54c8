// Stand-in for the storage vendor's VSS requestor interop (a COM type library over Windows' Volume
// Shadow Copy Service, its writers and the iSCSI storage array). This file: the enums and structs
// the snap-in names. Enum values the code switches on or uses as Hashtable keys are distinct; the
// VSS ones that Microsoft documents keep their documented values.
using System;

namespace Interop.SolbemexVssApi
{
    /// <summary>Kind of copy the array makes.</summary>
    public enum _EQL_VSS_SNAPSHOT_TYPE : int
    {
        VSS_SNAPSHOT_TYPE_DIFFERENTIAL = 1,
        VSS_SNAPSHOT_TYPE_CLONE = 2,
        VSS_STYPE_SOLBEMEX_REPLICA = 3,
    }

    /// <summary>Shadow (context) type of a backup, and copy type of an existing shadow copy.</summary>
    public enum _VSS_SHADOW_TYPE : int
    {
        VSS_SHADOW_TYPE_UNDEFINED = 0,
        VSS_SHADOW_TYPE_PERSISTENT = 1,
        VSS_SHADOW_TYPE_TRANSIENT = 2,
        VSS_SHADOW_TYPE_AUTO_RECOVERED = 3,
        VSS_SHADOW_TYPE_DIFFERENTIAL = 4,
        VSS_ST_TRANSACTEDSHADOWCOPY = 5,
        VSS_CT_COPY = 6,
        VSS_CT_PLEX = 7,
        VSS_CT_TRANSPORTABLE = 8,
    }

    public enum _VSS_BACKUP_TYPE : int
    {
        VSS_BT_UNDEFINED = 0,
        VSS_BT_FULL = 1,
        VSS_BT_INCREMENTAL = 2,
        VSS_BT_DIFFERENTIAL = 3,
        VSS_BT_LOG = 4,
        VSS_BT_COPY = 5,
        VSS_BT_OTHER = 6,
    }

    /// <summary>What the array says about a volume (0 = not supported).</summary>
    public enum EQL_VOLUME_SUPPORT
    {
        VSS_VS_SUPPORTED = 1,
        VSS_VS_SNAPSHOT = 2,
        VSS_VS_SUPPORTED_BASE = 3,
        VSS_VS_SNAPSHOT_CLONE = 4,
        VSS_VS_SNPSHOT_REPLICA = 5,
        VSS_VS_SUPPORTED_BASE_REPLICATED = 6,
        VSS_VS_SUPPORTED_BASE_UNREACHABLE = 7,
        VSS_VS_SNAPSHOT_REPLICA_UNREACHABLE = 8,
        VSS_VS_SUPPORTED_BASE_FFB_DISABLED = 9,
        VSS_VS_SNAPSHOT_CLONE_IN_PROGRESS = 10,
        VSS_VS_SNAPSHOT_REPLICA_IN_PROGRESS = 11,
    }

    /// <summary>State of a snapshot on the array (0 = could not be determined).</summary>
    public enum EQL_SNAPSHOT_STATUS
    {
        SOLBEMEX_SNAPSHOT_STATUS_NOT_LOADED = 0,
        SOLBEMEX_SNAPSHOT_STATUS_DELETED = 1,
        SOLBEMEX_SNAPSHOT_STATUS_NOT_AVAILABLE = 2,
        VSS_SNAPSHOT_STATUS_PROMOTED = 3,
        VSS_SNAPSHOT_STATUS_CREATE_IN_PROGRESS = 4,
        VSS_SNAPSHOT_STATUS_OTHER = 5,
        VSS_SNAPSHOT_STATUS_INVALID = 6,
        EQL_VSS_SNAPSHOT_STATUS_READABLE_ON_MOUNT = 7,
    }

    /// <summary>Result of discovering a target portal (0 = success, above 0 = why not).</summary>
    public enum EQL_TARGET_PORTAL_STATUS
    {
        EQL_TARGET_PORTAL_DISCOVERY_SUCCESS = 0,
        EQL_TARGET_PORTAL_DISCOVERY_SUCCESS_INVALID_CHAP = 1,
        EQL_TARGET_PORTAL_DISCOVERY_ERROR_UNREACHABLE = 2,
        EQL_TARGET_PORTAL_DISCOVERY_SUCCESS_NO_CONTROL_CONNECTIONS = 3,
    }

    public enum EQL_WM_FILE_TYPE
    {
        FILE_TYPE_REGULAR_FILE = 0,
        FILE_TYPE_DB_FILE = 1,
        FILE_TYPE_LOG_FILE = 2,
    }

    public enum _VSS_WRITER_STATE
    {
        VSS_WS_STABLE = 1,
    }

    public enum _VSS_OBJECT_TYPE
    {
        VSS_OBJECT_SNAPSHOT_SET = 2,
    }

    public enum VSS_USAGE_TYPE
    {
        VSS_UT_UNDEFINED = 0,
        VSS_UT_BOOTABLESYSTEMSTATE = 1,
        VSS_UT_SYSTEMSERVICE = 2,
        VSS_UT_USERDATA = 3,
        VSS_UT_OTHER = 4,
    }

    public enum _VSS_PROVIDER_TYPE
    {
        VSS_PROV_UNKNOWN = 0,
        VSS_PROV_SYSTEM = 1,
        VSS_PROV_SOFTWARE = 2,
        VSS_PROV_HARDWARE = 3,
        VSS_PROV_FILESHARE = 4,
    }

    [Flags]
    public enum VSS_BACKUP_SCHEMA : uint
    {
        VSS_BS_UNDEFINED = 0x0,
        VSS_BS_DIFFERENTIAL = 0x1,
        VSS_BS_INCREMENTAL = 0x2,
        VSS_BS_EXCLUSIVE_INCREMENTAL_DIFFERENTIAL = 0x4,
        VSS_BS_LOG = 0x8,
        VSS_BS_COPY = 0x10,
        VSS_BS_TIMESTAMPED = 0x20,
        VSS_BS_LAST_MODIFY = 0x40,
        VSS_BS_LSN = 0x80,
        VSS_BS_WRITER_SUPPORTS_NEW_TARGET = 0x100,
        VSS_BS_WRITER_SUPPORTS_RESTORE_WITH_MOVE = 0x200,
        VSS_BS_INDEPENDENT_SYSTEM_STATE = 0x400,
        VSS_BS_ROLLFORWARD_RESTORE = 0x1000,
        VSS_BS_RESTORE_RENAME = 0x2000,
        VSS_BS_AUTHORITATIVE_RESTORE = 0x4000,
        VSS_BS_WRITER_SUPPORTS_PARALLEL_RESTORES = 0x8000,
    }

    [Flags]
    public enum _VSS_VOLUME_SNAPSHOT_ATTRIBUTES : uint
    {
        VSS_VOLSNAP_ATTR_PERSISTENT = 0x1,
        VSS_VOLSNAP_ATTR_NO_AUTORECOVERY = 0x2,
        VSS_VOLSNAP_ATTR_CLIENT_ACCESSIBLE = 0x4,
        VSS_VOLSNAP_ATTR_NO_AUTO_RELEASE = 0x8,
        VSS_VOLSNAP_ATTR_NO_WRITERS = 0x10,
        VSS_VOLSNAP_ATTR_TRANSPORTABLE = 0x20,
        VSS_VOLSNAP_ATTR_NOT_SURFACED = 0x40,
        VSS_VOLSNAP_ATTR_NOT_TRANSACTED = 0x80,
        VSS_VOLSNAP_ATTR_HARDWARE_ASSISTED = 0x10000,
        VSS_VOLSNAP_ATTR_DIFFERENTIAL = 0x20000,
        VSS_VOLSNAP_ATTR_PLEX = 0x40000,
        VSS_VOLSNAP_ATTR_IMPORTED = 0x80000,
        VSS_VOLSNAP_ATTR_EXPOSED_LOCALLY = 0x100000,
        VSS_VOLSNAP_ATTR_EXPOSED_REMOTELY = 0x200000,
        VSS_VOLSNAP_ATTR_AUTORECOVER = 0x400000,
        VSS_VOLSNAP_ATTR_ROLLBACK_RECOVERY = 0x800000,
        VSS_VOLSNAP_ATTR_DELAYED_POSTSNAPSHOT = 0x1000000,
        VSS_VOLSNAP_ATTR_TXF_RECOVERY = 0x2000000,
    }

    /// <summary>One shadow copy as VSS reports it.</summary>
    public struct _VSS_SNAPSHOT_PROP
    {
        public Guid m_SnapshotId;
        public Guid m_SnapshotSetId;
        public int m_lSnapshotsCount;
        public string m_pwszSnapshotDeviceObject;
        public string m_pwszOriginalVolumeName;
        public string m_pwszOriginatingMachine;
        public string m_pwszServiceMachine;
        public string m_pwszExposedName;
        public string m_pwszExposedPath;
        public Guid m_ProviderId;
        public int m_lSnapshotAttributes;
        public long m_tsCreationTimestamp;
    }

    /// <summary>One shadow copy provider as VSS reports it.</summary>
    public struct _VSS_PROVIDER_PROP
    {
        public Guid m_ProviderId;
        public string m_pwszProviderName;
        public _VSS_PROVIDER_TYPE m_eProviderType;
        public string m_pwszProviderVersion;
        public Guid m_ProviderVersionId;
        public Guid m_ClassId;
    }
}
