/*
 * Builds a fixed-size dialog with one list row per portal passed in, showing its IP address and
 * the status and resolution texts for its discovery code; the OK button both accepts and cancels.
 */
using System;
using System.Windows.Forms;
using ValvoRa.Properties;

namespace ValvoRa
{
    /// <summary>
    /// Lists every iSCSI target portal found at start with its discovery status and what to do
    /// about it (EqlRequestor.GetTargetPortalInfo).
    /// </summary>
    public class EqlVerificationDialog : Form
    {
        private System.Windows.Forms.Label lblBody;
        private System.Windows.Forms.ListView listPortals;
        private System.Windows.Forms.ColumnHeader colPortal;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colResolution;
        private System.Windows.Forms.Button btnOK;

        public EqlVerificationDialog(SOLBEMEX_TARGET_PORTAL_INFO[] portals)
        {
            // Has to run before the loop, because it creates listPortals, which the rows are added
            // to.
            InitializeComponent();

            foreach (SOLBEMEX_TARGET_PORTAL_INFO portal in portals)
            {
                string[] info = EqlRequestor.GetTargetPortalInfo(portal.s_discoverCode);
                // The column order is address, then info[0], then info[1], matching colPortal,
                // colStatus and colResolution as InitializeComponent adds them.
                listPortals.Items.Add(new ListViewItem(new string[] { portal.s_ipAddress, info[0], info[1] }));
            }
        }

        private void InitializeComponent()
        {
            this.lblBody = new System.Windows.Forms.Label();
            this.listPortals = new System.Windows.Forms.ListView();
            this.colPortal = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colResolution = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblBody
            // 
            this.lblBody.Location = new System.Drawing.Point(12, 9);
            this.lblBody.Name = "lblBody";
            this.lblBody.Size = new System.Drawing.Size(560, 40);
            this.lblBody.TabIndex = 0;
            this.lblBody.Text = Resources.MSG_VERIFY_BODY;
            // 
            // colPortal
            // 
            this.colPortal.Width = 110;
            // 
            // colStatus
            // 
            this.colStatus.Width = 170;
            // 
            // colResolution
            // 
            this.colResolution.Width = 270;
            // 
            // listPortals
            // 
            this.listPortals.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colPortal,
            this.colStatus,
            this.colResolution});
            this.listPortals.FullRowSelect = true;
            this.listPortals.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listPortals.Location = new System.Drawing.Point(12, 52);
            this.listPortals.Name = "listPortals";
            this.listPortals.Size = new System.Drawing.Size(560, 180);
            this.listPortals.TabIndex = 1;
            this.listPortals.View = System.Windows.Forms.View.Details;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(497, 242);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = Resources.LBL_BUTTON_OK;
            // 
            // EqlVerificationDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(584, 277);
            this.Controls.Add(this.lblBody);
            this.Controls.Add(this.listPortals);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EqlVerificationDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = Resources.TITLE_APPLICATION;
            this.ResumeLayout(false);
        }
    }
}
