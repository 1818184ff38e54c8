using System;
using System.Collections;
using System.Windows.Forms;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
    /// <summary>
    /// A VSS backup type with the name the snap-in shows for it and writes into task arguments.
    /// Instances are the items of the backup type combo box.
    /// </summary>
    public class EQL_VSS_BACKUP_TYPE_INFO
    {
        public _VSS_BACKUP_TYPE backupType;
        public string backupTypeName;

        public EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE type, string name)
        {
            backupType = type;
            backupTypeName = name;
        }

        public override string ToString()
        {
            return backupTypeName;
        }

        /// <summary>
        /// Every backup type VSS knows, each once.
        /// </summary>
        public static ArrayList GetAllVSSBackupTypes()
        {
            ArrayList types = new ArrayList();
            types.Add(new EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE.VSS_BT_UNDEFINED, Properties.Resources.PARAM_BCKP_TYPE_UNDEF));
            types.Add(new EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE.VSS_BT_FULL, Properties.Resources.PARAM_BCKP_TYPE_FULL));
            types.Add(new EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE.VSS_BT_INCREMENTAL, Properties.Resources.PARAM_BCKP_TYPE_INCR));
            types.Add(new EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE.VSS_BT_DIFFERENTIAL, Properties.Resources.PARAM_BCKP_TYPE_DIFF));
            types.Add(new EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE.VSS_BT_LOG, Properties.Resources.PARAM_BCKP_TYPE_LOG));
            types.Add(new EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE.VSS_BT_COPY, Properties.Resources.PARAM_BCKP_TYPE_COPY));
            types.Add(new EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE.VSS_BT_OTHER, Properties.Resources.PARAM_BCKP_TYPE_OTHER));
            return types;
        }

        /// <summary>
        /// The backup types a smart copy can be made with: a full backup, or a copy that leaves the
        /// applications' own backup history alone.
        /// </summary>
        public static ArrayList GetASMSupportedVSSBackupTypes()
        {
            ArrayList types = new ArrayList();
            types.Add(new EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE.VSS_BT_FULL, Properties.Resources.PARAM_BCKP_TYPE_FULL));
            types.Add(new EQL_VSS_BACKUP_TYPE_INFO(_VSS_BACKUP_TYPE.VSS_BT_COPY, Properties.Resources.PARAM_BCKP_TYPE_COPY));
            return types;
        }

        public static string GetVSSBackupTypeName(_VSS_BACKUP_TYPE type)
        {
            foreach (EQL_VSS_BACKUP_TYPE_INFO info in GetAllVSSBackupTypes())
            {
                if (info.backupType == type)
                {
                    return info.backupTypeName;
                }
            }
            return Properties.Resources.PARAM_BCKP_TYPE_UNKNOWN;
        }

        /// <summary>
        /// The backup type a name stands for: the name the snap-in shows, or the one a backup
        /// document uses ("full", "copy", ...). An unknown name gives VSS_BT_UNDEFINED.
        /// </summary>
        public static _VSS_BACKUP_TYPE GetVSSBackupType(string name)
        {
            foreach (EQL_VSS_BACKUP_TYPE_INFO info in GetAllVSSBackupTypes())
            {
                if (name.Equals(info.backupTypeName, StringComparison.OrdinalIgnoreCase)
                    || ("VSS_BT_" + name).Equals(info.backupType.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    return info.backupType;
                }
            }
            return _VSS_BACKUP_TYPE.VSS_BT_UNDEFINED;
        }

        /// <summary>
        /// Selects the item of the given type; the selection stays as it is when no item has it.
        /// </summary>
        public static void SelectBackupType(_VSS_BACKUP_TYPE type, ref ComboBox comboBox)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
            {
                EQL_VSS_BACKUP_TYPE_INFO info = comboBox.Items[i] as EQL_VSS_BACKUP_TYPE_INFO;
                if (info != null && info.backupType == type)
                {
                    comboBox.SelectedIndex = i;
                    return;
                }
            }
        }
    }
}
