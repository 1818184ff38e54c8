/*
 * Builds SQL text from resource templates to attach a database's files under a new name, and tests
 * whether a chosen SQL Server instance answers. The file paths are remapped onto other volumes
 * from the mapping page. Load fills the fields from m_wmc, builds the script and starts a timer.
 * Every edit to the instance box restarts that timer, so the connection test runs only after
 * typing pauses. The tick stores the test result in m_bDBConnectionValid, and WizardPageValid
 * reads that flag together with its name, file and instance checks. BuildTSQL needs
 * m_volPage.m_volList to already hold the volume mappings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.ServiceProcess;
using System.IO;
using System.Diagnostics;
using ValvoRa.Properties;

namespace ValvoRa
{
    public class EqlRestoreNewDBPage : SolbemexWizardPage
    {
        /// <summary>
        /// A WinForms timer, so Tick runs on the UI thread. It serves both the first 200 ms test
        /// after Load and the 1200 ms pause after instance edits.
        /// </summary>
        private Timer m_timer = new Timer();

        private SQLInfo m_sqlInfo;
        /// <summary>
        /// Holds the generated script, but textBoxTSQL_TextChanged overwrites it with any hand
        /// edits until the next BuildTSQL call replaces them.
        /// </summary>
        public string m_tSQL;
        public string m_dbInstance;
        /// <summary>
        /// The mapped paths, in the same order as m_wmc.GetUniqueFileList(). BuildTSQL clears and
        /// refills it, and it stays partly filled if some file had no volume mapping.
        /// </summary>
        public System.Collections.ArrayList m_newFileList;
        public WMComponent m_wmc;

        EqlRestoreVolMappingPage m_volPage;
        /// <summary>
        /// Starts true so the flag is not the cause of failure before any test;
        /// textBoxDBInstance_TextChanged sets it false until a test passes.
        /// </summary>
        bool m_bDBConnectionValid = true;

        #region Constructor

        /// <summary>
        /// volPage is only stored, so this page reads the same m_volList object the mapping page
        /// fills.
        /// </summary>
        public EqlRestoreNewDBPage(WMComponent wmc, SQLInfo sqlInfo, ref EqlRestoreVolMappingPage volPage)
        {
            EqlUtil.DebugMessage("EqlRestoreNewDBPage > CTOR called. ");

            InitializeComponent();

            m_sqlInfo = sqlInfo;
            m_wmc = wmc;
            m_volPage = volPage;

            // Placeholder until Load sets textBoxDBInstance.Text, whose TextChanged handler
            // overwrites it.
            m_dbInstance = ValvoRa.Properties.InternalResources.SQL_DEFAULT_DB_INSTANCE;

            m_newFileList = new System.Collections.ArrayList();
        }

        #endregion

        #region Page Events

        private void EqlRestoreNewDBPage_Load(object sender, EventArgs e)
        {
            EqlUtil.DebugMessage("EqlRestoreNewDBPage_Load > vol list count " + m_volPage.m_volList.Count);
            foreach (EqlVolMapping volume in m_volPage.m_volList)
            {
                EqlUtil.DebugMessage(volume.m_volLable + " <=> " + volume.m_newVolLable);
            }

            // Setting this Text runs textBoxNewDBName_TextChanged, so BuildTSQL and the status
            // check already run here, before the explicit call below.
            textBoxNewDBName.Text = m_wmc.m_strName + "_new";
            textBoxOrgDBName.Text = m_wmc.m_strName;

            if (m_wmc.m_strLogicalPath.Length > 0)
            {
                // Setting Text runs textBoxDBInstance_TextChanged, which copies the value into
                // m_dbInstance and marks the connection untested.
                textBoxDBInstance.Text = m_wmc.m_strLogicalPath;
            }
            else
            {
                textBoxDBInstance.Text = ValvoRa.Properties.InternalResources.SQL_DEFAULT_DB_INSTANCE;
            }

            richTextBoxOrgInfo.Text = m_wmc.GetDisplayText();

            BuildTSQL();

            // The handler is attached only here, so no test can run before the page has loaded.
            m_timer.Tick += new EventHandler(this.timer_Tick);
            m_timer.Interval = 200;
            m_timer.Start();
        }

        #endregion
        #region UI Events
        private void textBoxNewDBName_TextChanged(object sender, EventArgs e)
        {
            BuildTSQL();
            wizardBase.CheckWizardStatus(this);
        }

        /// <summary>
        /// Also fires when BuildTSQL assigns textBoxTSQL.Text, which just stores the same value
        /// again.
        /// </summary>
        private void textBoxTSQL_TextChanged(object sender, EventArgs e)
        {
            m_tSQL = textBoxTSQL.Text;
        }

        private void textBoxDBInstance_TextChanged(object sender, EventArgs e)
        {
            m_dbInstance = textBoxDBInstance.Text;

            // An empty instance schedules no test; WizardPageValid then reports the empty-name
            // message.
            if (m_dbInstance.Length == 0)
            {
                wizardBase.CheckWizardStatus(this);
                return;
            }

            // Stopping and restarting on each keystroke means the test runs only 1200 ms after the
            // last change, not once per character.
            m_timer.Stop();
            m_bDBConnectionValid = false;
            wizardBase.CheckWizardStatus(this);
            m_timer.Interval = 1200;
            m_timer.Start();
        }

        private void checkBoxReadOnly_CheckedChanged(object sender, EventArgs e)
        {
            BuildTSQL();
        }

        #endregion

        /// <summary>
        /// Maps each data file onto its restored volume, then concatenates the begin, per-file, end
        /// and optional read-only templates with the name and paths substituted. Any early return
        /// leaves the previous script in m_tSQL and the textbox.
        /// </summary>
        private void BuildTSQL()
        {
            EqlUtil.DebugMessage("BuildTSQL > called. ");

            // clear out old until it is inputted
            m_newFileList.Clear();

            // With no files, m_newFileList stays empty and no script is built.
            System.Collections.ArrayList list = m_wmc.GetUniqueFileList(); 
            if (0 == list.Count)
            {
                EqlUtil.DebugMessage("BuildTSQL > No files found. " + ValvoRa.Properties.Resources.MSG_NO_DB_FILES_FOUND);
                return;
            }

            foreach (string file in list)
            {
                // GetPathRoot gives "D:\" for "D:\Data\x.mdf". The match against m_volLable
                // ignores case, and the first matching mapping wins.
                string vol = Path.GetPathRoot(file);
                bool bFound = false;

                foreach (EqlVolMapping volume in m_volPage.m_volList)
                {
                    if (vol.Equals(volume.m_volLable, StringComparison.OrdinalIgnoreCase))
                    {
                        // Swaps the volume root for the restored volume's root, e.g.
                        // "D:\Data\x.mdf" with "D:\" mapped to "G:\" gives "G:\Data\x.mdf".
                        m_newFileList.Add(volume.m_newVolLable + file.Substring(vol.Length));
                        bFound = true;
                        break;
                    }
                }

                // One unmapped file aborts the whole build, so a script is produced only when
                // every file is mapped.
                if (!bFound)
                {
                    EqlUtil.DebugMessage("Matching volume name not found for " + file);
                    EqlUtil.DebugMessage("Matching volume name not found for " + file);
                    return;
                }
            }

            // Indexing both lists together works because each file added exactly one entry, in
            // order.
            for (int i = 0; i < list.Count; i++)
            {
                EqlUtil.DebugMessage(list[i] + " -> " + m_newFileList[i]);
            }

            const char COMMA = ',';
            m_tSQL = InternalResources.SQL_ATTACH_TEMPLATE_BEGIN;
            // The new name goes in by plain text Replace, so whatever the user typed appears
            // verbatim in the script.
            m_tSQL = m_tSQL.Replace(InternalResources.DBNAME_IN_TEMPLATE, textBoxNewDBName.Text);
            foreach (string file in m_newFileList)
            {
                string sMdfSql = InternalResources.SQL_ATTACH_TEMPLATE_FILE;
                sMdfSql = sMdfSql.Replace(InternalResources.FILENAME_IN_TEMPLATE, file);
                m_tSQL += sMdfSql;
            }

            // Remove cuts at the last comma anywhere in the text, dropping it and everything after
            // it; for example "a,b," becomes "a,b". The > 0 test leaves the text alone when there
            // is no comma or the only one is at index 0.
            if (m_tSQL.LastIndexOf(COMMA) > 0)
            {
                m_tSQL = m_tSQL.Remove(m_tSQL.LastIndexOf(COMMA));
            }
            else
            {
                EqlUtil.DebugMessage("LastIndexOf = " + m_tSQL.LastIndexOf(COMMA) + " Len=" + m_tSQL.Length);
            }

            m_tSQL += InternalResources.SQL_ATTACH_TEMPLATE_END;

            // The read-only template is added after the end template, with the same name
            // substitution.
            if (checkBoxReadOnly.Checked)
            {
                string sReadonly = InternalResources.SQL_ATTACH_TEMPLATE_READONLY;
                sReadonly = sReadonly.Replace(InternalResources.DBNAME_IN_TEMPLATE, textBoxNewDBName.Text);
                m_tSQL += sReadonly;
            }

            textBoxTSQL.Text = m_tSQL;
            EqlUtil.DebugMessage(m_tSQL);
        }

        /// <summary>
        /// Writes the test SQL to a temporary file, runs sqlcmd when IsSQL2005Present is true and
        /// osql otherwise, and reads the tool's output file. It returns false on a T-SQL error in
        /// that output, on any exception, or when the user rejects a non-local instance. It blocks
        /// the calling UI thread while the tool runs.
        /// </summary>
        public bool ValidateDBConnection()
        {
            string queryFile = "";
            string commandLaunched = "", resultFile = "", commandArgs = "";

            SolbemexWaitDialog waitDialog = new SolbemexWaitDialog(Resources.TITLE_APPLICATION, Resources.MSG_TESTING_DB_CONNECTION + "'" + m_dbInstance + "'");

            try
            {
                // A random file name keeps repeated tests from reusing a stale query or log file.
                queryFile = EqlSettings.s_backupDocumentFolder + "\\" + Path.GetRandomFileName() + "_temp.sql";
                
                resultFile = queryFile + ".log";

                // Encoding.Unicode writes UTF-16 with a byte order mark, which both tools accept
                // as an input file.
                StreamWriter sw = new StreamWriter(queryFile, false, System.Text.Encoding.Unicode);
                sw.Write(InternalResources.SQL_TEST_SQL);
                sw.Close();

                EqlUtil.DebugMessage("ValidateDBConnection > Running test SQL on " + m_dbInstance);
                EqlUtil.DebugMessage(InternalResources.SQL_TEST_SQL); 

                // Stray quotes are removed before the whole name is wrapped in quotes, so an
                // instance such as "HOST\INST" arrives as one argument.
                string quotedInstance = "\"" + m_dbInstance.Replace("\"", "") + "\"";

                if (m_sqlInfo.IsSQL2005Present())
                {
                    EqlUtil.DebugMessage("ValidateDBConnection > SQL 2005 present.");

                    commandLaunched = "sqlcmd";
                    // For the default instance -S is omitted, so the tool connects to its own
                    // default server. osql gets -E for a trusted connection, which sqlcmd uses
                    // anyway when no login is given.
                    if (m_dbInstance.Equals(InternalResources.SQL_DEFAULT_DB_INSTANCE))
                    {
                        commandArgs = "-i \"" + queryFile + "\" -o \"" + resultFile + "\"";
                    }
                    else
                    {
                        commandArgs = "-S " + quotedInstance + " -i \"" + queryFile + "\" -o \"" + resultFile + "\"";
                    }
                }
                else
                {
                    EqlUtil.DebugMessage("ValidateDBConnection > SQL 2000 assumed.");

                    commandLaunched = "osql";
                    if (m_dbInstance.Equals(InternalResources.SQL_DEFAULT_DB_INSTANCE))
                    {
                        commandArgs = "-E -i \"" + queryFile + "\" -o \"" + resultFile + "\"";
                    }
                    else
                    {
                        commandArgs = "-E -S " + quotedInstance + " -i \"" + queryFile + "\" -o \"" + resultFile + "\"";
                    }
                }

                EqlUtil.DebugMessage(commandLaunched + " " + commandArgs);

                ProcessStartInfo startInfo = new ProcessStartInfo(commandLaunched, commandArgs);
                startInfo.WindowStyle = ProcessWindowStyle.Minimized;

                Process p = Process.Start(startInfo);
                // There is no timeout, so the page waits as long as the tool runs.
                p.WaitForExit();
                p.Close();

                // If the tool wrote no log, this throws, and the catch reports a failed test.
                StreamReader sync = new StreamReader(resultFile);
                string result = sync.ReadToEnd();
                sync.Close();
                File.Delete(queryFile);
                File.Delete(resultFile);

                EqlUtil.DebugMessage("DB Connection test result = " + result);

                // On an error, the wait dialog switches to the failure text and stays open until
                // the user dismisses it.
                if (EqlUtil.IsTSQLError(result))
                {
                    EqlUtil.DebugMessage("ValidateDBConnection > Database connection error - " + result);
                    waitDialog.Operation = ValvoRa.Properties.Resources.MSG_DB_CONNECTION_TEST_FAILED + "\n\r\n\r" + result;
                    waitDialog.WaitForUser();
                    return false;
                }

                EqlUtil.DebugMessage("ValidateDBConnection > Database connection successfully tested. " + result);

                // Ask user to confirm machine name unless the instance
                // names the local machine or is SQL_DEFAULT.
                if (!m_dbInstance.ToLower().Contains(System.Environment.MachineName.ToLower()) && !m_dbInstance.Equals(InternalResources.SQL_DEFAULT_DB_INSTANCE))
                {
                    // The wait dialog is closed before the Yes/No prompt so the two don't stack.
                    waitDialog.Close();
                    EqlUtil.DebugMessage("ValidateDBConnection > DB instance = " + m_dbInstance 
                        + "  host name = " + Environment.MachineName + " : asking user for local db instance confirmation.");

                    DialogResult res = m_parentNode.ShowMessage(ValvoRa.Properties.Resources.MSG_MAKE_SURE_DB_IS_LOCAL + m_dbInstance,
                        ValvoRa.Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.YesNo);

                    if (res == DialogResult.Yes)
                    {
                        EqlUtil.DebugMessage("ValidateDBConnection > User selected YES to local db instance.");
                        return true;
                    }
                    else
                    {
                        EqlUtil.DebugMessage("ValidateDBConnection > User selected NO to local db instance.");
                        return false;
                    }
                }

                waitDialog.Close();
                return true;
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("ValidateDBConnection > Exception caught when trying to launch '" 
                    + commandLaunched + " " + commandArgs + "' " + ex);
                waitDialog.Operation = ValvoRa.Properties.Resources.MSG_DB_CONNECTION_TEST_FAILED + "\n\r\n\r" + ex.Message;
                waitDialog.WaitForUser();
                return false;
            }
        }

        /// <summary>
        /// Stops the timer first so each scheduled test runs once. It then stores the result and
        /// refreshes the wizard buttons.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                EqlUtil.DebugMessage("EqlRestoreNewDBPage.timer_Tick > called.");

                m_timer.Stop();
                m_bDBConnectionValid = ValidateDBConnection();
                wizardBase.CheckWizardStatus(this);
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("EqlRestoreNewDBPage.timer_Tick > Exception caught. " + ex);
            }
        }

        /// <summary>
        /// The checks run in order: name already used, no files, empty instance, failed connection.
        /// The first failure writes a red message to noteLabel and returns false, so this getter
        /// changes the UI each time it is read.
        /// </summary>
        public override bool WizardPageValid
        {
            get
            {
                // Check for a component with the same name.
                EqlComponent existingComp = EqlRequestor.FindComponent(textBoxNewDBName.Text);
                if (null != existingComp)
                {
                    noteLabel.Text = "\"" + textBoxNewDBName.Text + "\" " + ValvoRa.Properties.Resources.MSG_COMPONENT_EXISTS;
                    noteLabel.ForeColor = Color.Red;
                    EqlUtil.DebugMessage(noteLabel.Text);
                    return false;
                }

                // The file list is fetched fresh on each read rather than taken from BuildTSQL's
                // results.
                System.Collections.ArrayList list = m_wmc.GetUniqueFileList();
                if (0 == list.Count)
                {
                    noteLabel.Text = ValvoRa.Properties.Resources.MSG_NO_DB_FILES_FOUND;
                    noteLabel.ForeColor = Color.Red;
                    return false;
                }

                if (m_dbInstance.Length == 0)
                {
                    noteLabel.Text = ValvoRa.Properties.Resources.MSG_DB_NAME_IS_EMPTY;
                    noteLabel.ForeColor = Color.Red;
                    return false;
                }

                if (m_bDBConnectionValid == false)
                {
                    noteLabel.Text = ValvoRa.Properties.Resources.MSG_DB_UNABLE_TO_CONNECT + "'" + m_dbInstance + "'";
                    noteLabel.ForeColor = Color.Red;
                    return false;
                }

                // On success only the text is cleared; the colour stays as the last failure left
                // it.
                noteLabel.Text = "";

                return true;
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxNewDBName = new System.Windows.Forms.TextBox();
            this.labelNewDBName = new System.Windows.Forms.Label();
            this.textBoxTSQL = new System.Windows.Forms.TextBox();
            this.labelSummary = new System.Windows.Forms.Label();
            this.labelDBInstance = new System.Windows.Forms.Label();
            this.textBoxDBInstance = new System.Windows.Forms.TextBox();
            this.labelOriginalDBInfo = new System.Windows.Forms.Label();
            this.richTextBoxOrgInfo = new System.Windows.Forms.RichTextBox();
            this.noteLabel = new System.Windows.Forms.Label();
            this.textBoxOrgDBName = new System.Windows.Forms.TextBox();
            this.checkBoxReadOnly = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictWizLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblExpandedDescription
            // 
            this.lblExpandedDescription.Text = "Restore smart copy as new database";
            // 
            // lblPageCaption
            // 
            this.lblPageCaption.Text = "Restore As New Database";
            // 
            // textBoxNewDBName
            // 
            this.textBoxNewDBName.Location = new System.Drawing.Point(130, 83);
            this.textBoxNewDBName.Name = "textBoxNewDBName";
            this.textBoxNewDBName.Size = new System.Drawing.Size(160, 20);
            this.textBoxNewDBName.TabIndex = 0;
            this.textBoxNewDBName.TextChanged += new System.EventHandler(this.textBoxNewDBName_TextChanged);
            // 
            // labelNewDBName
            // 
            this.labelNewDBName.AutoSize = true;
            this.labelNewDBName.Location = new System.Drawing.Point(7, 86);
            this.labelNewDBName.Name = "labelNewDBName";
            this.labelNewDBName.Size = new System.Drawing.Size(109, 13);
            this.labelNewDBName.TabIndex = 1;
            this.labelNewDBName.Text = "New Database Name";
            // 
            // textBoxTSQL
            // 
            this.textBoxTSQL.AcceptsReturn = true;
            this.textBoxTSQL.AcceptsTab = true;
            this.textBoxTSQL.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxTSQL.Location = new System.Drawing.Point(9, 210);
            this.textBoxTSQL.Multiline = true;
            this.textBoxTSQL.Name = "textBoxTSQL";
            this.textBoxTSQL.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxTSQL.Size = new System.Drawing.Size(281, 86);
            this.textBoxTSQL.TabIndex = 6;
            this.textBoxTSQL.TextChanged += new System.EventHandler(this.textBoxTSQL_TextChanged);
            // 
            // labelSummary
            // 
            this.labelSummary.AutoSize = true;
            this.labelSummary.Location = new System.Drawing.Point(6, 193);
            this.labelSummary.Name = "labelSummary";
            this.labelSummary.Size = new System.Drawing.Size(212, 13);
            this.labelSummary.TabIndex = 11;
            this.labelSummary.Text = "TSQL Command for attaching the database";
            // 
            // labelDBInstance
            // 
            this.labelDBInstance.AutoSize = true;
            this.labelDBInstance.Location = new System.Drawing.Point(7, 121);
            this.labelDBInstance.Name = "labelDBInstance";
            this.labelDBInstance.Size = new System.Drawing.Size(117, 13);
            this.labelDBInstance.TabIndex = 15;
            this.labelDBInstance.Text = "Database server to use";
            // 
            // textBoxDBInstance
            // 
            this.textBoxDBInstance.Location = new System.Drawing.Point(130, 118);
            this.textBoxDBInstance.Name = "textBoxDBInstance";
            this.textBoxDBInstance.Size = new System.Drawing.Size(160, 20);
            this.textBoxDBInstance.TabIndex = 1;
            this.textBoxDBInstance.TextChanged += new System.EventHandler(this.textBoxDBInstance_TextChanged);
            // 
            // labelOriginalDBInfo
            // 
            this.labelOriginalDBInfo.AutoSize = true;
            this.labelOriginalDBInfo.Location = new System.Drawing.Point(293, 193);
            this.labelOriginalDBInfo.Name = "labelOriginalDBInfo";
            this.labelOriginalDBInfo.Size = new System.Drawing.Size(112, 13);
            this.labelOriginalDBInfo.TabIndex = 17;
            this.labelOriginalDBInfo.Text = "Original Database Information";
            // 
            // richTextBoxOrgInfo
            // 
            this.richTextBoxOrgInfo.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxOrgInfo.Location = new System.Drawing.Point(296, 210);
            this.richTextBoxOrgInfo.Name = "richTextBoxOrgInfo";
            this.richTextBoxOrgInfo.ReadOnly = true;
            this.richTextBoxOrgInfo.Size = new System.Drawing.Size(192, 86);
            this.richTextBoxOrgInfo.TabIndex = 22;
            this.richTextBoxOrgInfo.Text = "";
            // 
            // noteLabel
            // 
            this.noteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.noteLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.noteLabel.Location = new System.Drawing.Point(7, 306);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new System.Drawing.Size(481, 27);
            this.noteLabel.TabIndex = 24;
            this.noteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxOrgDBName
            // 
            this.textBoxOrgDBName.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.textBoxOrgDBName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxOrgDBName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBoxOrgDBName.Location = new System.Drawing.Point(296, 83);
            this.textBoxOrgDBName.Name = "textBoxOrgDBName";
            this.textBoxOrgDBName.ReadOnly = true;
            this.textBoxOrgDBName.Size = new System.Drawing.Size(192, 19);
            this.textBoxOrgDBName.TabIndex = 25;
            this.textBoxOrgDBName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // checkBoxReadOnly
            // 
            this.checkBoxReadOnly.AutoSize = true;
            this.checkBoxReadOnly.Location = new System.Drawing.Point(130, 153);
            this.checkBoxReadOnly.Name = "checkBoxReadOnly";
            this.checkBoxReadOnly.Size = new System.Drawing.Size(222, 17);
            this.checkBoxReadOnly.TabIndex = 26;
            this.checkBoxReadOnly.Text = "Make database READ-ONLY after attach";
            this.checkBoxReadOnly.UseVisualStyleBackColor = true;
            this.checkBoxReadOnly.CheckedChanged += new System.EventHandler(this.checkBoxReadOnly_CheckedChanged);
            // 
            // EqlRestoreNewDBPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxReadOnly);
            this.Controls.Add(this.textBoxOrgDBName);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.richTextBoxOrgInfo);
            this.Controls.Add(this.labelOriginalDBInfo);
            this.Controls.Add(this.labelDBInstance);
            this.Controls.Add(this.textBoxDBInstance);
            this.Controls.Add(this.labelSummary);
            this.Controls.Add(this.textBoxTSQL);
            this.Controls.Add(this.labelNewDBName);
            this.Controls.Add(this.textBoxNewDBName);
            this.Name = "EqlRestoreNewDBPage";
            this.Size = new System.Drawing.Size(496, 333);
            this.Load += new System.EventHandler(this.EqlRestoreNewDBPage_Load);
            this.Controls.SetChildIndex(this.textBoxNewDBName, 0);
            this.Controls.SetChildIndex(this.labelNewDBName, 0);
            this.Controls.SetChildIndex(this.textBoxTSQL, 0);
            this.Controls.SetChildIndex(this.labelSummary, 0);
            this.Controls.SetChildIndex(this.textBoxDBInstance, 0);
            this.Controls.SetChildIndex(this.labelDBInstance, 0);
            this.Controls.SetChildIndex(this.labelOriginalDBInfo, 0);
            this.Controls.SetChildIndex(this.richTextBoxOrgInfo, 0);
            this.Controls.SetChildIndex(this.noteLabel, 0);
            this.Controls.SetChildIndex(this.textBoxOrgDBName, 0);
            this.Controls.SetChildIndex(this.checkBoxReadOnly, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictWizLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private TextBox textBoxNewDBName;
        private Label labelNewDBName;
        /// <summary>
        /// Editable multiline box: what the user types here replaces m_tSQL through its TextChanged
        /// handler.
        /// </summary>
        private TextBox textBoxTSQL;
        private Label labelSummary;
        private Label labelDBInstance;
        private TextBox textBoxDBInstance;
        private Label labelOriginalDBInfo;
        private RichTextBox richTextBoxOrgInfo;
        /// <summary>
        /// Written only by WizardPageValid.
        /// </summary>
        private Label noteLabel;
        private TextBox textBoxOrgDBName;
        private CheckBox checkBoxReadOnly;
    }
}
