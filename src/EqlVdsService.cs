using System;
using System.Collections;

using Interop.VDS;

namespace ValvoRa
{
    /// <summary>
    /// Wraps the Virtual Disk Service: the list of its providers, the VDS volume behind a mount
    /// path and the read-only flag of a volume. The provider list and the access paths are read
    /// once and kept until they are marked stale.
    /// </summary>
    public static class EqlVdsService
    {
        private static object s_lock = new object();
        private static IVdsService s_service = null;

        private static ArrayList s_vdsProviders = null;
        private static volatile bool s_vdsProvidersStale = true;

        /// <summary>Access path (normalized, see NormalizePath) to VDS volume id.</summary>
        private static Hashtable s_accessPaths = null;
        private static volatile bool s_accessPathsStale = true;

        /// <summary>Makes the next GetVdsDriveGuid read the volumes' access paths again.</summary>
        public static bool AccessPathsStale
        {
            get { return s_accessPathsStale; }
            set { s_accessPathsStale = value; }
        }

        /// <summary>Makes the next VdsProviders read the providers again.</summary>
        public static bool VdsProvidersStale
        {
            get { return s_vdsProvidersStale; }
            set { s_vdsProvidersStale = value; }
        }

        /// <summary>
        /// The properties (VDS._VDS_PROVIDER_PROP) of every software and hardware provider.
        /// </summary>
        public static ArrayList VdsProviders
        {
            get
            {
                lock (s_lock)
                {
                    if (s_vdsProvidersStale || s_vdsProviders == null)
                    {
                        ArrayList providers = new ArrayList();
                        IEnumVdsObject providerEnum;
                        Service.QueryProviders(
                            (uint)(VDS._VDS_QUERY_PROVIDER_FLAG.VDS_QUERY_SOFTWARE_PROVIDERS | VDS._VDS_QUERY_PROVIDER_FLAG.VDS_QUERY_HARDWARE_PROVIDERS),
                            out providerEnum);
                        foreach (object unknown in Objects(providerEnum))
                        {
                            VDS._VDS_PROVIDER_PROP properties;
                            ((IVdsProvider)unknown).GetProperties(out properties);
                            providers.Add(properties);
                        }
                        s_vdsProviders = providers;
                        s_vdsProvidersStale = false;
                        EqlUtil.DebugMessage("EqlVdsService.VdsProviders > " + providers.Count + " providers");
                    }
                    return s_vdsProviders;
                }
            }
        }

        /// <summary>
        /// Returns the VDS id of the volume mounted at the given path, or Guid.Empty when no
        /// volume has that access path.
        /// </summary>
        public static Guid GetVdsDriveGuid(string mount)
        {
            lock (s_lock)
            {
                if (s_accessPathsStale || s_accessPaths == null)
                {
                    ReadAccessPaths();
                }

                object volumeId = s_accessPaths[NormalizePath(mount)];
                return (volumeId != null) ? (Guid)volumeId : Guid.Empty;
            }
        }

        /// <summary>
        /// Clears (writable) or sets (not writable) the read-only flag of the volume with the
        /// given VDS id.
        /// </summary>
        public static void MakeVolumeWritable(Guid volumeId, bool writable)
        {
            lock (s_lock)
            {
                object unknown;
                Service.GetObject(volumeId, VDS._VDS_OBJECT_TYPE.VDS_OT_VOLUME, out unknown);
                IVdsVolume volume = (IVdsVolume)unknown;

                if (writable)
                {
                    volume.ClearFlags((uint)VDS._VDS_VOLUME_FLAG.VDS_VF_READONLY);
                }
                else
                {
                    volume.SetFlags((uint)VDS._VDS_VOLUME_FLAG.VDS_VF_READONLY, 0);
                }
                EqlUtil.DebugMessage("EqlVdsService.MakeVolumeWritable > " + volumeId + " writable = " + writable);
            }
        }

        /// <summary>The local VDS service, loaded on first use.</summary>
        private static IVdsService Service
        {
            get
            {
                if (s_service == null)
                {
                    IVdsService service;
                    IVdsServiceLoader loader = new VdsServiceLoader();
                    loader.LoadService(null, out service);
                    service.WaitForServiceReady();
                    s_service = service;
                }
                return s_service;
            }
        }

        /// <summary>
        /// Walks software providers, their packs and their volumes and records every access path
        /// of every volume.
        /// </summary>
        private static void ReadAccessPaths()
        {
            Hashtable accessPaths = new Hashtable();
            IEnumVdsObject providerEnum;
            Service.QueryProviders((uint)VDS._VDS_QUERY_PROVIDER_FLAG.VDS_QUERY_SOFTWARE_PROVIDERS, out providerEnum);
            foreach (object provider in Objects(providerEnum))
            {
                IVdsSwProvider swProvider = provider as IVdsSwProvider;
                if (swProvider == null)
                {
                    continue;
                }

                IEnumVdsObject packEnum;
                swProvider.QueryPacks(out packEnum);
                foreach (object pack in Objects(packEnum))
                {
                    IEnumVdsObject volumeEnum;
                    ((IVdsPack)pack).QueryVolumes(out volumeEnum);
                    foreach (object unknown in Objects(volumeEnum))
                    {
                        VDS._VDS_VOLUME_PROP volumeProperties;
                        ((IVdsVolume)unknown).GetProperties(out volumeProperties);

                        string[] paths;
                        int count;
                        ((IVdsVolumeMF)unknown).QueryAccessPaths(out paths, out count);
                        for (int i = 0; i < count; i++)
                        {
                            string key = NormalizePath(paths[i]);
                            if (!accessPaths.ContainsKey(key))
                            {
                                accessPaths.Add(key, volumeProperties.id);
                            }
                        }
                    }
                }
            }
            s_accessPaths = accessPaths;
            s_accessPathsStale = false;
            EqlUtil.DebugMessage("EqlVdsService.ReadAccessPaths > " + accessPaths.Count + " access paths");
        }

        /// <summary>Returns the objects of a VDS enumeration, one at a time.</summary>
        private static ArrayList Objects(IEnumVdsObject objectEnum)
        {
            ArrayList objects = new ArrayList();
            object unknown;
            uint fetched;
            objectEnum.Next(1, out unknown, out fetched);
            while (fetched == 1)
            {
                objects.Add(unknown);
                objectEnum.Next(1, out unknown, out fetched);
            }
            return objects;
        }

        /// <summary>
        /// Access paths compare without case, without a trailing separator and with '/' and '\'
        /// alike, so "E:", "E:\" and "e:\" name one volume.
        /// </summary>
        private static string NormalizePath(string path)
        {
            return path.Replace('/', '\\').TrimEnd('\\').ToUpperInvariant();
        }
    }
}
