/*
 * Collects the CHAP user name and secret for one access entry and stores them in the local machine
 * registry. The constructor picks the title and message from the group and key, and leaves the
 * group box editable only when no group is passed. The OK handler checks the group, then the user
 * name, then the secret, and reports only the first failure. Only after both values are written
 * does it set the dialog result, which closes the form.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using ValvoRa.Properties;

namespace ValvoRa
{
    /// <summary>
    /// Asks for the CHAP user name and secret of one access entry and writes them where
    /// EqlOptionsChapPage reads them: HKLM\&lt;CHAP key&gt;\&lt;group&gt;\&lt;key name&gt;, values "U" (user
    /// name) and "S" (secret, encrypted with EqlDPAPI). The global snapshot entry keeps its two
    /// values on the CHAP key itself.
    /// </summary>
    public class EqlChapDialog : Form
    {
        // Lengths the iSCSI initiator accepts for CHAP names and secrets.
        private const int MAX_USER_LENGTH = 255;
        /// <summary>
        /// The secret must be 12 to 16 characters long. For example, an 11-character secret fails
        /// the length check and a 17-character one fails too.
        /// </summary>
        private const int MIN_SECRET_LENGTH = 12;
        private const int MAX_SECRET_LENGTH = 16;

        /// <summary>
        /// Null when the dialog creates a new group. The OK handler then takes the group from the
        /// text box.
        /// </summary>
        private string m_groupName;
        private string m_keyName;

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.TextBox txtGroup;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Label lblSecret;
        private System.Windows.Forms.TextBox txtSecret;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// groupName null: a new group, whose name is entered here. keyName is the management or
        /// snapshot access key, or Resources.LBL_SNAP_ACCESS for the global entry (group
        /// Resources.GLOBAL_SNAP_ACCESS).
        /// </summary>
        public EqlChapDialog(string groupName, string keyName)
        {
            m_groupName = groupName;
            m_keyName = keyName;

            InitializeComponent();

            // The group box is read-only from InitializeComponent, so only a new group can be
            // typed in.
            if (groupName == null)
            {
                txtGroup.ReadOnly = false;
                ActiveControl = txtGroup;
            }
            else
            {
                txtGroup.Text = groupName;
                ActiveControl = txtUser;
            }

            // The global entry is tested first, by group name. Only the other groups are told
            // apart by key name.
            if (Resources.GLOBAL_SNAP_ACCESS.Equals(groupName))
            {
                Text = Resources.TITLE_GLOBAL_SNAP_ACCESS;
                lblMessage.Text = Resources.MSG_GLOBAL_SNAP_ACCESS;
            }
            else if (EqlSettings.s_managementKey.Equals(keyName))
            {
                Text = Resources.TITLE_MGMT_ACCESS_CREDS;
                lblMessage.Text = Resources.MSG_MGMT_ACCESS;
            }
            else
            {
                Text = Resources.TITLE_SNAP_ACCESS_CREDS;
                lblMessage.Text = Resources.MSG_SNAP_ACCESS;
            }
        }

        /// <summary>
        /// Cancel carries DialogResult.Cancel and closes the form by itself. OK has no result of
        /// its own, so the form stays open until btnOK_Click sets one.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.lblGroup = new System.Windows.Forms.Label();
            this.txtGroup = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblSecret = new System.Windows.Forms.Label();
            this.txtSecret = new System.Windows.Forms.TextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(360, 40);
            this.lblMessage.TabIndex = 0;
            // 
            // lblGroup
            // 
            this.lblGroup.Location = new System.Drawing.Point(12, 58);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(110, 16);
            this.lblGroup.TabIndex = 1;
            this.lblGroup.Text = Resources.LBL_CHAP_GRP_NAME;
            // 
            // txtGroup
            // 
            this.txtGroup.Location = new System.Drawing.Point(128, 55);
            this.txtGroup.Name = "txtGroup";
            this.txtGroup.ReadOnly = true;
            this.txtGroup.Size = new System.Drawing.Size(244, 20);
            this.txtGroup.TabIndex = 2;
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(12, 86);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(110, 16);
            this.lblUser.TabIndex = 3;
            this.lblUser.Text = Resources.LBL_CHAP_USER;
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(128, 83);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(244, 20);
            this.txtUser.TabIndex = 4;
            // 
            // lblSecret
            // 
            this.lblSecret.Location = new System.Drawing.Point(12, 114);
            this.lblSecret.Name = "lblSecret";
            this.lblSecret.Size = new System.Drawing.Size(110, 16);
            this.lblSecret.TabIndex = 5;
            this.lblSecret.Text = Resources.LBL_CHAP_PASSWORD;
            // 
            // txtSecret
            // 
            this.txtSecret.Location = new System.Drawing.Point(128, 111);
            this.txtSecret.Name = "txtSecret";
            this.txtSecret.PasswordChar = '*';
            this.txtSecret.Size = new System.Drawing.Size(244, 20);
            this.txtSecret.TabIndex = 6;
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(12, 140);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(360, 32);
            this.lblNote.TabIndex = 7;
            this.lblNote.Text = Resources.MSG_CHAP_PASSWORD;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(212, 180);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = Resources.LBL_BUTTON_OK;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(297, 180);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = Resources.LBL_BUTTON_CANCEL;
            // 
            // EqlChapDialog
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 215);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblGroup);
            this.Controls.Add(this.txtGroup);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lblSecret);
            this.Controls.Add(this.txtSecret);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EqlChapDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Accepts space through '~' only. An empty string passes, so the length checks must reject
        /// empty values.
        /// </summary>
        private static bool IsPrintableAscii(string text)
        {
            foreach (char c in text)
            {
                if (c < ' ' || c > '~')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks the entries; a failed check shows its message and keeps the dialog open. The
        /// dialog closes with OK only once both values are written.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A preset group is used as given. A typed group is trimmed, so a name of only spaces
            // counts as empty.
            string group = (m_groupName != null) ? m_groupName : txtGroup.Text.Trim();
            string user = txtUser.Text;
            string secret = txtSecret.Text;
            string error = null;

            // An empty group shows no message. Focus moves to the group box and the dialog stays
            // open.
            if (group.Length == 0)
            {
                ActiveControl = txtGroup;
                return;
            }
            if (!IsPrintableAscii(user))
            {
                error = Resources.MSG_ERR_CHAP_USER_ASCII;
            }
            else if (user.Length == 0 || user.Length > MAX_USER_LENGTH)
            {
                error = Resources.MSG_ERR_CHAP_USER_LENGTH;
            }
            else if (!IsPrintableAscii(secret))
            {
                error = Resources.MSG_ERR_CHAP_PWD_ASCII;
            }
            else if (secret.Length < MIN_SECRET_LENGTH || secret.Length > MAX_SECRET_LENGTH)
            {
                error = Resources.MSG_ERR_CHAP_PWD_LENGTH;
            }
            if (error != null)
            {
                MessageBox.Show(this, error, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // CreateSubKey opens the key if it exists and creates it otherwise. The global
                // entry writes its values directly on this key.
                RegistryKey key = Registry.LocalMachine.CreateSubKey(EqlSettings.s_chapRegistryKey);
                if (!Resources.GLOBAL_SNAP_ACCESS.Equals(group))
                {
                    key = key.CreateSubKey(group).CreateSubKey(m_keyName);
                }
                key.SetValue("U", user);
                // ASCII encoding keeps every character, because the secret has already passed the
                // printable ASCII check.
                key.SetValue("S", EqlDPAPI.Encrypt(Encoding.ASCII.GetBytes(secret)));
                // Flushed, not closed: on Mono closing drops the key for every holder in this process.
                key.Flush();
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("EqlChapDialog > Exception caught. " + ex);
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Setting the result closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
