// Stand-in for the storage vendor's VSS requestor interop: the interfaces the snap-in calls.
// IEqlVssBackup stands for the requestor (VSS backup/restore/import and the iSCSI storage array),
// IEqlVssWriter and IEqlVssComponent for the writer metadata VSS gathers.
using System;

namespace Interop.SolbemexVssApi
{
    public interface IEqlVssBackup
    {
        void InitializeForAdministration();
        void InitializeForBackup(int suspendWriters, int bootableSystemState, _EQL_VSS_SNAPSHOT_TYPE snapshotType,
            _VSS_SHADOW_TYPE shadowType, _VSS_BACKUP_TYPE backupType, int rollbackAutoRecovery);
        uint GatherWriterMetadata();
        object GetWriter(uint index);
        void FreeWriterMetadata();
        Guid StartSnapshotSet();
        void AddComponent(Guid writerInstanceId, Guid writerClassId, uint componentType, string logicalPath, string componentName);
        Guid AddVolume(string volumeName, Guid providerId);
        void PrepareForBackup();
        void DoSnapshotSet();
        void SetBackupSucceeded(Guid writerInstanceId, Guid writerClassId, uint componentType, string logicalPath, string componentName, int succeeded);
        string SaveAsXML();
        void FinishBackup(int success);
        void InitializeForRestore(string xml);
        void SetRestoreComponents(int additionalRestores);
        void PreRestore();
        void PostRestore();
        uint GatherWriterStatus();
        _VSS_WRITER_STATE GetWriterStatus(uint index, out string writerName);
        void FreeWriterStatus();
        int LogoutFromTarget(byte[] volumeId, uint volumeIdLength);
        int LoginToTarget(byte[] volumeId, uint volumeIdLength, int flag);
        int SetVolumeOnlineOffline(int online, byte[] volumeId, uint volumeIdLength);
        int SetSnapshotOnlineOffline(int online, byte[] snapshotId, uint snapshotIdLength);
        int SnapshotRollback(byte[] snapshotId, uint snapshotIdLength);
        string CloneSnapshot(byte[] snapshotId, uint snapshotIdLength, string location, string mountPoint, int readWrite);
        int DeleteSnapshotUsingLegacyName(string legacyName);
        int doLogoutUsingLegacyName(string legacyName);
        uint GatherShadowProviderList();
        _VSS_PROVIDER_PROP GetShadowProvider(uint index);
        uint GatherShadowCopyList();
        _VSS_SNAPSHOT_PROP GetShadowCopy(uint index);
        void InitializeForImport(string xml);
        void ImportSnapshots();
        int CleanupReplica(byte[] snapshotId, uint snapshotIdLength);
        void DeleteSnapshots(Guid snapshotSetId, _VSS_OBJECT_TYPE objectType);
        int DeleteSnapshotDirect(byte[] volumeId, uint volumeIdLength, byte[] snapshotId, uint snapshotIdLength);
        void BreakSnapshotSet(Guid snapshotSetId);
        void ExposeSnapshot(Guid snapshotId, string mount, int remote);
        EQL_VOLUME_SUPPORT IsVolumeSupported(Guid providerId, string volumeName, string legacyName, out string volumeNameOnArray);
        void GatherTargetPortals(out uint count);
        void GetTargetPortal(uint index, out string address, out EQL_TARGET_PORTAL_STATUS status);
        EQL_SNAPSHOT_STATUS SnapshotCheck(byte[] volumeId, uint volumeIdLength, byte[] snapshotId, uint snapshotIdLength);
        void StoreBackupType(byte[] snapshotId, uint snapshotIdLength, _EQL_VSS_SNAPSHOT_TYPE snapshotType);
        void RemoveBackupType(byte[] snapshotId, uint snapshotIdLength);
    }

    public interface IEqlVssWriter
    {
        string Name { get; }
        VSS_USAGE_TYPE UsageType { get; }
        uint NumComponents { get; }
        Guid WriterClassID { get; }
        Guid WriterInstanceID { get; }
        uint BackupSchema { get; }
        string MetadataXML { get; }
        object GetComponent(uint index);
    }

    public interface IEqlVssComponent
    {
        string ComponentName { get; }
        uint FileCount { get; }
        uint DatabaseCount { get; }
        uint LogFileCount { get; }
        uint DependencyCount { get; }
        string LogicalPath { get; }
        int SelectableForBackup { get; }
        int SelectableForRestore { get; }
        string GetFileName(uint index);
        string GetDatabaseFileName(uint index);
        string GetLogFileName(uint index);
        string GetDependentComponentInfo(uint index, out Guid writerId, out string logicalPath);
    }
}
