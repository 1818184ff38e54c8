using System;
using System.Collections;
using System.Text;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
    /// <summary>
    /// Kind of a VSS writer component (the values Microsoft documents for VSS_COMPONENT_TYPE).
    /// </summary>
    public enum VSS_COMPONENT_TYPE
    {
        VSS_CT_UNDEFINED = 0,
        VSS_CT_DATABASE = 1,
        VSS_CT_FILEGROUP = 2
    }

    /// <summary>
    /// One component of a VSS writer, with the volumes its files lie on.
    /// </summary>
    public class EqlComponent : EqlObject
    {
        public string m_name;
        public string m_caption;
        public string m_logicalPath;
        public string m_fullPath;
        public VSS_COMPONENT_TYPE m_type;
        public bool m_selectableForBackup;
        public EqlWriter m_writer;
        public WMComponent m_wmc = new WMComponent();
        public ArrayList m_subComponents = new ArrayList();
        /// <summary>Volume names (\\?\Volume{GUID}\) of the component's files.</summary>
        public ArrayList m_volumeNameList = new ArrayList();
        public ArrayList m_volumeList = new ArrayList();

        public EqlComponent(EqlWriter owner, IEqlVssComponent componentIntf) : base()
        {
            m_writer = owner;
            m_name = componentIntf.ComponentName;
            m_caption = m_name;
            m_logicalPath = componentIntf.LogicalPath;
            m_selectableForBackup = componentIntf.SelectableForBackup != 0;
            // A component with database or log files is a database; any other holds plain files.
            m_type = (componentIntf.DatabaseCount + componentIntf.LogFileCount > 0) ? VSS_COMPONENT_TYPE.VSS_CT_DATABASE : VSS_COMPONENT_TYPE.VSS_CT_FILEGROUP;
            m_fullPath = (m_logicalPath != null && m_logicalPath.Length > 0) ? m_logicalPath + "\\" + m_name : m_name;

            WMComponent.Create(ref componentIntf, ref m_wmc);

            // The volume list is built here from the files alone; the volume list of the requestor
            // is not used, because building it reads the writers again.
            foreach (string file in m_wmc.GetUniqueFileList())
            {
                string volumeName = VolumeOfFile(file);
                if (volumeName != null && !m_volumeNameList.Contains(volumeName))
                {
                    m_volumeNameList.Add(volumeName);
                    m_volumeList.Add(volumeName);
                }
            }
        }

        /// <summary>
        /// The volume name of the nearest folder above the file that is a volume mount point.
        /// </summary>
        private static string VolumeOfFile(string file)
        {
            char[] separators = new char[] { '\\', '/' };
            string path = file.TrimEnd(separators);
            try
            {
                int cut;
                while ((cut = path.LastIndexOfAny(separators)) >= 0)
                {
                    StringBuilder volumeName = new StringBuilder(256);
                    if (SolbemexStorageApi.GetVolumeNameForVolumeMountPoint(path.Substring(0, cut + 1), volumeName, (uint)volumeName.Capacity))
                    {
                        return volumeName.ToString();
                    }
                    path = path.Substring(0, cut);
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("EqlComponent.VolumeOfFile > Exception caught. " + e);
            }
            return null;
        }

        public override string Name
        {
            get
            {
                return m_name;
            }
        }

        public override string Label
        {
            get
            {
                return m_caption;
            }
        }

        public override int ImageIndex
        {
            get
            {
                return SupportsAnyTypeOfShadowCopy ? (int)ICONS.component_supported : (int)ICONS.component_not_supported;
            }
        }

        public override string ObjectId
        {
            get
            {
                return "Component{" + m_name + "}";
            }
        }

        /// <summary>
        /// True if this component lies below the master in the logical path tree of the same writer.
        /// </summary>
        public bool IsSubcomponentOf(EqlComponent master)
        {
            if (master == null || master == this || master.m_writer != m_writer || m_logicalPath == null)
            {
                return false;
            }
            return m_logicalPath.Equals(master.m_fullPath, StringComparison.OrdinalIgnoreCase)
                || m_logicalPath.StartsWith(master.m_fullPath + "\\", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Mount points of the component's volumes (the volume name where no volume has it).
        /// </summary>
        public ArrayList VolumeListString
        {
            get
            {
                ArrayList mounts = new ArrayList();
                foreach (string volumeName in m_volumeNameList)
                {
                    SolbemexVolume volume = EqlRequestor.FindVolume(volumeName);
                    mounts.Add(volume != null ? volume.m_mount : volumeName);
                }
                return mounts;
            }
        }

        /// <summary>
        /// The component's volumes and those of the components it depends on in other writers.
        /// </summary>
        public ArrayList VolumeListStringWithDependencies
        {
            get
            {
                ArrayList mounts = VolumeListString;
                foreach (EqlDependentComponent dependency in m_wmc.m_DepCompsInOtherWriter)
                {
                    EqlComponent component = EqlRequestor.FindComponent(dependency.m_strCompName);
                    if (component != null && component != this)
                    {
                        foreach (string mount in component.VolumeListString)
                        {
                            if (!mounts.Contains(mount))
                            {
                                mounts.Add(mount);
                            }
                        }
                    }
                }
                return mounts;
            }
        }

        /// <summary>
        /// The component's volumes that are present on this system.
        /// </summary>
        public ArrayList VolumeList
        {
            get
            {
                ArrayList volumes = new ArrayList();
                foreach (string volumeName in m_volumeNameList)
                {
                    SolbemexVolume volume = EqlRequestor.FindVolume(volumeName);
                    if (volume != null && !volumes.Contains(volume))
                    {
                        volumes.Add(volume);
                    }
                }
                return volumes;
            }
        }

        /// <summary>
        /// A copy type is supported when every volume of the component supports it; a component
        /// without volumes on this system supports none.
        /// </summary>
        public bool SupportsAnyTypeOfShadowCopy
        {
            get
            {
                ArrayList volumes = VolumeList;
                bool supported = volumes.Count > 0;
                foreach (SolbemexVolume volume in volumes)
                {
                    supported &= volume.SupportsAnyTypeOfShadowCopy;
                }
                return supported;
            }
        }

        public bool SupportsDifferential
        {
            get
            {
                ArrayList volumes = VolumeList;
                bool supported = volumes.Count > 0;
                foreach (SolbemexVolume volume in volumes)
                {
                    supported &= volume.SupportsDifferential;
                }
                return supported;
            }
        }

        public bool SupportsClone
        {
            get
            {
                ArrayList volumes = VolumeList;
                bool supported = volumes.Count > 0;
                foreach (SolbemexVolume volume in volumes)
                {
                    supported &= volume.SupportsClone;
                }
                return supported;
            }
        }

        public bool SupportsReplica
        {
            get
            {
                ArrayList volumes = VolumeList;
                bool supported = volumes.Count > 0;
                foreach (SolbemexVolume volume in volumes)
                {
                    supported &= volume.SupportsReplica;
                }
                return supported;
            }
        }
    }
}
