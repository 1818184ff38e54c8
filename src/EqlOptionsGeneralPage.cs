/*
 * Lets the user edit two folder paths and three on/off options, all held in static EqlSettings
 * fields. RefreshData copies the settings into the controls, and UpdateData writes the controls
 * back, saves them through EqlSettings.SaveSettings and clears the parent page's Dirty flag.
 * CanApplyChanges checks both folders before anything is saved: it creates a missing folder,
 * checks write access, and shows a warning and returns false on any failure. Every control's
 * change handler marks the parent Dirty. PropertySheetDisplay declares native imports from
 * comctl32 and user32.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace ValvoRa
{
    public class EqlOptionsGeneralPage : UserControl
    {
        /// <summary>
        /// Owning property page: it holds the Dirty flag and gives access to the console that shows
        /// the folder dialogs.
        /// </summary>
        private SolbemexOptionsGeneralPropertyPage m_parent;
        private TextBox collectionsTextBox;
        private Label collectionsLabel;
        private TextBox shadowsTextBox;
        private Label shadowsLabel;
        private GroupBox backupBox;
        private Button buttonShadowFolder;
        private CheckBox buttonValidateBackup;
        private CheckBox enableDebugging;
        private CheckBox checkBoxIscsiVerify;
        private Button buttonCollectionFolder;

        /// <summary>
        /// Builds and places the controls and attaches their change handlers. buttonValidateBackup
        /// is set to Checked before its CheckedChanged handler is attached, so that default does
        /// not raise the event.
        /// </summary>
        private void InitializeComponent()
        {
            this.backupBox = new System.Windows.Forms.GroupBox();
            this.buttonCollectionFolder = new System.Windows.Forms.Button();
            this.buttonShadowFolder = new System.Windows.Forms.Button();
            this.collectionsTextBox = new System.Windows.Forms.TextBox();
            this.collectionsLabel = new System.Windows.Forms.Label();
            this.shadowsTextBox = new System.Windows.Forms.TextBox();
            this.shadowsLabel = new System.Windows.Forms.Label();
            this.buttonValidateBackup = new System.Windows.Forms.CheckBox();
            this.enableDebugging = new System.Windows.Forms.CheckBox();
            this.checkBoxIscsiVerify = new System.Windows.Forms.CheckBox();
            this.backupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // backupBox
            // 
            this.backupBox.Controls.Add(this.buttonCollectionFolder);
            this.backupBox.Controls.Add(this.buttonShadowFolder);
            this.backupBox.Controls.Add(this.collectionsTextBox);
            this.backupBox.Controls.Add(this.collectionsLabel);
            this.backupBox.Controls.Add(this.shadowsTextBox);
            this.backupBox.Controls.Add(this.shadowsLabel);
            this.backupBox.Location = new System.Drawing.Point(12, 14);
            this.backupBox.Name = "backupBox";
            this.backupBox.Size = new System.Drawing.Size(376, 136);
            this.backupBox.TabIndex = 11;
            this.backupBox.TabStop = false;
            this.backupBox.Text = "Directories";
            // 
            // buttonCollectionFolder
            // 
            this.buttonCollectionFolder.Location = new System.Drawing.Point(342, 95);
            this.buttonCollectionFolder.Name = "buttonCollectionFolder";
            this.buttonCollectionFolder.Size = new System.Drawing.Size(25, 20);
            this.buttonCollectionFolder.TabIndex = 5;
            this.buttonCollectionFolder.Text = Properties.Resources.MSG_PROGRS_DOTS_END;
            this.buttonCollectionFolder.UseVisualStyleBackColor = true;
            this.buttonCollectionFolder.Click += new System.EventHandler(this.buttonCollectionFolder_Click);
            // 
            // buttonShadowFolder
            // 
            this.buttonShadowFolder.Location = new System.Drawing.Point(342, 40);
            this.buttonShadowFolder.Name = "buttonShadowFolder";
            this.buttonShadowFolder.Size = new System.Drawing.Size(25, 20);
            this.buttonShadowFolder.TabIndex = 3;
            this.buttonShadowFolder.Text = Properties.Resources.MSG_PROGRS_DOTS_END;
            this.buttonShadowFolder.UseVisualStyleBackColor = true;
            this.buttonShadowFolder.Click += new System.EventHandler(this.buttonShadowFolder_Click);
            // 
            // collectionsTextBox
            // 
            this.collectionsTextBox.Location = new System.Drawing.Point(8, 96);
            this.collectionsTextBox.Name = "collectionsTextBox";
            this.collectionsTextBox.Size = new System.Drawing.Size(328, 20);
            this.collectionsTextBox.TabIndex = 4;
            this.collectionsTextBox.TextChanged += new System.EventHandler(this.collectionsTextBox_TextChanged);
            // 
            // collectionsLabel
            // 
            this.collectionsLabel.Location = new System.Drawing.Point(8, 80);
            this.collectionsLabel.Name = "collectionsLabel";
            this.collectionsLabel.Size = new System.Drawing.Size(360, 16);
            this.collectionsLabel.TabIndex = 14;
            this.collectionsLabel.Text = "Default location of custom collections:";
            // 
            // shadowsTextBox
            // 
            this.shadowsTextBox.Location = new System.Drawing.Point(8, 40);
            this.shadowsTextBox.Name = "shadowsTextBox";
            this.shadowsTextBox.Size = new System.Drawing.Size(328, 20);
            this.shadowsTextBox.TabIndex = 2;
            this.shadowsTextBox.TextChanged += new System.EventHandler(this.shadowsTextBox_TextChanged);
            // 
            // shadowsLabel
            // 
            this.shadowsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.shadowsLabel.Location = new System.Drawing.Point(8, 24);
            this.shadowsLabel.Name = "shadowsLabel";
            this.shadowsLabel.Size = new System.Drawing.Size(344, 16);
            this.shadowsLabel.TabIndex = 11;
            this.shadowsLabel.Text = "Default location of backup documents:";
            // 
            // buttonValidateBackup
            // 
            this.buttonValidateBackup.AutoSize = true;
            this.buttonValidateBackup.Checked = true;
            this.buttonValidateBackup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.buttonValidateBackup.Location = new System.Drawing.Point(20, 167);
            this.buttonValidateBackup.Name = "buttonValidateBackup";
            this.buttonValidateBackup.Size = new System.Drawing.Size(199, 17);
            this.buttonValidateBackup.TabIndex = 12;
            this.buttonValidateBackup.Text = "Enable backup validation on startup.";
            this.buttonValidateBackup.UseVisualStyleBackColor = true;
            this.buttonValidateBackup.CheckedChanged += new System.EventHandler(this.buttonValidateBackup_Click);
            // 
            // enableDebugging
            // 
            this.enableDebugging.AutoSize = true;
            this.enableDebugging.Location = new System.Drawing.Point(20, 191);
            this.enableDebugging.Name = "enableDebugging";
            this.enableDebugging.Size = new System.Drawing.Size(148, 17);
            this.enableDebugging.TabIndex = 13;
            this.enableDebugging.Text = "Enable Debug Messaging";
            this.enableDebugging.UseVisualStyleBackColor = true;
            this.enableDebugging.CheckedChanged += new System.EventHandler(this.buttonEnableDebugging_Check);
            // 
            // checkBoxIscsiVerify
            // 
            this.checkBoxIscsiVerify.AutoSize = true;
            this.checkBoxIscsiVerify.Location = new System.Drawing.Point(20, 215);
            this.checkBoxIscsiVerify.Name = "checkBoxIscsiVerify";
            this.checkBoxIscsiVerify.Size = new System.Drawing.Size(224, 17);
            this.checkBoxIscsiVerify.TabIndex = 14;
            this.checkBoxIscsiVerify.Text = "Enable iSCSI portal verification on startup.";
            this.checkBoxIscsiVerify.UseVisualStyleBackColor = true;
            this.checkBoxIscsiVerify.CheckedChanged += new System.EventHandler(this.checkBoxIscsiVerify_CheckedChanged);
            // 
            // EqlOptionsGeneralPage
            // 
            this.Controls.Add(this.checkBoxIscsiVerify);
            this.Controls.Add(this.enableDebugging);
            this.Controls.Add(this.buttonValidateBackup);
            this.Controls.Add(this.backupBox);
            this.Name = "EqlOptionsGeneralPage";
            this.Size = new System.Drawing.Size(400, 300);
            this.backupBox.ResumeLayout(false);
            this.backupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public EqlOptionsGeneralPage(SolbemexOptionsGeneralPropertyPage parent)
        {
            // Assigned before InitializeComponent so the parent is already set if a handler fires
            // during setup.
            m_parent = parent;
            InitializeComponent();
            this.ActiveControl = backupBox;
        }

        /// <summary>
        /// Assigning Text and Checked below raises the change handlers, which may set Dirty once
        /// the parent is Initialized; the final line clears it so a plain refresh never leaves the
        /// page dirty.
        /// </summary>
        public void RefreshData(SolbemexScopeNode scopeNode)
        {
            shadowsTextBox.Text = EqlSettings.s_backupDocumentFolder;
            collectionsTextBox.Text = EqlSettings.s_collectionFolder;
            buttonValidateBackup.Checked = EqlSettings.s_validateOnStart;
            enableDebugging.Checked = EqlSettings.s_enableDebugging;
            // The check box shows the opposite of the stored flag: if
            // s_disableConnectionVerification is true, the box is unchecked.
            checkBoxIscsiVerify.Checked = !EqlSettings.s_disableConnectionVerification;
            m_parent.Dirty = false;
        }

        /// <summary>
        /// Copies the controls into the static settings, persists them, then clears Dirty.
        /// </summary>
        public void UpdateData(SolbemexScopeNode scopeNode)
        {
            EqlSettings.s_backupDocumentFolder = shadowsTextBox.Text;
            EqlSettings.s_collectionFolder = collectionsTextBox.Text;
            EqlSettings.s_validateOnStart = buttonValidateBackup.Checked;
            EqlSettings.s_enableDebugging = enableDebugging.Checked;
            // Inverted back on save: a checked box stores false in
            // s_disableConnectionVerification.
            EqlSettings.s_disableConnectionVerification = !(checkBoxIscsiVerify.Checked);

            EqlSettings.SaveSettings();
            m_parent.Dirty = false;
        }

        /// <summary>
        /// errMsg is set to a step's message before that step runs, so the catch block reports the
        /// step that threw. For example, if CreateDirectory fails, the user sees the create-folder
        /// message, the path and the exception text.
        /// </summary>
        public bool CanApplyChanges()
        {
            string errMsg = "";
            try
            {
                errMsg = Properties.Resources.MSG_ERR_INVALID_PATH + shadowsTextBox.Text;
                DirectoryInfo backupDir = new DirectoryInfo(shadowsTextBox.Text);
                // A missing backup folder with a non-empty path is created. An empty entry is
                // never created; the page warns and returns false.
                if (!(backupDir.Exists))
                {
                    if (shadowsTextBox.Text.Length > 0)
                    {
                        errMsg = Properties.Resources.MSG_ERR_CREATE_FOLDER + shadowsTextBox.Text;
                        backupDir = Directory.CreateDirectory(shadowsTextBox.Text);
                    }
                    else
                    {
                        errMsg = Properties.Resources.MSG_ERR_INVALID_PATH + "\r\n\r\n" + shadowsTextBox.Text;
                        MessageBox.Show(errMsg, Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                // The collection folder follows the same create-or-reject rule as the backup
                // folder.
                DirectoryInfo collectionDir = new DirectoryInfo(collectionsTextBox.Text);
                if (!(collectionDir.Exists))
                {
                    if (collectionsTextBox.Text.Length > 0)
                    {
                        errMsg = Properties.Resources.MSG_ERR_CREATE_FOLDER + collectionsTextBox.Text;
                        collectionDir = Directory.CreateDirectory(collectionsTextBox.Text);
                    }
                    else
                    {
                        errMsg = Properties.Resources.MSG_ERR_INVALID_PATH + "\r\n\r\n" + collectionsTextBox.Text;
                        MessageBox.Show(errMsg, Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }

                // Write access is checked only after both folders exist. The backup folder is
                // checked first, so only the first failing folder is reported.
                if (!EqlUtil.CheckWritePermisions(backupDir))
                {
                    errMsg = Properties.Resources.MSG_ERR_BCKP_PERMISSIONS + shadowsTextBox.Text;

                    MessageBox.Show(errMsg,
                        Properties.Resources.TITLE_APPLICATION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                    return false;
                }

                if (!EqlUtil.CheckWritePermisions(collectionDir))
                {
                    errMsg = Properties.Resources.MSG_ERR_COLL_PERMISSIONS + collectionsTextBox.Text;

                    MessageBox.Show(errMsg,
                        Properties.Resources.TITLE_APPLICATION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);

                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                // The exception text is added after the message for the step that was in progress.
                errMsg = errMsg + "\r\n\r\n" + e.ToString();
                MessageBox.Show(errMsg, Properties.Resources.TITLE_APPLICATION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// Edits mark the page dirty only after the parent reports Initialized, so text set while
        /// loading does not count as a change.
        /// </summary>
        private void shadowsTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_parent != null && m_parent.Initialized)
            {
                m_parent.Dirty = true;
            }
        }

        private void collectionsTextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_parent != null && m_parent.Initialized)
            {
                m_parent.Dirty = true;
            }
        }

        /// <summary>
        /// Starts the folder browser at the current path only if that folder exists. The dialog is
        /// shown through the console, and Cancel leaves the text and the Dirty flag unchanged.
        /// </summary>
        private void buttonShadowFolder_Click(object sender, EventArgs e)
        {
            DirectoryInfo pathInfo = new DirectoryInfo(shadowsTextBox.Text);
            
            FolderBrowserDialog pathDialog = new FolderBrowserDialog();
            if (pathInfo.Exists)
            {
                pathDialog.SelectedPath = shadowsTextBox.Text;
            }
            pathDialog.ShowNewFolderButton = true;
            pathDialog.Description = shadowsLabel.Text;
            if (m_parent.m_parentScopeNode.SnapIn.Console.ShowDialog(pathDialog) == DialogResult.Cancel)
            { 
                return;
            }

            // Setting Text also raises TextChanged; Dirty is then set directly, whether or not the
            // parent is Initialized.
            shadowsTextBox.Text = pathDialog.SelectedPath;
            m_parent.Dirty = true;
        }

        /// <summary>
        /// Same browse-and-mark-dirty flow as the backup folder button, for the collections path.
        /// </summary>
        private void buttonCollectionFolder_Click(object sender, EventArgs e)
        {
            DirectoryInfo pathInfo = new DirectoryInfo(collectionsTextBox.Text);

            FolderBrowserDialog pathDialog = new FolderBrowserDialog();
            if (pathInfo.Exists)
            {
                pathDialog.SelectedPath = collectionsTextBox.Text;
            }
            pathDialog.ShowNewFolderButton = true;
            pathDialog.Description = collectionsLabel.Text;
            if (m_parent.m_parentScopeNode.SnapIn.Console.ShowDialog(pathDialog) == DialogResult.Cancel)
            { 
                return;
            }

            collectionsTextBox.Text = pathDialog.SelectedPath;
            m_parent.Dirty = true;
        }

        /// <summary>
        /// Despite the _Click name, this is attached to CheckedChanged, so it runs on every change
        /// of the check box state.
        /// </summary>
        private void buttonValidateBackup_Click(object sender, EventArgs e)
        {
            if (m_parent != null && m_parent.Initialized)
            {
                m_parent.Dirty = true;
            }
        }

        private void buttonEnableDebugging_Check(object sender, EventArgs e)
        {
            if (m_parent != null && m_parent.Initialized)
            {
                m_parent.Dirty = true;
            }

        }

        private void checkBoxIscsiVerify_CheckedChanged(object sender, EventArgs e)
        {
            if (m_parent != null && m_parent.Initialized)
            {
                m_parent.Dirty = true;
            }
        }


    }

    /// <summary>
    /// Holds P/Invoke declarations for creating native property sheets and for changing a window's
    /// parent and window styles.
    /// </summary>
    public class PropertySheetDisplay
    {
        // Import PropertySheet
        [System.Runtime.InteropServices.DllImport("comctl32.dll")]
        public static extern IntPtr PropertySheet([System.Runtime.InteropServices.In,
         System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        ref PropSheetHeader psh);

        // Import Create Propery Sheet
        [System.Runtime.InteropServices.DllImport("comctl32.dll")]
        public static extern IntPtr CreatePropertySheetPage(ref PROPSHEETPAGE psp);

        /// <summary>
        /// SetLastError = true lets callers read the Win32 error with Marshal.GetLastWin32Error
        /// when SetParent returns IntPtr.Zero.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);

        /// <summary>
        /// Declared with SetLastError = true so a failure code can be read after the call; nIndex
        /// and dwNewLong are passed through to user32 as given.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        public static extern IntPtr SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
