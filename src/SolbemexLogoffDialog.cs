/*
 * Asks the user to confirm a logoff and, for a snapshot volume only, whether to delete the
 * snapshot too. The caller reads m_bDeleteShadow after the dialog returns OK.
 */
using System;
using System.Windows.Forms;
using ValvoRa.Properties;

namespace ValvoRa
{
    /// <summary>
    /// Confirms unmounting and logging off an iSCSI volume. For a snapshot volume it also offers
    /// deleting the snapshot from the array (m_bDeleteShadow).
    /// </summary>
    public class SolbemexLogoffDialog : Form
    {
        /// <summary>
        /// Read after OK: true when the snapshot is to be deleted as well.
        /// </summary>
        public bool m_bDeleteShadow = false;

        private bool m_bIsSnapshot;

        private System.Windows.Forms.Label lblLogoff;
        private System.Windows.Forms.CheckBox chkDelete;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// title is the dialog's title (the volume it acts on); the delete choice is shown
        /// only when bIsSnapshot is true.
        /// </summary>
        public SolbemexLogoffDialog(string title, bool bIsSnapshot)
        {
            InitializeComponent();

            m_bIsSnapshot = bIsSnapshot;
            Text = title;
            chkDelete.Visible = bIsSnapshot;
        }

        private void InitializeComponent()
        {
            this.lblLogoff = new System.Windows.Forms.Label();
            this.chkDelete = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLogoff
            // 
            this.lblLogoff.Location = new System.Drawing.Point(12, 9);
            this.lblLogoff.Name = "lblLogoff";
            this.lblLogoff.Size = new System.Drawing.Size(360, 48);
            this.lblLogoff.TabIndex = 0;
            this.lblLogoff.Text = Resources.LBL_DIAG_LOGOFF;
            // 
            // chkDelete
            // 
            this.chkDelete.Location = new System.Drawing.Point(12, 60);
            this.chkDelete.Name = "chkDelete";
            this.chkDelete.Size = new System.Drawing.Size(360, 32);
            this.chkDelete.TabIndex = 1;
            this.chkDelete.Text = Resources.LBL_DIAG_LOGOFF_DEL;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(216, 100);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = Resources.LBL_BUTTON_OK;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = Resources.LBL_BUTTON_CANCEL;
            // 
            // SolbemexLogoffDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 135);
            this.Controls.Add(this.lblLogoff);
            this.Controls.Add(this.chkDelete);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SolbemexLogoffDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Runs when OK is clicked or Enter is pressed, since OK is the accept button; Cancel and
        /// Escape leave m_bDeleteShadow false.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The snapshot flag guards the box, so only a snapshot volume can request a delete.
            m_bDeleteShadow = m_bIsSnapshot && chkDelete.Checked;
        }
    }
}
