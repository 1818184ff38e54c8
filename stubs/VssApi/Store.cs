// Stand-in for the storage vendor's VSS requestor interop: the state of the storage array and of
// VSS, kept as plain tab-separated files in $STANDIN_DIR (read anew on every call).
//   input  : vss/array, vss/writers, vss/providers, vss/portals, vss/chap  (written by the tester)
//   state  : vss/snapshots, vss/clones, vss/offline, vss/loggedout, vss/data/<snapshot id>/
//   shared : volumes (read), devices and mountpoints (lines added and dropped here)
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Interop.SolbemexVssApi
{
    internal static class Store
    {
        // Documented VSS error codes used for the failures below.
        internal const uint VSS_E_BAD_STATE = 0x80042301;
        internal const uint VSS_E_PROVIDER_NOT_REGISTERED = 0x80042304;
        internal const uint VSS_E_OBJECT_NOT_FOUND = 0x80042308;
        internal const uint VSS_E_VOLUME_NOT_SUPPORTED = 0x8004230C;
        internal const uint VSS_E_VOLUME_NOT_SUPPORTED_BY_PROVIDER = 0x8004230E;
        internal const uint E_ACCESSDENIED = 0x80070005;

        internal static COMException Error(uint hr, string message)
        {
            return new COMException(message, unchecked((int)hr));
        }

        internal static string Dir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("STANDIN_DIR");
                if (String.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".standin");
                }
                return dir;
            }
        }

        internal static string Shared(string name)
        {
            return Path.Combine(Dir, name);
        }

        internal static string Vss(string name)
        {
            return Path.Combine(Path.Combine(Dir, "vss"), name);
        }

        /// <summary>Rows of a tab-separated file; blank lines and lines starting with '#' are skipped.</summary>
        internal static List<string[]> Read(string path)
        {
            List<string[]> rows = new List<string[]>();
            if (!File.Exists(path))
            {
                return rows;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                string text = line.TrimEnd('\r');
                if (text.Trim().Length == 0 || text.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                string[] cells = text.Split('\t');
                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i] = cells[i].Trim();
                }
                rows.Add(cells);
            }
            return rows;
        }

        internal static void Write(string path, IEnumerable<string[]> rows)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            StringBuilder sb = new StringBuilder();
            foreach (string[] row in rows)
            {
                sb.Append(String.Join("\t", row)).Append('\n');
            }
            File.WriteAllText(path, sb.ToString());
        }

        internal static string Cell(string[] row, int index)
        {
            return (row.Length > index) ? row[index] : "";
        }

        // ---- names and paths --------------------------------------------------------------

        /// <summary>A path or volume name with '/' separators, no trailing separator, lower case.</summary>
        internal static string Key(string path)
        {
            if (path == null)
            {
                return "";
            }
            return path.Replace('\\', '/').TrimEnd('/').ToLowerInvariant();
        }

        internal static bool Same(string a, string b)
        {
            return a != null && b != null && Key(a) == Key(b);
        }

        /// <summary>A path as this machine's file system wants it.</summary>
        internal static string Local(string path)
        {
            return (Path.DirectorySeparatorChar == '/') ? path.Replace('\\', '/') : path;
        }

        /// <summary>True for a drive letter mount such as "E:\", which has no folder of its own here.</summary>
        internal static bool IsDriveLetter(string mount)
        {
            string m = mount.TrimEnd('\\', '/');
            return m.Length == 2 && m[1] == ':';
        }

        internal static string VolumeGuidName(Guid id)
        {
            return @"\\?\Volume{" + id.ToString() + @"}\";
        }

        // ---- volumes (written by the Win32 stand-in) ----------------------------------------

        internal static string MountOf(string volumeGuidName)
        {
            foreach (string[] row in Read(Shared("volumes")))
            {
                if (Same(Cell(row, 1), volumeGuidName))
                {
                    return row[0];
                }
            }
            foreach (string[] row in Read(Shared("mountpoints")))
            {
                if (Same(Cell(row, 1), volumeGuidName))
                {
                    return row[0];
                }
            }
            return null;
        }

        internal static string GuidNameOf(string mount)
        {
            foreach (string[] row in Read(Shared("volumes")))
            {
                if (Same(row[0], mount))
                {
                    return Cell(row, 1);
                }
            }
            return null;
        }

        /// <summary>The mount of the volume a file lies on (the longest known mount that holds it).</summary>
        internal static string MountHolding(string file)
        {
            string best = null;
            string fileKey = Key(file);
            foreach (string[] row in Read(Shared("volumes")))
            {
                string mountKey = Key(row[0]);
                if ((fileKey.StartsWith(mountKey + "/")) && (best == null || mountKey.Length > Key(best).Length))
                {
                    best = row[0];
                }
            }
            return best;
        }

        /// <summary>The part of a path below a mount, with '/' separators.</summary>
        internal static string Relative(string mount, string file)
        {
            string f = file.Replace('\\', '/');
            return f.Substring(Key(mount).Length).TrimStart('/');
        }

        // ---- devices and mount points (shared with the WMI and Win32 stand-ins) --------------

        internal static List<string[]> Devices()
        {
            return Read(Shared("devices"));
        }

        internal static void AddDevice(string mount, string legacyName)
        {
            List<string[]> rows = Devices();
            rows.RemoveAll(r => Same(r[0], mount));
            rows.Add(new string[] { mount, legacyName });
            Write(Shared("devices"), rows);
        }

        /// <summary>Drops the device lines of a legacy name and returns them.</summary>
        internal static List<string[]> RemoveDevice(string legacyName)
        {
            List<string[]> rows = Devices();
            List<string[]> removed = rows.FindAll(r => String.Equals(Cell(r, 1), legacyName, StringComparison.OrdinalIgnoreCase));
            if (removed.Count > 0)
            {
                rows.RemoveAll(r => String.Equals(Cell(r, 1), legacyName, StringComparison.OrdinalIgnoreCase));
                Write(Shared("devices"), rows);
            }
            return removed;
        }

        /// <summary>Adds a volume to, or drops it from, the shared list of read-only volumes.</summary>
        internal static void SetReadOnly(string volumeGuidName, bool readOnly)
        {
            List<string[]> rows = Read(Shared("readonly"));
            rows.RemoveAll(r => Same(r[0], volumeGuidName));
            if (readOnly)
            {
                rows.Add(new string[] { volumeGuidName });
            }
            Write(Shared("readonly"), rows);
        }

        internal static void AddMountPoint(string mount, string volumeGuidName)
        {
            List<string[]> rows = Read(Shared("mountpoints"));
            rows.RemoveAll(r => Same(r[0], mount));
            rows.Add(new string[] { mount, volumeGuidName });
            Write(Shared("mountpoints"), rows);
        }

        /// <summary>A legacy device name not yet used by any device line or array record.</summary>
        internal static string NewLegacyName()
        {
            int max = 0;
            List<string> names = new List<string>();
            foreach (string[] row in Devices()) names.Add(Cell(row, 1));
            foreach (SnapRecord s in SnapRecord.All()) names.Add(s.Legacy);
            foreach (CloneRecord c in CloneRecord.All()) names.Add(c.Legacy);
            foreach (string[] row in Read(Vss("loggedout"))) names.Add(Cell(row, 2));
            foreach (string name in names)
            {
                int n;
                int at = (name ?? "").ToUpperInvariant().LastIndexOf("PHYSICALDRIVE");
                if (at >= 0 && Int32.TryParse(name.Substring(at + 13), out n) && n > max)
                {
                    max = n;
                }
            }
            return @"\\.\PHYSICALDRIVE" + (max + 1);
        }

        // ---- volume state on the array ------------------------------------------------------

        internal static bool IsOffline(string volumeName)
        {
            return Read(Vss("offline")).Exists(r => r[0] == volumeName);
        }

        internal static void SetOffline(string volumeName, bool offline)
        {
            List<string[]> rows = Read(Vss("offline"));
            rows.RemoveAll(r => r[0] == volumeName);
            if (offline)
            {
                rows.Add(new string[] { volumeName });
            }
            Write(Vss("offline"), rows);
        }

        // ---- snapshot content -----------------------------------------------------------------

        internal static string DataDir(string snapshotId)
        {
            return Vss(Path.Combine("data", snapshotId));
        }

        /// <summary>Copies every file kept under a data folder to the same place below a mount.</summary>
        internal static void Materialize(string dataDir, string mount)
        {
            // A drive-letter mount gets no files copied here, so a snapshot exposed at a drive
            // letter shows none of its content in this stub. A real exposed shadow copy shows the
            // source volume's files as they were when the copy was taken.
            if (!Directory.Exists(dataDir) || IsDriveLetter(mount))
            {
                return;
            }
            string target = Local(mount);
            foreach (string file in Directory.GetFiles(dataDir, "*", SearchOption.AllDirectories))
            {
                string dest = Path.Combine(target, file.Substring(dataDir.Length).TrimStart('/', '\\'));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(file, dest, true);
            }
        }

        /// <summary>Removes from a mount the files a data folder put there, and the folders left empty.</summary>
        internal static void Unmaterialize(string dataDir, string mount)
        {
            if (!Directory.Exists(dataDir) || IsDriveLetter(mount))
            {
                return;
            }
            string target = Local(mount);
            foreach (string file in Directory.GetFiles(dataDir, "*", SearchOption.AllDirectories))
            {
                string rel = file.Substring(dataDir.Length).TrimStart('/', '\\');
                string dest = Path.Combine(target, rel);
                if (File.Exists(dest))
                {
                    File.Delete(dest);
                }
                string dir = Path.GetDirectoryName(dest);
                while (dir != null && dir.Length > target.TrimEnd('/', '\\').Length && Directory.Exists(dir)
                    && Directory.GetFileSystemEntries(dir).Length == 0)
                {
                    Directory.Delete(dir);
                    dir = Path.GetDirectoryName(dir);
                }
            }
        }
    }

    /// <summary>A volume that lies on the array (a line of vss/array).</summary>
    internal class ArrayVolume
    {
        public string Name;
        public string Group;
        public string Mount;
        public string GuidName;
        public bool Clone;             // a clone (or a broken-off snapshot), not a tester's volume
        public List<string> Flags = new List<string>();

        public string DeviceId
        {
            get { return "iqn.standin:" + Group + ":" + Name; }
        }

        public bool Has(string flag)
        {
            return Flags.Contains(flag);
        }

        public bool Replicated
        {
            get { return Has("replicated") || Has("ffb-disabled") || Has("clone-in-progress") || Has("replica-in-progress"); }
        }

        /// <summary>
        /// vss/array: one line per volume on the array:
        /// mount path or \\?\Volume{GUID}\ [TAB array volume name] [TAB group] [TAB flags, comma separated].
        /// </summary>
        internal static List<ArrayVolume> All()
        {
            List<ArrayVolume> list = new List<ArrayVolume>();
            foreach (string[] row in Store.Read(Store.Vss("array")))
            {
                ArrayVolume v = new ArrayVolume();
                if (row[0].StartsWith(@"\\?\"))
                {
                    v.GuidName = row[0];
                    v.Mount = Store.MountOf(row[0]);
                }
                else
                {
                    v.Mount = row[0];
                    v.GuidName = Store.GuidNameOf(row[0]);
                }
                v.Name = Store.Cell(row, 1);
                if (v.Name.Length == 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (char c in row[0].ToLowerInvariant())
                    {
                        sb.Append(Char.IsLetterOrDigit(c) ? c : '-');
                    }
                    v.Name = "vol" + sb.ToString().Trim('-');
                }
                v.Group = Store.Cell(row, 2);
                if (v.Group.Length == 0)
                {
                    v.Group = "default";
                }
                foreach (string flag in Store.Cell(row, 3).Split(','))
                {
                    if (flag.Trim().Length > 0)
                    {
                        v.Flags.Add(flag.Trim().ToLowerInvariant());
                    }
                }
                list.Add(v);
            }
            // Clones, and snapshots broken off their set, are volumes of their own on the array.
            foreach (CloneRecord c in CloneRecord.All())
            {
                if (c.State != "deleted")
                {
                    list.Add(new ArrayVolume { Name = c.Name, Group = c.Group, Mount = c.Mount, GuidName = c.GuidName, Clone = true });
                }
            }
            foreach (SnapRecord s in SnapRecord.All())
            {
                if (s.State == "broken")
                {
                    list.Add(new ArrayVolume { Name = s.Name, Group = s.Group, Mount = s.ExposedName, GuidName = s.SurfacedName, Clone = true });
                }
            }
            return list;
        }

        internal static ArrayVolume ByVolumeName(string volumeName)
        {
            foreach (ArrayVolume v in All())
            {
                if (Store.Same(v.GuidName, volumeName) || Store.Same(v.Mount, volumeName))
                {
                    return v;
                }
            }
            return null;
        }

        internal static ArrayVolume ByName(string name)
        {
            return All().Find(v => v.Name == name);
        }

        internal static ArrayVolume ByDeviceId(string deviceId)
        {
            return All().Find(v => v.DeviceId == deviceId);
        }
    }

    /// <summary>A snapshot (or replica) on the array: a line of vss/snapshots.</summary>
    internal class SnapRecord
    {
        public string Id;              // snapshot id
        public string SetId;           // snapshot set id
        public string Kind;            // differential | clone | replica
        public string Volume;          // array volume name of the source
        public string Group;
        public string OriginalVolume;  // \\?\Volume{GUID}\ of the source
        public string OriginalMount;
        public string State;           // online | offline | deleted | promoted | broken
        public long Created;           // file time
        public int Attributes;         // attributes given at creation
        public bool Imported;          // surfaced in VSS on this host
        public string ExposedName = "";
        public bool ExposedRemotely;
        public string Provider;
        public string Machine;
        public string StoredType = "";
        public int SetCount;
        public string Legacy = "";     // device name while logged in

        public string Name
        {
            get { return Volume + "-" + Id.Substring(0, 8); }
        }

        public string DeviceId
        {
            get { return "iqn.standin:" + Group + ":" + Volume + ":" + new Guid(Id).ToString("N"); }
        }

        public string SurfacedName
        {
            get { return Store.VolumeGuidName(new Guid(Id)); }
        }

        public bool Live
        {
            get { return State != "deleted" && State != "broken"; }
        }

        public int CurrentAttributes
        {
            get
            {
                int a = Attributes;
                if (Imported) a |= (int)_VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_IMPORTED;
                if (ExposedName.Length > 0)
                {
                    a |= (int)(ExposedRemotely ? _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_EXPOSED_REMOTELY
                                               : _VSS_VOLUME_SNAPSHOT_ATTRIBUTES.VSS_VOLSNAP_ATTR_EXPOSED_LOCALLY);
                }
                return a;
            }
        }

        string[] ToRow()
        {
            return new string[] { Id, SetId, Kind, Volume, Group, OriginalVolume, OriginalMount ?? "", State,
                Created.ToString(), Attributes.ToString(), Imported ? "1" : "0", ExposedName, ExposedRemotely ? "1" : "0",
                Provider, Machine, StoredType, SetCount.ToString(), Legacy };
        }

        static SnapRecord FromRow(string[] r)
        {
            SnapRecord s = new SnapRecord();
            s.Id = r[0]; s.SetId = Store.Cell(r, 1); s.Kind = Store.Cell(r, 2); s.Volume = Store.Cell(r, 3);
            s.Group = Store.Cell(r, 4); s.OriginalVolume = Store.Cell(r, 5); s.OriginalMount = Store.Cell(r, 6);
            s.State = Store.Cell(r, 7);
            Int64.TryParse(Store.Cell(r, 8), out s.Created);
            Int32.TryParse(Store.Cell(r, 9), out s.Attributes);
            s.Imported = Store.Cell(r, 10) == "1"; s.ExposedName = Store.Cell(r, 11); s.ExposedRemotely = Store.Cell(r, 12) == "1";
            s.Provider = Store.Cell(r, 13); s.Machine = Store.Cell(r, 14); s.StoredType = Store.Cell(r, 15);
            Int32.TryParse(Store.Cell(r, 16), out s.SetCount);
            s.Legacy = Store.Cell(r, 17);
            return s;
        }

        internal static List<SnapRecord> All()
        {
            return Store.Read(Store.Vss("snapshots")).ConvertAll(FromRow);
        }

        internal static void SaveAll(List<SnapRecord> list)
        {
            Store.Write(Store.Vss("snapshots"), list.ConvertAll(s => s.ToRow()));
        }

        internal static SnapRecord ByDeviceId(List<SnapRecord> list, string deviceId)
        {
            return list.Find(s => s.DeviceId == deviceId);
        }

        internal static SnapRecord ById(List<SnapRecord> list, Guid id)
        {
            return list.Find(s => new Guid(s.Id) == id);
        }
    }

    /// <summary>A clone of a snapshot, a volume of its own on the array: a line of vss/clones.</summary>
    internal class CloneRecord
    {
        public string Id;
        public string Snapshot;   // id of the snapshot it was made from
        public string Name;
        public string Group;
        public string Legacy;
        public string Mount;
        public bool ReadWrite;
        public string State;      // online | deleted | loggedout

        public string GuidName
        {
            get { return Store.VolumeGuidName(new Guid(Id)); }
        }

        internal static List<CloneRecord> All()
        {
            return Store.Read(Store.Vss("clones")).ConvertAll(r => new CloneRecord
            {
                Id = r[0], Snapshot = Store.Cell(r, 1), Name = Store.Cell(r, 2), Group = Store.Cell(r, 3),
                Legacy = Store.Cell(r, 4), Mount = Store.Cell(r, 5), ReadWrite = Store.Cell(r, 6) == "1", State = Store.Cell(r, 7)
            });
        }

        internal static void SaveAll(List<CloneRecord> list)
        {
            Store.Write(Store.Vss("clones"), list.ConvertAll(c => new string[]
                { c.Id, c.Snapshot, c.Name, c.Group, c.Legacy, c.Mount, c.ReadWrite ? "1" : "0", c.State }));
        }
    }
}
