// Stand-in for the storage vendor's VSS requestor interop: the requestor object. It plays VSS (the
// writers, shadow copy sets, import, expose, break, delete) and the iSCSI storage array (volumes,
// snapshots, clones, replicas, logins, CHAP, portals) over the files in $STANDIN_DIR (Store.cs).
// Errors are COMExceptions carrying documented VSS codes, as the COM interop would throw them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Interop.SolbemexVssApi
{
    public class CEqlVssBackupClass : IEqlVssBackup
    {
        enum Mode { None, Administration, Backup, Restore, Import }

        class PendingVolume
        {
            public string VolumeName;
            public Guid Provider;
            public Guid SnapshotId;
            public ArrayVolume Volume;
        }

        Mode m_mode = Mode.None;
        List<WriterDef> m_writers = new List<WriterDef>();
        List<WriterDef> m_writerStatus = new List<WriterDef>();
        List<_VSS_PROVIDER_PROP> m_providers = new List<_VSS_PROVIDER_PROP>();
        List<_VSS_SNAPSHOT_PROP> m_shadowCopies = new List<_VSS_SNAPSHOT_PROP>();
        List<string[]> m_portals = new List<string[]>();

        // backup session
        _EQL_VSS_SNAPSHOT_TYPE m_snapshotType;
        _VSS_SHADOW_TYPE m_shadowType;
        List<PendingVolume> m_volumes = new List<PendingVolume>();
        bool m_snapshotsDone;

        // backup, restore and import sessions
        BackupDocument m_document;

        // ---- sessions ---------------------------------------------------------------------------

        public void InitializeForAdministration()
        {
            m_mode = Mode.Administration;
        }

        public void InitializeForBackup(int suspendWriters, int bootableSystemState, _EQL_VSS_SNAPSHOT_TYPE snapshotType,
            _VSS_SHADOW_TYPE shadowType, _VSS_BACKUP_TYPE backupType, int rollbackAutoRecovery)
        {
            m_mode = Mode.Backup;
            m_snapshotType = snapshotType;
            m_shadowType = shadowType;
            m_volumes.Clear();
            m_snapshotsDone = false;
            m_document = new BackupDocument();
            m_document.Bootable = bootableSystemState != 0;
            m_document.BackupType = BackupDocument.TypeName(backupType);
        }

        public void InitializeForRestore(string xml)
        {
            m_document = BackupDocument.Parse(xml);
            m_mode = Mode.Restore;
        }

        public void InitializeForImport(string xml)
        {
            m_document = BackupDocument.Parse(xml);
            m_mode = Mode.Import;
        }

        void Require(Mode mode)
        {
            if (m_mode != mode)
            {
                throw Store.Error(Store.VSS_E_BAD_STATE, "The requestor is not initialized for this operation.");
            }
        }

        // ---- writers ----------------------------------------------------------------------------

        public uint GatherWriterMetadata()
        {
            m_writers = ReadWriters();
            return (uint)m_writers.Count;
        }

        static List<WriterDef> ReadWriters()
        {
            try
            {
                return WriterDef.All();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("VSS stand-in: cannot read " + Store.Vss("writers") + ": " + e.Message);
                return new List<WriterDef>();
            }
        }

        public object GetWriter(uint index)
        {
            return new CEqlVssWriterClass(m_writers[(int)index]);
        }

        public void FreeWriterMetadata()
        {
            m_writers = new List<WriterDef>();
        }

        public uint GatherWriterStatus()
        {
            m_writerStatus = ReadWriters();
            return (uint)m_writerStatus.Count;
        }

        /// <summary>
        /// Every writer is reported as VSS_WS_STABLE here, with only its name taken from the
        /// writers list. In VSS, the status comes from each writer's own response and can show a
        /// failed or waiting state.
        /// </summary>
        public _VSS_WRITER_STATE GetWriterStatus(uint index, out string writerName)
        {
            writerName = m_writerStatus[(int)index].Name;
            return _VSS_WRITER_STATE.VSS_WS_STABLE;
        }

        public void FreeWriterStatus()
        {
            m_writerStatus = new List<WriterDef>();
        }

        // ---- backup -----------------------------------------------------------------------------

        public Guid StartSnapshotSet()
        {
            Require(Mode.Backup);
            m_document.SetId = Guid.NewGuid();
            return m_document.SetId;
        }

        public void AddComponent(Guid writerInstanceId, Guid writerClassId, uint componentType, string logicalPath, string componentName)
        {
            Require(Mode.Backup);
            WriterDef writer = m_writers.Find(w => w.ClassId == writerClassId && w.InstanceId == writerInstanceId);
            ComponentDef component = (writer == null) ? null
                : writer.Components.Find(c => c.Name == componentName && c.LogicalPath == (logicalPath ?? ""));
            if (component == null)
            {
                throw Store.Error(Store.VSS_E_OBJECT_NOT_FOUND, "No component " + componentName + " in writer " + writerClassId + ".");
            }
            DocWriter docWriter = m_document.Writers.Find(w => w.InstanceId == writerInstanceId);
            if (docWriter == null)
            {
                docWriter = new DocWriter { InstanceId = writerInstanceId, ClassId = writerClassId };
                m_document.Writers.Add(docWriter);
            }
            docWriter.Components.Add(new DocComponent { LogicalPath = logicalPath ?? "", Name = componentName, Type = componentType });
            m_document.SelectComponents = true;
        }

        public Guid AddVolume(string volumeName, Guid providerId)
        {
            Require(Mode.Backup);
            if (m_document.SetId == Guid.Empty || m_snapshotsDone)
            {
                throw Store.Error(Store.VSS_E_BAD_STATE, "No snapshot set is open.");
            }
            if (!IsArrayProvider(providerId))
            {
                throw Store.Error(Store.VSS_E_PROVIDER_NOT_REGISTERED, "Provider " + providerId + " is not registered.");
            }
            ArrayVolume volume = ArrayVolume.ByVolumeName(volumeName);
            if (volume == null || volume.Has("unreachable")
                || (m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA && !volume.Replicated))
            {
                throw Store.Error(Store.VSS_E_VOLUME_NOT_SUPPORTED_BY_PROVIDER, volumeName + " cannot be copied this way by the array.");
            }
            if (m_volumes.Exists(p => p.Volume.Name == volume.Name))
            {
                throw Store.Error(0x8004230D, volumeName + " is already in the snapshot set.");   // VSS_E_OBJECT_ALREADY_EXISTS
            }
            PendingVolume pending = new PendingVolume { VolumeName = volumeName, Provider = providerId, SnapshotId = Guid.NewGuid(), Volume = volume };
            m_volumes.Add(pending);
            return pending.SnapshotId;
        }

        public void PrepareForBackup()
        {
            // Only the session mode is checked here. VSS at this step sends the writers the
            // PrepareForBackup event and waits for their replies, so a writer cannot veto or fail
            // the backup here.
            Require(Mode.Backup);
        }

        public void DoSnapshotSet()
        {
            Require(Mode.Backup);
            if (m_volumes.Count == 0 || m_snapshotsDone)
            {
                throw Store.Error(Store.VSS_E_BAD_STATE, "The snapshot set has no volumes.");
            }
            bool replica = m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA;
            bool clone = m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_CLONE;
            // Persistent shadow copies stay surfaced in VSS on this host after the backup; the others
            // live on the array only until they are imported.
            bool persistent = !replica && (m_shadowType == _VSS_SHADOW_TYPE.VSS_SHADOW_TYPE_PERSISTENT
                || m_shadowType == _VSS_SHADOW_TYPE.VSS_SHADOW_TYPE_AUTO_RECOVERED);
            _VSS_VOLUME_SNAPSHOT_ATTRIBUTES attributes = _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_HARDWARE_ASSISTED
                | _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_TRANSPORTABLE
                | (clone ? _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_PLEX : _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_DIFFERENTIAL);
            if (persistent)
            {
                attributes |= _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_PERSISTENT | _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_NO_AUTO_RELEASE;
            }
            if (m_shadowType == _VSS_SHADOW_TYPE.VSS_SHADOW_TYPE_AUTO_RECOVERED)
            {
                attributes |= _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_AUTORECOVER;
            }
            if (m_document.Writers.Count == 0)
            {
                attributes |= _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_NO_WRITERS;
            }

            List<SnapRecord> records = SnapRecord.All();
            List<WriterDef> writers = ReadWriters();
            long now = DateTime.Now.ToFileTime();
            foreach (PendingVolume p in m_volumes)
            {
                SnapRecord r = new SnapRecord();
                r.Id = p.SnapshotId.ToString();
                r.SetId = m_document.SetId.ToString();
                r.Kind = replica ? "replica" : clone ? "clone" : "differential";
                r.Volume = p.Volume.Name;
                r.Group = p.Volume.Group;
                r.OriginalVolume = p.VolumeName;
                r.OriginalMount = p.Volume.Mount ?? "";
                r.State = "online";
                r.Created = now;
                r.Attributes = (int)attributes;
                r.Provider = p.Provider.ToString();
                r.Machine = Environment.MachineName;
                r.SetCount = m_volumes.Count;
                records.Add(r);
                if (persistent)
                {
                    SnapRecord.SaveAll(records);
                    r.Imported = true;
                    r.Legacy = Store.NewLegacyName();
                }
                Capture(r, writers);

                m_document.Snapshots.Add(new DocSnapshot
                {
                    Id = p.SnapshotId, Provider = p.Provider, Machine = r.Machine, ServiceMachine = r.Machine,
                    OriginalVolume = p.VolumeName, Timestamp = now, SourceId = p.Volume.DeviceId, DestinationId = r.DeviceId
                });
            }
            SnapRecord.SaveAll(records);
            m_snapshotsDone = true;
        }

        /// <summary>Keeps a copy of the writer files that lie on the snapshot's volume.</summary>
        static void Capture(SnapRecord r, List<WriterDef> writers)
        {
            if (r.OriginalMount.Length == 0)
            {
                return;
            }
            foreach (WriterDef w in writers)
            {
                foreach (ComponentDef c in w.Components)
                {
                    foreach (string file in c.AllFiles)
                    {
                        string mount = Store.MountHolding(file);
                        if (mount != null && Store.Same(mount, r.OriginalMount) && File.Exists(Store.Local(file)))
                        {
                            string dest = Path.Combine(Store.DataDir(r.Id), Store.Relative(mount, file));
                            Directory.CreateDirectory(Path.GetDirectoryName(dest));
                            File.Copy(Store.Local(file), dest, true);
                        }
                    }
                }
            }
        }

        public void SetBackupSucceeded(Guid writerInstanceId, Guid writerClassId, uint componentType, string logicalPath, string componentName, int succeeded)
        {
            Require(Mode.Backup);
            foreach (DocWriter w in m_document.Writers)
            {
                if (w.InstanceId == writerInstanceId)
                {
                    DocComponent c = w.Components.Find(x => x.Name == componentName && x.LogicalPath == (logicalPath ?? ""));
                    if (c != null)
                    {
                        c.Succeeded = succeeded != 0;
                        return;
                    }
                }
            }
            throw Store.Error(Store.VSS_E_OBJECT_NOT_FOUND, "Component " + componentName + " is not in the backup.");
        }

        public string SaveAsXML()
        {
            if (m_document == null)
            {
                throw Store.Error(Store.VSS_E_BAD_STATE, "There is no backup document.");
            }
            m_document.Refresh();
            return m_document.ToXml();
        }

        public void FinishBackup(int success)
        {
            Require(Mode.Backup);
            if (success == 0 && m_snapshotsDone)
            {
                // An aborted backup leaves no snapshots behind.
                List<SnapRecord> records = SnapRecord.All();
                foreach (DocSnapshot d in m_document.Snapshots)
                {
                    SnapRecord r = SnapRecord.ById(records, d.Id);
                    if (r != null)
                    {
                        Delete(r);
                    }
                }
                SnapRecord.SaveAll(records);
            }
        }

        // ---- restore ----------------------------------------------------------------------------

        public void SetRestoreComponents(int additionalRestores)
        {
            // The additional-restores flag is ignored and only the session mode is checked. VSS
            // sends writers no event for this call either, but it does record the flag in the
            // restore.
            Require(Mode.Restore);
        }

        public void PreRestore()
        {
            // Only the session mode is checked. VSS at this step sends the writers the PreRestore
            // event, which can fail, and nothing reaches a writer here.
            Require(Mode.Restore);
        }

        public void PostRestore()
        {
            // Only the session mode is checked. VSS at this step sends the writers the PostRestore
            // event, and no writer is told that the restore has ended.
            Require(Mode.Restore);
        }

        // ---- import, expose, break, delete --------------------------------------------------------

        public void ImportSnapshots()
        {
            Require(Mode.Import);
            List<SnapRecord> records = SnapRecord.All();
            List<SnapRecord> found = new List<SnapRecord>();
            foreach (DocSnapshot d in m_document.Snapshots)
            {
                SnapRecord r = SnapRecord.ById(records, d.Id);
                if (r == null || !r.Live)
                {
                    throw Store.Error(Store.VSS_E_OBJECT_NOT_FOUND, "Snapshot " + d.Id + " is not on the array.");
                }
                found.Add(r);
            }
            // Importing logs this host in to each snapshot, with the group's snapshot access.
            foreach (SnapRecord r in found)
            {
                if (!Chap.Check(r.Group, true))
                {
                    Chap.RecordFailure(r.Group, true, r.Name);
                    throw Store.Error(Store.E_ACCESSDENIED, "CHAP login to " + r.Name + " in group " + r.Group + " failed.");
                }
            }
            foreach (SnapRecord r in found)
            {
                if (!r.Imported)
                {
                    SnapRecord.SaveAll(records);
                    r.Imported = true;
                    r.Legacy = Store.NewLegacyName();
                }
                if (r.Kind == "replica")
                {
                    r.State = "promoted";
                }
            }
            SnapRecord.SaveAll(records);
        }

        public void ExposeSnapshot(Guid snapshotId, string mount, int remote)
        {
            List<SnapRecord> records = SnapRecord.All();
            SnapRecord r = SnapRecord.ById(records, snapshotId);
            if (r == null || !r.Live || !r.Imported)
            {
                throw Store.Error(Store.VSS_E_OBJECT_NOT_FOUND, "Shadow copy " + snapshotId + " is not on this host.");
            }
            if (r.ExposedName.Length > 0)
            {
                throw Store.Error(Store.VSS_E_BAD_STATE, "Shadow copy " + snapshotId + " is already exposed at " + r.ExposedName + ".");
            }
            r.ExposedName = mount;
            r.ExposedRemotely = remote != 0;
            SnapRecord.SaveAll(records);
            Store.AddMountPoint(mount, r.SurfacedName);
            // An exposed shadow copy is read-only until the host makes it writable (VDS).
            Store.SetReadOnly(r.SurfacedName, true);
            Store.AddDevice(mount, r.Legacy);
            Store.Materialize(Store.DataDir(r.Id), mount);
        }

        /// <summary>Takes a snapshot off this host: its exposure, mount point and device go.</summary>
        static void Unsurface(SnapRecord r)
        {
            if (r.ExposedName.Length > 0)
            {
                Store.Unmaterialize(Store.DataDir(r.Id), r.ExposedName);
                List<string[]> rows = Store.Read(Store.Shared("mountpoints"));
                if (rows.RemoveAll(m => Store.Same(m[0], r.ExposedName)) > 0)
                {
                    Store.Write(Store.Shared("mountpoints"), rows);
                }
            }
            if (r.Legacy.Length > 0)
            {
                Store.RemoveDevice(r.Legacy);
            }
            r.ExposedName = "";
            r.ExposedRemotely = false;
            r.Legacy = "";
            r.Imported = false;
        }

        static void Delete(SnapRecord r)
        {
            Unsurface(r);
            if (Directory.Exists(Store.DataDir(r.Id)))
            {
                Directory.Delete(Store.DataDir(r.Id), true);
            }
            r.State = "deleted";
        }

        static void Demote(SnapRecord r)
        {
            Unsurface(r);
            r.State = "online";
        }

        public void BreakSnapshotSet(Guid snapshotSetId)
        {
            List<SnapRecord> records = SnapRecord.All();
            List<SnapRecord> set = records.FindAll(r => new Guid(r.SetId) == snapshotSetId && r.Live && r.Imported);
            if (set.Count == 0)
            {
                throw Store.Error(Store.VSS_E_OBJECT_NOT_FOUND, "Snapshot set " + snapshotSetId + " is not on this host.");
            }
            // The snapshots become volumes of their own; they stay mounted where they are. A
            // replica stays a promoted replica on the array until it is demoted (CleanupReplica).
            foreach (SnapRecord r in set)
            {
                if (r.Kind != "replica")
                {
                    r.State = "broken";
                }
                r.Imported = false;
            }
            SnapRecord.SaveAll(records);
        }

        public void DeleteSnapshots(Guid snapshotSetId, _VSS_OBJECT_TYPE objectType)
        {
            List<SnapRecord> records = SnapRecord.All();
            List<SnapRecord> set = records.FindAll(r => new Guid(r.SetId) == snapshotSetId && r.Live && r.Imported);
            if (set.Count == 0)
            {
                throw Store.Error(Store.VSS_E_OBJECT_NOT_FOUND, "Snapshot set " + snapshotSetId + " is not on this host.");
            }
            // A replica only leaves this host (it is demoted); other snapshots are deleted.
            foreach (SnapRecord r in set)
            {
                if (r.Kind == "replica")
                {
                    Demote(r);
                }
                else
                {
                    Delete(r);
                }
            }
            SnapRecord.SaveAll(records);
        }

        public int DeleteSnapshotDirect(byte[] volumeId, uint volumeIdLength, byte[] snapshotId, uint snapshotIdLength)
        {
            List<SnapRecord> records = SnapRecord.All();
            SnapRecord r = SnapRecord.ByDeviceId(records, Text(snapshotId, snapshotIdLength));
            ArrayVolume volume = ArrayVolume.ByDeviceId(Text(volumeId, volumeIdLength));
            if (r == null || !r.Live || volume == null || volume.Name != r.Volume)
            {
                return unchecked((int)Store.VSS_E_OBJECT_NOT_FOUND);
            }
            Delete(r);
            SnapRecord.SaveAll(records);
            return 0;
        }

        public int CleanupReplica(byte[] snapshotId, uint snapshotIdLength)
        {
            List<SnapRecord> records = SnapRecord.All();
            SnapRecord r = SnapRecord.ByDeviceId(records, Text(snapshotId, snapshotIdLength));
            if (r == null || !r.Live || r.Kind != "replica")
            {
                return unchecked((int)Store.VSS_E_OBJECT_NOT_FOUND);
            }
            Demote(r);
            SnapRecord.SaveAll(records);
            return 0;
        }

        public void StoreBackupType(byte[] snapshotId, uint snapshotIdLength, _EQL_VSS_SNAPSHOT_TYPE snapshotType)
        {
            List<SnapRecord> records = SnapRecord.All();
            SnapRecord r = SnapRecord.ByDeviceId(records, Text(snapshotId, snapshotIdLength));
            if (r == null)
            {
                throw Store.Error(Store.VSS_E_OBJECT_NOT_FOUND, "No such snapshot on the array.");
            }
            r.StoredType = snapshotType.ToString();
            SnapRecord.SaveAll(records);
        }

        public void RemoveBackupType(byte[] snapshotId, uint snapshotIdLength)
        {
            List<SnapRecord> records = SnapRecord.All();
            SnapRecord r = SnapRecord.ByDeviceId(records, Text(snapshotId, snapshotIdLength));
            if (r == null || r.StoredType.Length == 0)
            {
                throw Store.Error(Store.VSS_E_OBJECT_NOT_FOUND, "No backup type is stored for this snapshot.");
            }
            r.StoredType = "";
            SnapRecord.SaveAll(records);
        }

        // ---- the array: snapshots, volumes, clones, logins ------------------------------------------

        static string Text(byte[] id, uint length)
        {
            if (id == null)
            {
                return "";
            }
            return Encoding.ASCII.GetString(id, 0, (int)Math.Min(length, (uint)id.Length));
        }

        public EQL_SNAPSHOT_STATUS SnapshotCheck(byte[] volumeId, uint volumeIdLength, byte[] snapshotId, uint snapshotIdLength)
        {
            ArrayVolume volume = ArrayVolume.ByDeviceId(Text(volumeId, volumeIdLength));
            if (volume == null)
            {
                return EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_NOT_AVAILABLE;
            }
            if (volume.Has("unreachable"))
            {
                return EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_NOT_LOADED;
            }
            SnapRecord r = SnapRecord.ByDeviceId(SnapRecord.All(), Text(snapshotId, snapshotIdLength));
            if (r == null || !r.Live)
            {
                return EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_DELETED;
            }
            if (r.Volume != volume.Name)
            {
                return EQL_SNAPSHOT_STATUS.VSS_SNAPSHOT_STATUS_INVALID;
            }
            if (r.State == "offline")
            {
                return EQL_SNAPSHOT_STATUS.VSS_SNAPSHOT_STATUS_OTHER;
            }
            if (r.State == "promoted")
            {
                return EQL_SNAPSHOT_STATUS.VSS_SNAPSHOT_STATUS_PROMOTED;
            }
            if (r.Kind == "replica" && volume.Has("replica-in-progress"))
            {
                return EQL_SNAPSHOT_STATUS.VSS_SNAPSHOT_STATUS_CREATE_IN_PROGRESS;
            }
            return EQL_SNAPSHOT_STATUS.EQL_VSS_SNAPSHOT_STATUS_READABLE_ON_MOUNT;
        }

        public int SetVolumeOnlineOffline(int online, byte[] volumeId, uint volumeIdLength)
        {
            ArrayVolume volume = ArrayVolume.ByDeviceId(Text(volumeId, volumeIdLength));
            if (volume == null)
            {
                return unchecked((int)Store.VSS_E_OBJECT_NOT_FOUND);
            }
            Store.SetOffline(volume.Name, online == 0);
            return 0;
        }

        public int SetSnapshotOnlineOffline(int online, byte[] snapshotId, uint snapshotIdLength)
        {
            List<SnapRecord> records = SnapRecord.All();
            SnapRecord r = SnapRecord.ByDeviceId(records, Text(snapshotId, snapshotIdLength));
            if (r == null || !r.Live)
            {
                return unchecked((int)Store.VSS_E_OBJECT_NOT_FOUND);
            }
            if (online == 0 && r.State == "online")
            {
                r.State = "offline";
            }
            else if (online != 0 && r.State == "offline")
            {
                r.State = "online";
            }
            SnapRecord.SaveAll(records);
            return 0;
        }

        public int SnapshotRollback(byte[] snapshotId, uint snapshotIdLength)
        {
            SnapRecord r = SnapRecord.ByDeviceId(SnapRecord.All(), Text(snapshotId, snapshotIdLength));
            ArrayVolume volume = (r == null) ? null : ArrayVolume.ByName(r.Volume);
            if (r == null || !r.Live || volume == null)
            {
                return unchecked((int)Store.VSS_E_OBJECT_NOT_FOUND);
            }
            if (!Store.IsOffline(volume.Name))
            {
                return unchecked((int)Store.VSS_E_BAD_STATE);   // the array rolls back only an offline volume
            }
            if (r.OriginalMount.Length > 0)
            {
                Store.Materialize(Store.DataDir(r.Id), r.OriginalMount);
            }
            return 0;
        }

        public int LogoutFromTarget(byte[] volumeId, uint volumeIdLength)
        {
            ArrayVolume volume = ArrayVolume.ByDeviceId(Text(volumeId, volumeIdLength));
            if (volume == null)
            {
                return 0;
            }
            Logout(volume);
            return 1;
        }

        /// <summary>
        /// The host logs off a volume: its device lines go, and its folder mount point with them
        /// (the disk leaves the host), kept aside for the next login.
        /// </summary>
        static void Logout(ArrayVolume volume)
        {
            if (volume.Mount == null)
            {
                return;
            }
            List<string[]> devices = Store.Devices();
            List<string[]> gone = devices.FindAll(d => Store.Same(d[0], volume.Mount));
            if (gone.Count == 0)
            {
                return;
            }
            devices.RemoveAll(d => Store.Same(d[0], volume.Mount));
            Store.Write(Store.Shared("devices"), devices);
            List<string[]> mounts = Store.Read(Store.Shared("mountpoints"));
            string[] folder = mounts.Find(m => Store.Same(m[0], volume.Mount));
            if (folder != null)
            {
                mounts.Remove(folder);
                Store.Write(Store.Shared("mountpoints"), mounts);
            }
            List<string[]> loggedOut = Store.Read(Store.Vss("loggedout"));
            foreach (string[] d in gone)
            {
                loggedOut.Add(new string[] { volume.Name, d[0], Store.Cell(d, 1), folder != null ? Store.Cell(folder, 1) : "" });
            }
            Store.Write(Store.Vss("loggedout"), loggedOut);
        }

        public int LoginToTarget(byte[] volumeId, uint volumeIdLength, int flag)
        {
            ArrayVolume volume = ArrayVolume.ByDeviceId(Text(volumeId, volumeIdLength));
            if (volume == null || volume.Has("unreachable") || Store.IsOffline(volume.Name))
            {
                return 0;
            }
            if (!Chap.Check(volume.Group, false))
            {
                Chap.RecordFailure(volume.Group, false, volume.Name);
                return 0;
            }
            List<string[]> loggedOut = Store.Read(Store.Vss("loggedout"));
            List<string[]> back = loggedOut.FindAll(r => r[0] == volume.Name);
            if (back.Count > 0)
            {
                foreach (string[] r in back)
                {
                    Store.AddDevice(Store.Cell(r, 1), Store.Cell(r, 2));
                    if (Store.Cell(r, 3).Length > 0)
                    {
                        Store.AddMountPoint(Store.Cell(r, 1), Store.Cell(r, 3));
                    }
                }
                loggedOut.RemoveAll(r => r[0] == volume.Name);
                Store.Write(Store.Vss("loggedout"), loggedOut);
            }
            return 1;
        }

        public string CloneSnapshot(byte[] snapshotId, uint snapshotIdLength, string location, string mountPoint, int readWrite)
        {
            SnapRecord r = SnapRecord.ByDeviceId(SnapRecord.All(), Text(snapshotId, snapshotIdLength));
            if (r == null || !r.Live)
            {
                throw Store.Error(Store.VSS_E_OBJECT_NOT_FOUND, "No such snapshot on the array.");
            }
            if (!Chap.Check(r.Group, false))
            {
                Chap.RecordFailure(r.Group, false, r.Name);
                throw Store.Error(Store.E_ACCESSDENIED, "CHAP login to group " + r.Group + " failed.");
            }
            CloneRecord c = new CloneRecord();
            c.Id = Guid.NewGuid().ToString();
            c.Snapshot = r.Id;
            c.Name = r.Name + "-clone-" + c.Id.Substring(0, 8);
            c.Group = r.Group;
            c.Legacy = Store.NewLegacyName();
            c.Mount = mountPoint ?? "";
            c.ReadWrite = readWrite != 0;
            c.State = "online";
            List<CloneRecord> clones = CloneRecord.All();
            clones.Add(c);
            CloneRecord.SaveAll(clones);

            // The clone holds what the snapshot holds.
            string from = Store.DataDir(r.Id);
            if (Directory.Exists(from))
            {
                foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
                {
                    string dest = Path.Combine(Store.DataDir(c.Id), file.Substring(from.Length).TrimStart('/', '\\'));
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    File.Copy(file, dest, true);
                }
            }
            if (c.Mount.Length > 0)
            {
                Store.AddMountPoint(c.Mount, c.GuidName);
                Store.SetReadOnly(c.GuidName, !c.ReadWrite);
                Store.AddDevice(c.Mount, c.Legacy);
                Store.Materialize(Store.DataDir(c.Id), c.Mount);
            }
            return c.Legacy;
        }

        public int DeleteSnapshotUsingLegacyName(string legacyName)
        {
            List<CloneRecord> clones = CloneRecord.All();
            CloneRecord c = clones.Find(x => x.State != "deleted" && String.Equals(x.Legacy, legacyName, StringComparison.OrdinalIgnoreCase));
            if (c != null)
            {
                // The mount point stays until the host removes it (DeleteVolumeMountPoint).
                if (c.State == "online" && c.Mount.Length > 0)
                {
                    Store.Unmaterialize(Store.DataDir(c.Id), c.Mount);
                }
                Store.RemoveDevice(c.Legacy);
                if (Directory.Exists(Store.DataDir(c.Id)))
                {
                    Directory.Delete(Store.DataDir(c.Id), true);
                }
                c.State = "deleted";
                CloneRecord.SaveAll(clones);
                return 0;
            }
            // A snapshot broken off its set is still a snapshot on the array.
            List<SnapRecord> records = SnapRecord.All();
            SnapRecord r = records.Find(x => (x.Live || x.State == "broken") && String.Equals(x.Legacy, legacyName, StringComparison.OrdinalIgnoreCase));
            if (r != null)
            {
                Delete(r);
                SnapRecord.SaveAll(records);
                return 0;
            }
            return 2;   // ERROR_FILE_NOT_FOUND
        }

        public int doLogoutUsingLegacyName(string legacyName)
        {
            List<CloneRecord> clones = CloneRecord.All();
            CloneRecord c = clones.Find(x => x.State == "online" && String.Equals(x.Legacy, legacyName, StringComparison.OrdinalIgnoreCase));
            if (c != null)
            {
                if (c.Mount.Length > 0)
                {
                    Store.Unmaterialize(Store.DataDir(c.Id), c.Mount);
                    List<string[]> rows = Store.Read(Store.Shared("mountpoints"));
                    rows.RemoveAll(m => Store.Same(m[0], c.Mount));
                    Store.Write(Store.Shared("mountpoints"), rows);
                }
                Store.RemoveDevice(c.Legacy);
                c.State = "loggedout";
                CloneRecord.SaveAll(clones);
                return 0;
            }
            List<SnapRecord> records = SnapRecord.All();
            SnapRecord r = records.Find(x => (x.Live || x.State == "broken") && String.Equals(x.Legacy, legacyName, StringComparison.OrdinalIgnoreCase));
            if (r != null)
            {
                Unsurface(r);
                SnapRecord.SaveAll(records);
                return 0;
            }
            string[] device = Store.Devices().Find(d => String.Equals(Store.Cell(d, 1), legacyName, StringComparison.OrdinalIgnoreCase));
            ArrayVolume volume = (device == null) ? null : ArrayVolume.ByVolumeName(device[0]);
            if (volume != null)
            {
                Logout(volume);
                return 0;
            }
            return 2;   // ERROR_FILE_NOT_FOUND
        }

        // ---- volumes --------------------------------------------------------------------------------

        public EQL_VOLUME_SUPPORT IsVolumeSupported(Guid providerId, string volumeName, string legacyName, out string volumeNameOnArray)
        {
            volumeNameOnArray = "";
            if (!IsArrayProvider(providerId))
            {
                return 0;
            }
            // A snapshot surfaced on this host (found by its volume name or its device).
            foreach (SnapRecord r in SnapRecord.All())
            {
                if (r.Live && r.Imported && (Store.Same(r.SurfacedName, volumeName)
                    || (!String.IsNullOrEmpty(legacyName) && String.Equals(r.Legacy, legacyName, StringComparison.OrdinalIgnoreCase))))
                {
                    volumeNameOnArray = r.Name;
                    ArrayVolume source = ArrayVolume.ByName(r.Volume);
                    bool unreachable = source != null && source.Has("unreachable");
                    if (r.Kind == "replica")
                    {
                        return unreachable ? EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_UNREACHABLE : EQL_VOLUME_SUPPORT.VSS_VS_SNPSHOT_REPLICA;
                    }
                    return EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT;
                }
            }
            ArrayVolume volume = ArrayVolume.ByVolumeName(volumeName);
            if (volume == null && !String.IsNullOrEmpty(legacyName))
            {
                CloneRecord c = CloneRecord.All().Find(x => x.State == "online" && String.Equals(x.Legacy, legacyName, StringComparison.OrdinalIgnoreCase));
                volume = (c == null) ? null : ArrayVolume.ByName(c.Name);
            }
            if (volume == null)
            {
                return 0;
            }
            volumeNameOnArray = volume.Name;
            if (volume.Clone) return EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE;
            if (volume.Has("unreachable")) return EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_UNREACHABLE;
            if (volume.Has("replica-in-progress")) return EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_IN_PROGRESS;
            if (volume.Has("clone-in-progress")) return EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE_IN_PROGRESS;
            if (volume.Has("ffb-disabled")) return EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_FFB_DISABLED;
            if (volume.Has("replicated")) return EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_REPLICATED;
            return EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE;
        }

        // ---- providers, shadow copies, portals ----------------------------------------------------

        /// <summary>
        /// vss/providers: GUID TAB name TAB version TAB type (hardware|software|system|fileshare).
        /// The array's volumes are served by the hardware providers listed.
        /// </summary>
        static List<_VSS_PROVIDER_PROP> ReadProviders()
        {
            List<_VSS_PROVIDER_PROP> list = new List<_VSS_PROVIDER_PROP>();
            foreach (string[] row in Store.Read(Store.Vss("providers")))
            {
                try
                {
                    _VSS_PROVIDER_PROP p = new _VSS_PROVIDER_PROP();
                    p.m_ProviderId = new Guid(row[0]);
                    p.m_pwszProviderName = Store.Cell(row, 1);
                    p.m_pwszProviderVersion = Store.Cell(row, 2);
                    p.m_eProviderType = (_VSS_PROVIDER_TYPE)Enum.Parse(typeof(_VSS_PROVIDER_TYPE), "VSS_PROV_" + Store.Cell(row, 3).ToUpperInvariant());
                    p.m_ProviderVersionId = WriterDef.Derived("version", p.m_ProviderId + p.m_pwszProviderVersion);
                    p.m_ClassId = WriterDef.Derived("class", p.m_ProviderId.ToString());
                    list.Add(p);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("VSS stand-in: provider line ignored (" + String.Join(" ", row) + "): " + e.Message);
                }
            }
            return list;
        }

        static bool IsArrayProvider(Guid providerId)
        {
            return ReadProviders().Exists(p => p.m_ProviderId == providerId && p.m_eProviderType == _VSS_PROVIDER_TYPE.VSS_PROV_HARDWARE);
        }

        public uint GatherShadowProviderList()
        {
            m_providers = ReadProviders();
            return (uint)m_providers.Count;
        }

        public _VSS_PROVIDER_PROP GetShadowProvider(uint index)
        {
            return m_providers[(int)index];
        }

        public uint GatherShadowCopyList()
        {
            m_shadowCopies = new List<_VSS_SNAPSHOT_PROP>();
            foreach (SnapRecord r in SnapRecord.All())
            {
                if (!r.Live || !r.Imported)
                {
                    continue;
                }
                _VSS_SNAPSHOT_PROP p = new _VSS_SNAPSHOT_PROP();
                p.m_SnapshotId = new Guid(r.Id);
                p.m_SnapshotSetId = new Guid(r.SetId);
                p.m_lSnapshotsCount = r.SetCount;
                p.m_pwszSnapshotDeviceObject = r.SurfacedName.TrimEnd('\\');
                p.m_pwszOriginalVolumeName = r.OriginalVolume;
                p.m_pwszOriginatingMachine = r.Machine;
                p.m_pwszServiceMachine = Environment.MachineName;
                p.m_pwszExposedName = (r.ExposedName.Length > 0) ? r.ExposedName : null;
                p.m_pwszExposedPath = (r.ExposedName.Length > 0 && r.ExposedRemotely) ? r.ExposedName : null;
                p.m_ProviderId = new Guid(r.Provider);
                p.m_lSnapshotAttributes = r.CurrentAttributes;
                p.m_tsCreationTimestamp = r.Created;
                m_shadowCopies.Add(p);
            }
            return (uint)m_shadowCopies.Count;
        }

        public _VSS_SNAPSHOT_PROP GetShadowCopy(uint index)
        {
            return m_shadowCopies[(int)index];
        }

        /// <summary>vss/portals: address TAB group [TAB flags: unreachable, no-control].</summary>
        public void GatherTargetPortals(out uint count)
        {
            m_portals = Store.Read(Store.Vss("portals"));
            count = (uint)m_portals.Count;
        }

        public void GetTargetPortal(uint index, out string address, out EQL_TARGET_PORTAL_STATUS status)
        {
            string[] row = m_portals[(int)index];
            address = row[0];
            string flags = Store.Cell(row, 2).ToLowerInvariant();
            string group = Store.Cell(row, 1);
            if (flags.Contains("unreachable"))
            {
                status = EQL_TARGET_PORTAL_STATUS.EQL_TARGET_PORTAL_DISCOVERY_ERROR_UNREACHABLE;
            }
            else if (!Chap.Check(group.Length > 0 ? group : "default", false))
            {
                status = EQL_TARGET_PORTAL_STATUS.EQL_TARGET_PORTAL_DISCOVERY_SUCCESS_INVALID_CHAP;
            }
            else if (flags.Contains("no-control"))
            {
                status = EQL_TARGET_PORTAL_STATUS.EQL_TARGET_PORTAL_DISCOVERY_SUCCESS_NO_CONTROL_CONNECTIONS;
            }
            else
            {
                status = EQL_TARGET_PORTAL_STATUS.EQL_TARGET_PORTAL_DISCOVERY_SUCCESS;
            }
        }
    }
}
