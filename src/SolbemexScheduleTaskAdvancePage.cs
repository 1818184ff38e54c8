/*
 * A wizard page that edits the start date, optional end date and optional repetition of the task
 * trigger held in WizardBase.m_taskTriggerInfo. RefreshPage copies that shared trigger info into
 * the controls on Load and on each Enter. After that, nearly every control event calls
 * wizardBase.CheckWizardStatus. WizardPageValid checks the entered values and sets the wizard's
 * next and previous pages. On success it writes the dates, interval and duration back into the
 * same trigger info, with interval and duration in minutes.
 */
using System;
using System.Windows.Forms;
using MTaskScheduler;

namespace ValvoRa
{
    public partial class SolbemexScheduleTaskAdvancePage : EqlWizardPageEx
    {
        /// <summary>
        /// True only while Load runs RefreshPage. While it is set, WizardPageValid returns true at
        /// once, so it neither validates nor writes to the trigger info during the refresh.
        /// </summary>
        private bool m_bLoading;

        public SolbemexScheduleTaskAdvancePage()
        {
            lblPageCaption.Text = Properties.Resources.TITLE_ADV_TASK_SETTING;
            InitializeComponent();
        }

        private void SolbemexScheduleTaskAdvancePage_Load(object sender, EventArgs e)
        {
            m_bLoading = true;
            RefreshPage();
            m_bLoading = false;
            // Called once after the flag is cleared, so the wizard status reflects the values just
            // loaded.
            wizardBase.CheckWizardStatus(this);
        }

        private void SolbemexScheduleTaskAdvancePage_Enter(object sender, EventArgs e)
        {
            // Unlike Load, this refresh runs without m_bLoading set, so WizardPageValid is not
            // short-circuited while the controls change.
            RefreshPage();
        }

        private void RefreshPage()
        {
            EqlTaskTriggerInfo advInfo = WizardBase.m_taskTriggerInfo;

            dateTimePickerStartDate.Value = advInfo.BeginDate;

            // For a one-time trigger, the start date, the end date and its check box are disabled;
            // other trigger types enable them.
            if (advInfo.Type == TaskTriggerType.TIME_TRIGGER_ONCE)
            {
                dateTimePickerStartDate.Enabled = false;
                dateTimePickerEndDate.Enabled = false;
                checkBoxEndDate.Enabled = false;
            }
            else
            {
                dateTimePickerStartDate.Enabled = true;
                dateTimePickerEndDate.Enabled = true;
                checkBoxEndDate.Enabled = true;
            }

            if (advInfo.HasEndDate)
            {
                dateTimePickerEndDate.Enabled = true;
                dateTimePickerEndDate.Value = advInfo.EndDate;
                checkBoxEndDate.Checked = true;
            }
            else
            {
                dateTimePickerEndDate.Enabled = false;
                checkBoxEndDate.Checked = false;
            }

            if (advInfo.HasRepeatInfo == true)
            {
                EnableDisableRepeatUI(true);

                // MinutesInterval is kept in minutes. In hours mode it is shown divided by 60, so
                // 120 shows as 2 hours.
                if (advInfo.IsIntervalInHours)
                {
                    this.comboBoxHoursMinutes.SelectedIndex = 0;
                    this.numericUpDownEvery.Value = decimal.Round(advInfo.MinutesInterval / 60);
                }
                else
                {
                    this.comboBoxHoursMinutes.SelectedIndex = 1;
                    this.numericUpDownEvery.Value = decimal.Round(advInfo.MinutesInterval);
                }

                this.radioButtonDuration.Select();

                // The uint duration is split with integer division: 150 minutes gives 150/60 = 2
                // hours and 150 - 120 = 30 minutes, so the minutes box always gets 0 to 59, within
                // its maximum of 59.
                uint duration = advInfo.MinutesDuration;
                this.numericUpDownDurationHours.Value = decimal.Round(duration / 60);
                this.numericUpDownDurationMinutes.Value = decimal.Round(duration - ((duration / 60) * 60));
            }
            else
            {
                // Without repeat info, the controls get defaults first: hours unit, duration mode
                // and the current time as the until time. They are then disabled;
                // EnableDisableRepeatUI(false) also unchecks Repeat task.
                comboBoxHoursMinutes.SelectedIndex = 0;
                radioButtonDuration.Select();
                this.dateTimePickerUntilTime.Value = System.DateTime.Now;
                EnableDisableRepeatUI(false);
            }
        }

        private void dateTimePickerStartDate_ValueChanged(object sender, EventArgs e)
        {
            wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxEndDate_CheckedChanged(object sender, EventArgs e)
        {
            // The end date picker is usable only while the box is ticked, and WizardPageValid
            // ignores the picker when the box is unticked.
            if (checkBoxEndDate.Checked)
            {
                dateTimePickerEndDate.Enabled = true;
            }
            else
            {
                dateTimePickerEndDate.Enabled = false;
            }
            wizardBase.CheckWizardStatus(this);
        }

        private void dateTimePickerEndDate_ValueChanged(object sender, EventArgs e)
        {
            wizardBase.CheckWizardStatus(this);
        }

        private void checkBoxRepeatTask_CheckedChanged(object sender, EventArgs e)
        {

            if (this.checkBoxRepeatTask.Checked)
            {
                EnableDisableRepeatUI(true);
            }
            else
            {
                EnableDisableRepeatUI(false);
            }

            wizardBase.CheckWizardStatus(this);
        }

        /// <summary>
        /// Sets checkBoxRepeatTask to match flag and enables or disables all repeat controls
        /// together, including both the until-time picker and the duration boxes, whichever radio
        /// button is chosen. Setting Checked to its current value raises no CheckedChanged, so
        /// calling this from checkBoxRepeatTask_CheckedChanged does not recurse.
        /// </summary>
        private void EnableDisableRepeatUI(bool flag)
        {
            this.checkBoxRepeatTask.Checked = flag;
            this.numericUpDownDurationHours.Enabled = flag;
            this.numericUpDownDurationMinutes.Enabled = flag;
            this.numericUpDownEvery.Enabled = flag;
            this.comboBoxHoursMinutes.Enabled = flag;
            this.dateTimePickerUntilTime.Enabled = flag;
            this.radioButtonDuration.Enabled = flag;
            this.radioButtonTime.Enabled = flag;
        }

        private void numericUpDownEvery_ValueChanged(object sender, EventArgs e)
        {
            wizardBase.CheckWizardStatus(this);
        }

        private void comboBoxHoursMinutes_SelectedIndexChanged(object sender, EventArgs e)
        {
            wizardBase.CheckWizardStatus(this);
        }

        private void radioButtonTime_CheckedChanged(object sender, EventArgs e)
        {
            // This handler runs on both checking and unchecking, so it alone switches between the
            // until-time picker and the duration boxes when the user changes mode.
            if (radioButtonTime.Checked)
            {
                dateTimePickerUntilTime.Enabled = true;
                numericUpDownDurationHours.Enabled = false;
                numericUpDownDurationMinutes.Enabled = false;
            }
            else
            {
                dateTimePickerUntilTime.Enabled = false;
                numericUpDownDurationHours.Enabled = true;
                numericUpDownDurationMinutes.Enabled = true;
            }

            wizardBase.CheckWizardStatus(this);
        }

        private void dateTimePickerUntilTime_ValueChanged(object sender, EventArgs e)
        {
            wizardBase.CheckWizardStatus(this);
        }

        private void radioButtonDuration_CheckedChanged(object sender, EventArgs e)
        {
            wizardBase.CheckWizardStatus(this);
        }

        private void numericUpDownDurationHours_ValueChanged(object sender, EventArgs e)
        {
            wizardBase.CheckWizardStatus(this);
        }

        private void numericUpDownDurationMinutes_ValueChanged(object sender, EventArgs e)
        {
            wizardBase.CheckWizardStatus(this);
        }

        private void numericUpDownDurationHours_MouseClick(object sender, MouseEventArgs e)
        {
            wizardBase.CheckWizardStatus(this);
        }

        public override bool WizardPageValid
        {
            get
            {
                // Do not validate during loading
                if (m_bLoading) { return true; }

                // Reading this property has side effects: it resets the page links and, on
                // success, commits the values into the shared trigger info. The next page is
                // always ShadowOptions.
                WizardBase.NextPage = EqlWizardBaseEx.PageIndex.ShadowOptions;

                // Set the previous page depending on the task trigger
                switch (WizardBase.m_taskTriggerInfo.Type)
                {
                    // Trigger types not listed here keep whatever PreviousPage held before.
                    case TaskTriggerType.TIME_TRIGGER_ONCE:
                    case TaskTriggerType.TIME_TRIGGER_DAILY:
                    case TaskTriggerType.EVENT_TRIGGER_ON_IDLE:
                        WizardBase.PreviousPage = EqlWizardBaseEx.PageIndex.Daily;
                        break;
                    case TaskTriggerType.TIME_TRIGGER_WEEKLY:
                        WizardBase.PreviousPage = EqlWizardBaseEx.PageIndex.Weekly;
                        break;
                    case TaskTriggerType.TIME_TRIGGER_MONTHLYDATE:
                    case TaskTriggerType.TIME_TRIGGER_MONTHLYDOW:
                        WizardBase.PreviousPage = EqlWizardBaseEx.PageIndex.Monthly;
                        break;
                    case TaskTriggerType.EVENT_TRIGGER_AT_SYSTEMSTART:
                    case TaskTriggerType.EVENT_TRIGGER_AT_LOGON:
                        WizardBase.PreviousPage = EqlWizardBaseEx.PageIndex.FrequencyPage;
                        break;
                }

                if (checkBoxEndDate.Checked)
                {
                    // An end date equal to the start date passes; only an earlier one fails. The
                    // pickers' full values, time of day included, are compared.
                    if (dateTimePickerEndDate.Value < dateTimePickerStartDate.Value)
                    {
                        WizardBase.StatusText = Properties.Resources.MSG_WARN_END_DATE;
                        return false;
                    }
                }
                
                // Both values are in minutes and stay 0 when repeat is off.
                uint timeInterval = 0;
                uint timeDuration = 0;

                if (checkBoxRepeatTask.Checked)
                {
                    // Index 0 means hours: every 2 hours gives 2 * 60 = 120 minutes. Any other
                    // index, including -1 for no selection, is taken as minutes.
                    if (comboBoxHoursMinutes.SelectedIndex == 0)
                    {
                        timeInterval = Convert.ToUInt32(numericUpDownEvery.Value) * 60;

                    }
                    else
                    {
                        timeInterval = Convert.ToUInt32(numericUpDownEvery.Value);
                    }

                    if (this.radioButtonTime.Checked)
                    {
                        DateTime starttime = WizardBase.m_taskTriggerInfo.StartTime;
                        DateTime endtime = this.dateTimePickerUntilTime.Value;

                        // The difference uses only hours and minutes, so the date part of either
                        // value is ignored. An until time earlier in the day wraps past midnight:
                        // start 22:00, until 01:00 gives ((1-22)*60 + 0 + 1440) % 1440 = 180.
                        timeDuration = (uint)(((endtime.Hour - starttime.Hour) * 60 + (endtime.Minute - starttime.Minute) + 1440) % 1440);
                    }
                    else
                    {
                        // Duration mode: 24 hours and 0 minutes gives 24 * 60 + 0 = 1440.
                        timeDuration = Convert.ToUInt32(numericUpDownDurationHours.Value) * 60;
                        timeDuration += Convert.ToUInt32(numericUpDownDurationMinutes.Value);
                    }

                    // The duration must exceed the interval, so every 60 minutes for 60 minutes
                    // fails. This test runs first, so its message wins when both would fail; the
                    // interval must then be at least 5 minutes.
                    if (timeDuration <= timeInterval)
                    {
                        WizardBase.StatusText = Properties.Resources.MSG_WARN_DURATION;
                        return false;
                    }
                    else if (timeInterval < 5)
                    {
                        WizardBase.StatusText = Properties.Resources.MSG_WARN_REPEAT;
                        return false;
                    }

                }

                WizardBase.m_taskTriggerInfo.BeginDate = dateTimePickerStartDate.Value;
                // When the box is unticked, EndDate keeps its old value and only HasEndDate is
                // cleared.
                if (checkBoxEndDate.Checked)
                {
                    WizardBase.m_taskTriggerInfo.EndDate = dateTimePickerEndDate.Value;
                    WizardBase.m_taskTriggerInfo.HasEndDate = true;
                }
                else
                {
                    WizardBase.m_taskTriggerInfo.HasEndDate = false;
                }
                


                if (checkBoxRepeatTask.Checked)
                {
                    wizardBase.m_taskTriggerInfo.MinutesDuration = timeDuration;
                    wizardBase.m_taskTriggerInfo.MinutesInterval = timeInterval;
                }
                else
                {
                    // With repeat off, both values are stored as 0.
                    wizardBase.m_taskTriggerInfo.MinutesDuration = 0;
                    wizardBase.m_taskTriggerInfo.MinutesInterval = 0;
                }
                
                // Clears any warning left by an earlier failed check.
                WizardBase.StatusText = "";

                return true;
            }
        }

        private void labelEndDate_Click(object sender, EventArgs e)
        {
            // Changing Checked raises checkBoxEndDate_CheckedChanged, which updates the picker and
            // the wizard status.
            checkBoxEndDate.Checked = !checkBoxEndDate.Checked;
        }
    }
}
