namespace ValvoRa
{
    partial class SolbemexScheduleTaskAdvancePage
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DateTimePicker dateTimePickerStartDate;
        private System.Windows.Forms.Label labelStartDate;
        private System.Windows.Forms.Label labelEndDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerEndDate;
        private System.Windows.Forms.CheckBox checkBoxEndDate;
        private System.Windows.Forms.GroupBox groupBoxRepeat;
        private System.Windows.Forms.CheckBox checkBoxRepeatTask;
        private System.Windows.Forms.NumericUpDown numericUpDownEvery;
        private System.Windows.Forms.Label labelEvery;
        private System.Windows.Forms.ComboBox comboBoxHoursMinutes;
        private System.Windows.Forms.DateTimePicker dateTimePickerUntilTime;
        private System.Windows.Forms.RadioButton radioButtonDuration;
        private System.Windows.Forms.RadioButton radioButtonTime;
        private System.Windows.Forms.Label labelUntil;
        private System.Windows.Forms.NumericUpDown numericUpDownDurationMinutes;
        private System.Windows.Forms.Label labelHours;
        private System.Windows.Forms.NumericUpDown numericUpDownDurationHours;
        private System.Windows.Forms.Label labelDurationMinutes;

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
            this.dateTimePickerStartDate = new System.Windows.Forms.DateTimePicker();
            this.labelStartDate = new System.Windows.Forms.Label();
            this.labelEndDate = new System.Windows.Forms.Label();
            this.dateTimePickerEndDate = new System.Windows.Forms.DateTimePicker();
            this.checkBoxEndDate = new System.Windows.Forms.CheckBox();
            this.groupBoxRepeat = new System.Windows.Forms.GroupBox();
            this.labelDurationMinutes = new System.Windows.Forms.Label();
            this.numericUpDownDurationMinutes = new System.Windows.Forms.NumericUpDown();
            this.labelHours = new System.Windows.Forms.Label();
            this.numericUpDownDurationHours = new System.Windows.Forms.NumericUpDown();
            this.dateTimePickerUntilTime = new System.Windows.Forms.DateTimePicker();
            this.radioButtonDuration = new System.Windows.Forms.RadioButton();
            this.radioButtonTime = new System.Windows.Forms.RadioButton();
            this.labelUntil = new System.Windows.Forms.Label();
            this.comboBoxHoursMinutes = new System.Windows.Forms.ComboBox();
            this.numericUpDownEvery = new System.Windows.Forms.NumericUpDown();
            this.labelEvery = new System.Windows.Forms.Label();
            this.checkBoxRepeatTask = new System.Windows.Forms.CheckBox();
            this.groupBoxRepeat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurationMinutes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurationHours)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEvery)).BeginInit();
            this.SuspendLayout();
            // 
            // dateTimePickerStartDate
            // 
            this.dateTimePickerStartDate.Location = new System.Drawing.Point(208, 77);
            this.dateTimePickerStartDate.Name = "dateTimePickerStartDate";
            this.dateTimePickerStartDate.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerStartDate.TabIndex = 0;
            this.dateTimePickerStartDate.ValueChanged += new System.EventHandler(this.dateTimePickerStartDate_ValueChanged);
            // 
            // labelStartDate
            // 
            this.labelStartDate.AutoSize = true;
            this.labelStartDate.Location = new System.Drawing.Point(148, 81);
            this.labelStartDate.Name = "labelStartDate";
            this.labelStartDate.Size = new System.Drawing.Size(55, 13);
            this.labelStartDate.TabIndex = 1;
            this.labelStartDate.Text = "&Start Date";
            // 
            // labelEndDate
            // 
            this.labelEndDate.AutoSize = true;
            this.labelEndDate.Location = new System.Drawing.Point(148, 109);
            this.labelEndDate.Name = "labelEndDate";
            this.labelEndDate.Size = new System.Drawing.Size(52, 13);
            this.labelEndDate.TabIndex = 2;
            this.labelEndDate.Text = "&End Date";
            this.labelEndDate.Click += new System.EventHandler(this.labelEndDate_Click);
            // 
            // dateTimePickerEndDate
            // 
            this.dateTimePickerEndDate.Location = new System.Drawing.Point(208, 105);
            this.dateTimePickerEndDate.Name = "dateTimePickerEndDate";
            this.dateTimePickerEndDate.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerEndDate.TabIndex = 3;
            this.dateTimePickerEndDate.ValueChanged += new System.EventHandler(this.dateTimePickerEndDate_ValueChanged);
            // 
            // checkBoxEndDate
            // 
            this.checkBoxEndDate.AutoSize = true;
            this.checkBoxEndDate.Location = new System.Drawing.Point(129, 108);
            this.checkBoxEndDate.Name = "checkBoxEndDate";
            this.checkBoxEndDate.Size = new System.Drawing.Size(15, 14);
            this.checkBoxEndDate.TabIndex = 4;
            this.checkBoxEndDate.UseVisualStyleBackColor = true;
            this.checkBoxEndDate.CheckedChanged += new System.EventHandler(this.checkBoxEndDate_CheckedChanged);
            // 
            // groupBoxRepeat
            // 
            this.groupBoxRepeat.Controls.Add(this.labelDurationMinutes);
            this.groupBoxRepeat.Controls.Add(this.numericUpDownDurationMinutes);
            this.groupBoxRepeat.Controls.Add(this.labelHours);
            this.groupBoxRepeat.Controls.Add(this.numericUpDownDurationHours);
            this.groupBoxRepeat.Controls.Add(this.dateTimePickerUntilTime);
            this.groupBoxRepeat.Controls.Add(this.radioButtonDuration);
            this.groupBoxRepeat.Controls.Add(this.radioButtonTime);
            this.groupBoxRepeat.Controls.Add(this.labelUntil);
            this.groupBoxRepeat.Controls.Add(this.comboBoxHoursMinutes);
            this.groupBoxRepeat.Controls.Add(this.numericUpDownEvery);
            this.groupBoxRepeat.Controls.Add(this.labelEvery);
            this.groupBoxRepeat.Controls.Add(this.checkBoxRepeatTask);
            this.groupBoxRepeat.Location = new System.Drawing.Point(105, 136);
            this.groupBoxRepeat.Name = "groupBoxRepeat";
            this.groupBoxRepeat.Size = new System.Drawing.Size(335, 146);
            this.groupBoxRepeat.TabIndex = 5;
            this.groupBoxRepeat.TabStop = false;
            // 
            // labelDurationMinutes
            // 
            this.labelDurationMinutes.AutoSize = true;
            this.labelDurationMinutes.Location = new System.Drawing.Point(275, 104);
            this.labelDurationMinutes.Name = "labelDurationMinutes";
            this.labelDurationMinutes.Size = new System.Drawing.Size(49, 13);
            this.labelDurationMinutes.TabIndex = 11;
            this.labelDurationMinutes.Text = "&minute(s)";
            // 
            // numericUpDownDurationMinutes
            // 
            this.numericUpDownDurationMinutes.Location = new System.Drawing.Point(222, 100);
            this.numericUpDownDurationMinutes.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericUpDownDurationMinutes.Name = "numericUpDownDurationMinutes";
            this.numericUpDownDurationMinutes.Size = new System.Drawing.Size(46, 20);
            this.numericUpDownDurationMinutes.TabIndex = 10;
            this.numericUpDownDurationMinutes.ValueChanged += new System.EventHandler(this.numericUpDownDurationMinutes_ValueChanged);
            // 
            // labelHours
            // 
            this.labelHours.AutoSize = true;
            this.labelHours.Location = new System.Drawing.Point(176, 104);
            this.labelHours.Name = "labelHours";
            this.labelHours.Size = new System.Drawing.Size(39, 13);
            this.labelHours.TabIndex = 9;
            this.labelHours.Text = "&hour(s)";
            // 
            // numericUpDownDurationHours
            // 
            this.numericUpDownDurationHours.Location = new System.Drawing.Point(118, 100);
            this.numericUpDownDurationHours.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownDurationHours.Name = "numericUpDownDurationHours";
            this.numericUpDownDurationHours.Size = new System.Drawing.Size(57, 20);
            this.numericUpDownDurationHours.TabIndex = 8;
            this.numericUpDownDurationHours.Value = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.numericUpDownDurationHours.ValueChanged += new System.EventHandler(this.numericUpDownDurationHours_ValueChanged);
            this.numericUpDownDurationHours.MouseClick += new System.Windows.Forms.MouseEventHandler(this.numericUpDownDurationHours_MouseClick);
            // 
            // dateTimePickerUntilTime
            // 
            this.dateTimePickerUntilTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dateTimePickerUntilTime.Location = new System.Drawing.Point(118, 67);
            this.dateTimePickerUntilTime.Name = "dateTimePickerUntilTime";
            this.dateTimePickerUntilTime.ShowUpDown = true;
            this.dateTimePickerUntilTime.Size = new System.Drawing.Size(97, 20);
            this.dateTimePickerUntilTime.TabIndex = 7;
            this.dateTimePickerUntilTime.ValueChanged += new System.EventHandler(this.dateTimePickerUntilTime_ValueChanged);
            // 
            // radioButtonDuration
            // 
            this.radioButtonDuration.AutoSize = true;
            this.radioButtonDuration.Location = new System.Drawing.Point(47, 102);
            this.radioButtonDuration.Name = "radioButtonDuration";
            this.radioButtonDuration.Size = new System.Drawing.Size(65, 17);
            this.radioButtonDuration.TabIndex = 6;
            this.radioButtonDuration.TabStop = true;
            this.radioButtonDuration.Text = "&Duration";
            this.radioButtonDuration.UseVisualStyleBackColor = true;
            this.radioButtonDuration.CheckedChanged += new System.EventHandler(this.radioButtonDuration_CheckedChanged);
            // 
            // radioButtonTime
            // 
            this.radioButtonTime.AutoSize = true;
            this.radioButtonTime.Location = new System.Drawing.Point(47, 69);
            this.radioButtonTime.Name = "radioButtonTime";
            this.radioButtonTime.Size = new System.Drawing.Size(48, 17);
            this.radioButtonTime.TabIndex = 5;
            this.radioButtonTime.TabStop = true;
            this.radioButtonTime.Text = "&Time";
            this.radioButtonTime.UseVisualStyleBackColor = true;
            this.radioButtonTime.CheckedChanged += new System.EventHandler(this.radioButtonTime_CheckedChanged);
            // 
            // labelUntil
            // 
            this.labelUntil.AutoSize = true;
            this.labelUntil.Location = new System.Drawing.Point(7, 71);
            this.labelUntil.Name = "labelUntil";
            this.labelUntil.Size = new System.Drawing.Size(31, 13);
            this.labelUntil.TabIndex = 4;
            this.labelUntil.Text = "Until:";
            // 
            // comboBoxHoursMinutes
            // 
            this.comboBoxHoursMinutes.FormattingEnabled = true;
            this.comboBoxHoursMinutes.Items.AddRange(new object[] {
            "hours",
            "minutes"});
            this.comboBoxHoursMinutes.Location = new System.Drawing.Point(118, 33);
            this.comboBoxHoursMinutes.Name = "comboBoxHoursMinutes";
            this.comboBoxHoursMinutes.Size = new System.Drawing.Size(97, 21);
            this.comboBoxHoursMinutes.TabIndex = 3;
            this.comboBoxHoursMinutes.SelectedIndexChanged += new System.EventHandler(this.comboBoxHoursMinutes_SelectedIndexChanged);
            // 
            // numericUpDownEvery
            // 
            this.numericUpDownEvery.Location = new System.Drawing.Point(48, 33);
            this.numericUpDownEvery.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numericUpDownEvery.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEvery.Name = "numericUpDownEvery";
            this.numericUpDownEvery.Size = new System.Drawing.Size(64, 20);
            this.numericUpDownEvery.TabIndex = 2;
            this.numericUpDownEvery.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownEvery.ValueChanged += new System.EventHandler(this.numericUpDownEvery_ValueChanged);
            // 
            // labelEvery
            // 
            this.labelEvery.AutoSize = true;
            this.labelEvery.Location = new System.Drawing.Point(7, 37);
            this.labelEvery.Name = "labelEvery";
            this.labelEvery.Size = new System.Drawing.Size(34, 13);
            this.labelEvery.TabIndex = 1;
            this.labelEvery.Text = "E&very";
            // 
            // checkBoxRepeatTask
            // 
            this.checkBoxRepeatTask.AutoSize = true;
            this.checkBoxRepeatTask.Location = new System.Drawing.Point(24, 0);
            this.checkBoxRepeatTask.Name = "checkBoxRepeatTask";
            this.checkBoxRepeatTask.Size = new System.Drawing.Size(84, 17);
            this.checkBoxRepeatTask.TabIndex = 0;
            this.checkBoxRepeatTask.Text = "&Repeat task";
            this.checkBoxRepeatTask.UseVisualStyleBackColor = true;
            this.checkBoxRepeatTask.CheckedChanged += new System.EventHandler(this.checkBoxRepeatTask_CheckedChanged);
            // 
            // SolbemexScheduleTaskAdvancePage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxRepeat);
            this.Controls.Add(this.checkBoxEndDate);
            this.Controls.Add(this.dateTimePickerEndDate);
            this.Controls.Add(this.labelEndDate);
            this.Controls.Add(this.labelStartDate);
            this.Controls.Add(this.dateTimePickerStartDate);
            this.Name = "SolbemexScheduleTaskAdvancePage";
            this.Size = new System.Drawing.Size(450, 290);
            this.Enter += new System.EventHandler(this.SolbemexScheduleTaskAdvancePage_Enter);
            this.Load += new System.EventHandler(this.SolbemexScheduleTaskAdvancePage_Load);
            this.groupBoxRepeat.ResumeLayout(false);
            this.groupBoxRepeat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurationMinutes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDurationHours)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownEvery)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
