// Stand-in for Interop.VDS, the COM interop of the Windows Virtual Disk Service (vds.h): the service
// loader, the service, its providers with their properties, software providers' packs and volumes
// with their access paths and read-only flag. Only the members the snap-in's EqlVdsService calls.
//
// State lives in plain files under $STANDIN_DIR (default ~/.standin), read on every call:
//   vds/providers : input, one provider per line, tab-separated:
//                   <name> <type: SOFTWARE|HARDWARE|VIRTUALDISK> <version> [<flags> [<stripe size flags> [<rebuild priority>]]]
//                   The first SOFTWARE provider is the basic provider: it holds this machine's volumes.
//   volumes       : "<mount path>\t<\\?\Volume{GUID}\>" lines written by the Win32 stand-in (this machine's volumes)
//   mountpoints   : same format, mount points made by the VSS stand-in (more access paths)
//   readonly      : one volume GUID name per line = read-only volumes; SetFlags / ClearFlags write it.
// A volume's VDS object id is the GUID of its volume GUID name; a provider's ids are computed from its name.
//
// Names: the data types (structs, enums) are in namespace VDS, as the type library's own namespace, so the
// snap-in reaches them as VDS._VDS_PROVIDER_PROP; the interfaces and classes are in Interop.VDS.
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace VDS
{
    public enum _VDS_PROVIDER_TYPE
    {
        VDS_PT_UNKNOWN = 0,
        VDS_PT_SOFTWARE = 1,
        VDS_PT_HARDWARE = 2,
        VDS_PT_VIRTUALDISK = 3,
        VDS_PT_MAX = 4
    }

    [Flags]
    public enum _VDS_QUERY_PROVIDER_FLAG
    {
        VDS_QUERY_SOFTWARE_PROVIDERS = 0x1,
        VDS_QUERY_HARDWARE_PROVIDERS = 0x2,
        VDS_QUERY_VIRTUALDISK_PROVIDERS = 0x4
    }

    public enum _VDS_OBJECT_TYPE
    {
        VDS_OT_UNKNOWN = 0,
        VDS_OT_PROVIDER = 1,
        VDS_OT_PACK = 10,
        VDS_OT_VOLUME = 11
    }

    [Flags]
    public enum _VDS_VOLUME_FLAG
    {
        VDS_VF_READONLY = 0x8
    }

    public struct _VDS_PROVIDER_PROP
    {
        public Guid id;
        public string pwszName;
        public Guid guidVersionId;
        public string pwszVersion;
        public _VDS_PROVIDER_TYPE type;
        public uint ulFlags;
        public uint ulStripeSizeFlags;
        public short sRebuildPriority;
    }

    /// <summary>
    /// Only three members are declared here. The real VDS_VOLUME_PROP also carries the volume's
    /// type, status, health, transition state, size and recommended file system.
    /// </summary>
    public struct _VDS_VOLUME_PROP
    {
        public Guid id;
        public uint ulFlags;
        public string pwszName;
    }
}

namespace Interop.VDS
{
    using global::VDS;

    public interface IVdsServiceLoader
    {
        void LoadService(string pwszMachineName, out IVdsService ppService);
    }

    public interface IVdsService
    {
        void WaitForServiceReady();
        void QueryProviders(uint masks, out IEnumVdsObject ppEnum);
        void GetObject(Guid ObjectId, _VDS_OBJECT_TYPE type, out object ppObjectUnk);
    }

    public interface IEnumVdsObject
    {
        void Next(uint celt, out object ppObjectArray, out uint pcFetched);
    }

    public interface IVdsProvider
    {
        void GetProperties(out _VDS_PROVIDER_PROP pProviderProp);
    }

    public interface IVdsSwProvider
    {
        void QueryPacks(out IEnumVdsObject ppEnum);
    }

    public interface IVdsPack
    {
        void QueryVolumes(out IEnumVdsObject ppEnum);
    }

    public interface IVdsVolume
    {
        void GetProperties(out _VDS_VOLUME_PROP pVolumeProperties);
        void SetFlags(uint ulFlags, int bRevertOnClose);
        void ClearFlags(uint ulFlags);
    }

    public interface IVdsVolumeMF
    {
        void QueryAccessPaths(out string[] pwszPathArray, out int plNumberOfAccessPaths);
    }

    /// <summary>The service loader coclass.</summary>
    public class VdsServiceLoader : IVdsServiceLoader
    {
        public void LoadService(string pwszMachineName, out IVdsService ppService)
        {
            if (!string.IsNullOrEmpty(pwszMachineName))
            {
                // Only the local service is stood in for.
                throw new COMException("VDS service on " + pwszMachineName + " is not reachable", unchecked((int)0x800706BA));
            }
            ppService = new VdsService();
        }
    }

    internal class VdsService : IVdsService
    {
        /// <summary>
        /// This returns at once. The real call blocks until the service has finished initializing.
        /// </summary>
        public void WaitForServiceReady()
        {
        }

        public void QueryProviders(uint masks, out IEnumVdsObject ppEnum)
        {
            ArrayList list = new ArrayList();
            foreach (Provider p in Store.ReadProviders())
            {
                uint bit = p.m_prop.type == _VDS_PROVIDER_TYPE.VDS_PT_SOFTWARE ? (uint)_VDS_QUERY_PROVIDER_FLAG.VDS_QUERY_SOFTWARE_PROVIDERS
                    : p.m_prop.type == _VDS_PROVIDER_TYPE.VDS_PT_HARDWARE ? (uint)_VDS_QUERY_PROVIDER_FLAG.VDS_QUERY_HARDWARE_PROVIDERS
                    : p.m_prop.type == _VDS_PROVIDER_TYPE.VDS_PT_VIRTUALDISK ? (uint)_VDS_QUERY_PROVIDER_FLAG.VDS_QUERY_VIRTUALDISK_PROVIDERS
                    : 0;
                if ((masks & bit) != 0)
                {
                    list.Add(p);
                }
            }
            ppEnum = new EnumVdsObject(list);
        }

        public void GetObject(Guid ObjectId, _VDS_OBJECT_TYPE type, out object ppObjectUnk)
        {
            // Only volumes and providers are looked up here, so any other object type, packs
            // included, ends in the not-found error. The real service resolves those types too.
            if (type == _VDS_OBJECT_TYPE.VDS_OT_VOLUME)
            {
                foreach (Volume v in Store.ReadVolumes())
                {
                    if (v.m_id == ObjectId)
                    {
                        ppObjectUnk = v;
                        return;
                    }
                }
            }
            else if (type == _VDS_OBJECT_TYPE.VDS_OT_PROVIDER)
            {
                foreach (Provider p in Store.ReadProviders())
                {
                    if (p.m_prop.id == ObjectId)
                    {
                        ppObjectUnk = p;
                        return;
                    }
                }
            }
            // VDS_E_OBJECT_NOT_FOUND
            throw new COMException("VDS object " + ObjectId + " (" + type + ") not found", unchecked((int)0x80042405));
        }
    }

    internal class EnumVdsObject : IEnumVdsObject
    {
        private readonly ArrayList m_items;
        private int m_next;

        public EnumVdsObject(ArrayList items)
        {
            m_items = items;
        }

        public void Next(uint celt, out object ppObjectArray, out uint pcFetched)
        {
            // As through COM interop, one object is handed out per call.
            if (celt == 0 || m_next >= m_items.Count)
            {
                ppObjectArray = null;
                pcFetched = 0;
                return;
            }
            ppObjectArray = m_items[m_next++];
            pcFetched = 1;
        }
    }

    internal class Provider : IVdsProvider
    {
        public _VDS_PROVIDER_PROP m_prop;

        public void GetProperties(out _VDS_PROVIDER_PROP pProviderProp)
        {
            pProviderProp = m_prop;
        }
    }

    internal class SwProvider : Provider, IVdsSwProvider
    {
        public bool m_isBasic;

        public void QueryPacks(out IEnumVdsObject ppEnum)
        {
            ArrayList packs = new ArrayList();
            if (m_isBasic)
            {
                packs.Add(new Pack());
            }
            ppEnum = new EnumVdsObject(packs);
        }
    }

    internal class Pack : IVdsPack
    {
        public void QueryVolumes(out IEnumVdsObject ppEnum)
        {
            ppEnum = new EnumVdsObject(Store.ReadVolumes());
        }
    }

    internal class Volume : IVdsVolume, IVdsVolumeMF
    {
        public Guid m_id;
        public string m_guidName;
        public ArrayList m_accessPaths = new ArrayList();

        public void GetProperties(out _VDS_VOLUME_PROP pVolumeProperties)
        {
            pVolumeProperties = new _VDS_VOLUME_PROP();
            pVolumeProperties.id = m_id;
            pVolumeProperties.pwszName = m_guidName;
            pVolumeProperties.ulFlags = Store.IsReadOnly(m_guidName) ? (uint)_VDS_VOLUME_FLAG.VDS_VF_READONLY : 0;
        }

        /// <summary>
        /// Only the read-only bit has an effect, and bRevertOnClose is ignored, so the setting
        /// stays in the readonly file until ClearFlags. With that argument set, the real call puts
        /// the flags back once the caller releases the volume.
        /// </summary>
        public void SetFlags(uint ulFlags, int bRevertOnClose)
        {
            if ((ulFlags & (uint)_VDS_VOLUME_FLAG.VDS_VF_READONLY) != 0)
            {
                Store.SetReadOnly(m_guidName, true);
            }
        }

        /// <summary>
        /// As in SetFlags, only the read-only bit is acted on, and any other bit in ulFlags is
        /// ignored, unlike the real call.
        /// </summary>
        public void ClearFlags(uint ulFlags)
        {
            if ((ulFlags & (uint)_VDS_VOLUME_FLAG.VDS_VF_READONLY) != 0)
            {
                Store.SetReadOnly(m_guidName, false);
            }
        }

        public void QueryAccessPaths(out string[] pwszPathArray, out int plNumberOfAccessPaths)
        {
            pwszPathArray = (string[])m_accessPaths.ToArray(typeof(string));
            plNumberOfAccessPaths = pwszPathArray.Length;
        }
    }

    /// <summary>The files in $STANDIN_DIR behind the stand-in.</summary>
    internal static class Store
    {
        private static string Dir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("STANDIN_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".standin");
                }
                return dir;
            }
        }

        private static string[] ReadLines(string name)
        {
            string path = Path.Combine(Dir, name);
            return File.Exists(path) ? File.ReadAllLines(path) : new string[0];
        }

        private static Guid HashGuid(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
            }
        }

        public static ArrayList ReadProviders()
        {
            ArrayList list = new ArrayList();
            bool basicSeen = false;
            foreach (string line in ReadLines(Path.Combine("vds", "providers")))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split('\t');
                string typeName = f.Length > 1 ? f[1].Trim().ToUpperInvariant() : "UNKNOWN";
                if (!typeName.StartsWith("VDS_PT_"))
                {
                    typeName = "VDS_PT_" + typeName;
                }
                _VDS_PROVIDER_PROP prop = new _VDS_PROVIDER_PROP();
                prop.pwszName = f[0].Trim();
                prop.type = (_VDS_PROVIDER_TYPE)Enum.Parse(typeof(_VDS_PROVIDER_TYPE), typeName);
                prop.pwszVersion = f.Length > 2 ? f[2].Trim() : "";
                prop.ulFlags = f.Length > 3 ? ParseUInt(f[3]) : 0;
                prop.ulStripeSizeFlags = f.Length > 4 ? ParseUInt(f[4]) : 0;
                prop.sRebuildPriority = f.Length > 5 ? short.Parse(f[5].Trim()) : (short)0;
                prop.id = HashGuid("provider\t" + prop.pwszName);
                prop.guidVersionId = HashGuid("version\t" + prop.pwszName + "\t" + prop.pwszVersion);

                Provider p;
                if (prop.type == _VDS_PROVIDER_TYPE.VDS_PT_SOFTWARE)
                {
                    SwProvider sw = new SwProvider();
                    sw.m_isBasic = !basicSeen;
                    basicSeen = true;
                    p = sw;
                }
                else
                {
                    p = new Provider();
                }
                p.m_prop = prop;
                list.Add(p);
            }
            return list;
        }

        private static uint ParseUInt(string s)
        {
            s = s.Trim();
            return s.StartsWith("0x", StringComparison.OrdinalIgnoreCase)
                ? Convert.ToUInt32(s.Substring(2), 16)
                : uint.Parse(s);
        }

        /// <summary>This machine's volumes with their access paths, from "volumes" and "mountpoints".</summary>
        public static ArrayList ReadVolumes()
        {
            ArrayList list = new ArrayList();
            Hashtable byName = new Hashtable(StringComparer.OrdinalIgnoreCase);
            foreach (string file in new string[] { "volumes", "mountpoints" })
            {
                foreach (string line in ReadLines(file))
                {
                    string[] f = line.Split('\t');
                    if (f.Length < 2)
                    {
                        continue;
                    }
                    string guidName = f[1].Trim();
                    int open = guidName.IndexOf('{');
                    int close = guidName.IndexOf('}');
                    if (open < 0 || close < open)
                    {
                        continue;
                    }
                    Volume v = (Volume)byName[guidName];
                    if (v == null)
                    {
                        v = new Volume();
                        v.m_guidName = guidName;
                        v.m_id = new Guid(guidName.Substring(open, close - open + 1));
                        byName[guidName] = v;
                        list.Add(v);
                    }
                    if (!v.m_accessPaths.Contains(f[0]))
                    {
                        v.m_accessPaths.Add(f[0]);
                    }
                }
            }
            return list;
        }

        public static bool IsReadOnly(string guidName)
        {
            foreach (string line in ReadLines("readonly"))
            {
                if (string.Equals(line.Trim(), guidName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        public static void SetReadOnly(string guidName, bool readOnly)
        {
            ArrayList kept = new ArrayList();
            foreach (string line in ReadLines("readonly"))
            {
                if (line.Trim().Length > 0 && !string.Equals(line.Trim(), guidName, StringComparison.OrdinalIgnoreCase))
                {
                    kept.Add(line);
                }
            }
            if (readOnly)
            {
                kept.Add(guidName);
            }
            Directory.CreateDirectory(Dir);
            File.WriteAllLines(Path.Combine(Dir, "readonly"), (string[])kept.ToArray(typeof(string)));
        }
    }
}
