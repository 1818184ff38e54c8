// Stand-in for System.Management (WMI, namespace root\cimv2) as SolbemexWMI.cs uses it:
// ManagementClass.GetInstances, ManagementObject by path with Get, GetRelated and the property
// indexer, for the classes Win32_Volume, Win32_DiskDrive, Win32_PhysicalMedia,
// Win32_DiskPartition and Win32_LogicalDisk.
// The instances describe this machine's volumes: the mounts Mono's Directory.GetLogicalDrives()
// lists and the folder mount points in $STANDIN_DIR/mountpoints, with the names, labels and file
// systems the Win32 stand-in (libwin32_standin.so, stubs/Win32) gives them. A volume's disk is the
// array device that $STANDIN_DIR/devices names for its mount path, else the machine's own block
// device. Every query reads the machine and $STANDIN_DIR afresh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message)
        {
        }
    }

    public class ManagementPath
    {
        internal string m_path;

        public ManagementPath(string path)
        {
            m_path = path;
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private List<ManagementObject> m_objects;

        internal ManagementObjectCollection(List<ManagementObject> objects)
        {
            m_objects = objects;
        }

        public IEnumerator GetEnumerator()
        {
            return m_objects.GetEnumerator();
        }
    }

    public class ManagementClass
    {
        private string m_className;

        public ManagementClass(ManagementPath path)
        {
            m_className = path.m_path;
        }

        public ManagementObjectCollection GetInstances()
        {
            // Only the five classes in s_classes are known here, so any other class name throws,
            // even one that WMI defines in root\cimv2 (Win32_Process, say), whose instances WMI
            // would return.
            if (!Cimv2.IsClass(m_className))
                throw new ManagementException("Invalid class");
            return new ManagementObjectCollection(Cimv2.Select(Cimv2.Build(), m_className));
        }
    }

    public class ManagementObject
    {
        internal string m_className;
        internal Dictionary<string, object> m_properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        internal List<ManagementObject> m_related = new List<ManagementObject>();
        private string m_path;
        private bool m_bound;

        internal ManagementObject(string className, string keyName, string keyValue)
        {
            m_className = className;
            m_path = className + "." + keyName + "=\"" + keyValue.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
            m_properties["__RELPATH"] = m_path;
            m_properties[keyName] = keyValue;
            m_bound = true;
        }

        public ManagementObject(string path)
        {
            m_path = path;
        }

        /// <summary>
        /// Binds the object to the instance its path names, as it is now.
        /// </summary>
        public void Get()
        {
            foreach (ManagementObject o in Cimv2.Build())
            {
                // The path has to equal a built relative path such as Win32_Volume.DeviceID="..."
                // apart from case; WMI parses the path, so it also accepts forms this comparison
                // rejects, such as a namespace prefix or a single-quoted key.
                if (string.Equals(o.m_path, m_path, StringComparison.OrdinalIgnoreCase))
                {
                    m_className = o.m_className;
                    m_properties = o.m_properties;
                    m_related = o.m_related;
                    m_bound = true;
                    return;
                }
            }
            throw new ManagementException("Not found");
        }

        public object this[string propertyName]
        {
            get
            {
                if (!m_bound)
                    Get();
                object value;
                // Only the properties that Build sets exist, so reading any other name throws
                // here; WMI throws only for a name the class does not define, and gives null for a
                // defined property that has no value.
                if (!m_properties.TryGetValue(propertyName, out value))
                    throw new ManagementException("Not found");
                return value;
            }
        }

        public ManagementObjectCollection GetRelated(string relatedClass)
        {
            if (!m_bound)
                Get();
            return new ManagementObjectCollection(Cimv2.Select(m_related, relatedClass));
        }

        internal void Relate(ManagementObject other)
        {
            m_related.Add(other);
            other.m_related.Add(this);
        }
    }

    /// <summary>
    /// Builds the instances of the five classes from the machine and $STANDIN_DIR.
    /// </summary>
    internal static class Cimv2
    {
        [DllImport("win32_standin")]
        private static extern uint GetDriveType(string rootPathName);

        [DllImport("win32_standin")]
        private static extern bool GetVolumeNameForVolumeMountPoint(string mount, StringBuilder volumeName, uint size);

        [DllImport("win32_standin")]
        private static extern bool GetVolumeInformation(string rootPathName, StringBuilder label, uint labelSize,
            ref uint serial, ref uint maxComponentLength, ref uint flags, StringBuilder fileSystem, uint fileSystemSize);

        private static readonly string[] s_classes =
            { "Win32_Volume", "Win32_DiskDrive", "Win32_PhysicalMedia", "Win32_DiskPartition", "Win32_LogicalDisk" };

        private class Volume
        {
            public string m_path;       // as listed (Mono, mountpoints file)
            public string m_key;        // normalised
            public bool m_folderMount;
            public string m_codePath;   // the mount path as the snap-in builds it
        }

        internal static bool IsClass(string name)
        {
            return Array.Exists(s_classes, c => c.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        internal static List<ManagementObject> Select(List<ManagementObject> objects, string className)
        {
            return objects.FindAll(o => o.m_className.Equals(className, StringComparison.OrdinalIgnoreCase));
        }

        private static string StandInFile(string name)
        {
            string dir = Environment.GetEnvironmentVariable("STANDIN_DIR");
            if (string.IsNullOrEmpty(dir))
                dir = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? ".", ".standin");
            return Path.Combine(dir, name);
        }

        private static List<string[]> ReadPairs(string name)
        {
            List<string[]> pairs = new List<string[]>();
            string file = StandInFile(name);
            if (!File.Exists(file))
                return pairs;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] fields = line.Split(new char[] { '\t' }, 2);
                if (fields.Length == 2 && fields[0].Length > 0)
                    pairs.Add(new string[] { fields[0], fields[1].Trim() });
            }
            return pairs;
        }

        // Same normalisation as the Win32 stand-in: '/' separators, no doubled or trailing one.
        private static string Key(string path)
        {
            StringBuilder key = new StringBuilder();
            foreach (char ch in path)
            {
                char c = ch == '\\' ? '/' : ch;
                if (c == '/' && key.Length > 0 && key[key.Length - 1] == '/')
                    continue;
                key.Append(c);
            }
            while (key.Length > 1 && key[key.Length - 1] == '/')
                key.Length--;
            return key.ToString();
        }

        private static string ReadSys(string file)
        {
            try
            {
                return File.Exists(file) ? File.ReadAllText(file).Trim() : "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        // Mount folder -> source device, from /proc/mounts (a later mount hides an earlier one).
        private static Dictionary<string, string> MountSources()
        {
            Dictionary<string, string> sources = new Dictionary<string, string>();
            try
            {
                foreach (string line in File.ReadAllLines("/proc/mounts"))
                {
                    string[] f = line.Split(' ');
                    if (f.Length > 2)
                        sources[Key(Unescape(f[1]))] = Unescape(f[0]);
                }
            }
            catch (Exception)
            {
            }
            return sources;
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 3 < s.Length)
                {
                    sb.Append((char)Convert.ToInt32(s.Substring(i + 1, 3), 8));
                    i += 3;
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }

        private static Volume Container(List<Volume> volumes, Volume v)
        {
            Volume best = null;
            foreach (Volume c in volumes)
            {
                if (c.m_key == v.m_key)
                    continue;
                bool inside = c.m_key == "/" ? v.m_key.StartsWith("/") : v.m_key.StartsWith(c.m_key + "/");
                if (inside && (best == null || c.m_key.Length > best.m_key.Length))
                    best = c;
            }
            return best;
        }

        // A folder mount is named as the snap-in builds it: its container's mount path plus the
        // relative name FindFirstVolumeMountPoint returns, without the trailing backslash.
        private static string CodePath(List<Volume> volumes, Volume v)
        {
            if (v.m_codePath != null)
                return v.m_codePath;
            Volume c = v.m_folderMount ? Container(volumes, v) : null;
            if (c == null)
                return v.m_codePath = v.m_path.TrimEnd('\\');
            string root = CodePath(volumes, c);
            string rel = v.m_key.Substring(c.m_key == "/" ? 1 : c.m_key.Length + 1).Replace('/', '\\');
            return v.m_codePath = root + (root.EndsWith("/") || root.EndsWith("\\") ? "" : "\\") + rel;
        }

        // The disk that holds a partition of this machine ("sda1" -> "sda"), or the device itself.
        private static string DiskOf(string name)
        {
            try
            {
                foreach (string disk in Directory.GetDirectories("/sys/block"))
                    if (Directory.Exists(Path.Combine(disk, name)))
                        return Path.GetFileName(disk);
            }
            catch (Exception)
            {
            }
            return name;
        }

        private static string Hex(string s)
        {
            uint h = 2166136261;
            foreach (char c in s)
                h = (h ^ c) * 16777619;
            return h.ToString("X8");
        }

        private static string Description(uint driveType)
        {
            switch (driveType)
            {
                case 2: return "Removable Disk";
                case 3: return "Local Fixed Disk";
                case 4: return "Network Connection";
                case 5: return "CD-ROM Disc";
                case 6: return "RAM Disk";
                default: return "Unknown";
            }
        }

        internal static List<ManagementObject> Build()
        {
            List<ManagementObject> all = new List<ManagementObject>();

            // The volumes: this machine's mounts as Mono lists them, then the folder mount points
            List<Volume> volumes = new List<Volume>();
            foreach (string mount in Directory.GetLogicalDrives())
                volumes.Add(new Volume { m_path = mount, m_key = Key(mount) });
            foreach (string[] pair in ReadPairs("mountpoints"))
            {
                volumes.RemoveAll(v => v.m_key == Key(pair[0]));
                volumes.Add(new Volume { m_path = pair[0], m_key = Key(pair[0]), m_folderMount = true });
            }

            Dictionary<string, string> arrayDevices = new Dictionary<string, string>();
            foreach (string[] pair in ReadPairs("devices"))
                arrayDevices[Key(pair[0])] = pair[1];
            Dictionary<string, string> sources = MountSources();

            // Win32_Volume, longest mount path first, so that the first volume whose mount path
            // starts a logical disk's name is that disk's own
            List<ManagementObject> volumeObjects = new List<ManagementObject>();
            Dictionary<Volume, ManagementObject> logicalDisks = new Dictionary<Volume, ManagementObject>();
            foreach (Volume v in volumes)
            {
                StringBuilder guid = new StringBuilder(256), label = new StringBuilder(256), fs = new StringBuilder(256);
                uint serial = 0, maxLen = 0, flags = 0;
                if (!GetVolumeNameForVolumeMountPoint(v.m_path, guid, (uint)guid.Capacity))
                    continue;   // no volume (a file mounted over a file)
                GetVolumeInformation(v.m_path, label, (uint)label.Capacity, ref serial, ref maxLen, ref flags, fs, (uint)fs.Capacity);
                uint driveType = GetDriveType(v.m_path);
                ulong capacity = 0, free = 0;
                try
                {
                    DriveInfo drive = new DriveInfo(v.m_key);
                    capacity = (ulong)drive.TotalSize;
                    free = (ulong)drive.AvailableFreeSpace;
                }
                catch (Exception)
                {
                }
                string codePath = CodePath(volumes, v);

                ManagementObject vol = new ManagementObject("Win32_Volume", "DeviceID", guid.ToString());
                // DriveLetter holds the mount path as the snap-in builds it ("/", or a folder path
                // for a folder mount), whereas in WMI it is a letter and colon such as C:, and
                // null for a volume mounted only in a folder.
                vol.m_properties["DriveLetter"] = codePath;
                vol.m_properties["FileSystem"] = fs.ToString();
                vol.m_properties["Label"] = label.ToString();
                vol.m_properties["SystemName"] = Environment.MachineName;
                vol.m_properties["FreeSpace"] = free;
                vol.m_properties["Capacity"] = capacity;
                vol.m_properties["DriveType"] = driveType;
                volumeObjects.Add(vol);

                // Every volume gets a logical disk keyed by its mount path, folder mounts
                // included; WMI keys Win32_LogicalDisk by drive letter (C:) and lists none for a
                // volume that has no letter.
                ManagementObject ld = new ManagementObject("Win32_LogicalDisk", "DeviceID", codePath);
                ld.m_properties["Description"] = Description(driveType);
                ld.m_properties["VolumeName"] = label.ToString();
                ld.m_properties["Size"] = capacity;
                logicalDisks[v] = ld;
            }
            volumeObjects.Sort((a, b) => ((string)b["DriveLetter"]).Length.CompareTo(((string)a["DriveLetter"]).Length));
            all.AddRange(volumeObjects);

            // Disks and their partitions: an array device per devices line, or the block device
            // of a mount of this machine; volumes with neither have no disk
            List<ManagementObject> disks = new List<ManagementObject>();
            Dictionary<string, ManagementObject> diskById = new Dictionary<string, ManagementObject>();
            Dictionary<string, ManagementObject> partitionById = new Dictionary<string, ManagementObject>();
            foreach (Volume v in volumes)
            {
                string legacy, source, diskId, partitionId, diskName = null;
                if (!logicalDisks.ContainsKey(v))
                    continue;
                if (arrayDevices.TryGetValue(v.m_key, out legacy))
                {
                    diskId = legacy;
                    partitionId = legacy;
                }
                else if (!v.m_folderMount && sources.TryGetValue(v.m_key, out source) && source.StartsWith("/dev/"))
                {
                    diskName = DiskOf(Path.GetFileName(source));
                    diskId = "/dev/" + diskName;
                    partitionId = source;
                }
                else
                    continue;

                ManagementObject disk;
                if (!diskById.TryGetValue(diskId, out disk))
                {
                    string sys = diskName == null ? null : "/sys/block/" + diskName;
                    string model = sys == null ? "iSCSI Disk Device" : ReadSys(sys + "/device/model");
                    if (model.Length == 0)
                        model = "Disk Device";
                    else if (sys != null)
                        model = (ReadSys(sys + "/device/vendor") + " " + model).Trim();
                    // The disk's DeviceID is a /dev path or the array device name, not the
                    // \\.\PHYSICALDRIVE0 form that WMI uses; the same text becomes the physical
                    // media's Tag below, where WMI uses that form too.
                    disk = new ManagementObject("Win32_DiskDrive", "DeviceID", diskId);
                    disk.m_properties["Name"] = diskId;
                    disk.m_properties["Caption"] = model;
                    disk.m_properties["Model"] = model;
                    disk.m_properties["Description"] = "Disk drive";
                    disk.m_properties["PNPDeviceID"] = "SCSI\\DISK\\" + (diskName ?? "ARRAY") + "\\" + Hex(diskId);
                    diskById[diskId] = disk;
                    disks.Add(disk);

                    string serial = sys == null ? Hex(diskId) : ReadSys(sys + "/serial");
                    if (serial.Length == 0 && sys != null)
                        serial = ReadSys(sys + "/device/serial");
                    ManagementObject media = new ManagementObject("Win32_PhysicalMedia", "Tag", diskId);
                    media.m_properties["SerialNumber"] = serial;
                    media.Relate(disk);
                    all.Add(media);
                }

                ManagementObject partition;
                if (!partitionById.TryGetValue(partitionId, out partition))
                {
                    int partitionNumber = 0;
                    foreach (ManagementObject o in disk.m_related)
                        if (o.m_className == "Win32_DiskPartition")
                            partitionNumber++;
                    partition = new ManagementObject("Win32_DiskPartition", "DeviceID",
                        "Disk #" + disks.IndexOf(disk) + ", Partition #" + partitionNumber);
                    partition.Relate(disk);
                    partitionById[partitionId] = partition;
                    all.Add(partition);
                }
                logicalDisks[v].Relate(partition);
                all.Add(logicalDisks[v]);
            }
            all.AddRange(disks);
            return all;
        }
    }
}

namespace System.Management.Instrumentation
{
    // The namespace the snap-in's files import; nothing in it is used.
    internal class InstrumentationNamespace
    {
    }
}
