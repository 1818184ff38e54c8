using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
    /// <summary>
    /// This class keeps track of the settings for our application,
    /// where we make available the default settings for the operation
    /// of the snap-in.
    /// </summary>
    public class EqlSettings
    {
        /// <summary>Image indexes (into ValvoRa.ICONS) of objects and writers.</summary>
        public enum ICONS
        {
            /// <summary>
            /// These members take their values from ValvoRa.ICONS, so they can be used directly as
            /// indexes into that image list and stay in step if its order changes.
            /// </summary>
            cyleria16 = (int)global::ValvoRa.ICONS.cyleria16,
            vss_icon_16 = (int)global::ValvoRa.ICONS.application16,
        }

        /// <summary>Indicator of whether settings have been modified.</summary>
        private static volatile bool s_settingsModified = false;

        /// <summary>Name of the help file.</summary>
        public static string s_helpFile = Properties.InternalResources.LINK_ASM_HELP;
        /// <summary>URL of the help document on the web.</summary>
        public static string s_helpUrl = Properties.InternalResources.LINK_SOLBEMEX;
        /// <summary>URL of the support service.</summary>
        public static string s_supportUrl = Properties.InternalResources.LINK_SOLBEMEX_SUPPORT;

        /// <summary>Registry key containing application settings.</summary>
        public static string s_settingsRegistryKey = Properties.InternalResources.REG_SETTING;
        /// <summary>Registry key containing custom CHAP credentials settings.</summary>
        public static string s_chapRegistryKey = Properties.InternalResources.REG_SETTING_CHAP;
        /// <summary>Registry key containing management information for this server.</summary>
        public static string s_managementKey = Properties.InternalResources.REG_SETTING_MNGMNT;
        /// <summary>Registry key containing information about snapshots taken/taking.</summary>
        public static string s_snapshotsKey = Properties.InternalResources.REG_SETTING_SNAP;
        /// <summary>Registry key containing information about the changed disks since last snapshot operation.</summary>
        public static string s_shadowChangeNotificationKey = Properties.InternalResources.REG_SETTING_CHNGD;

        /// <summary>Registry key containing flags for application writer components.</summary>
        public static string s_enableApplicationWriterKey =
            Properties.InternalResources.REG_SETTING
            + Properties.InternalResources.SINGLE_BKSLASH
            + Properties.InternalResources.REG_SETTING_ENABLE_APPLICATION_WRITER
            + Properties.InternalResources.SINGLE_BKSLASH;
        /// <summary>Registry key containing flags for system writer components.</summary>
        public static string s_enableSystemWriterKey =
            Properties.InternalResources.REG_SETTING
            + Properties.InternalResources.SINGLE_BKSLASH
            + Properties.InternalResources.REG_SETTING_ENABLE_SYSTEM_WRITER
            + Properties.InternalResources.SINGLE_BKSLASH;

        #region VSS Advanced Settings

        /// <summary>Global unique identifier of our vss provider.</summary>
        public static Guid s_EqlVssGUID = new Guid("d4689bdf-7b60-4f6e-9afb-2d13c01b12ea");
        /// <summary>Provider to use.</summary>
        public static Guid s_defaultProviderId = s_EqlVssGUID;
        /// <summary>Shadow type to use.</summary>
        public static _VSS_SHADOW_TYPE s_defaultShadowType = _VSS_SHADOW_TYPE.VSS_ST_TRANSACTEDSHADOWCOPY;
        /// <summary>Backup type to use.</summary>
        public static _VSS_BACKUP_TYPE s_defaultBackupType =
            _VSS_BACKUP_TYPE.VSS_BT_COPY;
        /// <summary>Snapshot type to use.</summary>
        public static _EQL_VSS_SNAPSHOT_TYPE s_defaultEqlSnapshotType =
            _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL;
        /// <summary>Indicator of EQL VSS partial file support.</summary>
        public static bool s_defaultPartialFileSupport = false;
        /// <summary>Indicator that system state backup is bootable.</summary>
        public static bool s_defaultBootableSystemState = false;
        /// <summary>Indicator of whether we are in advanced user mode.</summary>
        public static bool s_advancedUserMode = false;
        /// <summary>Indicator of whether to automatically suspend application writers on backup.</summary>
        public static bool s_alwaysSuspendWriters = true;
        /// <summary>Indicator of whether VDS is restarted automatically on error.</summary>
        public static bool s_restartVdsOnError = false;
        /// <summary>
        /// Indicates whether the snap-in performs connection check to supported storage arrays
        /// when the driver does not successfullt determine one such array.
        /// </summary>
        public static bool s_validateOnStart = true;
        /// <summary>Indicates whether the snap-in would check and allow connection to unsupported arrays.</summary>
        public static bool s_disableConnectionVerification = false;
        /// <summary>Indicates if debug messages are to be sent from the application.</summary>
        public static bool s_enableDebugging = false;
        /// <summary>Metadata parameter name.</summary>
        public static readonly string s_ASM_METADATA = Properties.Resources.PARAM_METADATA;
        /// <summary>Indicates if extended options are to be shown to user .</summary>
        public static bool s_enableExtendedOptions = false;
        /// <summary>Path of backup documents folder.</summary>
        public static string s_backupDocumentFolder;
        /// <summary>Location of backup document files.</summary>
        public static string s_collectionFolder;
        /// <summary>SMTP server name or ip.</summary>
        public static string s_SMTPServer = "";
        /// <summary>Email recipients list.</summary>
        public static string s_EMailRecipients = "";
        /// <summary>Email subject line.</summary>
        public static string s_EMailSubjectLine = "";
        /// <summary>Email sender address.</summary>
        public static string s_EMailSender = "";
        /// <summary>Notify by email on failures.</summary>
        public static bool s_notifyOnFailures = true;
        /// <summary>Notify email on successful snapshot.</summary>
        public static bool s_notifyOnSuccess = false;

        #endregion VSS Advanced Settings


        #region - NETEinstein Settings -

        /// <summary>Default value for keeping count.</summary>
        public static int s_defaultKeepCount = 8;
        /// <summary>Maxmimum limit for keeping count.</summary>
        public static int s_maxKeepCount = 64;
        /// <summary>Minimum limit for keeping count.</summary>
        public static int s_minKeepCount = 0;

        #endregion - NETEinstein Settings -

        /// <summary>Arroy size of SCSI command to get the page 83 data.</summary>
        public static int s_Page83ArraySize = 512;

        /// <summary>Reference to the MMC snap-in node.</summary>
        public static SolbemexSnapIn s_snapIn = null;

        /// <summary>Internal state which indicates if we reported ignoring of old doc files.</summary>
        public static bool s_old_docs_reported_in_event_log = false;
        /// <summary>EventLog ID which for reporting ignoring old document files.</summary>
        public static readonly int EVENT_ID_OLD_DOCS_IGNORED = 4100;

        /// <summary>
        /// Constructor.
        /// </summary>
        static EqlSettings()
        {
            // Let's set the default values for those settings.
            string sApplicationDirectory =
                System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // No separator is added between the two parts, so each folder resource must supply its
            // own leading backslash. These values are set before LoadSettings runs because
            // LoadSettings uses them as fallbacks when the registry has no entry.
            s_backupDocumentFolder =
                sApplicationDirectory + Properties.InternalResources.PARAM_BCKP_FOLDER;
            s_collectionFolder =
                sApplicationDirectory + Properties.InternalResources.PARAM_COLL_FOLDER;

            // Load the settings from the registry.
            LoadSettings();
        }
        ~EqlSettings() { }

        #region - MMC Settings -

        /// <summary>
        /// Loads settings of the application stored in the registry.
        /// </summary>
        public static void LoadSettings()
        {
            // Any exception ends the load partway. Fields read before the failing value keep their
            // registry values, later fields keep their current values, and SettingsModified is
            // left unchanged.
            try
            {
                // CreateSubKey creates the key if it is absent and opens it for writing, so even
                // loading needs write access to HKEY_LOCAL_MACHINE. Without it, the catch block
                // runs and every setting keeps its default.
                RegistryKey MarkerKey = Registry.LocalMachine.CreateSubKey(s_settingsRegistryKey);
                // The provider id is stored as a string. A value that is not a well-formed GUID
                // throws FormatException, which stops the rest of the load.
                s_defaultProviderId
                    = new Guid(
                            (string)MarkerKey.GetValue(
                                    Properties.InternalResources.REG_SETTING_PRVDR,
                                    s_defaultProviderId.ToString()
                                )
                        );
                // When the value is absent, the boxed enum default comes back and the cast
                // succeeds. When it is present, it must be a DWORD for the unboxing cast to work,
                // which SaveSettings ensures by writing (int). A string value throws
                // InvalidCastException.
                s_defaultShadowType
                    = (_VSS_SHADOW_TYPE)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_SHDWTYP,
                            s_defaultShadowType
                        );
                s_defaultBackupType
                    = (_VSS_BACKUP_TYPE)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_BCKPTYP,
                            s_defaultBackupType
                        );
                s_defaultEqlSnapshotType
                    = (_EQL_VSS_SNAPSHOT_TYPE)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_SNAPTYP,
                            s_defaultEqlSnapshotType
                        );
                // Flags are stored as DWORD 0 or 1, and any nonzero value reads as true, so 2 also
                // means enabled. A flag stored as a string such as "1" fails the (int) cast.
                s_defaultBootableSystemState
                    = ((int)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_BOOT, 0
                        )
                            != 0 ? true : false
                        );
                // This flag defaults to 1 when absent, so connection checking on start is on
                // unless it is explicitly disabled.
                s_validateOnStart
                    = ((int)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_VALIDATE_START, 1
                        )
                            != 0 ? true : false
                        );
                s_enableDebugging
                    = ((int)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_ENABLE_DEBUG, 0
                        )
                            != 0 ? true : false
                        );
                s_disableConnectionVerification
                    = ((int)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_DISABLE_VERIFY, 0
                        )
                            != 0 ? true : false
                        );
                // This flag also defaults to 1, so writers are suspended unless the registry says
                // otherwise.
                s_alwaysSuspendWriters
                    = ((int)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_SPNDWRTR, 1
                        )
                            != 0 ? true : false
                        );
                // This value is read here but SaveSettings does not write it, so it can change
                // only through the registry.
                s_restartVdsOnError
                    = ((int)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_RESTARTVDS, 0
                        )
                            != 0 ? true : false
                        );
                // This value is likewise not written by SaveSettings.
                s_enableExtendedOptions
                    = ((int)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_EXTND_OPTN, 0
                        )
                            != 0 ? true : false
                        );
                s_advancedUserMode
                    = ((int)MarkerKey.GetValue(Properties.InternalResources.REG_SETTING_ADVUSER, 0)
                            != 0 ? true : false
                        );
                // The current field value is the fallback, so a missing entry keeps the default
                // that the static constructor set.
                s_backupDocumentFolder
                    = (string)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_BCKP_FLDR,
                            s_backupDocumentFolder
                        );
                s_collectionFolder
                    = (string)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_COOL_FLDR,
                            s_collectionFolder
                        );
                s_helpFile
                    = (string)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_HELP_FILE,
                            s_helpFile
                        );
                s_helpUrl
                    = (string)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_HELP_URL,
                            s_helpUrl
                        );
                s_supportUrl
                    = (string)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_SUPP_URL,
                            s_supportUrl
                        );
                s_SMTPServer
                    = (string)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_SMTP,
                            s_SMTPServer
                        );
                s_EMailSender
                    = (string)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_MAIL_ADDR,
                            s_EMailSender
                        );
                s_EMailRecipients
                    = (string)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_MAIL_REC,
                            s_EMailRecipients
                        );
                s_EMailSubjectLine
                    = (string)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_MAIL_SUBJ,
                            s_EMailSubjectLine
                        );
                s_notifyOnSuccess
                    = ((int)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_MAIL_SUCC, 0
                        )
                            != 0 ? true : false
                        );
                // The failure notification flag defaults to 1, matching the field initializer.
                s_notifyOnFailures
                    = ((int)MarkerKey.GetValue(
                            Properties.InternalResources.REG_SETTING_MAIL_FAIL, 1
                        )
                            != 0 ? true : false
                        );
                MarkerKey.Close();
                // This is reached only after every value has loaded, so a partial load does not
                // clear the flag.
                SettingsModified = false;
            }
            catch (Exception ex)
            {
                string sMessage = Properties.Resources.MSG_ERR_LOAD_SETTING;
                // The static constructor calls LoadSettings while s_snapIn is still null, so a
                // failure during that first load only reaches the debug output and no message box
                // is shown.
                if(s_snapIn != null)
                    s_snapIn.ShowErrorMsg(sMessage, ex);
                EqlUtil.DebugMessage(
                    "LoadSetting > Exception caught. " + sMessage + ex.ToString()
                    );
            }
        }

        /// <summary>
        /// Saves operational settings to the registry.
        /// </summary>
        public static void SaveSettings()
        {
            try
            {
                // The values are written one at a time. An exception midway leaves the earlier
                // values stored and the later ones unchanged in the registry.
                RegistryKey MarkerKey = Registry.LocalMachine.CreateSubKey(s_settingsRegistryKey);
                // The GUID is written as a string because LoadSettings parses it back with new
                // Guid(string).
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_PRVDR, s_defaultProviderId.ToString());
                // Enums are written as int so they are stored as DWORDs, which is the form
                // LoadSettings can unbox back into the enum types.
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_SHDWTYP, (int)s_defaultShadowType);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_BCKPTYP, (int)s_defaultBackupType);
                // Booleans are written as 1 or 0 to match the nonzero test in LoadSettings.
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_BOOT, (s_defaultBootableSystemState ? 1 : 0));
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_SNAPTYP, (int)s_defaultEqlSnapshotType);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_SPNDWRTR, (s_alwaysSuspendWriters ? 1 : 0));
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_VALIDATE_START, (s_validateOnStart ? 1 : 0));
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_ENABLE_DEBUG, (s_enableDebugging ? 1 : 0));
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_DISABLE_VERIFY, (s_disableConnectionVerification ? 1 : 0));
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_ADVUSER, (s_advancedUserMode ? 1 : 0));
                // SetValue throws on a null value. The folder fields are normally non-null because
                // the static constructor assigns them.
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_BCKP_FLDR, s_backupDocumentFolder);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_COOL_FLDR, s_collectionFolder);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_HELP_FILE, s_helpFile);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_HELP_URL, s_helpUrl);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_SUPP_URL, s_supportUrl);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_SMTP, s_SMTPServer);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_MAIL_ADDR, s_EMailSender);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_MAIL_REC, s_EMailRecipients);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_MAIL_SUBJ, s_EMailSubjectLine);
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_MAIL_SUCC, (s_notifyOnSuccess ? 1 : 0));
                MarkerKey.SetValue(Properties.InternalResources.REG_SETTING_MAIL_FAIL, (s_notifyOnFailures ? 1 : 0));
                MarkerKey.Close();
                // This is cleared only after every value has been written. If saving fails, the
                // settings still count as modified.
                SettingsModified = false;
            }
            catch (Exception e)
            {
                string sMessage = Properties.Resources.MSG_ERR_SAVE_SETTING;
                if(s_snapIn != null)
                    s_snapIn.ShowErrorMsg(sMessage, e);
                EqlUtil.DebugMessage(
                    "LoadSetting > Exception caught. " + sMessage + e.ToString()
                    );
            }
        }

        /// <summary>
        /// Check current email settings are ok.
        /// </summary>
        /// <param name="msg">Details of problem(s).</param>
        /// <returns>false if the email setting are missing information.</returns>
        public static bool IsEmailNotificationSet(ref string msg)
        {
            // Every check runs even after one fails, so the caller receives all problems at once.
            // For example, empty server, recipients and sender with failure notification off give
            // four messages.
            bool bIsSet = true;
            // Trim is called on each string, so these fields must not be null. They start as empty
            // strings.
            if (s_SMTPServer.Trim().Length == 0)
            {
                // The first problem replaces the caller's msg, while later problems are appended
                // after a "\n\r" separator. If the server is set but the recipients are missing,
                // the caller's original text is kept and the new message is appended to it.
                msg = Properties.Resources.MSG_MISSING_SMTP_SERVER;
                bIsSet = false;
            }
            if (s_EMailRecipients.Trim().Length == 0)
            {
                msg = msg + "\n\r" + Properties.Resources.MSG_MISSING_EMAIL_RECEIPIENTS;
                bIsSet = false;
            }
            if (s_EMailSender.Trim().Length == 0)
            {
                msg = msg + "\n\r" + Properties.Resources.MSG_MISSING_EMAIL_SENDER;
                bIsSet = false;
            }
            // The settings count as complete only when failure notification is enabled. Success
            // notification is never required.
            if (!s_notifyOnFailures) // notify on success is optional
            {
                msg = msg + "\n\r" + Properties.Resources.MSG_MISSING_FAILURE_NOTIFY_SETTING;
                bIsSet = false;
            }

            // True only when server, recipients and sender are non-blank and failure notification
            // is on.
            return bIsSet;
        }

        /// <summary>Get or set the flag for ASM settings modification.</summary>
        public static bool SettingsModified
        {
            get { return s_settingsModified; }
            set 
            {
                s_settingsModified = value; 
            }
        }

        #endregion - MMC Settings -

    }
}
