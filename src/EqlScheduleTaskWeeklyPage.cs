/*
 * Implements the wizard page for a weekly schedule, which shares its trigger with the other pages
 * through WizardBase.m_taskTriggerInfo. Loading and entering the page copy the trigger into the
 * controls. Each control change calls CheckWizardStatus, which reads WizardPageValid. That getter
 * sets the previous and next pages, checks that at least one day is ticked, and writes the weekly
 * trigger back. While the page loads, the getter returns true without writing anything.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MTaskScheduler;

namespace ValvoRa
{
    /// <summary>
    /// Wizard page that reads and writes the weekly trigger in WizardBase.m_taskTriggerInfo: the
    /// start time, every how many weeks, and on which days of the week.
    /// </summary>
    public class EqlScheduleTaskWeeklyPage : EqlWizardPageEx
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelStartTime;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartTime;
        private System.Windows.Forms.Label labelEvery;
        private System.Windows.Forms.NumericUpDown numericUpDownWeeks;
        private System.Windows.Forms.Label labelWeeksOn;
        private System.Windows.Forms.CheckBox checkBoxMon;
        private System.Windows.Forms.CheckBox checkBoxTue;
        private System.Windows.Forms.CheckBox checkBoxWed;
        private System.Windows.Forms.CheckBox checkBoxThu;
        private System.Windows.Forms.CheckBox checkBoxFri;
        private System.Windows.Forms.CheckBox checkBoxSat;
        private System.Windows.Forms.CheckBox checkBoxSun;
        /// <summary>
        /// True only while the Load handler fills the controls, so that the change events raised
        /// by the refresh do not store a half-filled trigger.
        /// </summary>
        private bool m_bLoading;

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
            this.labelStartTime = new System.Windows.Forms.Label();
            this.dateTimePickerStartTime = new System.Windows.Forms.DateTimePicker();
            this.labelEvery = new System.Windows.Forms.Label();
            this.numericUpDownWeeks = new System.Windows.Forms.NumericUpDown();
            this.labelWeeksOn = new System.Windows.Forms.Label();
            this.checkBoxMon = new System.Windows.Forms.CheckBox();
            this.checkBoxTue = new System.Windows.Forms.CheckBox();
            this.checkBoxWed = new System.Windows.Forms.CheckBox();
            this.checkBoxThu = new System.Windows.Forms.CheckBox();
            this.checkBoxFri = new System.Windows.Forms.CheckBox();
            this.checkBoxSat = new System.Windows.Forms.CheckBox();
            this.checkBoxSun = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeeks)).BeginInit();
            this.SuspendLayout();
            // 
            // labelStartTime
            // 
            this.labelStartTime.AutoSize = true;
            this.labelStartTime.Location = new System.Drawing.Point(125, 78);
            this.labelStartTime.Name = "labelStartTime";
            this.labelStartTime.Size = new System.Drawing.Size(54, 13);
            this.labelStartTime.TabIndex = 0;
            this.labelStartTime.Text = "Start time:";
            // 
            // dateTimePickerStartTime
            // 
            this.dateTimePickerStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerStartTime.Location = new System.Drawing.Point(125, 95);
            this.dateTimePickerStartTime.Name = "dateTimePickerStartTime";
            this.dateTimePickerStartTime.ShowUpDown = true;
            this.dateTimePickerStartTime.Size = new System.Drawing.Size(96, 20);
            this.dateTimePickerStartTime.TabIndex = 1;
            this.dateTimePickerStartTime.ValueChanged += new System.EventHandler(this.dateTimePickerStartTime_ValueChanged);
            // 
            // labelEvery
            // 
            this.labelEvery.AutoSize = true;
            this.labelEvery.Location = new System.Drawing.Point(125, 131);
            this.labelEvery.Name = "labelEvery";
            this.labelEvery.Size = new System.Drawing.Size(34, 13);
            this.labelEvery.TabIndex = 2;
            this.labelEvery.Text = "Every";
            // 
            // numericUpDownWeeks
            // 
            this.numericUpDownWeeks.Location = new System.Drawing.Point(165, 129);
            this.numericUpDownWeeks.Maximum = new decimal(new int[] { 52, 0, 0, 0 });
            this.numericUpDownWeeks.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownWeeks.Name = "numericUpDownWeeks";
            this.numericUpDownWeeks.Size = new System.Drawing.Size(44, 20);
            this.numericUpDownWeeks.TabIndex = 3;
            this.numericUpDownWeeks.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownWeeks.ValueChanged += new System.EventHandler(this.numericUpDownWeeks_ValueChanged);
            // 
            // labelWeeksOn
            // 
            this.labelWeeksOn.AutoSize = true;
            this.labelWeeksOn.Location = new System.Drawing.Point(215, 131);
            this.labelWeeksOn.Name = "labelWeeksOn";
            this.labelWeeksOn.Size = new System.Drawing.Size(62, 13);
            this.labelWeeksOn.TabIndex = 4;
            this.labelWeeksOn.Text = "week(s) on:";
            // 
            // checkBoxMon
            // 
            this.checkBoxMon.AutoSize = true;
            this.checkBoxMon.Location = new System.Drawing.Point(125, 162);
            this.checkBoxMon.Name = "checkBoxMon";
            this.checkBoxMon.Size = new System.Drawing.Size(64, 17);
            this.checkBoxMon.TabIndex = 5;
            this.checkBoxMon.Text = "Monday";
            this.checkBoxMon.UseVisualStyleBackColor = true;
            this.checkBoxMon.CheckedChanged += new System.EventHandler(this.checkBoxDay_CheckedChanged);
            // 
            // checkBoxTue
            // 
            this.checkBoxTue.AutoSize = true;
            this.checkBoxTue.Location = new System.Drawing.Point(125, 186);
            this.checkBoxTue.Name = "checkBoxTue";
            this.checkBoxTue.Size = new System.Drawing.Size(67, 17);
            this.checkBoxTue.TabIndex = 6;
            this.checkBoxTue.Text = "Tuesday";
            this.checkBoxTue.UseVisualStyleBackColor = true;
            this.checkBoxTue.CheckedChanged += new System.EventHandler(this.checkBoxDay_CheckedChanged);
            // 
            // checkBoxWed
            // 
            this.checkBoxWed.AutoSize = true;
            this.checkBoxWed.Location = new System.Drawing.Point(125, 210);
            this.checkBoxWed.Name = "checkBoxWed";
            this.checkBoxWed.Size = new System.Drawing.Size(83, 17);
            this.checkBoxWed.TabIndex = 7;
            this.checkBoxWed.Text = "Wednesday";
            this.checkBoxWed.UseVisualStyleBackColor = true;
            this.checkBoxWed.CheckedChanged += new System.EventHandler(this.checkBoxDay_CheckedChanged);
            // 
            // checkBoxThu
            // 
            this.checkBoxThu.AutoSize = true;
            this.checkBoxThu.Location = new System.Drawing.Point(125, 234);
            this.checkBoxThu.Name = "checkBoxThu";
            this.checkBoxThu.Size = new System.Drawing.Size(70, 17);
            this.checkBoxThu.TabIndex = 8;
            this.checkBoxThu.Text = "Thursday";
            this.checkBoxThu.UseVisualStyleBackColor = true;
            this.checkBoxThu.CheckedChanged += new System.EventHandler(this.checkBoxDay_CheckedChanged);
            // 
            // checkBoxFri
            // 
            this.checkBoxFri.AutoSize = true;
            this.checkBoxFri.Location = new System.Drawing.Point(240, 162);
            this.checkBoxFri.Name = "checkBoxFri";
            this.checkBoxFri.Size = new System.Drawing.Size(54, 17);
            this.checkBoxFri.TabIndex = 9;
            this.checkBoxFri.Text = "Friday";
            this.checkBoxFri.UseVisualStyleBackColor = true;
            this.checkBoxFri.CheckedChanged += new System.EventHandler(this.checkBoxDay_CheckedChanged);
            // 
            // checkBoxSat
            // 
            this.checkBoxSat.AutoSize = true;
            this.checkBoxSat.Location = new System.Drawing.Point(240, 186);
            this.checkBoxSat.Name = "checkBoxSat";
            this.checkBoxSat.Size = new System.Drawing.Size(68, 17);
            this.checkBoxSat.TabIndex = 10;
            this.checkBoxSat.Text = "Saturday";
            this.checkBoxSat.UseVisualStyleBackColor = true;
            this.checkBoxSat.CheckedChanged += new System.EventHandler(this.checkBoxDay_CheckedChanged);
            // 
            // checkBoxSun
            // 
            this.checkBoxSun.AutoSize = true;
            this.checkBoxSun.Location = new System.Drawing.Point(240, 210);
            this.checkBoxSun.Name = "checkBoxSun";
            this.checkBoxSun.Size = new System.Drawing.Size(62, 17);
            this.checkBoxSun.TabIndex = 11;
            this.checkBoxSun.Text = "Sunday";
            this.checkBoxSun.UseVisualStyleBackColor = true;
            this.checkBoxSun.CheckedChanged += new System.EventHandler(this.checkBoxDay_CheckedChanged);
            // 
            // EqlScheduleTaskWeeklyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxSun);
            this.Controls.Add(this.checkBoxSat);
            this.Controls.Add(this.checkBoxFri);
            this.Controls.Add(this.checkBoxThu);
            this.Controls.Add(this.checkBoxWed);
            this.Controls.Add(this.checkBoxTue);
            this.Controls.Add(this.checkBoxMon);
            this.Controls.Add(this.labelWeeksOn);
            this.Controls.Add(this.numericUpDownWeeks);
            this.Controls.Add(this.labelEvery);
            this.Controls.Add(this.dateTimePickerStartTime);
            this.Controls.Add(this.labelStartTime);
            this.Name = "EqlScheduleTaskWeeklyPage";
            this.Size = new System.Drawing.Size(450, 290);
            this.Enter += new System.EventHandler(this.EqlScheduleTaskWeeklyPage_Enter);
            this.Load += new System.EventHandler(this.EqlScheduleTaskWeeklyPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWeeks)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The caption label belongs to the base page, so it can be set before InitializeComponent
        /// runs.
        /// </summary>
        public EqlScheduleTaskWeeklyPage()
        {
            this.lblPageCaption.Text = Properties.Resources.TITLE_TASK_WEEKLY;
            InitializeComponent();
        }

        /// <summary>
        /// The flag is raised around the refresh because setting the controls raises their change
        /// events. CheckWizardStatus runs afterwards, once the flag is cleared, so the filled page
        /// is validated and stored once.
        /// </summary>
        private void EqlScheduleTaskWeeklyPage_Load(object sender, EventArgs e)
        {
            m_bLoading = true;
            RefreshPage();
            m_bLoading = false;
            this.wizardBase.CheckWizardStatus(this);
        }

        /// <summary>
        /// Entering the page refreshes the controls without raising the loading flag.
        /// </summary>
        private void EqlScheduleTaskWeeklyPage_Enter(object sender, EventArgs e)
        {
            this.RefreshPage();
        }

        /// <summary>
        /// Copies the trigger info into the controls. For trigger types other than weekly, only
        /// the start time is set and the other controls keep their values.
        /// </summary>
        private void RefreshPage()
        {
            // The same trigger object is shared with the other wizard pages, so changes made there
            // appear here.
            EqlTaskTriggerInfo triggerInfo = WizardBase.m_taskTriggerInfo;
            dateTimePickerStartTime.Value = triggerInfo.StartTime;
            if (triggerInfo.Type == TaskTriggerType.TIME_TRIGGER_WEEKLY)
            {
                Weekly weekly = triggerInfo.Weekly;
                // An interval outside the spinner's range shows as every week.
                if (weekly.WeeksInterval >= numericUpDownWeeks.Minimum && weekly.WeeksInterval <= numericUpDownWeeks.Maximum)
                {
                    numericUpDownWeeks.Value = weekly.WeeksInterval;
                }
                else
                {
                    numericUpDownWeeks.Value = 1;
                }

                // Each check box shows one bit of the stored day mask.
                DaysOfTheWeek d = (DaysOfTheWeek)weekly.DaysOfTheWeek;
                checkBoxMon.Checked = (d & DaysOfTheWeek.Monday) != 0;
                checkBoxTue.Checked = (d & DaysOfTheWeek.Tuesday) != 0;
                checkBoxWed.Checked = (d & DaysOfTheWeek.Wednesday) != 0;
                checkBoxThu.Checked = (d & DaysOfTheWeek.Thursday) != 0;
                checkBoxFri.Checked = (d & DaysOfTheWeek.Friday) != 0;
                checkBoxSat.Checked = (d & DaysOfTheWeek.Saturday) != 0;
                checkBoxSun.Checked = (d & DaysOfTheWeek.Sunday) != 0;
            }
        }

        /// <summary>
        /// Every control change revalidates the page, and a valid page stores the trigger right
        /// away.
        /// </summary>
        private void dateTimePickerStartTime_ValueChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void numericUpDownWeeks_ValueChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxDay_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        /// <summary>
        /// Reading this property is not free of side effects: it sets the wizard navigation and,
        /// when the page is valid, overwrites the shared trigger.
        /// </summary>
        public override bool WizardPageValid
        {
            get
            {
                // Navigation is set before the loading check, so it applies on every read.
                WizardBase.PreviousPage = EqlWizardBaseEx.PageIndex.FrequencyPage;
                WizardBase.NextPage = EqlWizardBaseEx.PageIndex.Advance;

                if (m_bLoading)
                {
                    return true;
                }

                // The mask is the bitwise OR of the ticked days. For example, Monday and Friday
                // give Monday | Friday.
                DaysOfTheWeek dotwMask = 0;
                if (checkBoxMon.Checked)
                {
                    dotwMask |= DaysOfTheWeek.Monday;
                }
                if (checkBoxTue.Checked)
                {
                    dotwMask |= DaysOfTheWeek.Tuesday;
                }
                if (checkBoxWed.Checked)
                {
                    dotwMask |= DaysOfTheWeek.Wednesday;
                }
                if (checkBoxThu.Checked)
                {
                    dotwMask |= DaysOfTheWeek.Thursday;
                }
                if (checkBoxFri.Checked)
                {
                    dotwMask |= DaysOfTheWeek.Friday;
                }
                if (checkBoxSat.Checked)
                {
                    dotwMask |= DaysOfTheWeek.Saturday;
                }
                if (checkBoxSun.Checked)
                {
                    dotwMask |= DaysOfTheWeek.Sunday;
                }
                // At least one day is required. Otherwise the page is invalid, shows a message and
                // leaves the stored trigger unchanged.
                if (dotwMask == 0)
                {
                    WizardBase.StatusText = Properties.Resources.MSG_SELECT_DAY;
                    return false;
                }

                // A new Weekly value replaces the stored one, so fields that are not set here are
                // not carried over.
                Weekly weekly = new ValvoRa.Weekly();
                // The spinner holds 1 to 52, so the conversion to UInt16 always fits.
                weekly.WeeksInterval = System.Convert.ToUInt16(numericUpDownWeeks.Value);
                weekly.DaysOfTheWeek = (ushort)dotwMask;

                // The trigger type is set to weekly here, even if another page had chosen a
                // different type.
                WizardBase.m_taskTriggerInfo.Type = TaskTriggerType.TIME_TRIGGER_WEEKLY;
                // Only the hour and minute of the picker are stored; the begin date stays.
                WizardBase.m_taskTriggerInfo.StartTime = dateTimePickerStartTime.Value;
                WizardBase.m_taskTriggerInfo.Weekly = weekly;

                // The status text is cleared so that an earlier warning to select a day
                // disappears.
                WizardBase.StatusText = "";

                return true;
            }
        }
    }
}
