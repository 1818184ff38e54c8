using System;
using System.Windows.Forms;
using Interop.SolbemexVssApi;
using ValvoRa.Properties;

namespace ValvoRa
{
    /// <summary>
    /// Restore wizard page of a SQL copy set: asks whether transaction logs will be applied after
    /// the restore (the databases then stay in a restoring state) or the databases come online.
    /// </summary>
    public class SolbemexRestoreRecoveryPage : SolbemexWizardPage
    {
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.CheckBox chkApplyLogs;
        private System.ComponentModel.IContainer components = null;

        private string m_componentName;

        /// <summary>
        /// Read after Finish: true when logs will be applied after the restore.
        /// </summary>
        public bool m_bApplyLogs = false;

        /// <summary>
        /// componentName is null when the whole set is restored. copyRestore tells that the
        /// database files are copied from a clone rather than rolled back in place.
        /// </summary>
        public SolbemexRestoreRecoveryPage(_VSS_BACKUP_TYPE backupType, string componentName, bool copyRestore)
        {
            m_componentName = componentName;
            EqlUtil.DebugMessage("SolbemexRestoreRecoveryPage > backup type " + backupType + ", component " + componentName + ", copy restore " + copyRestore);

            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.chkApplyLogs = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(16, 80);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(464, 64);
            this.lblInfo.TabIndex = 0;
            // 
            // chkApplyLogs
            // 
            this.chkApplyLogs.Location = new System.Drawing.Point(16, 152);
            this.chkApplyLogs.Name = "chkApplyLogs";
            this.chkApplyLogs.Size = new System.Drawing.Size(464, 48);
            this.chkApplyLogs.TabIndex = 1;
            this.chkApplyLogs.CheckedChanged += new System.EventHandler(this.chkApplyLogs_CheckedChanged);
            // 
            // SolbemexRestoreRecoveryPage
            // 
            this.Controls.Add(this.chkApplyLogs);
            this.Controls.Add(this.lblInfo);
            this.Name = "SolbemexRestoreRecoveryPage";
            this.Size = new System.Drawing.Size(496, 336);
            this.Load += new System.EventHandler(this.SolbemexRestoreRecoveryPage_Load);
            this.ResumeLayout(false);
        }

        private void SolbemexRestoreRecoveryPage_Load(object sender, EventArgs e)
        {
            if (m_componentName == null)
            {
                lblPageCaption.Text = Resources.TITLE_PAGE_REST_ALL_DB;
                lblInfo.Text = "";
            }
            else
            {
                lblPageCaption.Text = Resources.TITLE_PAGE_REST_DB;
                lblInfo.Text = Resources.MSG_SELECTIVE_RESTORE_DB1 + "\r\n\r\n" + m_componentName;
            }
            lblExpandedDescription.Text = Resources.MSG_SELECT_OPTION_DB;
            // Checked: the databases stay restoring so that log backups can be applied (the
            // restore's success message then repeats this text).
            chkApplyLogs.Text = Resources.MSG_REST_SUCC_CUSTOM.Trim();
            chkApplyLogs.Checked = m_bApplyLogs;
        }

        private void chkApplyLogs_CheckedChanged(object sender, EventArgs e)
        {
            m_bApplyLogs = chkApplyLogs.Checked;
        }
    }
}
