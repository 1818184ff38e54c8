#region using

using System;
using System.Collections;
using System.IO;
using System.ServiceProcess;
using Interop.SolbemexVssApi;
using Microsoft.ManagementConsole;
using System.Management;
using Microsoft.Win32;
using System.Threading;
using System.Drawing;
using System.ComponentModel;
using ValvoRa.Properties;
using System.Windows.Forms;

#endregion


namespace ValvoRa
{
    public class EqlRequestor
    {
        // hash table for converting shadow type from int to string
        public static Hashtable s_shadowTypeMap = new Hashtable();
        // hash table for converting backup type from int to string
        public static Hashtable s_backupTypeMap = new Hashtable();
        // hash table for converting snapshot type from int to string
        public static Hashtable s_snapshotTypeMap = new Hashtable();
        // Hash table for system writers.
        static Hashtable s_systemWriters;
        // Hash table for supported application writers - key is the class ID for a writer, data is a boolean that tells us if the writer natively supports PS Series snapshots
        static Hashtable s_supportedApplicationWriters;

        // place holder for backup interface, the actual interface pointer is created in the 
        // constructor
        public static IEqlVssBackup s_vssBackup = null;

        // Image List for Icon
        public static ImageList s_iconImageList = null;

        // cached lists
        static ArrayList s_shadowProviders = null;
        static ArrayList s_writersReportedByVss = null;
        static ArrayList s_volumes = null;
        static ArrayList s_collections = null;
        static ArrayList s_shadows = null;

        // stale flags
        static volatile bool s_shadowProvidersStale = true;
        static volatile bool s_writersStale = true;
        static volatile bool s_volumesStale = true;
        static volatile bool s_collectionsStale = true;
        static volatile bool s_shadowsStale = true;

        // flag to remember if the snapshot creation is launched by the scheduler
        public static bool s_launchedByScheduler = false;

        // static constants used to detect supported application writers
        public static readonly Guid SQL2005Writer = new Guid("a65faa63-5ea8-4ebc-9dbd-a0c4db26912a");
        public static readonly Guid SQL2000Writer = new Guid("F8544AC1-0611-4FA5-B04B-F7EE00B03277");

        static EqlRequestor()
        {
            // log some useful information.
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = assembly.GetName();

            string assemblyPath = assemblyName.CodeBase;
            if (assemblyPath.StartsWith("file:///", StringComparison.CurrentCultureIgnoreCase))
            {
                assemblyPath = assemblyPath.Substring(8);
            }
            DateTime assemblyTimeStamp = System.IO.File.GetLastWriteTime(assemblyPath);

            EqlUtil.DebugMessage("EqlRequestor > Started.   Version: " + assemblyName.Version.ToString() + "   Build Date: " + assemblyTimeStamp.ToLocalTime());

            // Initialize hash table for converting shadow type from int to string
            s_shadowTypeMap.Add(_VSS_SHADOW_TYPE.VSS_SHADOW_TYPE_UNDEFINED, ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_UNDEF);
            s_shadowTypeMap.Add(_VSS_SHADOW_TYPE.VSS_SHADOW_TYPE_PERSISTENT, ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_PERS);
            s_shadowTypeMap.Add(_VSS_SHADOW_TYPE.VSS_SHADOW_TYPE_TRANSIENT, ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_TRANS);
            s_shadowTypeMap.Add(_VSS_SHADOW_TYPE.VSS_SHADOW_TYPE_AUTO_RECOVERED, ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_AUTO);

            // Initialize hash table for converting snapshot type from int to string
            s_snapshotTypeMap.Add(_EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL, ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_DIFF);
            s_snapshotTypeMap.Add(_EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_CLONE, ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_CLONE);
            s_snapshotTypeMap.Add(_EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA, ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_REPLICA);

            ArrayList backupTypeList = EQL_VSS_BACKUP_TYPE_INFO.GetAllVSSBackupTypes();
            foreach (EQL_VSS_BACKUP_TYPE_INFO info in backupTypeList)
            {
                s_backupTypeMap.Add(info.backupType, info.backupTypeName);
            }

            //
            // initialize system writers hash table.  this hash is used to map writer guids to writer names for the system writers.
            //
            s_systemWriters = new Hashtable(new EqlCaseInSensitiveComparer());
            s_systemWriters.Add(new Guid("{E8132975-6F93-4464-A53E-1050253AE220}"), "system writer");
            s_systemWriters.Add(new Guid("{AFBAB4A2-367D-4D15-A586-71DBB18F8485}"), "registry writer");
            s_systemWriters.Add(new Guid("{542DA469-D3E1-473C-9F4F-7847F01FC64F}"), "COM+REGDB writer");
            s_systemWriters.Add(new Guid("{a6ad56c2-b509-4e6c-bb19-49d8f43532f0}"), "WMI writer");
            s_systemWriters.Add(new Guid("{eee8c692-67ed-4250-8d86-390603070d00}"), "Event Log writer");
            s_systemWriters.Add(new Guid("{5D3C3E01-0297-445B-AA81-A48D7151E235}"), "removable storage manager");
            s_systemWriters.Add(new Guid("{4969D978-BE47-48B0-B100-F328F07AC1E0}"), "BITS writer");
            s_systemWriters.Add(new Guid("{59b1f0cf-90ef-465f-9609-6ca8b2938366}"), "IIS Metabase Writer");
            s_systemWriters.Add(new Guid("{12ce4370-5bb7-4c58-a76a-e5d5097e3674}"), "FSRM Writer");
            s_systemWriters.Add(new Guid("{d76f5a28-3092-4589-ba48-2958fb88ce29}"), "FRS Writer");
            s_systemWriters.Add(new Guid("{b2014c9e-8711-4c5c-a5a9-3cf384484757}"), "NTDS");

            // wmi writers
            s_systemWriters.Add(new Guid("{CD3F2362-8BEF-46C7-9181-D62844CDC062}"), "MS Search Service Writer");
            s_systemWriters.Add(new Guid("{ABAD5BC2-B509-4E6C-BB19-49D8F43532F0}"), "WMI Writer");

            // new guid defs found in windows 2008
            s_systemWriters.Add(new Guid("{BE000CBE-11FE-4426-9C58-531AA6355FC4}"), "ASR Writer");
            s_systemWriters.Add(new Guid("{4DC3BDD4-AB48-4D07-ADB0-3BEE2926FD7F}"), "Shadow copy optimization writer");
            s_systemWriters.Add(new Guid("{41e12264-35d8-479b-8e5c-9b23d1dad37e}"), "Cluster Service Writer");

            //
            // initialize supported application types
            // key is the class ID for the application's writer
            // data is a bool value indicating if the application has native support for PS Series snapshots
            //
            s_supportedApplicationWriters = new Hashtable(new EqlCaseInSensitiveComparer());
            s_supportedApplicationWriters.Add(new Guid("{a65faa63-5ea8-4ebc-9dbd-a0c4db26912a}"), true);	// SQL2005
            s_supportedApplicationWriters.Add(new Guid("{F8544AC1-0611-4FA5-B04B-F7EE00B03277}"), true);	// SQL2000

            // add experimental system & application writers if any
            AddExperimentalWritersFromRegistry();

            //
            // Create the backup object and setup for administration duties
            //
            s_vssBackup = new CEqlVssBackupClass();
            s_vssBackup.InitializeForAdministration();

            //
            // load icons
            //
            LoadIcons();
        }

        ~EqlRequestor()
        {
        }

        private static void LoadIcons()
        {
            try
            {
                String[] iconNames = Enum.GetNames(typeof(ICONS));
                System.Reflection.Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                System.IO.Stream iconFile;
                Icon icon;
                s_iconImageList = new ImageList();

                // Loop thru all available icon entries, storing the icon in the ImageList
                foreach (String s in iconNames)
                {
                    iconFile = thisExe.GetManifestResourceStream("ValvoRa.images." + s + ".ico");
                    icon = new Icon(iconFile);
                    s_iconImageList.Images.Add(icon);
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("LoadIcons > Exception Caught." + e.ToString());
            }
        }

        private static void AddExperimentalWritersFromRegistry()
        {
            try
            {
                // First open the root key and see if there are any sub keys to support the 
                // system writers.  Each sub key represents the guid value for the supported
                // system writer
                RegistryKey systemWriterRootKey = Registry.LocalMachine.OpenSubKey(EqlSettings.s_enableSystemWriterKey);
                if (systemWriterRootKey != null)
                {
                    foreach (String systemWriterName in systemWriterRootKey.GetSubKeyNames())
                    {
                        EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > Found system writer key '" + systemWriterName + "'");

                        try
                        {
                            Guid systemWriterGuid = new Guid(systemWriterName);

                            // ignore invalid guids
                            if (!systemWriterGuid.Equals(Guid.Empty))
                            {
                                // Check if writer is already supported
                                // ignore duplicates
                                if (s_systemWriters.Contains(systemWriterGuid))
                                {
                                    EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > System writer already exists. '" + systemWriterName + "'");
                                }
                                else if (s_supportedApplicationWriters.Contains(systemWriterGuid))
                                {
                                    EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > System writer already exists as application writer. '" + systemWriterName + "'");
                                }
                                // add the writer, we don't really need the name to the writer
                                // the dislay name is loaded from the writer metadata
                                else
                                {
                                    EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > System writer added '" + systemWriterName + "'");
                                    s_systemWriters.Add(systemWriterGuid, "");
                                }
                            }
                            else
                            {
                                EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > registry key ignored because of invalid format. '" + systemWriterName + "'");
                            }
                        }
                        catch (Exception e)
                        {
                            EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > registry key ignored because of exception. " + e);
                        }
                    }

                    // cleanup
                    systemWriterRootKey.Close();
                }

                // Then open the root key and see if there are any sub keys to support the 
                // application writers.  Each sub key represents the guid value for the supported
                // application writer.  for each of these there should be an additional string
                // property called "NativeSupport" that should be set to true if the application
                // has native support for PS Series snapshots
                RegistryKey applicationWriterRootKey = Registry.LocalMachine.OpenSubKey(EqlSettings.s_enableApplicationWriterKey);
                if (applicationWriterRootKey != null)
                {
                    foreach (String applicationWriterName in applicationWriterRootKey.GetSubKeyNames())
                    {
                        EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > Found application writer key '" + applicationWriterName + "'");

                        try
                        {
                            Guid applicationWriterGuid = new Guid(applicationWriterName);

                            // ignore invalid guids
                            if (!applicationWriterGuid.Equals(Guid.Empty))
                            {
                                // Get the writer options sub key
                                RegistryKey applicationWriterOptionsKey = applicationWriterRootKey.OpenSubKey(applicationWriterName);
                                if (applicationWriterOptionsKey != null)
                                {
                                    // get the native support flag
                                    Boolean nativeSupport = Convert.ToBoolean(applicationWriterOptionsKey.GetValue(ValvoRa.Properties.InternalResources.REG_VALUE_NATIVE_SUPPORT));

                                    // Check if the writer is already supported
                                    // ignore duplicates
                                    if (s_supportedApplicationWriters.Contains(applicationWriterGuid))
                                    {
                                        EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > application writer already exists. '" + applicationWriterName + "'");
                                    }
                                    else if (s_systemWriters.Contains(applicationWriterGuid))
                                    {
                                        EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > application writer already exists as system writer. '" + applicationWriterName + "'");
                                    }
                                    // add the writer
                                    else
                                    {
                                        s_supportedApplicationWriters.Add(applicationWriterGuid, nativeSupport);
                                        EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > application writer added '" + applicationWriterName + "' Native support=" + nativeSupport.ToString());
                                    }
                                }
                            }
                            else
                            {
                                EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > registry key ignored because of invalid format. '" + applicationWriterName + "'");
                            }
                        }
                        catch (Exception e)
                        {
                            EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > registry key ignored because of exception. " + e);
                        }
                    }

                    // cleanup
                    applicationWriterRootKey.Close();
                }
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("AddExperimentalWritersFromRegistry > Exception caught. " + ex);
            }
        }

        public static bool IsSQLWriter(Guid writerGuid)
        {
            try
            {
                if (writerGuid.Equals(Guid.Empty))
                {
                    EqlUtil.DebugMessage("IsSQLWriter > Empty GUID was ignored.");
                    return false;
                }

                // check for the writer guid
                if (writerGuid.Equals(SQL2005Writer) || writerGuid.Equals(SQL2000Writer))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("IsSQLWriter > Exception cught. " + e);
                return false;
            }
        }

        public static bool IsSupportedApplicationWriter(Guid writerGUID)
        {
            Boolean fakeOutParameter = false;
            return IsSupportedApplicationWriter(writerGUID, ref fakeOutParameter);
        }

        public static bool IsSupportedApplicationWriter(Guid writerGUID, ref Boolean bNativeSupport)
        {
            try
            {
                if (writerGUID.Equals(Guid.Empty))
                {
                    EqlUtil.DebugMessage("IsSupportedApplicationWriter > Empty GUID was ignored.");
                    return false;
                }

                // try to find the writer in the collection of supported writers
                if (s_supportedApplicationWriters.ContainsKey(writerGUID))
                {
                    bNativeSupport = Convert.ToBoolean(s_supportedApplicationWriters[writerGUID]);
                    return true;
                }
                else
                {
                    bNativeSupport = false;
                    return false;
                }
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("IsSupportedApplicationWriter > Exception caught. " + ex);
                return false;
            }
        }

        public static bool IsSystemWriter(Guid writerGUID)
        {
            try
            {
                if (writerGUID.Equals(Guid.Empty))
                {
                    EqlUtil.DebugMessage("IsSystemWriter > Empty GUID was ignored.");
                    return false;
                }

                // try to find the writer in the collection of supported writers
                //
                if (s_systemWriters.ContainsKey(writerGUID))
                {
                    EqlUtil.DebugMessage("IsSystemWriter > Writer is supported " + writerGUID.ToString());
                    return true;
                }
                else
                {
                    EqlUtil.DebugMessage("IsSystemWriter > Writer is NOT supported " + writerGUID.ToString());
                    return false;
                }
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("IsSystemWriter > Exception caught. " + ex);
                return false;
            }
        }

        public static SolbemexShadow DoBackup(EqlCollection collection, SolbemexWaitDialog progressDialog, string strScheduleID)
        {
            EqlUtil.DebugMessage("DoBackup > Called.");

            // Save flag for later use, just in case its changed before the selected components are queried.
            bool bSuspendWriters = collection.SuspendWriters;

            // Create backup object & initialize for backup
            IEqlVssBackup backup = new CEqlVssBackupClass();
            SolbemexShadow eqlShadow = null;

            try
            {
                EqlUtil.DebugMessage("DoBackup > calling InitializeForBackup..");

                // Initialize for backup
                backup.InitializeForBackup(
                    bSuspendWriters ? 1 : 0,
                    (collection.m_bootableSystemState ? 1 : 0),
                    collection.m_eqlSnapshotType,
                    collection.m_shadowType,
                    collection.m_backupType,
                    (collection.m_bRollbackAutoRecovery ? 1 : 0)
                );

                if (bSuspendWriters)
                {
                    // Gather writer metadata
                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_GET_WRTR_INFO;
                    backup.GatherWriterMetadata();
                }

                // Create shadow copy set
                Guid snapshotSetID = backup.StartSnapshotSet();

                // Get selected volumes
                ArrayList components = collection.Components;
                ArrayList volumes = collection.Volumes;

                if (bSuspendWriters)
                {
                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_READ_WRTR_DEPN;

                    // loop thru supported writers
                    foreach (EqlComponent component in components)
                    {
                        if (component.m_selectableForBackup)
                        {
                            EqlUtil.DebugMessage("DoBackup > Adding component " + component.Label + " to the shadow copy set...");
                            if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_ADD_COMP + component.Label + ValvoRa.Properties.Resources.MSG_PROGRS_ADD_END;
                            backup.AddComponent(component.m_writer.m_instanceId, component.m_writer.m_classId, (uint)component.m_type, component.m_logicalPath, component.m_name);
                        }
                        else
                        {
                            EqlUtil.DebugMessage("DoBackup > Component '" + component.Label + "' ignored because its not selectable for backup.");
                        }
                    }
                }

                // create adds an array for volumes
                ArrayList volumeGUIDs = new ArrayList();

                // loop thru volumes, capturing there GUIDs
                foreach (SolbemexVolume volume in volumes)
                {
                    EqlUtil.DebugMessage("DoBackup > Adding volume " + volume.Label + " to the shadow copy set...");
                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_ADD_VOL + volume.Label + ValvoRa.Properties.Resources.MSG_PROGRS_ADD_END;

                    Guid volumeGUID = backup.AddVolume(volume.m_volumeName, collection.m_providerId);
                    volumeGUIDs.Add(volumeGUID);
                }

                if (bSuspendWriters)
                {
                    // Prepare writers for backup
                    EqlUtil.DebugMessage("DoBackup > Preparing writers...");
                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_PREP_WRTR;
                    backup.PrepareForBackup();
                    CheckWriterStatus(backup);
                }

                // Create the snapshot
                if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_CREATE_COPY_SET;
                EqlUtil.DebugMessage("DoBackup > Creating shadow copy set...");
                backup.DoSnapshotSet();

                if (bSuspendWriters)
                {
                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_COMPLETE_OP;

                    foreach (EqlComponent component in components)
                    {
                        if (component.m_selectableForBackup)
                        {
                            backup.SetBackupSucceeded(component.m_writer.m_instanceId, component.m_writer.m_classId, (uint)component.m_type, component.m_logicalPath, component.m_name, 1);
                        }
                    }
                }

                EqlUtil.DebugMessage("DoBackup > Saving new backup document...");
                if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_SAVE_BCKUP_DOC;

                String shadowFolder = EqlSettings.s_backupDocumentFolder + "\\" + collection.ShadowFolder;
                string strExtension = collection.m_shadowType != _VSS_SHADOW_TYPE.VSS_SHADOW_TYPE_TRANSIENT ? ".imported" : ".bcd";
                String shadowPath = shadowFolder + "\\" + snapshotSetID.ToString() + strExtension;
                Directory.CreateDirectory(shadowFolder);

                // Get the new XML document version of the shadow set.
                String xmlDoc = backup.SaveAsXML();

                // If its a replica, then inject the replica tag
                if (collection.m_eqlSnapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
                    xmlDoc = xmlDoc.Insert(0, Properties.InternalResources.TAG_COMMENT_REPLICA);

                // Check to see if we are going to include the writer metadata document.  this is done if
                // we include one of our supported application writers including SQL
                foreach (EqlComponent component in components)
                {
                    if (IsSupportedApplicationWriter(component.m_writer.m_classId))
                    {
                        string writerMetadataComment = Properties.InternalResources.TAG_COMMENT_BEGIN + component.m_writer.m_metadataXML + Properties.InternalResources.TAG_COMMENT_END + "\n\r";
                        xmlDoc = xmlDoc.Insert(0, writerMetadataComment);
                        break;
                    }
                }

                // inject the volume mapping info at the top of the doc
                foreach (SolbemexVolume volume in volumes)
                {
                    string volMappingStr =
                           Properties.InternalResources.TAG_COMMENT_BEGIN
                         + Properties.InternalResources.TAG_VSS_VOL_MAPPING_BEGIN
                         + Properties.InternalResources.TAG_VOL_LABEL_BEGIN
                         + volume.Label
                         + Properties.InternalResources.TAG_VOL_LABEL_END
                         + Properties.InternalResources.TAG_VSS_VOL_NAME_BEGIN
                         + volume.m_volumeName
                         + Properties.InternalResources.TAG_VSS_VOL_NAME_END
                         + Properties.InternalResources.TAG_PSA_VOL_NAME_BEGIN
                         + volume.m_volumeNameOnPSA
                         + Properties.InternalResources.TAG_PSA_VOL_NAME_END
                         + Properties.InternalResources.TAG_VSS_VOL_MAPPING_END
                         + Properties.InternalResources.TAG_COMMENT_END
                         + "\n\r";

                    xmlDoc = xmlDoc.Insert(0, volMappingStr);
                }

                EqlUtil.DebugMessage("DoBackup > Found User Comment = " + collection.m_user_comment);

                // Clean the GUID to provide a clean ID for BCD
                String GUID = Path.GetDirectoryName(shadowPath);
                Int32 index = GUID.LastIndexOf(Path.DirectorySeparatorChar);

                // Prepend the DOC info string
                String DOCInfoStr =
                      Properties.InternalResources.TAG_COMMENT_BEGIN
                    + Properties.InternalResources.TAG_DOC_INFO_BEGIN

                    + Properties.InternalResources.TAG_USER_BEGIN
                    + Environment.UserName
                    + Properties.InternalResources.TAG_USER_END

                    + Properties.InternalResources.TAG_HOST_BEGIN
                    + Environment.MachineName
                    + Properties.InternalResources.TAG_HOST_END

                    + Properties.InternalResources.TAG_DOMAIN_BEGIN
                    + Environment.UserDomainName
                    + Properties.InternalResources.TAG_DOMAIN_END

                    + Properties.InternalResources.TAG_SCHEDULE_ID_BEGIN
                    + strScheduleID
                    + Properties.InternalResources.TAG_SCHEDULE_ID_END

                    + Properties.InternalResources.TAG_USER_DATA_BEGIN
                    + collection.m_user_comment
                    + Properties.InternalResources.TAG_USER_DATA_END

                    + Properties.InternalResources.TAG_OBJECT_ID_BEGIN
                    + GUID.Substring(index + 1)
                    + Properties.InternalResources.TAG_OBJECT_ID_END

                    + Properties.InternalResources.TAG_DOC_VER_BEGIN
                    + Convert.ToInt32(DOCInfo.DOCVersion.HIT_3_0)
                    + Properties.InternalResources.TAG_DOC_VER_END

                    + Properties.InternalResources.TAG_DOC_INFO_END
                    + Properties.InternalResources.TAG_COMMENT_END

                    + "\n\r";

                xmlDoc = xmlDoc.Insert(0, DOCInfoStr);

                EqlUtil.WriteDocument(shadowPath, xmlDoc);

                // Create SolbemexShadow object
                eqlShadow = new SolbemexShadow(collection.ShadowFolder, shadowPath);
                if (s_shadows != null)
                    s_shadows.Add(eqlShadow);

                EqlUtil.DebugMessage("DoBackup > Done.");
            }
            finally
            {
                // We must release the writer metadata before finishing the backup
                if (bSuspendWriters)
                {
                    try
                    {
                        backup.FreeWriterMetadata();
                        backup.FinishBackup(eqlShadow != null ? 1 : 0);
                    }
                    catch (Exception e)
                    {
                        EqlUtil.DebugMessage("DoBackup > Exception Caught. " + e);
                    }
                }
            }

            return eqlShadow;
        }

        public static void DoRestore(SolbemexShadow eqlShadow, EqlShadowNode shadowNode, string documentPath, SolbemexWaitDialog progressDialog, bool bAdditionalRestores)
        {
            EqlUtil.DebugMessage("DoRestore > Called");

            bool bWriterRestore = true;

            //
            // read backup document, and parse components
            //

            String xmlDoc = EqlUtil.ReadDocument(documentPath);
            IEqlVssBackup backup = new CEqlVssBackupClass();

            if (!eqlShadow.Loaded)
            {
                EqlUtil.DebugMessage("DoRestore > Parsing backup document");
                eqlShadow.ParseBackupDocument(xmlDoc);
            }

            if (eqlShadow.m_devices == null || eqlShadow.m_devices.GetDeviceIDCnt() == 0)
            {
                EqlUtil.DebugMessage("DoRestore > Restore failed. Unable to parse backup document. No devices found.");
                if (progressDialog != null)
                {
                    progressDialog.Operation = ValvoRa.Properties.Resources.MSG_ERR_REST_BCKUP + documentPath;
                    progressDialog.WaitForUser();
                }
                return;
            }
            EqlUtil.DebugMessage("DoRestore > Device Count in BCD = " + eqlShadow.m_devices.GetDeviceIDCnt());

            // Initialize for restore
            if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_INIT_RESTORE;
            backup.InitializeForRestore(xmlDoc);
            EqlUtil.DebugMessage("DoRestore > Initialization for Restore done.");

            if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_READ_BCKUP_DOC;
            EqlUtil.DebugMessage("DoRestore > Setting Restore Components");
            backup.SetRestoreComponents(bAdditionalRestores ? 1 : 0);
            CheckWriterStatus(backup);


            // Ready for restore
            if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_PREP_RESTORE;
            EqlUtil.DebugMessage("DoRestore > Preparing for Restore");
            backup.PreRestore();
            CheckWriterStatus(backup);

            // Sleep for 4 seconds so that writers can taken offline safely
            Thread.CurrentThread.Join(4000);

            // Logoff from snapshots on the host
            for (int j = 0; j < eqlShadow.m_devices.GetDeviceIDCnt(); j++)
            {
                byte[] volID = eqlShadow.m_devices.GetVolID(j);
                String snapstr = eqlShadow.GetSnapshotVolumeName(j);
                if (volID == null)
                {
                    if (progressDialog != null)
                    {
                        progressDialog.Operation = ValvoRa.Properties.Resources.MSG_ERR_REST_CORRUPT_BCKUP + documentPath;
                        progressDialog.WaitForUser();
                    }
                    return;
                }

                while (true)
                {
                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_SET_VOL + snapstr + ValvoRa.Properties.Resources.MSG_PROGRS_OFFLINE_ON_HOST;
                    EqlUtil.DebugMessage("DoRestore > Setting Volume " + snapstr + " offline on the host");
                    int logoutvol = backup.LogoutFromTarget(volID, Convert.ToUInt32(volID.Length));

                    if (logoutvol != 0)
                        break;

                    // Give the user the ability to cancel or retry
                    if (progressDialog != null)
                        progressDialog.Close();

                    String strMsg = snapstr + ValvoRa.Properties.Resources.MSG_VOL_IN_USE;
                    DialogResult result = shadowNode.ShowMessage(strMsg, ValvoRa.Properties.Resources.MSG_ERR_FAILED_LOG_OFF, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation);

                    if (result == DialogResult.Abort)
                    {
                        EqlUtil.DebugMessage("DoRestore > Cancelled by User.");
                        return;
                    }

                    // show wait dialog again
                    if (progressDialog != null)
                        progressDialog.ShowAgain();

                    if (result == DialogResult.Ignore)
                    {
                        EqlUtil.DebugMessage("DoRestore > Error ignored by the user.");
                        break;
                    }

                    EqlUtil.DebugMessage("DoRestore > Failed to take volume off line, retrying.");
                }
            }

            // Give surfaced volumes a chance to get removed.
            if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_PNP_WAIT;
            EqlUtil.DebugMessage("DoRestore > Waiting 10 sec. for PNP to notice device removal");
            Thread.CurrentThread.Join(10000);

            //
            //Offline the volumes on the PSA
            //
            try
            {
                for (int i = 0; i < eqlShadow.m_devices.GetDeviceIDCnt(); i++)
                {
                    byte[] volumeID = eqlShadow.m_devices.GetVolID(i);
                    byte[] snapID = eqlShadow.m_devices.GetSnapID(i);
                    String snapstr = eqlShadow.GetSnapshotVolumeName(i);

                    if (volumeID == null || snapID == null)
                    {
                        if (progressDialog != null)
                        {
                            progressDialog.Operation = ValvoRa.Properties.Resources.MSG_ERR_REST_83 + documentPath;
                            progressDialog.WaitForUser();
                        }
                        return;
                    }

                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_SET_VOL + snapstr + ValvoRa.Properties.Resources.MSG_PROGRS_OFFLINE_ON_PSA;
                    EqlUtil.DebugMessage("DoRestore > Setting Volume " + snapstr + " offline in PS Series group");
                    Int64 offlinevol = backup.SetVolumeOnlineOffline(0, volumeID, Convert.ToUInt32(volumeID.Length));
                    if (offlinevol != 0)
                    {
                        String errorString = ValvoRa.Properties.Resources.MSG_ERR_REST_OFFLINE_PSA + snapstr + ValvoRa.Properties.Resources.MSG_ERR_REST_OFFLINE_PSA_END + ValvoRa.Properties.Resources.MSG_ERR_HR + offlinevol + EqlUtil.GetErrorMsg(offlinevol);
                        EqlUtil.DebugMessage(errorString);
                        if (progressDialog != null)
                        {
                            progressDialog.Operation = errorString;
                            progressDialog.WaitForUser();
                        }
                        return;
                    }

                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_SET_SNAP_OFF_PSA;
                    EqlUtil.DebugMessage("DoRestore > Setting snapshot offline in PS Series group");
                    Int64 offlinesnap = backup.SetSnapshotOnlineOffline(0, snapID, Convert.ToUInt32(snapID.Length));
                    if (offlinesnap != 0)
                    {
                        String errorString = ValvoRa.Properties.Resources.MSG_ERR_REST_FAIL_SNAP_OFF + snapstr + ValvoRa.Properties.Resources.MSG_ERR_HR + offlinesnap + EqlUtil.GetErrorMsg(offlinesnap);
                        EqlUtil.DebugMessage(errorString);
                        if (progressDialog != null)
                        {
                            progressDialog.Operation = errorString;
                            progressDialog.WaitForUser();
                        }
                        return;
                    }
                }

                //
                // do restore
                //
                for (int i = 0; i < eqlShadow.m_devices.GetDeviceIDCnt(); i++)
                {
                    byte[] snapID = eqlShadow.m_devices.GetSnapID(i);

                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_REST_SNAP_PSA + (i + 1);
                    EqlUtil.DebugMessage("DoRestore > Restoring Snapshot on PSA #" + (i + 1));
                    Int64 restore = backup.SnapshotRollback(snapID, Convert.ToUInt32(snapID.Length));
                    if (restore != 0)
                    {
                        String errorString = ValvoRa.Properties.Resources.MSG_ERR_REST_ROLLBK + ValvoRa.Properties.Resources.MSG_ERR_HR + restore + EqlUtil.GetErrorMsg(restore);
                        EqlUtil.DebugMessage(errorString);
                        if (progressDialog != null)
                        {
                            progressDialog.Operation = errorString;
                            progressDialog.WaitForUser();
                        }
                        return;
                    }
                }

                //
                //Online the volumes  and snapshots
                //
                for (int i = 0; i < eqlShadow.m_devices.GetDeviceIDCnt(); i++)
                {
                    byte[] volID = eqlShadow.m_devices.GetVolID(i);
                    byte[] snapID = eqlShadow.m_devices.GetSnapID(i);
                    String snapstr = eqlShadow.GetSnapshotVolumeName(i);

                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_SET_VOL_ON_PSA;
                    EqlUtil.DebugMessage("DoRestore > Setting volume online in PS Series group");
                    backup.SetVolumeOnlineOffline(1, volID, Convert.ToUInt32(volID.Length));

                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_SET_SNAP_ON_PSA;
                    EqlUtil.DebugMessage("DoRestore > Setting snapshot online on PS Series group");
                    backup.SetSnapshotOnlineOffline(1, snapID, Convert.ToUInt32(snapID.Length));

                    // Sleep(3000) before we try to login. We dont want to login before the volume is online on the group
                    Thread.CurrentThread.Join(3000);

                    bool bIgnored = false;
                    while (true)
                    {
                        if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_SET_VOL_ON_HOST + snapstr + ValvoRa.Properties.Resources.MSG_SET_ON_HOST_END;

                        // turn on chap error tracker
                        RegistryKey chapRegistryKey = Registry.LocalMachine.CreateSubKey(EqlSettings.s_chapRegistryKey);
                        chapRegistryKey.DeleteValue(ValvoRa.Properties.InternalResources.REG_VAL_LAST_FAILD_GRP, false);
                        chapRegistryKey.DeleteValue(ValvoRa.Properties.InternalResources.REG_VAL_LAST_FAILD_SNAP, false);

                        EqlUtil.DebugMessage("DoRestore > Logging Host in to " + snapstr + " volume #" + (i + 1));
                        int loginvol = backup.LoginToTarget(volID, Convert.ToUInt32(volID.Length), 1);

                        //
                        // check to see if there was a chap authorization error
                        //
                        string chapFailedTarget = (string)chapRegistryKey.GetValue(ValvoRa.Properties.InternalResources.REG_VAL_LAST_FAILD_GRP);
                        string chapFailedForType = chapRegistryKey.GetValue(ValvoRa.Properties.InternalResources.REG_VAL_LAST_FAILD_SNAP) != null ? EqlSettings.s_snapshotsKey : EqlSettings.s_managementKey;
                        if (loginvol == 0 && chapFailedTarget != null && chapFailedTarget.Length > 0)
                        {
                            //
                            // close the wait dialog
                            //
                            if (progressDialog != null)
                                progressDialog.Close();

                            EqlChapDialog chapDialog = new EqlChapDialog(chapFailedTarget, chapFailedForType);
                            DialogResult result = EqlSettings.s_snapIn.Console.ShowDialog(chapDialog);
                            if (result != DialogResult.OK)
                            {
                                EqlUtil.DebugMessage("DoRestore > User chose not to input chap credentials");
                                return;
                            }

                            //
                            // show wait dialog again before proceeding
                            //
                            if (progressDialog != null)
                                progressDialog.ShowAgain();

                            EqlUtil.DebugMessage("DoRestore > Attempting to retry with new credentials");
                            continue;
                        }

                        if (loginvol != 0)
                            break;

                        // Give the user the ability to cancel or retry
                        if (progressDialog != null)
                            progressDialog.Close();

                        String strMsg = ValvoRa.Properties.Resources.MSG_ERR_REST_VOL_ON + snapstr + ValvoRa.Properties.Resources.MSG_ERR_REST_VOL_ON_END;
                        DialogResult loginResult = shadowNode.ShowMessage(strMsg, ValvoRa.Properties.Resources.MSG_ERR_REST_LOG_ON, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Exclamation);

                        if (loginResult == DialogResult.Abort)
                        {
                            EqlUtil.DebugMessage("DoRestore > Cancelled by User.");
                            return;
                        }

                        // show wait dialog again
                        if (progressDialog != null)
                            progressDialog.ShowAgain();

                        if (loginResult == DialogResult.Ignore)
                        {
                            EqlUtil.DebugMessage("DoRestore > Error ignored by User.");
                            bIgnored = true;
                            break;
                        }

                        EqlUtil.DebugMessage("DoRestore > Failed to login to restored volume, retrying.");
                    }

                    if (bIgnored)
                        continue;

                    //
                    // Verify that the system sees the volume that we mounted.
                    // If not, give the user the opportunity to cancel.
                    //
                    SolbemexVolume volume = null;
                    int retryCount = 0;
                    do
                    {
                        if (retryCount > 0)
                        {
                            EqlUtil.DebugMessage("DoRestore > Unable to see new volume " + snapstr + ", trying again (" + retryCount + ").");
                            System.Threading.Thread.Sleep(2000);
                        }

                        VolumesStale = true;
                        volume = EqlRequestor.FindVolume(snapstr);

                        retryCount++;
                        if (volume == null && retryCount > 5)
                        {
                            if (progressDialog != null)
                                progressDialog.Close();

                            String strMsg = ValvoRa.Properties.Resources.MSG_VOL_FAILED_TO_SURFACE_DUE_TO_PNP_DELAY;
                            EqlUtil.DebugMessage("DoRestore > " + strMsg);
                            DialogResult result = shadowNode.ShowMessage(strMsg, ValvoRa.Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.RetryCancel, MessageBoxIcon.Exclamation);

                            if (result == DialogResult.Cancel)
                            {
                                EqlUtil.DebugMessage("DoRestore > Cancelled by User.");
                                return;
                            }

                            // show wait dialog again
                            if (progressDialog != null)
                                progressDialog.ShowAgain();

                            if (result == DialogResult.Retry)
                            {
                                EqlUtil.DebugMessage("DoRestore > User selected to retry.");
                                retryCount = 0;
                            }
                        }
                    }
                    while (volume == null && retryCount < 6);

                    // log message for sanity
                    if (volume == null)
                    {
                        EqlUtil.DebugMessage("DoRestore > volume did not surface after successful iscsi login. " + snapstr);
                    }
                    else
                    {
                        EqlUtil.DebugMessage("DoRestore > volume surfaced successfully. " + snapstr);
                    }
                }

                if (progressDialog != null && !bAdditionalRestores)
                {
                    // just show the message, but dont wait for user to acknowledge if this is an "additional" restore
                    if (bAdditionalRestores)
                        progressDialog.Operation = ValvoRa.Properties.Resources.MSG_REST_COMPL_SUCC + ValvoRa.Properties.Resources.MSG_REST_SUCC_CUSTOM;
                    else
                        progressDialog.Operation = ValvoRa.Properties.Resources.MSG_REST_COMPL_SUCC;

                    // sleep for sometime so that the message can be read.
                    Thread.Sleep(5000);
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("DoRestore > Exception caught " + e.ToString());
                throw e;
            }
            finally
            {
                // We must release the writer metadata before completing the restore
                if (bWriterRestore)
                {
                    try
                    {
                        if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_COMPLETE_OP;
                        EqlUtil.DebugMessage("DoRestore > Doing PostRestore operation.");
                        backup.FreeWriterMetadata();
                        backup.PostRestore();
                        EqlUtil.DebugMessage("DoRestore > Done.");
                    }
                    catch (Exception e)
                    {
                        EqlUtil.DebugMessage("DoRestore > Exception caught in PostRestore " + e.ToString());
                    }
                }
            }
        }

        public static void DoCopyRestore(SolbemexShadow shadow, string componentName, SolbemexWaitDialog progressDialog, bool bAdditionalRestores)
        {
            //
            // read backup document, and parse components
            //
            String xmlDoc = EqlUtil.ReadDocument(shadow.m_documentPath);
            if (!shadow.Loaded && shadow.m_documentPath != null)
            {
                EqlUtil.DebugMessage("DoCopyRestore > Parsing backup document");
                EqlUtil.ReadDocument(shadow.m_documentPath);
                shadow.ParseBackupDocument(xmlDoc);
            }

            WMComponent component = shadow.FindWriterComponent(componentName);
            if (component == null)
            {
                EqlUtil.DebugMessage("DoCopyRestore > Writer component was not found in the backup document: " + componentName);
                throw new Exception(ValvoRa.Properties.Resources.MSG_ERR_UNKNOWN_COMPONENT + componentName);
            }

            EqlUtil.DebugMessage("DoCopyRestore > Device Count in BCD = " + shadow.m_devices.GetDeviceIDCnt());
            if (shadow.m_devices == null || shadow.m_devices.GetDeviceIDCnt() == 0)
            {
                EqlUtil.DebugMessage("DoCopyRestore > Restore failed. Unable to parse backup document. No devices found.");
                throw new Exception(ValvoRa.Properties.Resources.MSG_ERR_REST_BCKUP + shadow.m_documentPath);
            }

            //
            // this is always a writer restore
            //
            bool bWriterRestore = true;

            //
            // create backup object
            //
            IEqlVssBackup backup = new CEqlVssBackupClass();

            EqlUtil.DebugMessage("DoCopyRestore > Initializing for Copy Restore");
            if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_INIT_RESTORE;
            backup.InitializeForRestore(xmlDoc);

            EqlUtil.DebugMessage("DoCopyRestore > Setting Restore Components");
            if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_READ_BCKUP_DOC;
            backup.SetRestoreComponents(bAdditionalRestores ? 1 : 0);
            CheckWriterStatus(backup);

            EqlUtil.DebugMessage("DoCopyRestore > Preparing for Restore");
            if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_PREP_RESTORE;
            backup.PreRestore();
            CheckWriterStatus(backup);

            // Sleep for 4 seconds so that writers can taken offline safely
            Thread.CurrentThread.Join(4000);

            Hashtable mountPointMap = new Hashtable();

            try
            {
                //
                // We have to import the shadow first :
                //
                if (!shadow.Imported)
                {
                    EqlUtil.DebugMessage("DoCopyRestore > Importing the shadow copy");
                    shadow.ImportShadow(false);
                }
                else
                {
                    EqlUtil.DebugMessage("DoCopyRestore > Shadow copy has been already imported");
                }

                //
                // create a directory for the mount points
                //
                string folder = Path.GetRandomFileName();

                //
                // now clone and mount the snapshots on all PSAs
                //
                EqlUtil.DebugMessage("DoCopyRestore > Cloning and mounting snapshots");
                if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_CREATING_SNAP_CLONES;

                int indx = 0;
                foreach (SolbemexSnapshot snap in shadow.m_snapshots)
                {
                    String snapMountPoint = snap.OriginalVolume + folder + "\\";
                    EqlUtil.DebugMessage("DoCopyRestore > Cloning & mounting the snapshot as " + snapMountPoint);

                    byte[] snapID = shadow.m_devices.GetSnapID(indx);
                    String snapLegacyDevice = backup.CloneSnapshot(snapID, Convert.ToUInt32(snapID.Length), null, snapMountPoint, 1 /* read-write */);

                    EqlUtil.DebugMessage("DoCopyRestore > LegacyName returned = " + snapLegacyDevice);
                    mountPointMap.Add(snapMountPoint, snapLegacyDevice);

                    indx++;
                }

                // mark the device information as stale so that the cloned devices are seen
                SolbemexWMI.s_deviceInfoStale = true;

                //
                // now copy the files.
                //
                ArrayList fileList = component.GetUniqueFileList();
                foreach (String file in fileList)
                {
                    // build source path
                    String root = Path.GetPathRoot(file);
                    String folderPath = file.Substring(root.Length);
                    String cloneRootPath = Path.Combine(root, folder);
                    String cloneFilePath = Path.Combine(cloneRootPath, folderPath);

                    EqlUtil.DebugMessage("DoCopyRestore > Copying file " + cloneFilePath + " to " + file);
                    if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_RESTORING_FILE + file + "...";
                    File.Copy(cloneFilePath, file, true);
                }
            }
            finally
            {
                //
                // delete and dismount the clones.
                //
                EqlUtil.DebugMessage("DoCopyRestore > Deleting and unmounting snapshot clones");
                if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_DELETING_SNAP_CLONES;
                try
                {
                    foreach (String snapMountPoint in mountPointMap.Keys)
                    {
                        String snapLegacyDevice = (String)mountPointMap[snapMountPoint];

                        // delete the clone
                        EqlUtil.DebugMessage("DoCopyRestore > Deleting legacy device (clone) " + snapLegacyDevice);
                        backup.DeleteSnapshotUsingLegacyName(snapLegacyDevice);

                        // unmount the clone
                        EqlUtil.DebugMessage("DoCopyRestore > Unmount clone from mount point " + snapMountPoint);
                        UnmountVolume(snapMountPoint);

                        // delete the clone mount point directory
                        if (Directory.Exists(snapMountPoint))
                        {
                            EqlUtil.DebugMessage("DoCopyRestore > Deleting mount point " + snapMountPoint);
                            Directory.Delete(snapMountPoint);
                        }
                    }
                }
                catch (Exception e)
                {
                    EqlUtil.DebugMessage("DoCopyRestore > Exception caught during clean up. " + e);
                }

                // post restore
                if (bWriterRestore)
                {
                    try
                    {
                        EqlUtil.DebugMessage("DoCopyRestore > Doing PostRestore operation.");
                        if (progressDialog != null) progressDialog.Operation = ValvoRa.Properties.Resources.MSG_PROGRS_COMPLETE_OP;
                        backup.FreeWriterMetadata();
                        backup.PostRestore();
                    }
                    catch (Exception e)
                    {
                        EqlUtil.DebugMessage("DoCopyRestore > Exception caught in PostRestore " + e.ToString());
                    }
                }
            }
        }

        private static void CheckWriterStatus(IEqlVssBackup backup)
        {
            uint nWriters = backup.GatherWriterStatus();

            try
            {
                for (uint nWriter = 0; nWriter < nWriters; nWriter++)
                {
                    string writerName;
                    _VSS_WRITER_STATE writerState = backup.GetWriterStatus(nWriter, out writerName);

                    if (!writerState.Equals(_VSS_WRITER_STATE.VSS_WS_STABLE))
                    {
                        EqlUtil.DebugMessage("Writer Status " + writerState + " for " + writerName);
                    }
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("CheckWriterStatus > Exception Caught. " + e.ToString());
            }
            finally
            {
                backup.FreeWriterStatus();
            }
        }

        public static ArrayList ShadowProviders
        {
            get
            {
                if (s_shadowProviders == null || s_shadowProvidersStale)
                {
                    // get the shadow provider list
                    uint providerSupported = s_vssBackup.GatherShadowProviderList();

                    // and create a new array list - actually we need to create a new
                    // array list because the old list would still contain references
                    // the gathered metadata.
                    s_shadowProviders = new ArrayList((int)providerSupported);

                    // parse out the list of shadow providers
                    for (uint nShadow = 0; nShadow < providerSupported; nShadow++)
                    {
                        try
                        {
                            // copy the shadow metadata info into a managed object
                            _VSS_PROVIDER_PROP providerProperties = s_vssBackup.GetShadowProvider(nShadow);

                            // add to list
                            s_shadowProviders.Add(providerProperties);
                        }
                        catch (Exception e)
                        {
                            EqlUtil.DebugMessage("ShadowProviders > Exception caught. " + e);
                        }
                    }
                    s_shadowProvidersStale = false;
                }

                return s_shadowProviders;
            }
        }

        public static bool ShadowProvidersStale
        {
            get
            {
                return s_shadowProvidersStale;
            }
            set
            {
                s_shadowProvidersStale = value;
            }
        }

        public static ArrayList Shadows
        {
            get
            {
                //
                // refresh list if necessary
                //
                if (s_shadows == null || s_shadowsStale)
                {
                    s_shadows = new ArrayList();

                    // desktop path to shadows
                    try
                    {
                        String[] backupFolders = Directory.GetDirectories(EqlSettings.s_backupDocumentFolder);
                        foreach (String shadowFolder in backupFolders)
                        {
                            try
                            {
                                String[] documents = Directory.GetFiles(shadowFolder);
                                String shortShadowFolder = Path.GetFileName(shadowFolder);
                                foreach (String documentPath in documents)
                                {
                                    try
                                    {
                                        s_shadows.Add(new SolbemexShadow(shortShadowFolder, documentPath));
                                    }
                                    catch (Exception e)
                                    {
                                        EqlUtil.DebugMessage("Shadows > Exception caught. " + e);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                EqlUtil.DebugMessage("EqlRequestor.Shadow > Exception caught. " + e);
                            }
                        }
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        EqlUtil.DebugMessage("Shadows > Exception caught. " + e);
                    }

                    // shadows reported by vss
                    {
                        // First gather shadow copy list
                        uint shadowsSupported = s_vssBackup.GatherShadowCopyList();

                        // parse out the list of shadows
                        for (uint nShadow = 0; nShadow < shadowsSupported; nShadow++)
                        {
                            try
                            {
                                // copy the snapshot metadata info into a managed object
                                _VSS_SNAPSHOT_PROP snapshotProperties = s_vssBackup.GetShadowCopy(nShadow);
                                SolbemexSnapshot snapshot = new SolbemexSnapshot(snapshotProperties);

                                // Look for an existing shadow with a matching snapshot set id
                                SolbemexShadow shadow = FindShadowInternal(snapshotProperties.m_SnapshotSetId);

                                // Parse volume name from the original volume name
                                String volName = null;
                                if (snapshotProperties.m_lSnapshotsCount == 1)
                                {
                                    volName = snapshotProperties.m_pwszOriginalVolumeName.Trim(new char[] { '\\', '?' });
                                }

                                if (shadow == null)
                                {
                                    // Create the shadow only if it doesnt exist
                                    EqlUtil.DebugMessage("Shadows > Shadow " + snapshotProperties.m_SnapshotSetId + " Not found, adding.");
                                    shadow = new SolbemexShadow(volName, null);
                                    s_shadows.Add(shadow);
                                }
                                else
                                {
                                    EqlUtil.DebugMessage("Shadows > Found Shadow " + snapshotProperties.m_SnapshotSetId + " just adding snapshot.");
                                }

                                // add snapshot to the shadow
                                EqlUtil.DebugMessage("EqlResuestor::Shadows > Adding snapshot reported by VSS, imported = " + snapshot.m_imported);
                                shadow.AddSnapshot(snapshot);
                            }
                            catch (Exception e)
                            {
                                EqlUtil.DebugMessage("EqlRequestor.Shadow > Exception. " + e);
                            }
                        }

                        // order the shadows by time
                        s_shadows.Sort(shadowComparer);

                        // clear flag
                        s_shadowsStale = false;
                    }
                }

                return s_shadows;
            }
        }

        public static bool ShadowsStale
        {
            get
            {
                return s_shadowsStale;
            }
            set
            {
                s_shadowsStale = value;
            }
        }

        private static SolbemexShadow FindShadowInternal(Guid snapshotSetId)
        {
            foreach (SolbemexShadow shadow in s_shadows)
            {
                if (shadow.m_snapshotSetId.Equals(snapshotSetId))
                {
                    return shadow;
                }
            }

            return null;
        }

        static EqlShadowComparer shadowComparer = new EqlShadowComparer();
        private class EqlShadowComparer : IComparer
        {
            public int Compare(object obj1, object obj2)
            {
                return ((SolbemexShadow)obj1).m_timestamp.CompareTo(((SolbemexShadow)obj2).m_timestamp);
            }
        }

        public static ArrayList WritersReportedByVSS
        {
            get
            {
                // check to see if the writer list is stale
                if (s_writersReportedByVss == null || s_writersStale)
                {
                    // create new backup object for just metadata gathering
                    s_vssBackup = new CEqlVssBackupClass();
                    s_vssBackup.InitializeForAdministration();

                    // gather the writer metadata from VSS
                    uint writersSupported = s_vssBackup.GatherWriterMetadata();

                    //
                    // and create a new array list - actually we need to create a new
                    // array list because the old list would still contain references
                    // the gathered metadata.
                    //
                    s_writersReportedByVss = new ArrayList((int)writersSupported);

                    // log no of writers found
                    EqlUtil.DebugMessage("WritersReportedByVSS > No of writers are " + writersSupported);

                    // parse through the writer metadata and build our own list of
                    // writer objects
                    for (uint nWriter = 0; nWriter < writersSupported; nWriter++)
                    {
                        try
                        {
                            //
                            // the metadata list is composed of two classes -
                            // one is the writer itself - one is components.
                            //
                            IEqlVssWriter writer = (IEqlVssWriter)s_vssBackup.GetWriter(nWriter);

                            // copy the writer metadata into a managed object
                            EqlWriter eqlWriter = new EqlWriter(writer);

                            // add the writer to our own collection
                            s_writersReportedByVss.Add(eqlWriter);

                            // log whether the writer is shown or hidden
                            if (!eqlWriter.m_hideWriter)
                                EqlUtil.DebugMessage("WritersReportedByVSS > Writer added : " + eqlWriter.m_name + " : " + eqlWriter.m_classId);
                            else
                                EqlUtil.DebugMessage("WritersReportedByVSS > Hiding writer : " + eqlWriter.m_name + " : " + eqlWriter.m_classId);
                        }
                        catch (Exception e)
                        {
                            EqlUtil.DebugMessage("WritersReportedByVSS > Exception for #" + nWriter + " " + e.ToString());
                        }
                    }

                    s_vssBackup.FreeWriterMetadata();
                    s_writersStale = false;

                    // add experimental system & application writers if any
                    AddExperimentalWritersFromRegistry();

                    EqlUtil.DebugMessage("WritersReportedByVSS > Writers are refreshed. ");
                }

                return s_writersReportedByVss;
            }
        }

        public static bool WritersStale
        {
            get
            {
                return s_writersStale;
            }
            set
            {
                EqlUtil.DebugMessage("WritersStale > setting to " + value.ToString());
                s_writersStale = value;
            }
        }

        public static ArrayList Volumes
        {
            get
            {
                //
                // check to see if the volume list is stale
                //
                if (s_volumes == null || s_volumesStale)
                {
                    EqlUtil.DebugMessage("Volumes > Refreshing volume list " + (s_volumes == null ? " first time " : " stale"));

                    // get mount points
                    String[] mountFolders = Directory.GetLogicalDrives();

                    // create array list
                    s_volumes = new ArrayList(mountFolders.Length);

                    // loop thru volumes
                    foreach (String mount in mountFolders)
                    {
                        try
                        {
                            // get drive type
                            DRIVE_TYPE driveType = (DRIVE_TYPE)SolbemexStorageApi.GetDriveType(mount);
                            if (driveType == DRIVE_TYPE.fixed_disk)
                            {
                                SolbemexVolume volume = new SolbemexVolume(mount);
                                s_volumes.Add(volume);
                            }
                            else
                            {
                                EqlUtil.DebugMessage("Volumes > Ignored " + mount + " because its " + driveType);
                            }
                        }
                        catch (Exception e)
                        {
                            EqlUtil.DebugMessage("Volumes > Exception caught. " + e);
                        }
                    }

                    // reset stale flag
                    s_volumesStale = false;
                }

                return s_volumes;
            }
        }

        public static bool VolumesStale
        {
            get
            {
                return s_volumesStale;
            }
            set
            {
                s_volumesStale = value;
            }
        }

        public static ArrayList Collections
        {
            get
            {
                //
                // check to see if the collection list is stale
                //
                if (s_collections == null || s_collectionsStale)
                {
                    s_collections = new ArrayList();

                    // add default collections
                    s_collections.Add(new EqlCollection("All Supported Volumes", EqlCollection.s_allSupportedVolumes));

                    try
                    {
                        // find collections stored on the local host
                        String[] collectionDocuments = Directory.GetFiles(EqlSettings.s_collectionFolder, "*.bcc");
                        foreach (String documentPath in collectionDocuments)
                        {
                            try
                            {
                                // new collection
                                EqlCollection collection = new EqlCollection(documentPath);

                                // add to collection
                                s_collections.Add(collection);
                            }
                            catch (Exception e)
                            {
                                EqlUtil.DebugMessage("Collections > Exception caught. " + e);
                            }
                        }
                    }
                    catch (DirectoryNotFoundException e)
                    {
                        EqlUtil.DebugMessage("Collections > Exception caught. " + e);
                    }

                    // reset stale flag
                    s_collectionsStale = false;
                }

                return s_collections;
            }
        }

        public static bool CollectionsStale
        {
            get
            {
                return s_collectionsStale;
            }
            set
            {
                s_collectionsStale = value;
            }
        }

        public static String ImportShadow(SolbemexShadow eqlShadow, string documentPath)
        {
            String xmlDoc = EqlUtil.ReadDocument(documentPath);
            IEqlVssBackup backup = new CEqlVssBackupClass();
            backup.InitializeForImport(xmlDoc);

            // Mark our cached list of shadows as stale, so that the following import is reflected in our GUI
            ShadowsStale = true;

            try
            {
                if (eqlShadow.m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
                {
                    eqlShadow.StoreRegistryKey();
                }

                EqlUtil.DebugMessage("ImportShadow > " + eqlShadow.m_snapshotType);

                backup.ImportSnapshots();
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("ImportShadow > Exception Caught. " + e.ToString());
                if (eqlShadow.m_snapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
                {
                    EqlUtil.DebugMessage("Cleaning up " + eqlShadow.m_devices.GetDeviceIDCnt() + " replicas");
                    for (int j = 0; j < eqlShadow.m_devices.GetDeviceIDCnt(); j++)
                    {
                        byte[] snapID = eqlShadow.m_devices.GetSnapID(j);
                        backup.CleanupReplica(snapID, Convert.ToUInt32(snapID.Length));
                    }
                }
                throw e;
            }

            // Create new XML doc to store, this is to account for changes in the shadow after the import
            return backup.SaveAsXML();
        }

        public static void DeleteShadow(Guid snapshotSetId)
        {
            // Delete shadow set !
            s_vssBackup.DeleteSnapshots(snapshotSetId, _VSS_OBJECT_TYPE.VSS_OBJECT_SNAPSHOT_SET);

            SolbemexShadow shadow = FindShadowInternal(snapshotSetId);
            if (shadow != null)
            {
                s_shadows.Remove(shadow);
            }

            if (shadow != null && shadow.m_exposedSnaps > 0)
            {
                // stale the volumes and access paths
                VolumesStale = true;
                EqlVdsService.AccessPathsStale = true;
            }
        }

        public static int DeleteShadowCopiesBasedOnKeepCount(EqlCollection collection, int KeepCount, string scheduleID)
        {
            int deleteCnt = 0;

            try
            {
                EqlUtil.DebugMessage("DeleteShadowCopiesBasedOnKeepCount > Called for " + collection.m_collectionName + " KeepCount=" + KeepCount + " ScheduleID=" + scheduleID);

                if ((KeepCount < EqlSettings.s_minKeepCount) || (KeepCount > EqlSettings.s_maxKeepCount))
                {
                    EqlUtil.DebugMessage("DeleteShadowCopiesBasedOnKeepCount > Invalid KeepCount. " + KeepCount + " Range is " + EqlSettings.s_minKeepCount + " to " + EqlSettings.s_maxKeepCount);
                    return deleteCnt;
                }

                // If KeepCount is zero then nothing to do. return.
                if (KeepCount == 0)
                {
                    EqlUtil.DebugMessage("DeleteShadowCopiesBasedOnKeepCount > KeepCount is zero, nothing to do.");
                    return deleteCnt;
                }
                if (scheduleID.Length == 0)
                {
                    EqlUtil.DebugMessage("DeleteShadowCopiesBasedOnKeepCount > Schedule ID is empty, can't delete shadow copies for this schedule.");
                    return deleteCnt;
                }

                // Loop thru and count how many shadow copies exists based on collection and schedule ID
                int snapshotCount = 0;
                foreach (SolbemexShadow shadow in Shadows)
                {
                    EqlUtil.DebugMessage("Shadow Object ID = " + shadow.m_objectId + " Collection Object ID = " + collection.ObjectId);
                    // Check for non schedule shadow
                    if (shadow.m_docInfo.m_scheduleID.Equals(scheduleID, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (shadow.m_objectId == collection.ObjectId || shadow.m_objectId == collection.m_collectionName)
                        {
                            // Compare shadow types 
                            if (shadow.m_snapshotType == collection.m_eqlSnapshotType)
                            {
                                // Imported shadows dont put any constraint on KeepCount
                                if (shadow.m_documentPath != null && !shadow.Imported)
                                {
                                    snapshotCount++;
                                    EqlUtil.DebugMessage("Snapshot count updated to " + snapshotCount);
                                }
                                else
                                {
                                    EqlUtil.DebugMessage("Ignored shadow copy reported by vss or its imported");
                                }
                            }
                        }
                    }
                }

                if (snapshotCount <= KeepCount)
                {
                    EqlUtil.DebugMessage("Number of shadow copies are same or less then the keep count. Nothing to delete");
                    return 0;
                }

                // Sort by time
                s_shadows.Sort(shadowComparer);

                // Delete the snapshots
                int DeleteCount = snapshotCount - KeepCount;
                foreach (SolbemexShadow shadow in Shadows)
                {
                    if (shadow.m_docInfo.m_scheduleID.Equals(scheduleID, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (shadow.m_objectId == collection.ObjectId || shadow.m_objectId == collection.m_collectionName)
                        {
                            if (shadow.m_snapshotType == collection.m_eqlSnapshotType && shadow.m_documentPath != null && !shadow.Imported)
                            {
                                Int32 retVal = 0;
                                try
                                {
                                    for (Int32 cnt = 0; cnt < shadow.m_devices.GetDeviceIDCnt(); cnt++)
                                    {
                                        Byte[] volID = shadow.m_devices.GetVolID(cnt);
                                        Byte[] snapID = shadow.m_devices.GetSnapID(cnt);

                                        retVal += s_vssBackup.DeleteSnapshotDirect(volID, Convert.ToUInt32(volID.Length), snapID, Convert.ToUInt32(snapID.Length));
                                        if (retVal > 0) break;     // Error deleting shadow copy, exit for loop and move on
                                    }
                                }
                                catch (Exception e)
                                {
                                    EqlUtil.DebugMessage("Exception caught while deleting snapshot. " + e.Source + " " + e);
                                    KeepCount++;
                                    retVal++;
                                }

                                // No error while deleting shadow copy so delete document too
                                if (retVal == 0)
                                {
                                    // Delete DOC registry key first
                                    shadow.RemoveRegistryKey();

                                    // The delete the backup doc
                                    EqlUtil.DebugMessage("Deleting backup document " + shadow.m_documentPath);
                                    System.IO.File.Delete(shadow.m_documentPath);
                                    deleteCnt++;
                                    if (deleteCnt >= DeleteCount) break;
                                }
                            }
                        }
                    }
                }

                ShadowsStale = true;
                EqlUtil.DebugMessage("DeleteShadowCopiesBasedOnKeepCount > Done.    DeleteCount=" + deleteCnt);
                return deleteCnt;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("DeleteShadowCopiesBasedOnKeepCount > Exception caught. " + e);
                return deleteCnt;
            }
        }

        public static void BreakShadow(Guid snapshotSetId)
        {
            s_vssBackup.BreakSnapshotSet(snapshotSetId);

            // stale the volumes and access paths
            VolumesStale = true;
            ShadowsStale = true;
            EqlVdsService.AccessPathsStale = true;
        }

        public static void MountSnapshot(Guid snapshotId, String mount, bool exposeRemotely)
        {
            if (!mount.EndsWith(":\\")) Directory.CreateDirectory(mount);
            IEqlVssBackup backup = new CEqlVssBackupClass();
            backup.InitializeForAdministration();
            //
            //  TRUE if the mount is being exposed to remote nodes.
            //
            backup.ExposeSnapshot(snapshotId, mount, exposeRemotely ? 1 : 0);

            // set volume label, log on failure.
            String label = ValvoRa.Properties.Resources.LBL_MNTD_COPY_VOL;
            if (!SolbemexStorageApi.SetVolumeLabel(mount, label))
            {
                EqlUtil.DebugMessage(new Win32Exception());
            }

            // reset stale flag
            VolumesStale = true;
            ShadowsStale = true;
            EqlVdsService.AccessPathsStale = true;
        }

        public static void UnmountVolume(String mount)
        {
            EqlUtil.DebugMessage("UnmountVolume > Called for " + mount);
            if (SolbemexStorageApi.DeleteVolumeMountPoint(mount))
            {
                EqlUtil.DebugMessage("UnmountVolume > Successfully unmounted - " + mount);
                VolumesStale = true;
                ShadowsStale = true;
                EqlVdsService.AccessPathsStale = true;
            }
            else
            {
                EqlUtil.DebugMessage("UnmountVolume > Failed to unmounted - " + mount);
                throw new Win32Exception();
            }
        }

        // this function uses the volume name and the provider id to find out if a volume is supported for snapshot.
        public static bool IsVolumeSupported(String volumeName, Guid providerId)
        {
            try
            {
                if (volumeName != null && volumeName.Length > 0)
                {
                    // check for provider id since if its empty we cannot check anything
                    if (providerId == Guid.Empty)
                    {
                        EqlUtil.DebugMessage("IsVolumeSupported > Provider ID is Empty");

                        //
                        // return false on error
                        // 
                        return false;
                    }

                    EqlUtil.DebugMessage("IsVolumeSupported > Looking up " + volumeName + " GUID:" + providerId.ToString());
                    string volNameOnThePSA;
                    EQL_VOLUME_SUPPORT volType = s_vssBackup.IsVolumeSupported(providerId, volumeName, null, out volNameOnThePSA);
                    EqlUtil.DebugMessage("ArrayName: " + volNameOnThePSA);
                    return IsDifferentialSupported(volType);
                }
                else
                {
                    EqlUtil.DebugMessage("IsVolumeSupported > Empty Volume Name");
                    return false;
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("IsVolumeSupported > Exception Caught. " + e.ToString());
                return false;
            }
        }

        public static bool IsAnyTypeOfShadowSupported(EQL_VOLUME_SUPPORT volType)
        {
            switch (volType)
            {
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNPSHOT_REPLICA:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_REPLICATED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_FFB_DISABLED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE_IN_PROGRESS:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_IN_PROGRESS:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsDifferentialSupported(EQL_VOLUME_SUPPORT volType)
        {
            switch (volType)
            {
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_REPLICATED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_FFB_DISABLED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE_IN_PROGRESS:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_IN_PROGRESS:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsCloneSupported(EQL_VOLUME_SUPPORT volType)
        {
            switch (volType)
            {
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNPSHOT_REPLICA:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_REPLICATED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_FFB_DISABLED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE_IN_PROGRESS:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_IN_PROGRESS:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsReplicaSupported(EQL_VOLUME_SUPPORT volType)
        {
            switch (volType)
            {
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_REPLICATED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_FFB_DISABLED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE_IN_PROGRESS:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_IN_PROGRESS:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsBaseVolume(EQL_VOLUME_SUPPORT volType)
        {
            switch (volType)
            {
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNPSHOT_REPLICA:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_REPLICATED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_UNREACHABLE:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_UNREACHABLE:
                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_FFB_DISABLED:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE_IN_PROGRESS:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_IN_PROGRESS:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsSnapshotVolume(EQL_VOLUME_SUPPORT volType)
        {
            switch (volType)
            {
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNPSHOT_REPLICA:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_UNREACHABLE:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsReplica(EQL_VOLUME_SUPPORT volType)
        {
            switch (volType)
            {
                case EQL_VOLUME_SUPPORT.VSS_VS_SNPSHOT_REPLICA:
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_UNREACHABLE:
                    return true;
                default:
                    return false;
            }
        }

        public static EQL_VOLUME_SUPPORT GetVolumeType(String volumeName, Guid providerId, string legacyName, ref string volNameOnThePSA)
        {
            // the function assumes a worst case failure.
            EQL_VOLUME_SUPPORT volType = 0;

            try
            {
                if (volumeName != null && volumeName.Length > 0)
                {
                    // check for provider id since if its empty we cannot check anything
                    if (providerId == Guid.Empty)
                    {
                        EqlUtil.DebugMessage("GetVolumeType > Provider ID is Empty");

                        //
                        // return the worst case on error
                        // 
                        return volType;
                    }

                    EqlUtil.DebugMessage("GetVolumeType > Looking up " + volumeName + " GUID:" + providerId.ToString() + " LegacyName:" + legacyName);
                    string volName;
                    volType = s_vssBackup.IsVolumeSupported(providerId, volumeName, legacyName, out volName);
                    volNameOnThePSA = volName;

                    return volType;
                }
                else
                {
                    EqlUtil.DebugMessage("GetVolumeType > Empty Volume Name");
                    return volType;
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("GetVolumeType > Exception Caught. " + e.ToString());
                return volType;
            }
        }

        public static bool IsSQLWriterPresent()
        {
            foreach (EqlWriter writer in s_writersReportedByVss)
            {
                if (IsSQLWriter(writer.m_classId))
                {
                    return true;
                }
            }

            EqlUtil.DebugMessage("IsSQLWriterPresent > SQL Server Writer not found.");
            return false;
        }

        public static EqlWriter FindWriter(String writerName)
        {
            //
            // convert writer name to lower case for a
            // case-insensitive search
            //
            writerName = writerName.ToLower();

            foreach (EqlWriter writer in WritersReportedByVSS)
            {
                //
                // compare mixed case writer name to lower case writer names
                //
                if (writer.m_name.ToLower().Equals(writerName) ||
                                        writer.m_displayName.ToLower().Equals(writerName))
                {
                    return writer;
                }
            }

            return null;
        }

        public static String GetWriterName(Guid writerGuid)
        {
            if (writerGuid.Equals(Guid.Empty))
            {
                return "";
            }

            // look for the writer among the writers reported by vss first
            foreach (EqlWriter writer in WritersReportedByVSS)
            {
                if (writer.m_classId.Equals(writerGuid))
                {
                    // yea!  we found the writer.  return the name
                    return writer.Name;
                }
            }

            //
            // Return the writer name if its in our list of system writers
            //
            if (s_systemWriters.Contains(writerGuid))
            {
                return s_systemWriters[writerGuid].ToString();
            }

            //
            // For all unkown writers return the guid in string format
            //
            return writerGuid.ToString();
        }

        public static EqlComponent FindComponent(String componentName)
        {
            //
            // convert component name to lower case for a
            // case-insensitive search
            //
            componentName = componentName.ToLower();

            foreach (EqlWriter writer in WritersReportedByVSS)
            {
                foreach (EqlComponent component in writer.m_components)
                {
                    //
                    // compare mixed case component name to lower case component names
                    //
                    if (component.m_name.ToLower().Equals(componentName))
                    {
                        return component;
                    }
                }
            }

            return null;
        }

        public static SolbemexVolume FindVolume(String volumeName)
        {
            //
            // convert volume name to lower case for a
            // case-insensitive search
            //
            volumeName = volumeName.ToLower();

            foreach (SolbemexVolume volume in Volumes)
            {
                if (volume.m_volumeName.ToLower().Equals(volumeName) ||
                        volume.m_mount.ToLower().Equals(volumeName))
                {
                    return volume;
                }

                foreach (SolbemexVolume mountPoint in volume.m_mountPoints)
                {
                    if (mountPoint.m_volumeName.ToLower().Equals(volumeName) ||
                            mountPoint.m_mount.ToLower().Equals(volumeName))
                    {
                        return mountPoint;
                    }
                }
            }

            return null;
        }

        public static EqlCollection FindCollection(String collectionName)
        {
            //
            // convert collection name to lower case for a
            // case-insensitive search
            //
            collectionName = collectionName.ToLower();

            foreach (EqlCollection collection in Collections)
            {
                if (collection.m_collectionName.ToLower().Equals(collectionName))
                {
                    return collection;
                }
            }

            return null;
        }

        public static SolbemexShadow FindShadow(Guid snapshotSetId, bool importedOnly)
        {
            foreach (SolbemexShadow shadow in Shadows)
            {
                // only return imported shadows, i.e. shadow.imported == true
                if (!importedOnly || shadow.Imported)
                {
                    if (shadow.m_snapshotSetId.Equals(snapshotSetId))
                    {
                        return shadow;
                    }
                }
            }

            return null;
        }

        public static SolbemexSnapshot FindSnapshot(String deviceObject)
        {
            foreach (SolbemexShadow shadow in Shadows)
            {
                foreach (SolbemexSnapshot snapshot in shadow.m_snapshots)
                {
                    if (deviceObject.Equals(snapshot.m_properties.m_pwszSnapshotDeviceObject))
                    {
                        return snapshot;
                    }
                }
            }

            return null;
        }

        //
        // the following set of functions supports building GUI strings from
        // enums and uint types.  
        //

        public static String DumpProviderName(Guid providerId)
        {
            if (providerId.Equals(Guid.Empty))
            {
                return Resources.LBL_DEFAULT_PRVDR;
            }

            ArrayList shadowProviders = ShadowProviders;
            foreach (_VSS_PROVIDER_PROP prop in shadowProviders)
            {
                if (prop.m_ProviderId.Equals(providerId))
                {
                    return prop.m_pwszProviderName;
                }
            }

            return providerId.ToString();
        }

        public static String DumpShadowType(_VSS_SHADOW_TYPE shadowType)
        {
            if (s_shadowTypeMap.ContainsKey(shadowType))
            {
                return (String)s_shadowTypeMap[shadowType];
            }
            else
            {
                return shadowType.ToString();
            }
        }

        public static String DumpSnapshotType(_EQL_VSS_SNAPSHOT_TYPE snapshotType)
        {
            switch (snapshotType)
            {
                case _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL:
                    return ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_DIFF;
                case _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_CLONE:
                    return ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_CLONE;
                case _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA:
                    return ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_REPLICA;
                default:
                    return ValvoRa.Properties.Resources.PARAM_SHADOW_TYPE_UNKNOWN;
            }
        }

        public static _EQL_VSS_SNAPSHOT_TYPE ParseSnapshotType(String arguments)
        {
            String value = "";

            try
            {
                EqlUtil.DebugMessage("ParseSnapshotType > called with " + arguments);
                string strOption = Properties.InternalResources.PARAM_SNAPSHOT_TYPE.ToLower();
                string strArg = arguments.ToLower();

                int index = strArg.IndexOf(strOption);
                if (index >= 0)
                {
                    index += strOption.Length;
                    int indexEquals = strArg.IndexOf(' ', index);
                    if (indexEquals > index)
                    {
                        int length = (indexEquals - index);
                        value = arguments.Substring(index, length);
                    }
                    else
                    {
                        value = arguments.Substring(index);
                    }

                    // remove any leading and trailing white spaces
                    value = value.Trim();
                    EqlUtil.DebugMessage("ParseSnapshotType > snapshot type parsed from the string = " + value);

                    //
                    // if we found the command line option, do a match on the value with the
                    // value possibilities we know about
                    //
                    IDictionaryEnumerator enumerator = s_snapshotTypeMap.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (value.IndexOf(((string)enumerator.Value), StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            EqlUtil.DebugMessage("ParseSnapshotType > Returning snapshot type = " + enumerator.Key);
                            return (_EQL_VSS_SNAPSHOT_TYPE)enumerator.Key;
                        }
                    }

                    //
                    // if we are here then it means the value didnt match any
                    // known snapshot type - which means we return the default
                    //
                    EqlUtil.DebugMessage("ParseSnapshotType > Returning default snapshot type = Differential");
                    return EqlSettings.s_defaultEqlSnapshotType;
                }
                else
                {
                    EqlUtil.DebugMessage("ParseSnapshotType > unable to find snapshotType in the argument list.");
                }

                //
                // if we are here then it means we havent found the option on the
                // command line - which means we return the default
                //
                EqlUtil.DebugMessage("ParseSnapshotType > Nothing matched, returning default snapshot type " + EqlSettings.s_defaultEqlSnapshotType);
                return EqlSettings.s_defaultEqlSnapshotType;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("ParseSnapshotType > Exception Caught. " + "Argument = " + arguments + " Exception=" + e);
                return EqlSettings.s_defaultEqlSnapshotType;
            }
        }

        public static _VSS_SHADOW_TYPE ParseShadowType(String arguments)
        {
            String value = "";

            try
            {
                EqlUtil.DebugMessage("ParseShadowType > called with " + arguments);
                string strOption = Properties.InternalResources.PARAM_SHADOW_TYPE.ToLower();
                string strArg = arguments.ToLower();

                int index = strArg.IndexOf(strOption);
                if (index >= 0)
                {
                    index += strOption.Length;
                    int indexEquals = strArg.IndexOf(' ', index);
                    if (indexEquals > index)
                    {
                        int length = (indexEquals - index);
                        value = arguments.Substring(index, length);
                    }
                    else
                    {
                        value = arguments.Substring(index);
                    }

                    // remove any leading and trailing white spaces
                    value = value.Trim();
                    EqlUtil.DebugMessage("ParseShadowType > shadow type parsed from the string = " + value);

                    //
                    // if we found the command line option, do a match on the value with the
                    // value possibilities we know about
                    //
                    IDictionaryEnumerator enumerator = s_shadowTypeMap.GetEnumerator();

                    while (enumerator.MoveNext())
                    {
                        if (value.IndexOf(((string)enumerator.Value), StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            EqlUtil.DebugMessage("ParseShadowType > matched with " + enumerator.Value + " returning " + enumerator.Key);
                            return (_VSS_SHADOW_TYPE)enumerator.Key;
                        }
                    }

                    //
                    // if we are here then it means the value didnt match any
                    // known shadow type - which means we return the default
                    //
                    return EqlSettings.s_defaultShadowType;
                }
                else
                {
                    EqlUtil.DebugMessage("ParseShadowType > unable to find shadowType in the argument list.");
                }

                //
                // if we are here then it means we havent found the option on the
                // command line - which means we return the default
                //
                EqlUtil.DebugMessage("ParseShadowType > Nothing matched, returning default shadow type " + EqlSettings.s_defaultShadowType);
                return EqlSettings.s_defaultShadowType;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("ParseShadowType > Exception Caught. " + "Argument = " + arguments + " Exception=" + e);
                return EqlSettings.s_defaultShadowType;
            }
        }

        public static _VSS_BACKUP_TYPE ParseBackupType(String arguments)
        {
            String value = "";
            try
            {
                EqlUtil.DebugMessage("ParseBackupType > called with " + arguments);
                string strOption = Properties.InternalResources.PARAM_BACKUP_TYPE.ToLower();
                string strArg = arguments.ToLower();

                int index = strArg.IndexOf(strOption);
                if (index >= 0)
                {
                    index += strOption.Length;
                    int indexEquals = strArg.IndexOf(' ', index);
                    if (indexEquals > index)
                    {
                        int length = (indexEquals - index);
                        value = arguments.Substring(index, length);
                    }
                    else
                    {
                        value = arguments.Substring(index);
                    }

                    // remove any leading and trailing white spaces
                    value = value.Trim();
                    EqlUtil.DebugMessage("ParseBackupType > backup type parsed from the string = " + value);

                    //
                    // if we found the command line option, do a match on the value with the
                    // value possibilities we know about
                    //
                    IDictionaryEnumerator enumerator = s_backupTypeMap.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        if (value.IndexOf(((string)enumerator.Value), StringComparison.CurrentCultureIgnoreCase) >= 0)
                        {
                            EqlUtil.DebugMessage("ParseBackupType > matched with " + enumerator.Value + " returning " + enumerator.Key);
                            return (_VSS_BACKUP_TYPE)enumerator.Key;
                        }
                    }
                }
                else
                {
                    EqlUtil.DebugMessage("ParseBackupType > unable to find backupType in the argument list.");
                }

                //
                // if we are here then it means we havent found the option on the
                // command line - which means we return the default
                //
                EqlUtil.DebugMessage("ParseBackupType > Nothing matched, returning default backup type " + EqlSettings.s_defaultBackupType);
                return EqlSettings.s_defaultBackupType;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("ParseBackupType > Exception Caught. " + "Argument = " + arguments + " Exception=" + e);
                return EqlSettings.s_defaultBackupType;
            }
        }

        public static int ParseKeepCount(String arguments)
        {
            // First default the return value to zero
            int returnValue = 0;

            try
            {
                EqlUtil.DebugMessage("ParseKeepCount > called with " + arguments);
                string strOption = Properties.InternalResources.PARAM_KEEP_COUNT.ToLower();
                string strArg = arguments.ToLower();

                int index = strArg.IndexOf(strOption);
                if (index > 0)   // Value is at Offset [1] so don't treat index [0] as valid
                {
                    index += strOption.Length;
                    int indexEquals = strArg.IndexOf(' ', index);

                    string value = "";
                    if (indexEquals > index)
                    {
                        int length = (indexEquals - index);
                        value = arguments.Substring(index, length);
                    }
                    else
                    {
                        value = arguments.Substring(index);
                    }

                    returnValue = Convert.ToInt32(value);
                }
                else
                {
                    returnValue = EqlSettings.s_defaultKeepCount;
                }

                EqlUtil.DebugMessage("ParseKeepCount > Returning " + returnValue);

                return returnValue;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("ParseKeepCount > Exception Caught. " + "Argument = " + arguments + " Exception=" + e);
                return returnValue;
            }
        }

        public static String ParseComment(String arguments)
        {
            // First default the return value
            string returnValue = "";

            try
            {
                EqlUtil.DebugMessage("ParseComment > called with " + arguments);
                string strOption = ValvoRa.Properties.InternalResources.PARAM_COMMENT.ToLower();
                string strArg = arguments.ToLower();

                int index = strArg.IndexOf(strOption);

                if (index > 0)
                {
                    index += strOption.Length;
                    int indexEnd = strArg.IndexOf(ValvoRa.Properties.InternalResources.PARAM_COMMENT_END_TAG, index - 1);
                    if (indexEnd >= index)
                    {
                        int length = (indexEnd - index);
                        returnValue = arguments.Substring(index, length);
                    }
                    else
                    {
                        returnValue = "";
                    }
                }

                EqlUtil.DebugMessage("ParseComment > Returning \"" + returnValue + "\"");

                return returnValue;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("ParseComment > Exception Caught. " + "Argument = " + arguments + " Exception=" + e);
                return returnValue;
            }
        }

        public static String ParseScheduleID(String arguments)
        {
            // First default the return value
            string returnValue = "";

            try
            {
                EqlUtil.DebugMessage("ParseScheduleID > called with " + arguments);
                string strOption = ValvoRa.Properties.InternalResources.PARAM_SCHEDULE_ID.ToLower();
                string strArg = arguments.ToLower();

                int index = strArg.IndexOf(strOption);
                if (index >= 0)
                {
                    index += strOption.Length;
                    // find the quote after scheduleID="________"
                    index++;
                    int indexEquals = strArg.IndexOf('"', index);
                    if (indexEquals > index)
                    {
                        int length = (indexEquals - index);
                        returnValue = arguments.Substring(index, length);
                    }
                    else
                    {
                        returnValue = arguments.Substring(index);
                    }
                }
                else
                {
                    EqlUtil.DebugMessage("ParseScheduleID > unable to find schedule ID in the argument list.");
                }

                // remove any leading and trailing white spaces
                returnValue = returnValue.Trim();

                EqlUtil.DebugMessage("ParseScheduleID > Returning " + returnValue);

                return returnValue;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("ParseScheduleID > Exception Caught. " + "Argument = " + arguments + " Exception=" + e);
                return "";
            }
        }

        public static String ParseObjectID(String arguments)
        {
            // First default the return value
            string returnValue = "";

            try
            {
                EqlUtil.DebugMessage("ParseObjectID > called with " + arguments);
                string strOption = ValvoRa.Properties.InternalResources.PARAM_OBJECT_ID.ToLower();
                string strArg = arguments.ToLower();

                int index = strArg.IndexOf(strOption);
                if (index >= 0)
                {
                    index += strOption.Length;
                    // find the quote after objectID="________"
                    index++;
                    int indexEquals = strArg.IndexOf('"', index);
                    if (indexEquals > index)
                    {
                        int length = (indexEquals - index);
                        returnValue = arguments.Substring(index, length);
                    }
                    else
                    {
                        returnValue = arguments.Substring(index);
                    }
                }
                else
                {
                    EqlUtil.DebugMessage("ParseObjectID > unable to find object ID in the argument list.");
                }

                // remove any leading and trailing white spaces
                returnValue = returnValue.Trim();

                EqlUtil.DebugMessage("ParseObjectID > Returning " + returnValue);

                return returnValue;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("ParseObjectID > Exception Caught. " + "Argument = " + arguments + " Exception=" + e);
                return "";
            }
        }

        public static EqlObject FindObject(String objectId)
        {
            if (objectId == null)
            {
                return null;
            }

            int index1 = objectId.IndexOf('{') + 1;
            int index2 = objectId.IndexOf('}', index1);

            string strGUID = (index2 > index1) ? objectId.Substring(index1, index2 - index1) : objectId;

            //
            // look up a volume
            //
            if (objectId.StartsWith("Volume{", StringComparison.CurrentCultureIgnoreCase))
            {
                return EqlRequestor.FindVolume(@"\\?\" + objectId + @"\");
            }

            //
            // look up a collection
            //
            if (objectId.StartsWith("Collection{", StringComparison.CurrentCultureIgnoreCase))
            {
                return FindCollection(strGUID);
            }

            //
            // look up a writer (Application)
            //
            if (objectId.StartsWith("Application{", StringComparison.CurrentCultureIgnoreCase))
            {
                return FindWriter(strGUID);
            }

            //
            // look up a component
            //
            if (objectId.StartsWith("Component{", StringComparison.CurrentCultureIgnoreCase))
            {
                return FindComponent(strGUID);
            }

            return null;
        }

        public static EqlCollection BuildCollection(String objectId)
        {
            try
            {
                int index1 = objectId.IndexOf('{') + 1;
                int index2 = objectId.IndexOf('}', index1);

                string strGUID = (index2 > index1) ? objectId.Substring(index1, index2 - index1) : objectId;

                bool bIsObjectTypeVolume = false;
                EqlCollection newNode = null;

                //
                // if we are here then it means we are trying to create
                // a new collection based on a dragged volume
                //
                if (objectId.StartsWith("Volume{", StringComparison.CurrentCultureIgnoreCase))
                {
                    SolbemexVolume volume = EqlRequestor.FindVolume(@"\\?\" + objectId + @"\");
                    if (volume != null)
                    {
                        newNode = new EqlCollection(objectId, false);
                        newNode.AddVolume(volume);
                        bIsObjectTypeVolume = true;
                    }
                }

                //
                // if we are here then it means we are trying to create
                // a new collection based on an existing one
                //
                if (objectId.StartsWith("Collection{", StringComparison.CurrentCultureIgnoreCase))
                {
                    EqlCollection collection = EqlRequestor.FindCollection(strGUID);
                    if (collection != null)
                    {
                        // force a load
                        if (!collection.Loaded)
                        {
                            collection.LoadSettings();
                        }

                        newNode = collection;
                    }
                }

                //
                // if we are here then it means we are trying to create
                // a new collection based on a writer (Application)
                //
                if (objectId.StartsWith("Application{", StringComparison.CurrentCultureIgnoreCase))
                {
                    EqlWriter writer = EqlRequestor.FindWriter(strGUID);
                    if (writer != null)
                    {
                        newNode = new EqlCollection(objectId, false);
                        newNode.AddWriter(writer);
                    }
                }

                //
                // if we are here then it means we are trying to create
                // a new collection based on a component
                //
                if (objectId.StartsWith("Component{", StringComparison.CurrentCultureIgnoreCase))
                {
                    EqlComponent component = EqlRequestor.FindComponent(strGUID);
                    if (component != null)
                    {
                        newNode = new EqlCollection(objectId, false);
                        newNode.AddComponent(component);
                    }
                }

                if (bIsObjectTypeVolume)
                {
                    // in the context of a volume its selection, we also need to add all
                    // components that are contained within that volume to the newly
                    // created collection.  to support this we call the AddfullyContainedComponents
                    // to add any component that is contained by this volume's file list
                    newNode.AddFullyContainedComponents(true);
                }

                return newNode;
            }

            //
            // catch any exceptions and log exception
            //
            catch (Exception e)
            {
                EqlUtil.DebugMessage("BuildCollections > Exception caught. " + e);

                return null;
            }
        }

        // set the registry key to the value to be used in drag-n-drop settings tweak
        public static void SetNotifyRegistryKey(bool bFlag)
        {
            try
            {
                RegistryKey settingsRootKey = Registry.LocalMachine.CreateSubKey(EqlSettings.s_settingsRegistryKey);
                settingsRootKey.SetValue(EqlSettings.s_shadowChangeNotificationKey, ((bFlag) ? 1 : 0));
                settingsRootKey.Close();
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("SetNotifyRegistryKey > Exception caught. " + e);
            }
        }

        public static String GetSnapshotStatusText(EQL_SNAPSHOT_STATUS status)
        {
            String statusText = "";
            switch (status)
            {
                case EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_NOT_LOADED:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICA_STATUS_UNKNOWN;
                    break;

                // VSS_SNAPSHOT_STATUS_DELETED
                case EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_DELETED:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICA_STATUS_DELETED;
                    break;

                // VSS_SNAPSHOT_STATUS_PROMOTED,
                case EQL_SNAPSHOT_STATUS.VSS_SNAPSHOT_STATUS_PROMOTED:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICA_STATUS_PROMOTD;
                    break;

                // VSS_SNAPSHOT_STATUS_CREATE_IN_PROGRESS,
                case EQL_SNAPSHOT_STATUS.VSS_SNAPSHOT_STATUS_CREATE_IN_PROGRESS:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICA_STATUS_CREATNG;
                    break;

                // VSS_SNAPSHOT_STATUS_OTHER,
                case EQL_SNAPSHOT_STATUS.VSS_SNAPSHOT_STATUS_OTHER:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICA_STATUS_OTHER;
                    break;

                // VSS_SNAPSHOT_STATUS_INVALID 
                case EQL_SNAPSHOT_STATUS.VSS_SNAPSHOT_STATUS_INVALID:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICA_STATUS_INVALID;
                    break;

                // VSS_SNAPSHOT_STATUS_VALID
                case EQL_SNAPSHOT_STATUS.EQL_VSS_SNAPSHOT_STATUS_READABLE_ON_MOUNT:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICA_STATUS_VALID;
                    break;
            }
            return statusText;
        }

        public static String GetVolumeStatusText(EQL_VOLUME_SUPPORT status)
        {
            String statusText = "";

            switch (status)
            {
                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_REPLICA_IN_PROGRESS:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICATED_VOLUME_IN_PROGRESS;
                    break;

                case EQL_VOLUME_SUPPORT.VSS_VS_SUPPORTED_BASE_FFB_DISABLED:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICATED_VOLUME_NOT_FAST_FAILBACK;
                    break;

                case EQL_VOLUME_SUPPORT.VSS_VS_SNAPSHOT_CLONE_IN_PROGRESS:
                    statusText = ValvoRa.Properties.Resources.PARAM_REPLICATED_VOLUME_PARTNER_UNAVAILABLE;
                    break;
            }

            return statusText;
        }

        public static Int32 GatherTargetPortals()
        {
            uint count;

            s_vssBackup.GatherTargetPortals(out count);

            return (Int32)count;
        }

        public static SOLBEMEX_TARGET_PORTAL_INFO GetTargetPortal(Int32 index)
        {
            SOLBEMEX_TARGET_PORTAL_INFO internalInfo;
            internalInfo = new SOLBEMEX_TARGET_PORTAL_INFO();
            s_vssBackup.GetTargetPortal((uint)index, out internalInfo.s_ipAddress, out internalInfo.s_discoverCode);

            return internalInfo;
        }

        public static String[] GetTargetPortalInfo(EQL_TARGET_PORTAL_STATUS status)
        {
            String[] statusDesc = new String[2];

            switch (status)
            {
                case EQL_TARGET_PORTAL_STATUS.EQL_TARGET_PORTAL_DISCOVERY_SUCCESS:
                    statusDesc[0] = ValvoRa.Properties.Resources.MSG_VERIFY_SUCCESS_STATUS;
                    statusDesc[1] = ValvoRa.Properties.Resources.MSG_VERIFY_SUCCESS_RES;
                    break;
                case EQL_TARGET_PORTAL_STATUS.EQL_TARGET_PORTAL_DISCOVERY_SUCCESS_INVALID_CHAP:
                    statusDesc[0] = ValvoRa.Properties.Resources.MSG_VERIFY_INVALID_CHAP_STATUS;
                    statusDesc[1] = ValvoRa.Properties.Resources.MSG_VERIFY_INVALID_CHAP_RES;
                    break;
                case EQL_TARGET_PORTAL_STATUS.EQL_TARGET_PORTAL_DISCOVERY_ERROR_UNREACHABLE:
                    statusDesc[0] = ValvoRa.Properties.Resources.MSG_VERIFY_ERR_UNREACH_STATUS;
                    statusDesc[1] = ValvoRa.Properties.Resources.MSG_VERIFY_ERR_UNREACH_RES;
                    break;
                case EQL_TARGET_PORTAL_STATUS.EQL_TARGET_PORTAL_DISCOVERY_SUCCESS_NO_CONTROL_CONNECTIONS:
                    statusDesc[0] = ValvoRa.Properties.Resources.MSG_VERIFY_NO_CONTROL_STATUS;
                    statusDesc[1] = ValvoRa.Properties.Resources.MSG_VERIFY_NO_CONTROL_RES;
                    break;
                default:
                    statusDesc[0] = ValvoRa.Properties.Resources.MSG_VERIFY_UNKNOWN_STATUS;
                    statusDesc[1] = ValvoRa.Properties.Resources.MSG_VERIFY_UNKNOWN_RES;
                    break;
            }

            return statusDesc;
        }

        public class EqlShadowFile
        {
            public DateTime m_timestamp;
            public string m_filename;
        };

        public class EqlFileComparer : IComparer
        {
            public int Compare(object obj1, object obj2)
            {
                return ((EqlShadowFile)obj1).m_timestamp.CompareTo(((EqlShadowFile)obj2).m_timestamp);
            }
        }

        public static EqlFileComparer fileComparer = new EqlFileComparer();

        // this is a helper class to make a hash comparison case insensitive.
        class EqlCaseInSensitiveComparer : IEqualityComparer
        {
            public bool Equals(object x, object y)
            {
                return x.Equals(y);
            }

            public int GetHashCode(object obj)
            {
                return (obj.ToString().ToLower().GetHashCode());
            }
        }
    }
}
