/*
 * Loads the stored backup defaults from EqlSettings into the page's controls, and writes the
 * control values back to EqlSettings and saves them when the parent property page applies.
 * RefreshData fills the lists and selections, and UpdateData reads them back; both clear the
 * parent's Dirty flag. Any control change in between sets Dirty once the parent reports
 * Initialized. The shadow-type list and its combo box are built together and must keep the same
 * order, because a selected index is mapped back through the list.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Interop.SolbemexVssApi;

namespace ValvoRa
{
    /// <summary>
    /// Options page for the backup defaults: backup type, shadow type, snapshot type, the VSS
    /// provider and whether writers are always suspended. It reports edits to its parent through
    /// the Dirty property.
    /// </summary>
    public class SolbemexOptionsBackupPage : UserControl
    {
        /// <summary>
        /// The property page that owns Dirty and Initialized; every control change is reported
        /// through it.
        /// </summary>
        private SolbemexOptionsBackupPropertyPage m_parent;
        /// <summary>The shadow types offered, in the order of shadowTypeComboBox's items.</summary>
        private ArrayList m_shadowTypes;
        private GroupBox backupBox;
        private Label backupTypeLabel;
        private ComboBox backupTypeComboBox;
        private Label shadowTypeLabel;
        private ComboBox shadowTypeComboBox;
        private Label snapshotTypeLabel;
        private RadioButton radioButtonDifferential;
        private RadioButton radioButtonClone;
        private GroupBox providerBox;
        private RadioButton radioButtonAlwaysUseProvider;
        private RadioButton radioButtonAutoSelectProvider;
        private CheckBox checkBoxSuspendWriters;

        private void InitializeComponent()
        {
            this.backupBox = new System.Windows.Forms.GroupBox();
            this.backupTypeLabel = new System.Windows.Forms.Label();
            this.backupTypeComboBox = new System.Windows.Forms.ComboBox();
            this.shadowTypeLabel = new System.Windows.Forms.Label();
            this.shadowTypeComboBox = new System.Windows.Forms.ComboBox();
            this.snapshotTypeLabel = new System.Windows.Forms.Label();
            this.radioButtonDifferential = new System.Windows.Forms.RadioButton();
            this.radioButtonClone = new System.Windows.Forms.RadioButton();
            this.providerBox = new System.Windows.Forms.GroupBox();
            this.radioButtonAlwaysUseProvider = new System.Windows.Forms.RadioButton();
            this.radioButtonAutoSelectProvider = new System.Windows.Forms.RadioButton();
            this.checkBoxSuspendWriters = new System.Windows.Forms.CheckBox();
            this.backupBox.SuspendLayout();
            this.providerBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // backupBox
            // 
            this.backupBox.Controls.Add(this.backupTypeLabel);
            this.backupBox.Controls.Add(this.backupTypeComboBox);
            this.backupBox.Controls.Add(this.shadowTypeLabel);
            this.backupBox.Controls.Add(this.shadowTypeComboBox);
            this.backupBox.Controls.Add(this.snapshotTypeLabel);
            this.backupBox.Controls.Add(this.radioButtonDifferential);
            this.backupBox.Controls.Add(this.radioButtonClone);
            this.backupBox.Location = new System.Drawing.Point(12, 14);
            this.backupBox.Name = "backupBox";
            this.backupBox.Size = new System.Drawing.Size(376, 112);
            this.backupBox.TabIndex = 0;
            this.backupBox.TabStop = false;
            this.backupBox.Text = Properties.Resources.LBL_DEFAULT_BKP;
            // 
            // backupTypeLabel
            // 
            this.backupTypeLabel.Location = new System.Drawing.Point(8, 27);
            this.backupTypeLabel.Name = "backupTypeLabel";
            this.backupTypeLabel.Size = new System.Drawing.Size(120, 16);
            this.backupTypeLabel.TabIndex = 1;
            this.backupTypeLabel.Text = Properties.Resources.LBL_BCKP_TYPE;
            // 
            // backupTypeComboBox
            // 
            this.backupTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.backupTypeComboBox.Location = new System.Drawing.Point(136, 24);
            this.backupTypeComboBox.Name = "backupTypeComboBox";
            this.backupTypeComboBox.Size = new System.Drawing.Size(228, 21);
            this.backupTypeComboBox.TabIndex = 2;
            this.backupTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.control_Changed);
            // 
            // shadowTypeLabel
            // 
            this.shadowTypeLabel.Location = new System.Drawing.Point(8, 54);
            this.shadowTypeLabel.Name = "shadowTypeLabel";
            this.shadowTypeLabel.Size = new System.Drawing.Size(120, 16);
            this.shadowTypeLabel.TabIndex = 3;
            this.shadowTypeLabel.Text = "Shadow copy type:";
            // 
            // shadowTypeComboBox
            // 
            this.shadowTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.shadowTypeComboBox.Location = new System.Drawing.Point(136, 51);
            this.shadowTypeComboBox.Name = "shadowTypeComboBox";
            this.shadowTypeComboBox.Size = new System.Drawing.Size(228, 21);
            this.shadowTypeComboBox.TabIndex = 4;
            this.shadowTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.control_Changed);
            // 
            // snapshotTypeLabel
            // 
            this.snapshotTypeLabel.Location = new System.Drawing.Point(8, 83);
            this.snapshotTypeLabel.Name = "snapshotTypeLabel";
            this.snapshotTypeLabel.Size = new System.Drawing.Size(120, 16);
            this.snapshotTypeLabel.TabIndex = 11;
            this.snapshotTypeLabel.Text = Properties.Resources.LBL_BKP_TYPE;
            // 
            // radioButtonDifferential
            // 
            this.radioButtonDifferential.AutoSize = true;
            this.radioButtonDifferential.Location = new System.Drawing.Point(136, 82);
            this.radioButtonDifferential.Name = "radioButtonDifferential";
            this.radioButtonDifferential.Size = new System.Drawing.Size(100, 17);
            this.radioButtonDifferential.TabIndex = 5;
            this.radioButtonDifferential.TabStop = true;
            this.radioButtonDifferential.Text = Properties.Resources.LBL_BKP_DIFF;
            this.radioButtonDifferential.UseVisualStyleBackColor = true;
            this.radioButtonDifferential.CheckedChanged += new System.EventHandler(this.control_Changed);
            // 
            // radioButtonClone
            // 
            this.radioButtonClone.AutoSize = true;
            this.radioButtonClone.Location = new System.Drawing.Point(250, 82);
            this.radioButtonClone.Name = "radioButtonClone";
            this.radioButtonClone.Size = new System.Drawing.Size(100, 17);
            this.radioButtonClone.TabIndex = 6;
            this.radioButtonClone.TabStop = true;
            this.radioButtonClone.Text = Properties.Resources.LBL_BKP_CLONE;
            this.radioButtonClone.UseVisualStyleBackColor = true;
            this.radioButtonClone.CheckedChanged += new System.EventHandler(this.control_Changed);
            // 
            // providerBox
            // 
            this.providerBox.Controls.Add(this.radioButtonAlwaysUseProvider);
            this.providerBox.Controls.Add(this.radioButtonAutoSelectProvider);
            this.providerBox.Location = new System.Drawing.Point(12, 136);
            this.providerBox.Name = "providerBox";
            this.providerBox.Size = new System.Drawing.Size(376, 72);
            this.providerBox.TabIndex = 7;
            this.providerBox.TabStop = false;
            this.providerBox.Text = Properties.Resources.TITLE_COPY_PROVIDERS;
            // 
            // radioButtonAlwaysUseProvider
            // 
            this.radioButtonAlwaysUseProvider.AutoSize = true;
            this.radioButtonAlwaysUseProvider.Location = new System.Drawing.Point(11, 20);
            this.radioButtonAlwaysUseProvider.Name = "radioButtonAlwaysUseProvider";
            this.radioButtonAlwaysUseProvider.Size = new System.Drawing.Size(300, 17);
            this.radioButtonAlwaysUseProvider.TabIndex = 8;
            this.radioButtonAlwaysUseProvider.TabStop = true;
            this.radioButtonAlwaysUseProvider.Text = Properties.Resources.LBL_ALWAYS_USE_PROV;
            this.radioButtonAlwaysUseProvider.UseVisualStyleBackColor = true;
            this.radioButtonAlwaysUseProvider.CheckedChanged += new System.EventHandler(this.control_Changed);
            // 
            // radioButtonAutoSelectProvider
            // 
            this.radioButtonAutoSelectProvider.AutoSize = true;
            this.radioButtonAutoSelectProvider.Location = new System.Drawing.Point(11, 44);
            this.radioButtonAutoSelectProvider.Name = "radioButtonAutoSelectProvider";
            this.radioButtonAutoSelectProvider.Size = new System.Drawing.Size(300, 17);
            this.radioButtonAutoSelectProvider.TabIndex = 9;
            this.radioButtonAutoSelectProvider.TabStop = true;
            this.radioButtonAutoSelectProvider.Text = Properties.Resources.LBL_AUTO_SELECT_PROV;
            this.radioButtonAutoSelectProvider.UseVisualStyleBackColor = true;
            this.radioButtonAutoSelectProvider.CheckedChanged += new System.EventHandler(this.control_Changed);
            // 
            // checkBoxSuspendWriters
            // 
            this.checkBoxSuspendWriters.AutoSize = true;
            this.checkBoxSuspendWriters.Location = new System.Drawing.Point(20, 222);
            this.checkBoxSuspendWriters.Name = "checkBoxSuspendWriters";
            this.checkBoxSuspendWriters.Size = new System.Drawing.Size(250, 17);
            this.checkBoxSuspendWriters.TabIndex = 10;
            this.checkBoxSuspendWriters.Text = Properties.Resources.LBL_VIEW_SUSPND_WRTR;
            this.checkBoxSuspendWriters.UseVisualStyleBackColor = true;
            this.checkBoxSuspendWriters.CheckedChanged += new System.EventHandler(this.control_Changed);
            // 
            // SolbemexOptionsBackupPage
            // 
            this.Controls.Add(this.checkBoxSuspendWriters);
            this.Controls.Add(this.providerBox);
            this.Controls.Add(this.backupBox);
            this.Name = "SolbemexOptionsBackupPage";
            this.Size = new System.Drawing.Size(400, 300);
            this.backupBox.ResumeLayout(false);
            this.backupBox.PerformLayout();
            this.providerBox.ResumeLayout(false);
            this.providerBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public SolbemexOptionsBackupPage(SolbemexOptionsBackupPropertyPage parent)
        {
            m_parent = parent;
            InitializeComponent();
            this.ActiveControl = backupBox;
        }

        public void RefreshData(SolbemexScopeNode scopeNode)
        {
            backupTypeComboBox.Items.Clear();
            backupTypeComboBox.Items.AddRange(EQL_VSS_BACKUP_TYPE_INFO.GetASMSupportedVSSBackupTypes().ToArray());
            // Selects the stored default among the backup types just added.
            EQL_VSS_BACKUP_TYPE_INFO.SelectBackupType(EqlSettings.s_defaultBackupType, ref backupTypeComboBox);

            m_shadowTypes = new ArrayList();
            shadowTypeComboBox.Items.Clear();
            foreach (_VSS_SHADOW_TYPE shadowType in Enum.GetValues(typeof(_VSS_SHADOW_TYPE)))
            {
                // Enum.GetValues returns a value once per name, so a value with two names would
                // appear twice. This check keeps one entry per value, so each list index matches
                // its combo item index.
                if (!m_shadowTypes.Contains(shadowType))
                {
                    m_shadowTypes.Add(shadowType);
                    shadowTypeComboBox.Items.Add(EqlRequestor.DumpShadowType(shadowType));
                }
            }
            // A stored type that is not in the list makes IndexOf return -1, which leaves the
            // combo box with no selection.
            shadowTypeComboBox.SelectedIndex = m_shadowTypes.IndexOf(EqlSettings.s_defaultShadowType);

            // A snapshot type other than these two leaves both unchecked; it is then kept as it is.
            radioButtonDifferential.Checked = (EqlSettings.s_defaultEqlSnapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL);
            radioButtonClone.Checked = (EqlSettings.s_defaultEqlSnapshotType == _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_CLONE);

            // No provider id (Guid.Empty) lets VSS choose the provider.
            radioButtonAlwaysUseProvider.Checked = EqlSettings.s_defaultProviderId.Equals(EqlSettings.s_EqlVssGUID);
            radioButtonAutoSelectProvider.Checked = EqlSettings.s_defaultProviderId.Equals(Guid.Empty);

            checkBoxSuspendWriters.Checked = EqlSettings.s_alwaysSuspendWriters;
            // Assigning the controls above raises their change events, which may set Dirty;
            // clearing it last makes freshly loaded values count as unchanged.
            m_parent.Dirty = false;
        }

        /// <summary>
        /// Copies the control values into the settings, persists them and clears Dirty.
        /// </summary>
        public void UpdateData(SolbemexScopeNode scopeNode)
        {
            // With nothing selected this is null, and the stored backup type is kept.
            EQL_VSS_BACKUP_TYPE_INFO selBackup = backupTypeComboBox.SelectedItem as EQL_VSS_BACKUP_TYPE_INFO;
            if (selBackup != null)
            {
                EqlSettings.s_defaultBackupType = selBackup.backupType;
            }
            if (shadowTypeComboBox.SelectedIndex >= 0)
            {
                // Maps the combo index back through m_shadowTypes; for example, index 2 stores the
                // third distinct enum value.
                EqlSettings.s_defaultShadowType = (_VSS_SHADOW_TYPE)m_shadowTypes[shadowTypeComboBox.SelectedIndex];
            }
            if (radioButtonDifferential.Checked)
            {
                EqlSettings.s_defaultEqlSnapshotType = _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL;
            }
            else if (radioButtonClone.Checked)
            {
                EqlSettings.s_defaultEqlSnapshotType = _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_CLONE;
            }
            // With neither provider button checked, the stored provider id is kept.
            if (radioButtonAlwaysUseProvider.Checked)
            {
                EqlSettings.s_defaultProviderId = EqlSettings.s_EqlVssGUID;
            }
            else if (radioButtonAutoSelectProvider.Checked)
            {
                EqlSettings.s_defaultProviderId = Guid.Empty;
            }
            EqlSettings.s_alwaysSuspendWriters = checkBoxSuspendWriters.Checked;

            // Persists only after every setting above has been assigned.
            EqlSettings.SaveSettings();
            m_parent.Dirty = false;
        }

        /// <summary>
        /// Every combination of these values is valid.
        /// </summary>
        public bool CanApplyChanges()
        {
            return true;
        }

        /// <summary>
        /// Shared by every input control. Changes raised before the parent reports Initialized
        /// leave Dirty unset.
        /// </summary>
        private void control_Changed(object sender, EventArgs e)
        {
            if (m_parent != null && m_parent.Initialized)
            {
                m_parent.Dirty = true;
            }
        }
    }
}
