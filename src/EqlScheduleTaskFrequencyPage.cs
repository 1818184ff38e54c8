/*
 * Lets the user name a scheduled task, add an optional comment and pick how often it runs, as one
 * page of a wizard. The radio buttons both show and set the trigger type held in the wizard's
 * shared m_taskTriggerInfo, which later pages and the caller read. Each text or radio handler
 * copies the edit into a field and asks the wizard to recheck its status. WizardPageValid rejects
 * bad or already-used names and picks the next page from the trigger type. TaskName hands the name
 * out with InternalResources.TASK_PREFIX added, while the text box shows it without the prefix.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ValvoRa.Properties;
using MTaskScheduler;


namespace ValvoRa
{
    public class EqlScheduleTaskFrequencyPage : EqlWizardPageEx
    {
        private IContainer components;
        private RadioButton radioButtonDaily;
        private RadioButton radioButtonWeekly;
        private RadioButton radioButtonMonthly;
        private RadioButton radioButtonOneTime;
        private TextBox textBoxTaskName;
        private Label labelTaskName;
        private TextBox textBoxComment;
        private Label comment_label;

        /// <summary>
        /// True only while the Load handler runs RefreshPage. WizardPageValid then returns true at
        /// once, so the change handlers that fire while the controls fill do not set status text or
        /// move focus.
        /// </summary>
        private bool m_bLoading = false;
        /// <summary>
        /// Holds the name as typed, or as passed in, and may lack the prefix; TaskName adds the
        /// prefix when read.
        /// </summary>
        private string m_taskName = "";
        /// <summary>
        /// The name the page started with. WizardPageValid skips the in-use check when the prefixed
        /// name still equals this, ignoring case, so an edited task is not reported as a duplicate
        /// of itself.
        /// </summary>
        private string m_originalTaskName = "";
        private string m_comment = "";
        /// <summary>
        /// When true, the in-use check runs even if the name is unchanged.
        /// </summary>
        private bool m_bNewTask = false;
        /// <summary>
        /// When true, WizardPageValid sets the wizard's previous page to the missing-dependency
        /// page.
        /// </summary>
        private bool m_bMissingDependencyPage = false;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.radioButtonDaily = new System.Windows.Forms.RadioButton();
            this.radioButtonWeekly = new System.Windows.Forms.RadioButton();
            this.radioButtonMonthly = new System.Windows.Forms.RadioButton();
            this.radioButtonOneTime = new System.Windows.Forms.RadioButton();
            this.textBoxTaskName = new System.Windows.Forms.TextBox();
            this.labelTaskName = new System.Windows.Forms.Label();
            this.textBoxComment = new System.Windows.Forms.TextBox();
            this.comment_label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // radioButtonDaily
            // 
            this.radioButtonDaily.AutoSize = true;
            this.radioButtonDaily.Location = new System.Drawing.Point(126, 115);
            this.radioButtonDaily.Name = "radioButtonDaily";
            this.radioButtonDaily.Size = new System.Drawing.Size(128, 17);
            this.radioButtonDaily.TabIndex = 1;
            this.radioButtonDaily.TabStop = true;
            this.radioButtonDaily.Text = "&Daily or more frequent";
            this.radioButtonDaily.UseVisualStyleBackColor = true;
            this.radioButtonDaily.CheckedChanged += new System.EventHandler(this.radioButtonDaily_CheckedChanged);
            // 
            // radioButtonWeekly
            // 
            this.radioButtonWeekly.AutoSize = true;
            this.radioButtonWeekly.Location = new System.Drawing.Point(126, 146);
            this.radioButtonWeekly.Name = "radioButtonWeekly";
            this.radioButtonWeekly.Size = new System.Drawing.Size(61, 17);
            this.radioButtonWeekly.TabIndex = 2;
            this.radioButtonWeekly.TabStop = true;
            this.radioButtonWeekly.Text = "&Weekly";
            this.radioButtonWeekly.UseVisualStyleBackColor = true;
            this.radioButtonWeekly.CheckedChanged += new System.EventHandler(this.radioButtonWeekly_CheckedChanged);
            // 
            // radioButtonMonthly
            // 
            this.radioButtonMonthly.AutoSize = true;
            this.radioButtonMonthly.Location = new System.Drawing.Point(126, 177);
            this.radioButtonMonthly.Name = "radioButtonMonthly";
            this.radioButtonMonthly.Size = new System.Drawing.Size(62, 17);
            this.radioButtonMonthly.TabIndex = 3;
            this.radioButtonMonthly.TabStop = true;
            this.radioButtonMonthly.Text = "&Monthly";
            this.radioButtonMonthly.UseVisualStyleBackColor = true;
            this.radioButtonMonthly.CheckedChanged += new System.EventHandler(this.radioButtonMonthly_CheckedChanged);
            // 
            // radioButtonOneTime
            // 
            this.radioButtonOneTime.AutoSize = true;
            this.radioButtonOneTime.Location = new System.Drawing.Point(126, 208);
            this.radioButtonOneTime.Name = "radioButtonOneTime";
            this.radioButtonOneTime.Size = new System.Drawing.Size(89, 17);
            this.radioButtonOneTime.TabIndex = 4;
            this.radioButtonOneTime.TabStop = true;
            this.radioButtonOneTime.Text = "&One time only";
            this.radioButtonOneTime.UseVisualStyleBackColor = true;
            this.radioButtonOneTime.CheckedChanged += new System.EventHandler(this.radioButtonOnetime_CheckedChanged);
            // 
            // textBoxTaskName
            // 
            this.textBoxTaskName.Location = new System.Drawing.Point(125, 83);
            this.textBoxTaskName.Name = "textBoxTaskName";
            this.textBoxTaskName.Size = new System.Drawing.Size(312, 20);
            this.textBoxTaskName.TabIndex = 0;
            this.textBoxTaskName.TextChanged += new System.EventHandler(this.textBoxTaskName_TextChanged);
            // 
            // labelTaskName
            // 
            this.labelTaskName.AutoSize = true;
            this.labelTaskName.Location = new System.Drawing.Point(123, 67);
            this.labelTaskName.Name = "labelTaskName";
            this.labelTaskName.Size = new System.Drawing.Size(62, 13);
            this.labelTaskName.TabIndex = 5;
            this.labelTaskName.Text = "Task Name";
            // 
            // textBoxComment
            // 
            this.textBoxComment.Location = new System.Drawing.Point(125, 252);
            this.textBoxComment.MaxLength = 75;
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Size = new System.Drawing.Size(196, 20);
            this.textBoxComment.TabIndex = 9;
            this.textBoxComment.TextChanged += new System.EventHandler(this.textBoxComment_TextChanged);
            // 
            // comment_label
            // 
            this.comment_label.AutoSize = true;
            this.comment_label.Location = new System.Drawing.Point(123, 236);
            this.comment_label.Name = "comment_label";
            this.comment_label.Size = new System.Drawing.Size(99, 13);
            this.comment_label.TabIndex = 8;
            this.comment_label.Text = "Comment (Optional)";
            // 
            // EqlScheduleTaskFrequencyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxComment);
            this.Controls.Add(this.comment_label);
            this.Controls.Add(this.labelTaskName);
            this.Controls.Add(this.textBoxTaskName);
            this.Controls.Add(this.radioButtonOneTime);
            this.Controls.Add(this.radioButtonMonthly);
            this.Controls.Add(this.radioButtonWeekly);
            this.Controls.Add(this.radioButtonDaily);
            this.Name = "EqlScheduleTaskFrequencyPage";
            this.Size = new System.Drawing.Size(450, 290);
            this.Enter += new System.EventHandler(this.EqlScheduleTaskFrequencyPage_Enter);
            this.Load += new System.EventHandler(this.EqlScheduleTaskFrequencyPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The fields are assigned before InitializeComponent, so they already hold the caller's
        /// values when any control handler can run. lblPageCaption comes from the base page.
        /// </summary>
        public EqlScheduleTaskFrequencyPage(String taskName, bool newTask, bool bMissingDependencyPage)
        {
            m_originalTaskName = m_taskName = taskName;
            m_bNewTask = newTask;
            m_bMissingDependencyPage = bMissingDependencyPage;
            InitializeComponent();
            this.lblPageCaption.Text = Resources.TITLE_TASK_FREQNCY;
        }

        /*************************************************************************/

        public string TaskName
        {
            // Adds the prefix only when it is absent, checked ignoring case, so the result carries
            // it once. For example "Nightly" becomes TASK_PREFIX + "Nightly", and a name that
            // already starts with the prefix is returned unchanged.
            get
            {
                string name = m_taskName;
                if (name.StartsWith(InternalResources.TASK_PREFIX,
                                StringComparison.CurrentCultureIgnoreCase))
                {
                    return name;
                }
                else
                {
                    return InternalResources.TASK_PREFIX + name;
                }
            }
        }

        /// <summary>
        /// Refreshes the controls with loading suppressed, then asks for a single status check once
        /// every control holds its value.
        /// </summary>
        private void EqlScheduleTaskFrequencyPage_Load(object sender, System.EventArgs e)
        {
            m_bLoading = true;
            RefreshPage();
            m_bLoading = false;
            wizardBase.CheckWizardStatus(this);
        }

        /// <summary>
        /// Runs each time the page is entered, so coming back from another page shows the current
        /// trigger type. The loading flag is not set here, so handlers fired by this refresh do
        /// validate.
        /// </summary>
        private void EqlScheduleTaskFrequencyPage_Enter(object sender, System.EventArgs e)
        {
            RefreshPage();
        }

        private void RefreshPage()
        {
            // Selecting the matching button can fire its CheckedChanged handler, which writes the
            // same type back. Both monthly types map to one button. The three event trigger types
            // select nothing, so the buttons stay as they were.
            switch (WizardBase.m_taskTriggerInfo.Type)
            {
                case TaskTriggerType.TIME_TRIGGER_ONCE:
                    radioButtonOneTime.Select();
                    break;
                case TaskTriggerType.TIME_TRIGGER_DAILY:
                    radioButtonDaily.Select();
                    break;
                case TaskTriggerType.TIME_TRIGGER_WEEKLY:
                    radioButtonWeekly.Select();
                    break;
                case TaskTriggerType.TIME_TRIGGER_MONTHLYDATE:
                    radioButtonMonthly.Select();
                    break;
                case TaskTriggerType.TIME_TRIGGER_MONTHLYDOW:
                    radioButtonMonthly.Select();
                    break;
                case TaskTriggerType.EVENT_TRIGGER_ON_IDLE:
                    break;
                case TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART:
                    break;
                case TaskTriggerType.EVENT_TRIGGER_AT_LOGON:
                    break;
            }

            // Strips the prefix for display, the reverse of TaskName, so the user edits only the
            // part after it.
            string name = m_taskName;
            if (name.StartsWith(InternalResources.TASK_PREFIX,
                            StringComparison.CurrentCultureIgnoreCase))
            {
                textBoxTaskName.Text = name.Substring(InternalResources.TASK_PREFIX.Length);
            }
            else
            {
                textBoxTaskName.Text = name;
            }

            textBoxComment.Text = m_comment;
        }

        private void textBoxTaskName_TextChanged(object sender, System.EventArgs e)
        {
            // Stores the raw text without the prefix; TaskName adds the prefix when read.
            m_taskName = textBoxTaskName.Text;
            wizardBase.CheckWizardStatus(this);
        }

        private void textBoxComment_TextChanged(object sender, System.EventArgs e)
        {
            m_comment = textBoxComment.Text;
            wizardBase.CheckWizardStatus(this);
        }

        private void radioButtonDaily_CheckedChanged(object sender,
                                                        System.EventArgs e)
        {
            WizardBase.m_taskTriggerInfo.Type =
                                            TaskTriggerType.TIME_TRIGGER_DAILY;
            wizardBase.CheckWizardStatus(this);
        }

        private void radioButtonWeekly_CheckedChanged(object sender,
                                                        System.EventArgs e)
        {
            WizardBase.m_taskTriggerInfo.Type =
                                            TaskTriggerType.TIME_TRIGGER_WEEKLY;
            wizardBase.CheckWizardStatus(this);
        }

        /// <summary>
        /// Keeps whichever monthly variant is already set: by-date and by-day-of-week both stay as
        /// they are, and any other type becomes by-date. The other three handlers overwrite the
        /// type every time.
        /// </summary>
        private void radioButtonMonthly_CheckedChanged(object sender,
                                                        System.EventArgs e)
        {
            if ((WizardBase.m_taskTriggerInfo.Type !=
                TaskTriggerType.TIME_TRIGGER_MONTHLYDATE) &&
                (WizardBase.m_taskTriggerInfo.Type !=
                TaskTriggerType.TIME_TRIGGER_MONTHLYDOW))
            {
                WizardBase.m_taskTriggerInfo.Type =
                            TaskTriggerType.TIME_TRIGGER_MONTHLYDATE;
            }
            wizardBase.CheckWizardStatus(this);
        }

        private void radioButtonOnetime_CheckedChanged(object sender,
                                                        System.EventArgs e)
        {
            WizardBase.m_taskTriggerInfo.Type =
                                            TaskTriggerType.TIME_TRIGGER_ONCE;
            wizardBase.CheckWizardStatus(this);
        }

        /*************************************************************************/

        public string Comment
        {
            get { return m_comment; }
            // ShowTaskWizard sets this before the page loads, and RefreshPage copies it into the
            // text box.
            set { m_comment = value; }
        }

        public override bool WizardPageValid
        {
            get
            {
                // The checks below run in order and the first failure wins. Each failure sets the
                // status text and puts focus back in the name box.
                if (m_bLoading)
                {
                    return true;
                }

                string taskName = textBoxTaskName.Text;
                // Only a blank or whitespace-only name fails here. Any inner or edge space is
                // caught by the next check, which tests the untrimmed text.
                if (taskName.Trim().Length <= 0)
                {
                    WizardBase.StatusText = Resources.LBL_TASK_NAME;
                    textBoxTaskName.Focus();
                    return false;
                }

                if (taskName.Contains(" "))
                {
                    WizardBase.StatusText = Resources.WARN_TASK_NO_SPACE;
                    textBoxTaskName.Focus();
                    return false;
                }

                // The prefix is added before the character and length checks, so both apply to the
                // full stored name; the 255 limit counts the prefix's characters too.
                taskName = InternalResources.TASK_PREFIX + taskName;

                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                if (taskName.IndexOfAny(invalidFileNameChars) > -1)
                {
                    WizardBase.StatusText = Resources.WARN_TASK_INVALID_CHAR;
                    textBoxTaskName.Focus();
                    return false;
                }

                if (taskName.Length > 255)
                {
                    WizardBase.StatusText = Resources.WARN_TASK_MAX_LENGTH;
                    textBoxTaskName.Focus();
                    return false;
                }

                // Checked for a new task, or for an existing one whose name changed. TaskNames
                // holds scheduler names with their extension removed, so they compare directly
                // with the bare prefixed name.
                if (m_bNewTask ||
                    (!taskName.Equals(m_originalTaskName, StringComparison.CurrentCultureIgnoreCase)))
                {
                    // Make sure that someone hasn't used it already
                    foreach (string tName in
                                            WizardBase.m_snapIn.m_scheduler.TaskNames)
                    {
                        if (tName.Equals(taskName, StringComparison.CurrentCultureIgnoreCase))
                        {
                            WizardBase.StatusText =
                                            Resources.WARN_TASK_NAME_IN_USE;
                            textBoxTaskName.Focus();
                            return false;
                        }
                    }
                }

                // One-time shares the daily page, and both monthly types share the monthly page. A
                // type not listed here leaves NextPage as it was.
                switch (WizardBase.m_taskTriggerInfo.Type)
                {
                    case TaskTriggerType.TIME_TRIGGER_ONCE:
                    case TaskTriggerType.TIME_TRIGGER_DAILY:
                        WizardBase.NextPage =
                                        EqlWizardBaseEx.PageIndex.Daily;
                        break;
                    case TaskTriggerType.TIME_TRIGGER_WEEKLY:
                        WizardBase.NextPage =
                                        EqlWizardBaseEx.PageIndex.Weekly;
                        break;
                    case TaskTriggerType.TIME_TRIGGER_MONTHLYDATE:
                    case TaskTriggerType.TIME_TRIGGER_MONTHLYDOW:
                        WizardBase.NextPage =
                                        EqlWizardBaseEx.PageIndex.Monthly;
                        break;
                    // Event trigger types cannot be edited on this page. The status text starts
                    // with the enum value's name, and the page stays invalid.
                    case TaskTriggerType.EVENT_TRIGGER_ON_IDLE:
                    case TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART:
                    case TaskTriggerType.EVENT_TRIGGER_AT_LOGON:
                        WizardBase.StatusText = WizardBase.m_taskTriggerInfo.Type +
                                            Resources.WARN_TASK_NOT_SUPP;
                        return false;
                }

                // Makes Back return to the missing-dependency page, which ShowTaskWizard adds only
                // when dependencies are missing.
                if (m_bMissingDependencyPage)
                {
                    WizardBase.PreviousPage =
                                EqlWizardBaseEx.PageIndex.MissingDependencyPage;
                }
                // Clears any earlier warning once every check has passed.
                WizardBase.StatusText = "";
                return true;
            }
        }
    }
}
