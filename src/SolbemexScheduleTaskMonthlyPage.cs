/*
 * Edits the monthly schedule of a task inside a wizard by filling controls from the shared
 * WizardBase.m_taskTriggerInfo and writing the user's choices back into it. On Load and on Enter,
 * RefreshPage copies the stored trigger into the controls. Every control change calls
 * wizardBase.CheckWizardStatus(this). The WizardPageValid getter sets the wizard's navigation,
 * builds a month mask, and stores either a day-of-month trigger or a weekday-of-week trigger. The
 * m_bLoading flag, set only around the RefreshPage call in Load, makes that getter return early so
 * the trigger is not rewritten from half-filled controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using MTaskScheduler;

namespace ValvoRa
{
    public class SolbemexScheduleTaskMonthlyPage : EqlWizardPageEx
    {
        /// <summary>
        /// Holds designer-created components; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartTime;
        private System.Windows.Forms.RadioButton radioButtonDay;
        private System.Windows.Forms.NumericUpDown numericUpDownDay;
        private System.Windows.Forms.RadioButton radioButtonThe;
        private System.Windows.Forms.ComboBox comboBoxWeekNumber;
        private System.Windows.Forms.ComboBox comboBoxDayOfWeek;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkBoxJan;
        private System.Windows.Forms.CheckBox checkBoxFeb;
        private System.Windows.Forms.CheckBox checkBoxMar;
        private System.Windows.Forms.CheckBox checkBoxApr;
        private System.Windows.Forms.CheckBox checkBoxMay;
        private System.Windows.Forms.CheckBox checkBoxJun;
        private System.Windows.Forms.CheckBox checkBoxJul;
        private System.Windows.Forms.CheckBox checkBoxAug;
        private System.Windows.Forms.CheckBox checkBoxSep;
        private System.Windows.Forms.CheckBox checkBoxOct;
        private System.Windows.Forms.CheckBox checkBoxNov;
        private System.Windows.Forms.CheckBox checkBoxDec;
        /// <summary>
        /// True only while Load runs RefreshPage, so WizardPageValid returns true without reading
        /// controls or writing the shared trigger.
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

        /// <summary>
        /// Builds the layout. Later code depends on several values here: the day spinner's range of
        /// 1 to 31 is used by RefreshPage's range check, week items 0 to 4 map to first through
        /// last, and weekday items 0 to 6 map to Sunday through Saturday in WizardPageValid. Every
        /// value or check change is wired to a handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePickerStartTime = new System.Windows.Forms.DateTimePicker();
            this.radioButtonDay = new System.Windows.Forms.RadioButton();
            this.numericUpDownDay = new System.Windows.Forms.NumericUpDown();
            this.radioButtonThe = new System.Windows.Forms.RadioButton();
            this.comboBoxWeekNumber = new System.Windows.Forms.ComboBox();
            this.comboBoxDayOfWeek = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxJan = new System.Windows.Forms.CheckBox();
            this.checkBoxFeb = new System.Windows.Forms.CheckBox();
            this.checkBoxMar = new System.Windows.Forms.CheckBox();
            this.checkBoxApr = new System.Windows.Forms.CheckBox();
            this.checkBoxMay = new System.Windows.Forms.CheckBox();
            this.checkBoxJun = new System.Windows.Forms.CheckBox();
            this.checkBoxJul = new System.Windows.Forms.CheckBox();
            this.checkBoxAug = new System.Windows.Forms.CheckBox();
            this.checkBoxSep = new System.Windows.Forms.CheckBox();
            this.checkBoxOct = new System.Windows.Forms.CheckBox();
            this.checkBoxNov = new System.Windows.Forms.CheckBox();
            this.checkBoxDec = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDay)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(125, 78);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(54, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Start time:";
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
            // radioButtonDay
            // 
            this.radioButtonDay.AutoSize = true;
            this.radioButtonDay.Location = new System.Drawing.Point(125, 129);
            this.radioButtonDay.Name = "radioButtonDay";
            this.radioButtonDay.Size = new System.Drawing.Size(44, 17);
            this.radioButtonDay.TabIndex = 2;
            this.radioButtonDay.TabStop = true;
            this.radioButtonDay.Text = "Day";
            this.radioButtonDay.UseVisualStyleBackColor = true;
            this.radioButtonDay.CheckedChanged += new System.EventHandler(this.radioButtonDay_CheckedChanged);
            // 
            // numericUpDownDay
            // 
            this.numericUpDownDay.Location = new System.Drawing.Point(178, 127);
            this.numericUpDownDay.Maximum = new decimal(new int[] { 31, 0, 0, 0 });
            this.numericUpDownDay.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownDay.Name = "numericUpDownDay";
            this.numericUpDownDay.Size = new System.Drawing.Size(44, 20);
            this.numericUpDownDay.TabIndex = 3;
            this.numericUpDownDay.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownDay.ValueChanged += new System.EventHandler(this.numericUpDownDay_ValueChanged);
            // 
            // radioButtonThe
            // 
            this.radioButtonThe.AutoSize = true;
            this.radioButtonThe.Location = new System.Drawing.Point(125, 158);
            this.radioButtonThe.Name = "radioButtonThe";
            this.radioButtonThe.Size = new System.Drawing.Size(44, 17);
            this.radioButtonThe.TabIndex = 4;
            this.radioButtonThe.TabStop = true;
            this.radioButtonThe.Text = "The";
            this.radioButtonThe.UseVisualStyleBackColor = true;
            this.radioButtonThe.CheckedChanged += new System.EventHandler(this.radioButtonThe_CheckedChanged);
            // 
            // comboBoxWeekNumber
            // 
            this.comboBoxWeekNumber.FormattingEnabled = true;
            this.comboBoxWeekNumber.Items.AddRange(new object[] {
            "first",
            "second",
            "third",
            "forth",
            "last"});
            this.comboBoxWeekNumber.Location = new System.Drawing.Point(178, 156);
            this.comboBoxWeekNumber.Name = "comboBoxWeekNumber";
            this.comboBoxWeekNumber.Size = new System.Drawing.Size(74, 21);
            this.comboBoxWeekNumber.TabIndex = 5;
            this.comboBoxWeekNumber.SelectedIndexChanged += new System.EventHandler(this.comboBoxWeekNumber_SelectedIndexChanged);
            // 
            // comboBoxDayOfWeek
            // 
            this.comboBoxDayOfWeek.FormattingEnabled = true;
            this.comboBoxDayOfWeek.Items.AddRange(new object[] {
            "Sunday",
            "Monday",
            "Tuesday",
            "Wednesday",
            "Thursday",
            "Friday",
            "Saturday"});
            this.comboBoxDayOfWeek.Location = new System.Drawing.Point(258, 156);
            this.comboBoxDayOfWeek.Name = "comboBoxDayOfWeek";
            this.comboBoxDayOfWeek.Size = new System.Drawing.Size(100, 21);
            this.comboBoxDayOfWeek.TabIndex = 6;
            this.comboBoxDayOfWeek.SelectedIndexChanged += new System.EventHandler(this.comboBoxDayOfWeek_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(125, 186);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 7;
            this.label2.Text = "Of the month(s)";
            // 
            // checkBoxJan
            // 
            this.checkBoxJan.AutoSize = true;
            this.checkBoxJan.Location = new System.Drawing.Point(125, 212);
            this.checkBoxJan.Name = "checkBoxJan";
            this.checkBoxJan.Size = new System.Drawing.Size(43, 17);
            this.checkBoxJan.TabIndex = 8;
            this.checkBoxJan.Text = "Jan";
            this.checkBoxJan.UseVisualStyleBackColor = true;
            this.checkBoxJan.CheckedChanged += new System.EventHandler(this.checkBoxJan_CheckedChanged);
            // 
            // checkBoxFeb
            // 
            this.checkBoxFeb.AutoSize = true;
            this.checkBoxFeb.Location = new System.Drawing.Point(125, 236);
            this.checkBoxFeb.Name = "checkBoxFeb";
            this.checkBoxFeb.Size = new System.Drawing.Size(44, 17);
            this.checkBoxFeb.TabIndex = 9;
            this.checkBoxFeb.Text = "Feb";
            this.checkBoxFeb.UseVisualStyleBackColor = true;
            this.checkBoxFeb.CheckedChanged += new System.EventHandler(this.checkBoxFeb_CheckedChanged);
            // 
            // checkBoxMar
            // 
            this.checkBoxMar.AutoSize = true;
            this.checkBoxMar.Location = new System.Drawing.Point(125, 260);
            this.checkBoxMar.Name = "checkBoxMar";
            this.checkBoxMar.Size = new System.Drawing.Size(44, 17);
            this.checkBoxMar.TabIndex = 10;
            this.checkBoxMar.Text = "Mar";
            this.checkBoxMar.UseVisualStyleBackColor = true;
            this.checkBoxMar.CheckedChanged += new System.EventHandler(this.checkBoxMar_CheckedChanged);
            // 
            // checkBoxApr
            // 
            this.checkBoxApr.AutoSize = true;
            this.checkBoxApr.Location = new System.Drawing.Point(212, 212);
            this.checkBoxApr.Name = "checkBoxApr";
            this.checkBoxApr.Size = new System.Drawing.Size(42, 17);
            this.checkBoxApr.TabIndex = 11;
            this.checkBoxApr.Text = "Apr";
            this.checkBoxApr.UseVisualStyleBackColor = true;
            this.checkBoxApr.CheckedChanged += new System.EventHandler(this.checkBoxApr_CheckedChanged);
            // 
            // checkBoxMay
            // 
            this.checkBoxMay.AutoSize = true;
            this.checkBoxMay.Location = new System.Drawing.Point(212, 236);
            this.checkBoxMay.Name = "checkBoxMay";
            this.checkBoxMay.Size = new System.Drawing.Size(46, 17);
            this.checkBoxMay.TabIndex = 12;
            this.checkBoxMay.Text = "May";
            this.checkBoxMay.UseVisualStyleBackColor = true;
            this.checkBoxMay.CheckedChanged += new System.EventHandler(this.checkBoxMay_CheckedChanged);
            // 
            // checkBoxJun
            // 
            this.checkBoxJun.AutoSize = true;
            this.checkBoxJun.Location = new System.Drawing.Point(212, 260);
            this.checkBoxJun.Name = "checkBoxJun";
            this.checkBoxJun.Size = new System.Drawing.Size(43, 17);
            this.checkBoxJun.TabIndex = 13;
            this.checkBoxJun.Text = "Jun";
            this.checkBoxJun.UseVisualStyleBackColor = true;
            this.checkBoxJun.CheckedChanged += new System.EventHandler(this.checkBoxJun_CheckedChanged);
            // 
            // checkBoxJul
            // 
            this.checkBoxJul.AutoSize = true;
            this.checkBoxJul.Location = new System.Drawing.Point(298, 212);
            this.checkBoxJul.Name = "checkBoxJul";
            this.checkBoxJul.Size = new System.Drawing.Size(39, 17);
            this.checkBoxJul.TabIndex = 19;
            this.checkBoxJul.Text = "Jul";
            this.checkBoxJul.UseVisualStyleBackColor = true;
            this.checkBoxJul.CheckedChanged += new System.EventHandler(this.checkBoxJul_CheckedChanged);
            // 
            // checkBoxAug
            // 
            this.checkBoxAug.AutoSize = true;
            this.checkBoxAug.Location = new System.Drawing.Point(298, 236);
            this.checkBoxAug.Name = "checkBoxAug";
            this.checkBoxAug.Size = new System.Drawing.Size(45, 17);
            this.checkBoxAug.TabIndex = 18;
            this.checkBoxAug.Text = "Aug";
            this.checkBoxAug.UseVisualStyleBackColor = true;
            this.checkBoxAug.CheckedChanged += new System.EventHandler(this.checkBoxAug_CheckedChanged);
            // 
            // checkBoxSep
            // 
            this.checkBoxSep.AutoSize = true;
            this.checkBoxSep.Location = new System.Drawing.Point(298, 260);
            this.checkBoxSep.Name = "checkBoxSep";
            this.checkBoxSep.Size = new System.Drawing.Size(45, 17);
            this.checkBoxSep.TabIndex = 17;
            this.checkBoxSep.Text = "Sep";
            this.checkBoxSep.UseVisualStyleBackColor = true;
            this.checkBoxSep.CheckedChanged += new System.EventHandler(this.checkBoxSep_CheckedChanged);
            // 
            // checkBoxOct
            // 
            this.checkBoxOct.AutoSize = true;
            this.checkBoxOct.Location = new System.Drawing.Point(384, 212);
            this.checkBoxOct.Name = "checkBoxOct";
            this.checkBoxOct.Size = new System.Drawing.Size(43, 17);
            this.checkBoxOct.TabIndex = 16;
            this.checkBoxOct.Text = "Oct";
            this.checkBoxOct.UseVisualStyleBackColor = true;
            this.checkBoxOct.CheckedChanged += new System.EventHandler(this.checkBoxOct_CheckedChanged);
            // 
            // checkBoxNov
            // 
            this.checkBoxNov.AutoSize = true;
            this.checkBoxNov.Location = new System.Drawing.Point(384, 236);
            this.checkBoxNov.Name = "checkBoxNov";
            this.checkBoxNov.Size = new System.Drawing.Size(46, 17);
            this.checkBoxNov.TabIndex = 15;
            this.checkBoxNov.Text = "Nov";
            this.checkBoxNov.UseVisualStyleBackColor = true;
            this.checkBoxNov.CheckedChanged += new System.EventHandler(this.checkBoxNov_CheckedChanged);
            // 
            // checkBoxDec
            // 
            this.checkBoxDec.AutoSize = true;
            this.checkBoxDec.Location = new System.Drawing.Point(384, 260);
            this.checkBoxDec.Name = "checkBoxDec";
            this.checkBoxDec.Size = new System.Drawing.Size(46, 17);
            this.checkBoxDec.TabIndex = 14;
            this.checkBoxDec.Text = "Dec";
            this.checkBoxDec.UseVisualStyleBackColor = true;
            this.checkBoxDec.CheckedChanged += new System.EventHandler(this.checkBoxDec_CheckedChanged);
            // 
            // SolbemexScheduleTaskMonthlyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBoxJan);
            this.Controls.Add(this.checkBoxFeb);
            this.Controls.Add(this.checkBoxMar);
            this.Controls.Add(this.checkBoxApr);
            this.Controls.Add(this.checkBoxMay);
            this.Controls.Add(this.checkBoxJun);
            this.Controls.Add(this.checkBoxJul);
            this.Controls.Add(this.checkBoxAug);
            this.Controls.Add(this.checkBoxSep);
            this.Controls.Add(this.checkBoxOct);
            this.Controls.Add(this.checkBoxNov);
            this.Controls.Add(this.checkBoxDec);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboBoxDayOfWeek);
            this.Controls.Add(this.comboBoxWeekNumber);
            this.Controls.Add(this.radioButtonThe);
            this.Controls.Add(this.numericUpDownDay);
            this.Controls.Add(this.radioButtonDay);
            this.Controls.Add(this.dateTimePickerStartTime);
            this.Controls.Add(this.label1);
            this.Name = "SolbemexScheduleTaskMonthlyPage";
            this.Size = new System.Drawing.Size(450, 290);
            this.Enter += new System.EventHandler(this.SolbemexScheduleTaskMonthlyPage_Enter);
            this.Load += new System.EventHandler(this.SolbemexScheduleTaskMonthlyPage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public SolbemexScheduleTaskMonthlyPage()
        {
            // The caption label comes from the base page and is set before this page's own
            // controls are created.
            this.lblPageCaption.Text = Properties.Resources.TITLE_TASK_MONTHLY;
            InitializeComponent();
        }

        private void SolbemexScheduleTaskMonthlyPage_Load(object sender, EventArgs e)
        {
            // Setting control values in RefreshPage fires handlers that call CheckWizardStatus, so
            // the flag keeps WizardPageValid from storing a trigger until every control is filled.
            // A single status check follows once loading is done.
            m_bLoading = true;
            RefreshPage();
            m_bLoading = false;
            this.wizardBase.CheckWizardStatus(this);
        }

        private void SolbemexScheduleTaskMonthlyPage_Enter(object sender, EventArgs e)
        {
            // Re-reads the shared trigger each time the page is entered. Unlike Load, this does
            // not set m_bLoading, so WizardPageValid runs its full checks during this refresh.
            this.RefreshPage();
        }

        /// <summary>
        /// Always copies the start time. Controls are filled only for the two monthly trigger
        /// types; for any other type, the months, radio buttons and spinner keep their current
        /// values.
        /// </summary>
        private void RefreshPage()
        {
            EqlTaskTriggerInfo triggerInfo = WizardBase.m_taskTriggerInfo;
            dateTimePickerStartTime.Value = triggerInfo.StartTime;
            MonthsOfTheYear mot = 0;
            if (triggerInfo.Type == TaskTriggerType.TIME_TRIGGER_MONTHLYDOW)
            {
                MonthlyDOW mdow = triggerInfo.MonthlyDOW;
                // Stored weeks 1 to 5 map to combo indexes 0 to 4, so week 5 selects "last". Any
                // week above the item count falls back to the first week.
                if (mdow.WhichWeek <= comboBoxWeekNumber.Items.Count)
                {
                    comboBoxWeekNumber.SelectedIndex = mdow.WhichWeek - 1;
                }
                else
                {
                    comboBoxWeekNumber.SelectedIndex = 0;
                }

                // These checks have no else, so when several days are set the last match wins:
                // Monday|Friday selects index 5. If no day bit is set, the current selection is
                // kept.
                DaysOfTheWeek d = (DaysOfTheWeek)mdow.DaysOfTheWeek;
                if ((int)(d & DaysOfTheWeek.Sunday) > 0)
                {
                    comboBoxDayOfWeek.SelectedIndex = 0;
                }
                if ((int)(d & DaysOfTheWeek.Monday) > 0)
                {
                    comboBoxDayOfWeek.SelectedIndex = 1;
                }
                if ((int)(d & DaysOfTheWeek.Tuesday) > 0)
                {
                    comboBoxDayOfWeek.SelectedIndex = 2;
                }
                if ((int)(d & DaysOfTheWeek.Wednesday) > 0)
                {
                    comboBoxDayOfWeek.SelectedIndex = 3;
                }
                if ((int)(d & DaysOfTheWeek.Thursday) > 0)
                {
                    comboBoxDayOfWeek.SelectedIndex = 4;
                }
                if ((int)(d & DaysOfTheWeek.Friday) > 0)
                {
                    comboBoxDayOfWeek.SelectedIndex = 5;
                }
                if ((int)(d & DaysOfTheWeek.Saturday) > 0)
                {
                    comboBoxDayOfWeek.SelectedIndex = 6;
                }

                mot = (MonthsOfTheYear)mdow.Months;

                comboBoxWeekNumber.Enabled=true;
                comboBoxDayOfWeek.Enabled=true;
                // These enable states match what UpdateControls sets when "The" is checked, so a
                // CheckedChanged fired by selecting the radio below leaves them unchanged.
                numericUpDownDay.Enabled = false;

                this.SelectMonths(mot);
                radioButtonThe.Select();
            }
            else if (triggerInfo.Type == TaskTriggerType.TIME_TRIGGER_MONTHLYDATE)
            {
                MonthlyDate md = triggerInfo.MonthlyDate;

                // Only the first index returned from the day mask is shown. If MaskToIndices
                // yields {15, 20}, the spinner shows 15.
                int[] i = EqlTaskTriggerInfo.MaskToIndices(System.Convert.ToInt32(md.Days));

                // The range check matters because NumericUpDown throws when Value is set outside
                // Minimum or Maximum. An empty or null result, or a first day outside 1 to 31,
                // falls back to day 1.
                if (i != null && i.Length > 0
                    && i[0] > 0 && i[0] <= (int)numericUpDownDay.Maximum)
                {
                    // i[0] is already an integer, so rounding to zero decimals keeps it unchanged.
                    numericUpDownDay.Value = decimal.Round(i[0],0);
                }
                else
                {
                    numericUpDownDay.Value = 1;
                }

                numericUpDownDay.Enabled = true;
                comboBoxWeekNumber.Enabled = false;
                comboBoxDayOfWeek.Enabled = false;
                mot = (MonthsOfTheYear)md.Months;

                this.SelectMonths(mot);
                radioButtonDay.Select();
            }
        }

        /// <summary>
        /// Clears all twelve boxes first, so a month absent from the mask cannot stay checked from
        /// an earlier refresh. It then checks each month whose flag is set, and each change fires
        /// that box's handler.
        /// </summary>
        private void SelectMonths(MonthsOfTheYear mot)
        {
            checkBoxJan.Checked = false;
            checkBoxFeb.Checked = false;
            checkBoxMar.Checked = false;
            checkBoxApr.Checked = false;
            checkBoxMay.Checked = false;
            checkBoxJun.Checked = false;
            checkBoxJul.Checked = false;
            checkBoxAug.Checked = false;
            checkBoxSep.Checked = false;
            checkBoxOct.Checked = false;
            checkBoxNov.Checked = false;
            checkBoxDec.Checked = false;

            if ((int)(mot & MonthsOfTheYear.January) > 0)
            {
                checkBoxJan.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.February) > 0)
            {
                checkBoxFeb.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.March) > 0)
            {
                checkBoxMar.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.April) > 0)
            {
                checkBoxApr.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.May) > 0)
            {
                checkBoxMay.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.June) > 0)
            {
                checkBoxJun.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.July) > 0)
            {
                checkBoxJul.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.August) > 0)
            {
                checkBoxAug.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.September) > 0)
            {
                checkBoxSep.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.October) > 0)
            {
                checkBoxOct.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.November) > 0)
            {
                checkBoxNov.Checked = true;
            }
            if ((int)(mot & MonthsOfTheYear.December) > 0)
            {
                checkBoxDec.Checked = true;
            }
        }

        private void dateTimePickerStartTime_ValueChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        /// <summary>
        /// Both radio handlers fire when the choice switches, one for the unchecked button and one
        /// for the checked one. Each resyncs which inputs are enabled before the status check.
        /// </summary>
        private void radioButtonDay_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
            this.wizardBase.CheckWizardStatus(this);
        }

        private void numericUpDownDay_ValueChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void radioButtonThe_CheckedChanged(object sender, EventArgs e)
        {
            this.UpdateControls();
            this.wizardBase.CheckWizardStatus(this);
        }

        private void comboBoxWeekNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void comboBoxDayOfWeek_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        /// <summary>
        /// Each month box only triggers a status check. The month mask is rebuilt from all twelve
        /// boxes in WizardPageValid.
        /// </summary>
        private void checkBoxJan_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxFeb_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxMar_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxApr_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxMay_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxJun_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxJul_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxAug_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxSep_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxOct_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxNov_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxDec_CheckedChanged(object sender, EventArgs e)
        {
            this.wizardBase.CheckWizardStatus(this);
        }

        /// <summary>
        /// Disables every input, then enables only the group that belongs to the checked radio.
        /// When "Day" is not checked, empty combos are set to index 0 (first, Sunday), so
        /// WizardPageValid reads real selections after this runs.
        /// </summary>
        private void UpdateControls()
        {
            comboBoxWeekNumber.Enabled = false;
            comboBoxDayOfWeek.Enabled = false;
            numericUpDownDay.Enabled = false;

            if (radioButtonDay.Checked)
            {
                numericUpDownDay.Enabled = true;
            }
            else
            {
                comboBoxWeekNumber.Enabled = true;
                comboBoxDayOfWeek.Enabled = true;
                if (comboBoxDayOfWeek.SelectedIndex == -1)
                {
                    comboBoxDayOfWeek.SelectedIndex = 0;
                }
                if (comboBoxWeekNumber.SelectedIndex == -1)
                {
                    comboBoxWeekNumber.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Reading this property has side effects. Each read sets the wizard navigation and, when
        /// the input is valid, overwrites the shared trigger's type, start time and monthly data.
        /// It returns false only when no month is checked.
        /// </summary>
        public override bool WizardPageValid
        {
            get
            {

                // Navigation is set before the loading check, so it also applies while the page
                // loads.
                WizardBase.PreviousPage = EqlWizardBaseEx.PageIndex.FrequencyPage;
                WizardBase.NextPage = EqlWizardBaseEx.PageIndex.Advance;

                if (m_bLoading)
                {
                    return true;
                }

                // Sets one flag per checked box. For example, Jan and Jul give January|July.
                MonthsOfTheYear monthMask = 0;
                if (this.checkBoxJan.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.January;
                }
                if (this.checkBoxFeb.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.February;
                }
                if (this.checkBoxMar.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.March;
                }
                if (this.checkBoxApr.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.April;
                }
                if (this.checkBoxMay.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.May;
                }
                if (this.checkBoxJun.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.June;
                }
                if (this.checkBoxJul.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.July;
                }
                if (this.checkBoxAug.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.August;
                }
                if (this.checkBoxSep.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.September;
                }
                if (this.checkBoxOct.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.October;
                }
                if (this.checkBoxNov.Checked == true)
                {
                    monthMask |= MonthsOfTheYear.November;
                }
                if (this.checkBoxDec.Checked== true)
                {
                    monthMask |= MonthsOfTheYear.December;
                }
                // With no month checked, a message is shown and the stored trigger is left as it
                // was.
                if (monthMask == 0)
                {
                    WizardBase.StatusText = Properties.Resources.MSG_SELECT_MONTH;
                    return false;
                }

                // If neither radio is checked, the else branch runs and stores a weekday-of-week
                // trigger.
                if (this.radioButtonDay.Checked)
                {   //Date Selection
                    MonthlyDate md = new MonthlyDate();
                    md.Months = (ushort)monthMask;
                    // The spinner holds a whole number from 1 to 31, which becomes a one-element
                    // index list for the day mask.
                    md.Days = (uint)EqlTaskTriggerInfo.IndicesToMask(new int[] { System.Convert.ToInt32(this.numericUpDownDay.Value) });

                    WizardBase.m_taskTriggerInfo.Type = TaskTriggerType.TIME_TRIGGER_MONTHLYDATE;
                    WizardBase.m_taskTriggerInfo.StartTime = dateTimePickerStartTime.Value;
                    WizardBase.m_taskTriggerInfo.MonthlyDate = md;
                }
                else
                {   //Day of week
                    // If no item is selected, the mask stays 0. The same holds for the week
                    // below. UpdateControls normally fills both combos first.
                    DaysOfTheWeek dotwMask = 0;
                    switch (comboBoxDayOfWeek.SelectedIndex)
                    {
                        case 0:
                            dotwMask = DaysOfTheWeek.Sunday;
                            break;
                        case 1:
                            dotwMask = DaysOfTheWeek.Monday;
                            break;
                        case 2:
                            dotwMask = DaysOfTheWeek.Tuesday;
                            break;
                        case 3:
                            dotwMask = DaysOfTheWeek.Wednesday;
                            break;
                        case 4:
                            dotwMask = DaysOfTheWeek.Thursday;
                            break;
                        case 5:
                            dotwMask = DaysOfTheWeek.Friday;
                            break;
                        case 6:
                            dotwMask = DaysOfTheWeek.Saturday;
                            break;
                    }

                    // Combo indexes 0 to 4 map to FirstWeek through LastWeek, so index 4 stores
                    // LastWeek.
                    WhichWeek ww = 0;
                    switch (comboBoxWeekNumber.SelectedIndex)
                    {
                        case 0:
                            ww = WhichWeek.FirstWeek;
                            break;
                        case 1:
                            ww = WhichWeek.SecondWeek;
                            break;
                        case 2:
                            ww = WhichWeek.ThirdWeek;
                            break;
                        case 3:
                            ww = WhichWeek.FourthWeek;
                            break;
                        case 4:
                            ww = WhichWeek.LastWeek;
                            break;
                    }

                    MonthlyDOW mdow = new MonthlyDOW();
                    // The masks and week value are narrowed to ushort to fit the trigger
                    // structure's fields.
                    mdow.DaysOfTheWeek = (ushort)dotwMask;
                    mdow.Months = (ushort)monthMask;
                    mdow.WhichWeek = (ushort)ww;

                    WizardBase.m_taskTriggerInfo.Type = TaskTriggerType.TIME_TRIGGER_MONTHLYDOW;
                    WizardBase.m_taskTriggerInfo.MonthlyDOW = mdow;
                    WizardBase.m_taskTriggerInfo.StartTime = dateTimePickerStartTime.Value;
                }

                // Clears any message left by an earlier failed check.
                WizardBase.StatusText = "";

                return true;
            }
        }
    }
}
