namespace ValvoRa
{
    partial class SolbemexScheduleTaskMissingDependencyPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.labelWarning = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelMissingComponents = new System.Windows.Forms.Label();
            this.textBoxMissingComponents = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelWarning
            // 
            this.labelWarning.Location = new System.Drawing.Point(112, 86);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(330, 93);
            this.labelWarning.TabIndex = 5;
            this.labelWarning.Text = "<TODO : Missing components warning text goes here>";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(112, 67);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(185, 13);
            this.labelTitle.TabIndex = 4;
            this.labelTitle.Text = "Missing Dependencies Warning";
            // 
            // labelMissingComponents
            // 
            this.labelMissingComponents.AutoSize = true;
            this.labelMissingComponents.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMissingComponents.Location = new System.Drawing.Point(112, 182);
            this.labelMissingComponents.Name = "labelMissingComponents";
            this.labelMissingComponents.Size = new System.Drawing.Size(282, 13);
            this.labelMissingComponents.TabIndex = 7;
            this.labelMissingComponents.Text = "The following items are missing from the Smart Copy:";
            // 
            // textBoxMissingComponents
            // 
            this.textBoxMissingComponents.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxMissingComponents.Location = new System.Drawing.Point(112, 198);
            this.textBoxMissingComponents.Multiline = true;
            this.textBoxMissingComponents.Name = "textBoxMissingComponents";
            this.textBoxMissingComponents.ReadOnly = true;
            this.textBoxMissingComponents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMissingComponents.Size = new System.Drawing.Size(330, 89);
            this.textBoxMissingComponents.TabIndex = 6;
            // 
            // SolbemexScheduleTaskMissingDependencyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelMissingComponents);
            this.Controls.Add(this.textBoxMissingComponents);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.labelTitle);
            this.Name = "SolbemexScheduleTaskMissingDependencyPage";
            this.Size = new System.Drawing.Size(450, 290);
            this.Enter += new System.EventHandler(this.SolbemexScheduleTaskMissingDependencyPage_Enter);
            this.Load += new System.EventHandler(this.SolbemexScheduleTaskMissingDependencyPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelWarning;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelMissingComponents;
        private System.Windows.Forms.TextBox textBoxMissingComponents;
    }
}
