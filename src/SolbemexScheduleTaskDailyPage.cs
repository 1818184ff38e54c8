/*
 * Edits the start time, start date and recurrence of the task trigger held in
 * WizardBase.m_taskTriggerInfo. RefreshPage copies that trigger into the controls when the page
 * loads and each time it is entered, and hides the recurrence choices for a one-time trigger. Each
 * control change calls wizardBase.CheckWizardStatus. The WizardPageValid getter writes the
 * controls back into the trigger as a Daily or Weekly schedule and sets the previous and next
 * pages.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using MTaskScheduler;

namespace ValvoRa
{
	public class SolbemexScheduleTaskDailyPage : EqlWizardPageEx
	{
		private System.Windows.Forms.DateTimePicker dateTimePickerTime;
		private System.Windows.Forms.DateTimePicker dateTimePickerDate;
		private System.Windows.Forms.Label labelStartTime;
		private System.Windows.Forms.Label labelStartDate;
		private System.Windows.Forms.Label labelPerformThisTask;
		private System.Windows.Forms.RadioButton radioButtonEveryDay;
		private System.Windows.Forms.RadioButton radioButtonWeekDay;
		private System.Windows.Forms.RadioButton radioButtonEvery;
		private System.Windows.Forms.NumericUpDown numericUpDownDays;
		private System.Windows.Forms.Label labelDays;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// True only while Load runs RefreshPage, so WizardPageValid returns true without copying
		/// half-filled controls into the trigger.
		/// </summary>
		bool m_bLoading=false;
		#region Methods

		#region WINDOWS FORM Designer Generated Code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.dateTimePickerTime = new System.Windows.Forms.DateTimePicker();
			this.dateTimePickerDate = new System.Windows.Forms.DateTimePicker();
			this.labelStartTime = new System.Windows.Forms.Label();
			this.labelStartDate = new System.Windows.Forms.Label();
			this.labelPerformThisTask = new System.Windows.Forms.Label();
			this.radioButtonEveryDay = new System.Windows.Forms.RadioButton();
			this.radioButtonWeekDay = new System.Windows.Forms.RadioButton();
			this.radioButtonEvery = new System.Windows.Forms.RadioButton();
			this.numericUpDownDays = new System.Windows.Forms.NumericUpDown();
			this.labelDays = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDays)).BeginInit();
			this.SuspendLayout();
			// 
			// dateTimePickerTime
			// 
			this.dateTimePickerTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.dateTimePickerTime.Location = new System.Drawing.Point(125, 117);
			this.dateTimePickerTime.Name = "dateTimePickerTime";
			this.dateTimePickerTime.ShowUpDown = true;
			this.dateTimePickerTime.Size = new System.Drawing.Size(94, 20);
			this.dateTimePickerTime.TabIndex = 0;
			this.dateTimePickerTime.ValueChanged += new System.EventHandler(this.dateTimePickerTime_ValueChanged);
			// 
			// dateTimePickerDate
			// 
			this.dateTimePickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePickerDate.Location = new System.Drawing.Point(242, 117);
			this.dateTimePickerDate.Name = "dateTimePickerDate";
			this.dateTimePickerDate.Size = new System.Drawing.Size(94, 20);
			this.dateTimePickerDate.TabIndex = 1;
			this.dateTimePickerDate.ValueChanged += new System.EventHandler(this.dateTimePickerDate_ValueChanged);
			// 
			// labelStartTime
			// 
			this.labelStartTime.AutoSize = true;
			this.labelStartTime.Location = new System.Drawing.Point(125, 98);
			this.labelStartTime.Name = "labelStartTime";
			this.labelStartTime.Size = new System.Drawing.Size(54, 13);
			this.labelStartTime.TabIndex = 2;
			this.labelStartTime.Text = "Start &time:";
			// 
			// labelStartDate
			// 
			this.labelStartDate.AutoSize = true;
			this.labelStartDate.Location = new System.Drawing.Point(242, 98);
			this.labelStartDate.Name = "labelStartDate";
			this.labelStartDate.Size = new System.Drawing.Size(56, 13);
			this.labelStartDate.TabIndex = 3;
			this.labelStartDate.Text = "Start &date:";
			// 
			// labelPerformThisTask
			// 
			this.labelPerformThisTask.AutoSize = true;
			this.labelPerformThisTask.Location = new System.Drawing.Point(125, 168);
			this.labelPerformThisTask.Name = "labelPerformThisTask";
			this.labelPerformThisTask.Size = new System.Drawing.Size(88, 13);
			this.labelPerformThisTask.TabIndex = 4;
			this.labelPerformThisTask.Text = "Perform this task:";
			// 
			// radioButtonEveryDay
			// 
			this.radioButtonEveryDay.AutoSize = true;
			this.radioButtonEveryDay.Location = new System.Drawing.Point(125, 185);
			this.radioButtonEveryDay.Name = "radioButtonEveryDay";
			this.radioButtonEveryDay.Size = new System.Drawing.Size(74, 17);
			this.radioButtonEveryDay.TabIndex = 5;
			this.radioButtonEveryDay.TabStop = true;
			this.radioButtonEveryDay.Text = "Every &Day";
			this.radioButtonEveryDay.UseVisualStyleBackColor = true;
			this.radioButtonEveryDay.CheckedChanged += new System.EventHandler(this.radioButtonEveryDay_CheckedChanged);
			// 
			// radioButtonWeekDay
			// 
			this.radioButtonWeekDay.AutoSize = true;
			this.radioButtonWeekDay.Location = new System.Drawing.Point(125, 209);
			this.radioButtonWeekDay.Name = "radioButtonWeekDay";
			this.radioButtonWeekDay.Size = new System.Drawing.Size(76, 17);
			this.radioButtonWeekDay.TabIndex = 6;
			this.radioButtonWeekDay.TabStop = true;
			this.radioButtonWeekDay.Text = "&Weekdays";
			this.radioButtonWeekDay.UseVisualStyleBackColor = true;
			this.radioButtonWeekDay.CheckedChanged += new System.EventHandler(this.radioButtonWeekDay_CheckedChanged);
			// 
			// radioButtonEvery
			// 
			this.radioButtonEvery.AutoSize = true;
			this.radioButtonEvery.Location = new System.Drawing.Point(125, 233);
			this.radioButtonEvery.Name = "radioButtonEvery";
			this.radioButtonEvery.Size = new System.Drawing.Size(52, 17);
			this.radioButtonEvery.TabIndex = 7;
			this.radioButtonEvery.TabStop = true;
			this.radioButtonEvery.Text = "&Every";
			this.radioButtonEvery.UseVisualStyleBackColor = true;
			this.radioButtonEvery.CheckedChanged += new System.EventHandler(this.radioButtonEvery_CheckedChanged);
			// 
			// numericUpDownDays
			// 
			this.numericUpDownDays.Location = new System.Drawing.Point(183, 232);
			this.numericUpDownDays.Maximum = new decimal(new int[] {
            365,
            0,
            0,
            0});
			this.numericUpDownDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownDays.Name = "numericUpDownDays";
			this.numericUpDownDays.Size = new System.Drawing.Size(50, 20);
			this.numericUpDownDays.TabIndex = 8;
			this.numericUpDownDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericUpDownDays.ValueChanged += new System.EventHandler(this.numericUpDownDays_ValueChanged);
			// 
			// labelDays
			// 
			this.labelDays.AutoSize = true;
			this.labelDays.Location = new System.Drawing.Point(239, 234);
			this.labelDays.Name = "labelDays";
			this.labelDays.Size = new System.Drawing.Size(29, 13);
			this.labelDays.TabIndex = 9;
			this.labelDays.Text = "days";
			// 
			// SolbemexScheduleTaskDailyPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelDays);
			this.Controls.Add(this.numericUpDownDays);
			this.Controls.Add(this.radioButtonEvery);
			this.Controls.Add(this.radioButtonWeekDay);
			this.Controls.Add(this.radioButtonEveryDay);
			this.Controls.Add(this.labelPerformThisTask);
			this.Controls.Add(this.labelStartDate);
			this.Controls.Add(this.labelStartTime);
			this.Controls.Add(this.dateTimePickerDate);
			this.Controls.Add(this.dateTimePickerTime);
			this.Name = "SolbemexScheduleTaskDailyPage";
			this.Size = new System.Drawing.Size(450, 290);
			this.Enter += new System.EventHandler(this.SolbemexScheduleTaskDailyPage_Enter);
			this.Load += new System.EventHandler(this.SolbemexScheduleTaskDailyPage_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDays)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		public SolbemexScheduleTaskDailyPage()
		{
			lblPageCaption.Text = ValvoRa.Properties.Resources.TITLE_DAILY_SETTINGS;
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		private void SolbemexScheduleTaskDailyPage_Load(object sender, System.EventArgs e)
		{
			// Filling the controls raises their change events, and each of those reaches
			// CheckWizardStatus, so the flag brackets the whole refresh.
			m_bLoading=true;
			RefreshPage();
			m_bLoading=false;
			wizardBase.CheckWizardStatus(this);
		}

		private void SolbemexScheduleTaskDailyPage_Enter(object sender, System.EventArgs e)
		{
			// Unlike Load, this refresh is not guarded by m_bLoading.
			RefreshPage();
		}

		void RefreshPage()
		{
			EqlTaskTriggerInfo triggerInfo=WizardBase.m_taskTriggerInfo;

			// The controls are shown again first because an earlier refresh of a one-time trigger
			// may have hidden them.
			radioButtonEvery.Show();
			radioButtonEveryDay.Show();
			radioButtonWeekDay.Show();
			labelDays.Show();
			labelPerformThisTask.Show();
			numericUpDownDays.Show();

			switch(triggerInfo.Type)
			{
				case TaskTriggerType.TIME_TRIGGER_DAILY:
				{
					lblPageCaption.Text=Properties.Resources.TITLE_DAILY_SETTINGS;
					// An interval of one (what Every Day saves) or zero selects Every Day and resets
					// the count to 1, which keeps it within the 1 to 365 range of the spinner.
					if(triggerInfo.Daily.DaysInterval>1)
					{
						// An interval of 3, for example, puts 3 in the spinner and selects Every,
						// whose handler enables it.
						numericUpDownDays.Value=decimal.Round(triggerInfo.Daily.DaysInterval,0);
						radioButtonEvery.Select();
					}
					else
					{
						radioButtonEveryDay.Select();
						numericUpDownDays.Value = 1;
					}
					break;
				}
				case TaskTriggerType.TIME_TRIGGER_ONCE:
				{
					radioButtonEvery.Hide();
					radioButtonEveryDay.Hide();
					radioButtonWeekDay.Hide();
					labelDays.Hide();
					labelPerformThisTask.Hide();
					numericUpDownDays.Hide();
					lblPageCaption.Text=Properties.Resources.LBL_ONE_TIME_SETTINGS;
					break;

				}
				// Any other trigger type, such as weekly, selects Weekdays and leaves the spinner
				// value as it was.
				default:
				{
					radioButtonWeekDay.Select();
					break;
				}
			}
			
			// The dates are set after the switch, so they are loaded for every trigger type,
			// one-time included.
			dateTimePickerDate.Value=triggerInfo.BeginDate;			
			dateTimePickerTime.Value=triggerInfo.StartTime;
		}

		private void dateTimePickerTime_ValueChanged(object sender, System.EventArgs e)
		{
			wizardBase.CheckWizardStatus(this);
		}

		private void radioButtonEveryDay_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the Every option enables the spinner; Every Day and Weekdays both disable it.
			numericUpDownDays.Enabled=false;
		     wizardBase.CheckWizardStatus(this);
		}

		private void radioButtonWeekDay_CheckedChanged(object sender, System.EventArgs e)
		{
			numericUpDownDays.Enabled=false;		
		    wizardBase.CheckWizardStatus(this);
		}

		private void radioButtonEvery_CheckedChanged(object sender, System.EventArgs e)
		{
			numericUpDownDays.Enabled=true;		
			wizardBase.CheckWizardStatus(this);
		}

		private void numericUpDownDays_ValueChanged(object sender, System.EventArgs e)
		{
			wizardBase.CheckWizardStatus(this);
		}

		private void dateTimePickerDate_ValueChanged(object sender, System.EventArgs e)
		{
			wizardBase.CheckWizardStatus(this);
		}

		public override bool WizardPageValid
		{
			get
			{
				if(m_bLoading)
					return true;

				// The navigation targets are set before the one-time check, so every non-loading
				// call sets them.
				WizardBase.PreviousPage=EqlWizardBaseEx.PageIndex.FrequencyPage;
				WizardBase.NextPage=EqlWizardBaseEx.PageIndex.Advance;
			

				WizardBase.m_taskTriggerInfo.StartTime=dateTimePickerTime.Value;
				WizardBase.m_taskTriggerInfo.BeginDate=dateTimePickerDate.Value;
				
				// A one-time trigger keeps its type, and only its time and date are stored.
				if(WizardBase.m_taskTriggerInfo.Type==TaskTriggerType.TIME_TRIGGER_ONCE)
				{
					return true; 
				}

			
				// weekly
				if(radioButtonWeekDay.Checked)
				{
					Weekly weekly=new ValvoRa.Weekly();
					weekly.DaysOfTheWeek = 62; // Monday through Friday
		
					// Weekdays always becomes a weekly trigger and replaces any Daily data that
					// was set before.
					weekly.WeeksInterval=1; // once every week

					WizardBase.m_taskTriggerInfo.Type=TaskTriggerType.TIME_TRIGGER_WEEKLY;
					WizardBase.m_taskTriggerInfo.Weekly= weekly;
				}
				else  // daily
				{
					Daily daily=new ValvoRa.Daily();
					
					// The spinner holds 1 to 365, which fits in the ushort that Convert.ToUInt16
					// returns.
					if(radioButtonEvery.Checked)
						daily.DaysInterval=System.Convert.ToUInt16(numericUpDownDays.Value);
					else
						daily.DaysInterval=1; // everday

					// Every Day saves an interval of 1, which RefreshPage reads back as Every Day.
					WizardBase.m_taskTriggerInfo.Type=TaskTriggerType.TIME_TRIGGER_DAILY;
					WizardBase.m_taskTriggerInfo.Daily = daily;
				}
				
				return true;
			}
		}

		#endregion
	}
}
