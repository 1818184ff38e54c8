namespace ValvoRa {
    partial class EqlRestoreVolMappingPage {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.labelVol1 = new System.Windows.Forms.Label();
            this.comboBoxVol1 = new System.Windows.Forms.ComboBox();
            this.listBoxOrgVolumes = new System.Windows.Forms.ListBox();
            this.labelOrgList = new System.Windows.Forms.Label();
            this.labelNewList = new System.Windows.Forms.Label();
            this.listBoxNewVolumes = new System.Windows.Forms.ListBox();
            this.labelDriveMap = new System.Windows.Forms.Label();
            this.noteLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelVol1
            // 
            this.labelVol1.AutoSize = true;
            this.labelVol1.Location = new System.Drawing.Point(155, 148);
            this.labelVol1.Name = "labelVol1";
            this.labelVol1.Size = new System.Drawing.Size(176, 13);
            this.labelVol1.TabIndex = 2;
            this.labelVol1.Text = "New drive letter for selected volume";
            // 
            // comboBoxVol1
            // 
            this.comboBoxVol1.FormattingEnabled = true;
            this.comboBoxVol1.Location = new System.Drawing.Point(247, 173);
            this.comboBoxVol1.Name = "comboBoxVol1";
            this.comboBoxVol1.Size = new System.Drawing.Size(52, 21);
            this.comboBoxVol1.TabIndex = 2;
            this.comboBoxVol1.SelectedIndexChanged += new System.EventHandler(this.comboBoxVol1_SelectedIndexChanged);
            this.comboBoxVol1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBoxVol1_MouseDown);
            // 
            // listBoxOrgVolumes
            // 
            this.listBoxOrgVolumes.FormattingEnabled = true;
            this.listBoxOrgVolumes.Location = new System.Drawing.Point(25, 109);
            this.listBoxOrgVolumes.Name = "listBoxOrgVolumes";
            this.listBoxOrgVolumes.Size = new System.Drawing.Size(120, 160);
            this.listBoxOrgVolumes.TabIndex = 3;
            this.listBoxOrgVolumes.SelectedIndexChanged += new System.EventHandler(this.listBoxOrgVolumes_SelectedIndexChanged);
            // 
            // labelOrgList
            // 
            this.labelOrgList.AutoSize = true;
            this.labelOrgList.Location = new System.Drawing.Point(22, 90);
            this.labelOrgList.Name = "labelOrgList";
            this.labelOrgList.Size = new System.Drawing.Size(116, 13);
            this.labelOrgList.TabIndex = 4;
            this.labelOrgList.Text = "Original Volume Names";
            // 
            // labelNewList
            // 
            this.labelNewList.AutoSize = true;
            this.labelNewList.Location = new System.Drawing.Point(334, 90);
            this.labelNewList.Name = "labelNewList";
            this.labelNewList.Size = new System.Drawing.Size(103, 13);
            this.labelNewList.TabIndex = 6;
            this.labelNewList.Text = "New Volume Names";
            // 
            // listBoxNewVolumes
            // 
            this.listBoxNewVolumes.FormattingEnabled = true;
            this.listBoxNewVolumes.Location = new System.Drawing.Point(337, 109);
            this.listBoxNewVolumes.Name = "listBoxNewVolumes";
            this.listBoxNewVolumes.Size = new System.Drawing.Size(120, 160);
            this.listBoxNewVolumes.TabIndex = 5;
            this.listBoxNewVolumes.SelectedIndexChanged += new System.EventHandler(this.listBoxNewVolumes_SelectedIndexChanged);
            // 
            // labelDriveMap
            // 
            this.labelDriveMap.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDriveMap.Location = new System.Drawing.Point(170, 176);
            this.labelDriveMap.Name = "labelDriveMap";
            this.labelDriveMap.Size = new System.Drawing.Size(70, 13);
            this.labelDriveMap.TabIndex = 7;
            this.labelDriveMap.Text = "<=>";
            this.labelDriveMap.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // noteLabel
            // 
            this.noteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.noteLabel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.noteLabel.Location = new System.Drawing.Point(11, 272);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new System.Drawing.Size(475, 53);
            this.noteLabel.TabIndex = 14;
            this.noteLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // EqlRestoreVolMappingPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.labelDriveMap);
            this.Controls.Add(this.labelNewList);
            this.Controls.Add(this.listBoxNewVolumes);
            this.Controls.Add(this.labelOrgList);
            this.Controls.Add(this.listBoxOrgVolumes);
            this.Controls.Add(this.comboBoxVol1);
            this.Controls.Add(this.labelVol1);
            this.Name = "EqlRestoreVolMappingPage";
            this.Size = new System.Drawing.Size(496, 333);
            this.Load += new System.EventHandler(this.EqlRestoreVolMappingPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
