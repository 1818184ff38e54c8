/*
 * Edits the e-mail notification settings stored in the static EqlSettings fields. RefreshData
 * copies those fields into the controls, and UpdateData writes the controls back and persists
 * them. Every edit handler marks the owning property page Dirty. The test button checks that the
 * server, sender and recipient boxes are filled, then sends one message through SmtpClient. The
 * constructor must assign m_parent before any handler runs, because each handler dereferences it.
 */
using System;
using System.Windows.Forms;

namespace ValvoRa
{
    public partial class SolbemexOptionsNotificationPage : UserControl
    {
        #region DATA MEMBERS

        /// <summary>
        /// Owning property page, set once in the constructor; handlers write its Dirty flag and
        /// reach m_parentScopeNode through it to show message boxes.
        /// </summary>
        SolbemexOptionsNotificationPropertyPage m_parent;
        
        #endregion


        #region CONSTRUCTORS

        #endregion


        #region R/O PROPERTIES
        #endregion

        #region R/W PROPERTIES
        #endregion
        #region HELPER FUNCTIONS



        #region EVENT HANDLERS
        
        private void textBoxSMTPServer_TextChanged(object sender, EventArgs e)
        {
            m_parent.Dirty = true;
        }

        /// <summary>
        /// Replace swaps every ';' in the text for ',', not only the first one found. Setting Text
        /// here raises this same event again; that second pass finds no ';' and only sets Dirty, so
        /// it does not recurse further.
        /// </summary>
        private void textBoxEmailReceipients_TextChanged(object sender, EventArgs e)
        {
            // find first occurence of ';' and replace with ','
            int index = textBoxEmailReceipients.Text.IndexOf(';');
            if (index > -1)
            {
                textBoxEmailReceipients.Text = textBoxEmailReceipients.Text.Replace(';', ',');
                // Example: typing ';' after "a@x" gives "a@x;" with index 3, the text becomes
                // "a@x,", and the caret goes to 4, just after the comma, instead of jumping back
                // to the start.
                textBoxEmailReceipients.SelectionStart = index + 1;
            }
            m_parent.Dirty = true;
        }

        private void textBoxSubjectLine_TextChanged(object sender, EventArgs e)
        {
            m_parent.Dirty = true;
        }

        private void checkBoxNotifyOnFailure_CheckedChanged(object sender, EventArgs e)
        {
            m_parent.Dirty = true;
        }

        private void checkBoxNotifyOnSuccess_CheckedChanged(object sender, EventArgs e)
        {
            m_parent.Dirty = true;
        }

        #endregion

        private void textBoxSenderAddress_TextChanged(object sender, EventArgs e)
        {
            m_parent.Dirty = true;
        }
        #endregion


        #region OVERRIDES

        #endregion


        #region INTERFACES

        #endregion
        public SolbemexOptionsNotificationPage(SolbemexOptionsNotificationPropertyPage parent)
        {
            InitializeComponent();
            m_parent = parent;
        }

        /// <summary>
        /// Fields are checked in the order server, sender, recipients; the first empty one shows a
        /// stop message, takes focus and ends the handler without sending.
        /// </summary>
        private void buttonTestEmail_Click(object sender, EventArgs e)
        {
            // Check if SMTP content is available
            if (textBoxSMTPServer.Text.Length == 0)
            {
                m_parent.m_parentScopeNode.ShowMessage(Properties.Resources.MSG_WARN_EMAIL_SMTP, Properties.Resources.TITLE_DATA_INVALID, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                textBoxSMTPServer.Focus();
                return;
            }

            // Check if from address is available
            if (textBoxSenderAddress.Text.Length == 0)
            {
                m_parent.m_parentScopeNode.ShowMessage(Properties.Resources.MSG_WARN_EMAIL_FROM, Properties.Resources.TITLE_DATA_INVALID, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                textBoxSenderAddress.Focus();
                return;
            }
            // Check if recipient content is available
            if (textBoxEmailReceipients.Text.Length == 0)
            {
                m_parent.m_parentScopeNode.ShowMessage(Properties.Resources.MSG_WARN_EMAIL_TO, Properties.Resources.TITLE_DATA_INVALID, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                textBoxEmailReceipients.Focus();
                return;
            }

            try
            {
                // Do test
                Cursor.Current = Cursors.WaitCursor;
                // Send is synchronous, so the UI waits under the wait cursor. The recipients
                // string is passed as typed, which is why separators are normalised to commas. The
                // subject comes from the subject box and the body from a resource string. The
                // using block disposes the client after the single send.
                using (System.Net.Mail.SmtpClient mailClient = new System.Net.Mail.SmtpClient(textBoxSMTPServer.Text))
                    mailClient.Send(textBoxSenderAddress.Text, textBoxEmailReceipients.Text,
                        textBoxSubjectLine.Text,
                        Properties.Resources.MSG_EMAIL_SUBJECT);
                Cursor.Current = Cursors.Default;
                // Successful -> show message
                this.m_parent.m_parentScopeNode.ShowMessage(Properties.Resources.MSG_EMAIL_SENT, Properties.Resources.TITLE_EMAIL_SENT, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (System.Exception ex)
            {
                EqlUtil.DebugMessage("buttonTestEmail_Click > Exception caught. " + ex);
                // The exception text is appended to the localized error message so the user sees
                // the SMTP failure reason.
                this.m_parent.m_parentScopeNode.ShowMessage(Properties.Resources.MSG_ERR_EMAIL_SENT + ex.Message, Properties.Resources.TITLE_ERR_EMAIL_SENT, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                // Runs whether the send succeeded, failed or threw, returning focus to this
                // control.
                this.Focus();
            }
        }

        public void RefreshData(SolbemexScopeNode scopeNode)
        {
            textBoxSMTPServer.Text = EqlSettings.s_SMTPServer;
            textBoxSenderAddress.Text = EqlSettings.s_EMailSender;
            textBoxEmailReceipients.Text = EqlSettings.s_EMailRecipients;
            textBoxSubjectLine.Text = EqlSettings.s_EMailSubjectLine;
            // Both checkboxes are assigned on every refresh, so a stale state from an earlier load
            // cannot survive.
            if (EqlSettings.s_notifyOnFailures)
            {
                checkBoxNotifyOnFailure.Checked = true;
            }
            else
            {
                checkBoxNotifyOnFailure.Checked = false;
            }
            if (EqlSettings.s_notifyOnSuccess)
            {
                checkBoxNotifyOnSuccess.Checked = true;
            }
            else
            {
                checkBoxNotifyOnSuccess.Checked = false;
            }
            // Assigning Text and Checked above raises the change handlers, which set Dirty to
            // true; clearing it last keeps a freshly loaded page from looking edited.
            m_parent.Dirty = false;

        }

        /// <summary>
        /// All six values are written to the static fields before SaveSettings, so the saved file
        /// reflects one consistent set.
        /// </summary>
        public void UpdateData(SolbemexScopeNode scopeNode)
        {
            // Store settings in the Settings object
            EqlSettings.s_SMTPServer = textBoxSMTPServer.Text;
            EqlSettings.s_EMailSender = textBoxSenderAddress.Text;
            EqlSettings.s_EMailRecipients = textBoxEmailReceipients.Text;
            EqlSettings.s_EMailSubjectLine = textBoxSubjectLine.Text;
            if (checkBoxNotifyOnFailure.Checked)
            {
                EqlSettings.s_notifyOnFailures = true;
            }
            else
            {
                EqlSettings.s_notifyOnFailures = false;
            }
            if (checkBoxNotifyOnSuccess.Checked)
            {
                EqlSettings.s_notifyOnSuccess = true;
            }
            else
            {
                EqlSettings.s_notifyOnSuccess = false;
            }

            // Persist Settings
            EqlSettings.SaveSettings();

            // Reached only if SaveSettings returns normally; if it throws, the page stays Dirty.
            m_parent.Dirty = false;
        }


        /// <summary>
        /// Always returns true, so the emptiness checks run only from the test button.
        /// </summary>
        public bool CanApplyChanges()
        {
            // Default is to allow application of changes
            return true;
        }

        #region DISPOSE

        /// <summary>
        /// Disposes the designer component container when called from Dispose(), then lets the base
        /// class release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
