/*
 * Wizard page for the backup options of a scheduled task: the snapshot type, the VSS backup type
 * and how many copies to keep. The BackupArguments setter parses an argument string into fields,
 * and it must run before the page loads so that OnLoad can show those values in the controls.
 * WizardPageValid reads the controls back into the fields and sets the wizard's previous and next
 * pages. The BackupArguments getter then turns the current choices back into the argument string.
 * m_bLoading stops validation while OnLoad is filling the controls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Interop.SolbemexVssApi;
using MTaskScheduler;

namespace ValvoRa
{
	public class EqlScheduleTaskBackupPage : EqlWizardPageEx
	{
		private GroupBox shadowBox;
		/// <summary>
		/// WizardPageValid always overwrites this with the differential shadow type.
		/// </summary>
		private _VSS_SHADOW_TYPE		 m_shadowType;
		private _VSS_BACKUP_TYPE		 m_backupType;
		private _EQL_VSS_SNAPSHOT_TYPE m_snapshotType = EqlSettings.s_defaultEqlSnapshotType; 
		/// <summary>
		/// True when the argument string contains "bootable", or when the setting's default is on.
		/// </summary>
		private bool				 m_bootableSystemState;
		private bool				 m_bNewSchedule;
		private RadioButton radioButtonDifferential;
		private RadioButton radioButtonPLEX;
		/// <summary>
		/// Starts true so that change events raised before and during OnLoad do not run validation
		/// against half-filled controls.
		/// </summary>
		private bool m_bLoading = true;
		
		private RadioButton radioButtonReplica;
		private ComboBox typeComboBox;
		private Label labelKeepCount;
		private GroupBox groupBox1;
		private NumericUpDown numericUpDownKeepCount;
		private Label labelKeepCountDescription;
		private Label label1;
		private int m_keepCount = EqlSettings.s_defaultKeepCount;

		private EqlCollection		 m_collection;
		private string m_objectID;
		private void InitializeComponent()
		{
			this.shadowBox = new System.Windows.Forms.GroupBox();
			this.radioButtonReplica = new System.Windows.Forms.RadioButton();
			this.typeComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.radioButtonDifferential = new System.Windows.Forms.RadioButton();
			this.radioButtonPLEX = new System.Windows.Forms.RadioButton();
			this.labelKeepCount = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelKeepCountDescription = new System.Windows.Forms.Label();
			this.numericUpDownKeepCount = new System.Windows.Forms.NumericUpDown();
			this.shadowBox.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownKeepCount)).BeginInit();
			this.SuspendLayout();
			// 
			// shadowBox
			// 
			this.shadowBox.Controls.Add(this.radioButtonReplica);
			this.shadowBox.Controls.Add(this.typeComboBox);
			this.shadowBox.Controls.Add(this.label1);
			this.shadowBox.Controls.Add(this.radioButtonDifferential);
			this.shadowBox.Controls.Add(this.radioButtonPLEX);
			this.shadowBox.Location = new System.Drawing.Point(110, 70);
			this.shadowBox.Name = "shadowBox";
			this.shadowBox.Size = new System.Drawing.Size(325, 84);
			this.shadowBox.TabIndex = 14;
			this.shadowBox.TabStop = false;
			this.shadowBox.Text = global::ValvoRa.Properties.Resources.TITLE_COPY_OPTNS;
			// 
			// radioButtonReplica
			// 
			this.radioButtonReplica.AutoSize = true;
			this.radioButtonReplica.Location = new System.Drawing.Point(138, 23);
			this.radioButtonReplica.Name = "radioButtonReplica";
			this.radioButtonReplica.Size = new System.Drawing.Size(61, 17);
			this.radioButtonReplica.TabIndex = 18;
			this.radioButtonReplica.TabStop = true;
			this.radioButtonReplica.Text = global::ValvoRa.Properties.Resources.LBL_REPLICA;
			this.radioButtonReplica.UseVisualStyleBackColor = true;
			this.radioButtonReplica.CheckedChanged += new System.EventHandler(this.radioButtonReplica_CheckedChanged);
			// 
			// typeComboBox
			// 
			this.typeComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.typeComboBox.Location = new System.Drawing.Point(80, 52);
			this.typeComboBox.Name = "typeComboBox";
			this.typeComboBox.Size = new System.Drawing.Size(160, 21);
			this.typeComboBox.TabIndex = 16;
			this.typeComboBox.SelectedIndexChanged += new System.EventHandler(this.typeComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(89, 21);
			this.label1.TabIndex = 17;
			this.label1.Text = global::ValvoRa.Properties.Resources.LBL_BCKP_TYPE;
			// 
			// radioButtonDifferential
			// 
			this.radioButtonDifferential.AutoSize = true;
			this.radioButtonDifferential.Location = new System.Drawing.Point(10, 23);
			this.radioButtonDifferential.Name = "radioButtonDifferential";
			this.radioButtonDifferential.Size = new System.Drawing.Size(75, 17);
			this.radioButtonDifferential.TabIndex = 1;
			this.radioButtonDifferential.TabStop = true;
			this.radioButtonDifferential.Text = global::ValvoRa.Properties.Resources.LBL_DIFF;
			this.radioButtonDifferential.UseVisualStyleBackColor = true;
			this.radioButtonDifferential.CheckedChanged += new System.EventHandler(this.radioButtonDifferential_CheckedChanged);
			// 
			// radioButtonPLEX
			// 
			this.radioButtonPLEX.AutoSize = true;
			this.radioButtonPLEX.Location = new System.Drawing.Point(252, 23);
			this.radioButtonPLEX.Name = "radioButtonPLEX";
			this.radioButtonPLEX.Size = new System.Drawing.Size(52, 17);
			this.radioButtonPLEX.TabIndex = 0;
			this.radioButtonPLEX.TabStop = true;
			this.radioButtonPLEX.Text = global::ValvoRa.Properties.Resources.LBL_CLONE;
			this.radioButtonPLEX.UseVisualStyleBackColor = true;
			this.radioButtonPLEX.CheckedChanged += new System.EventHandler(this.radioButtonPLEX_CheckedChanged);
			// 
			// labelKeepCount
			// 
			this.labelKeepCount.AutoSize = true;
			this.labelKeepCount.Location = new System.Drawing.Point(7, 30);
			this.labelKeepCount.Name = "labelKeepCount";
			this.labelKeepCount.Size = new System.Drawing.Size(194, 13);
			this.labelKeepCount.TabIndex = 18;
			this.labelKeepCount.Text = global::ValvoRa.Properties.Resources.LBL_MAX_KEEP_COUNT;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelKeepCountDescription);
			this.groupBox1.Controls.Add(this.numericUpDownKeepCount);
			this.groupBox1.Controls.Add(this.labelKeepCount);
			this.groupBox1.Location = new System.Drawing.Point(110, 171);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(325, 113);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = global::ValvoRa.Properties.Resources.LBL_KEEP_COUNT_SETTING;
			// 
			// labelKeepCountDescription
			// 
			this.labelKeepCountDescription.Location = new System.Drawing.Point(7, 52);
			this.labelKeepCountDescription.Name = "labelKeepCountDescription";
			this.labelKeepCountDescription.Size = new System.Drawing.Size(310, 53);
			this.labelKeepCountDescription.TabIndex = 20;
			this.labelKeepCountDescription.Text = global::ValvoRa.Properties.Resources.MSG_KEEP_COUNT_INFO;
			// 
			// numericUpDownKeepCount
			// 
			this.numericUpDownKeepCount.Location = new System.Drawing.Point(263, 23);
			this.numericUpDownKeepCount.Maximum = new decimal(new int[] {
            64,
            0,
            0,
            0});
			this.numericUpDownKeepCount.Name = "numericUpDownKeepCount";
			this.numericUpDownKeepCount.Size = new System.Drawing.Size(54, 20);
			this.numericUpDownKeepCount.TabIndex = 19;
			this.numericUpDownKeepCount.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
			this.numericUpDownKeepCount.ValueChanged += new System.EventHandler(this.numericUpDownKeepCount_ValueChanged);
			// 
			// EqlScheduleTaskBackupPage
			// 
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.shadowBox);
			this.Name = "EqlScheduleTaskBackupPage";
			this.Size = new System.Drawing.Size(446, 290);
			this.Load += new System.EventHandler(this.OnLoad);
			this.shadowBox.ResumeLayout(false);
			this.shadowBox.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownKeepCount)).EndInit();
			this.ResumeLayout(false);

		}
		
		public EqlScheduleTaskBackupPage(EqlCollection collection, bool bNewSchedule)
		{
			m_collection = collection;
			// Kept apart from m_collection for the message WizardPageValid shows when the
			// collection is null (its target is gone).
			m_objectID = (collection != null) ? collection.m_collectionName : "";
			m_bNewSchedule = bNewSchedule;
			InitializeComponent();
		}
		/// <summary>
		/// Joins four prefix-plus-value pieces with spaces: shadow type, backup type, snapshot type
		/// and keep count.
		/// </summary>
		public string BackupArguments {
			get
		{
			EqlUtil.DebugMessage("BackupArguments.Set > " + m_snapshotType);
			string arg1 = global::ValvoRa.Properties.InternalResources.PARAM_SHADOW_TYPE + EqlRequestor.DumpShadowType(m_shadowType); 
			string arg2 = global::ValvoRa.Properties.InternalResources.PARAM_BACKUP_TYPE + EQL_VSS_BACKUP_TYPE_INFO.GetVSSBackupTypeName(m_backupType);
			string arg3 = global::ValvoRa.Properties.InternalResources.PARAM_SNAPSHOT_TYPE + EqlRequestor.DumpSnapshotType(m_snapshotType);
			// The keep count is read from the control, not from m_keepCount, so it reflects the
			// user's latest value even if validation has not run.
			string arg4 = global::ValvoRa.Properties.InternalResources.PARAM_KEEP_COUNT + numericUpDownKeepCount.Value;
			return (arg1 + " " + arg2 + " " + arg3 + " " + arg4);
		}

		set
		{
			// The string is lowercased first, so all the parsing below ignores case.
			String str = value.ToLower();
			EqlUtil.DebugMessage("BackupArguments.Set > " + str);
			m_shadowType = EqlRequestor.ParseShadowType(str);
			m_backupType = EqlRequestor.ParseBackupType(str);
			m_snapshotType = EqlRequestor.ParseSnapshotType(str);
			// The default can turn this on even when "bootable" does not appear in the string.
			m_bootableSystemState = (str.IndexOf("bootable") >= 0) || EqlSettings.s_defaultBootableSystemState;
			m_keepCount = EqlRequestor.ParseKeepCount(str);
		}
	}
		private void OnLoad(object sender, EventArgs e)
		{
			// Start loading data
			m_bLoading = true;

			// Initialize screen
			lblPageCaption.Text = global::ValvoRa.Properties.Resources.LBL_BCKP_OPTNS;

			EqlUtil.DebugMessage("OnLoad > " + EqlRequestor.DumpSnapshotType(m_snapshotType));
		 

			// The clone button is hidden, but a loaded clone type still checks it. In that case
			// neither visible button is checked, and WizardPageValid fails with MSG_NO_COPY_VOLS
			// until the user picks one.
			radioButtonPLEX.Hide();
			switch (m_snapshotType)
			{
			case _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_CLONE:
				radioButtonPLEX.Checked = true;
				break;
			case _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA:
				radioButtonReplica.Checked = true;
				break;
			case _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL:
				radioButtonDifferential.Checked = true;
				break;
			}
			// What the collection supports overrides the loaded arguments: an unsupported type is
			// unchecked and disabled.
			if (m_collection != null)
			{
				if (!m_collection.IsDifferentialShadowCopySupported)
				{
					radioButtonDifferential.Checked = false;
					radioButtonDifferential.Enabled = false;
				}
				if (!m_collection.IsReplicaSupported)
				{
					radioButtonReplica.Checked = false;
					radioButtonReplica.Enabled = false;
				}
			}
			// For an existing schedule the copy options are locked. The keep count stays editable.
			if (!m_bNewSchedule)
		{
			radioButtonDifferential.Enabled = false;
			radioButtonReplica.Enabled = false;
			typeComboBox.Enabled = false;
			WizardBase.StatusText = global::ValvoRa.Properties.Resources.MSG_ERR_MOD_COPY_OPTNS;
		}
		typeComboBox.Items.Clear();
			typeComboBox.Items.AddRange(EQL_VSS_BACKUP_TYPE_INFO.GetASMSupportedVSSBackupTypes().ToArray());
		// The list is refilled on every load, and then the parsed backup type is selected in it.
		EQL_VSS_BACKUP_TYPE_INFO.SelectBackupType(m_backupType, ref typeComboBox);

		// Minimum and Maximum are set before Value, replacing the designer's limits. A loaded
		// count outside this range makes NumericUpDown throw.
		numericUpDownKeepCount.Minimum = EqlSettings.s_minKeepCount;
		numericUpDownKeepCount.Maximum = EqlSettings.s_maxKeepCount;
			numericUpDownKeepCount.Value = m_keepCount;
		labelKeepCount.Text = ValvoRa.Properties.Resources.LBL_KEEP_COUNT + "(" + EqlSettings.s_minKeepCount + " - " + EqlSettings.s_maxKeepCount + ")";

		// Done
		m_bLoading = false;
		}

		/// <summary>
		/// Every control change sends the page back through CheckWizardStatus, which revalidates
		/// it.
		/// </summary>
		private void radioButtonDifferential_CheckedChanged(object sender, EventArgs e)
		{
			wizardBase.CheckWizardStatus(this);
		}

		private void radioButtonPLEX_CheckedChanged(object sender, EventArgs e)
		{
			wizardBase.CheckWizardStatus(this);
		}

		private void radioButtonReplica_CheckedChanged(object sender, EventArgs e)
		{
			wizardBase.CheckWizardStatus(this);
		}

		private void numericUpDownKeepCount_ValueChanged(object sender, System.EventArgs e)
		{
			wizardBase.CheckWizardStatus(this);
		}
		
		private void typeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			wizardBase.CheckWizardStatus(this);
		}
		
		public override bool WizardPageValid
		{
			get
			{
				//We are loading the page, don't bother validating
				//just yet. This method may be called even without
				//an explicit RefreshData() call, which only gets
				//the data after this method is called.
				if (m_bLoading)
					return true;
				// Navigation is set before any checks, so even a failed validation leaves Previous
				// on the frequency page and Next on the shadow options.
				WizardBase.PreviousPage = EqlWizardBaseEx.PageIndex.FrequencyPage;
				WizardBase.NextPage = EqlWizardBaseEx.PageIndex.ShadowOptions;

				if (m_collection == null)
				{
					WizardBase.StatusText = ValvoRa.Properties.Resources.MSG_MISSING_COMP + m_objectID + ValvoRa.Properties.Resources.MSG_MISSING_COMP_END;
					return false;
				}
				m_shadowType = _VSS_SHADOW_TYPE.VSS_SHADOW_TYPE_DIFFERENTIAL;
				// Replica is tested before differential, and any other state fails validation.
				m_keepCount = System.Convert.ToInt32(numericUpDownKeepCount.Value);

				if (radioButtonReplica.Checked)
					m_snapshotType = _EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA;
				else if (radioButtonDifferential.Checked)
					m_snapshotType = _EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL;
				else
				{
					WizardBase.StatusText = "'" + m_collection.m_collectionName + global::ValvoRa.Properties.Resources.MSG_NO_COPY_VOLS;
					return false;
				}
				// With no selected item (a loaded type the list does not offer) the loaded type is
				// kept.
				EQL_VSS_BACKUP_TYPE_INFO selBackup = typeComboBox.SelectedItem as EQL_VSS_BACKUP_TYPE_INFO;
				if (selBackup != null)
					m_backupType = selBackup.backupType;

				//We're okay.
				switch (WizardBase.m_taskTriggerInfo.Type)
				{
					case TaskTriggerType.TIME_TRIGGER_ONCE:
					case TaskTriggerType.TIME_TRIGGER_DAILY:
					case TaskTriggerType.TIME_TRIGGER_WEEKLY:
					case TaskTriggerType.TIME_TRIGGER_MONTHLYDATE:
					case TaskTriggerType.TIME_TRIGGER_MONTHLYDOW:
					case TaskTriggerType.EVENT_TRIGGER_ON_IDLE:
						WizardBase.PreviousPage = EqlWizardBaseEx.PageIndex.Advance;
						break;
					case TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART:
					case TaskTriggerType.EVENT_TRIGGER_AT_LOGON:
						WizardBase.PreviousPage = EqlWizardBaseEx.PageIndex.FrequencyPage;
						break;
				}
				// The status text is cleared only after every check has passed.
				WizardBase.StatusText = "";
				return true;
			}
		}
	}
}
