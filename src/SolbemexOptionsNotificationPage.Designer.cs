using System;
using System.Windows.Forms;

namespace ValvoRa
{
    partial class SolbemexOptionsNotificationPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBoxSMTPServer = new System.Windows.Forms.TextBox();
            this.groupBoxNotifications = new System.Windows.Forms.GroupBox();
            this.labelEmailFrom = new System.Windows.Forms.Label();
            this.textBoxSenderAddress = new System.Windows.Forms.TextBox();
            this.labelDesc = new System.Windows.Forms.Label();
            this.buttonTestEmail = new System.Windows.Forms.Button();
            this.checkBoxNotifyOnFailure = new System.Windows.Forms.CheckBox();
            this.checkBoxNotifyOnSuccess = new System.Windows.Forms.CheckBox();
            this.textBoxSubjectLine = new System.Windows.Forms.TextBox();
            this.textBoxEmailReceipients = new System.Windows.Forms.TextBox();
            this.labelSubjectLine = new System.Windows.Forms.Label();
            this.labelEmailRecipients = new System.Windows.Forms.Label();
            this.labelSMTPServer = new System.Windows.Forms.Label();
            this.groupBoxNotifications.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxSMTPServer
            // 
            this.textBoxSMTPServer.Location = new System.Drawing.Point(125, 61);
            this.textBoxSMTPServer.Name = "textBoxSMTPServer";
            this.textBoxSMTPServer.Size = new System.Drawing.Size(255, 20);
            this.textBoxSMTPServer.TabIndex = 0;
            this.textBoxSMTPServer.TextChanged += new System.EventHandler(this.textBoxSMTPServer_TextChanged);
            // 
            // groupBoxNotifications
            // 
            this.groupBoxNotifications.Controls.Add(this.labelEmailFrom);
            this.groupBoxNotifications.Controls.Add(this.textBoxSenderAddress);
            this.groupBoxNotifications.Controls.Add(this.labelDesc);
            this.groupBoxNotifications.Controls.Add(this.buttonTestEmail);
            this.groupBoxNotifications.Controls.Add(this.checkBoxNotifyOnFailure);
            this.groupBoxNotifications.Controls.Add(this.checkBoxNotifyOnSuccess);
            this.groupBoxNotifications.Controls.Add(this.textBoxSubjectLine);
            this.groupBoxNotifications.Controls.Add(this.textBoxEmailReceipients);
            this.groupBoxNotifications.Controls.Add(this.labelSubjectLine);
            this.groupBoxNotifications.Controls.Add(this.labelEmailRecipients);
            this.groupBoxNotifications.Controls.Add(this.labelSMTPServer);
            this.groupBoxNotifications.Controls.Add(this.textBoxSMTPServer);
            this.groupBoxNotifications.Location = new System.Drawing.Point(3, 3);
            this.groupBoxNotifications.Name = "groupBoxNotifications";
            this.groupBoxNotifications.Size = new System.Drawing.Size(386, 293);
            this.groupBoxNotifications.TabIndex = 1;
            this.groupBoxNotifications.TabStop = false;
            this.groupBoxNotifications.Text = "E-mail Notification Settings";
            // 
            // labelEmailFrom
            // 
            this.labelEmailFrom.AutoSize = true;
            this.labelEmailFrom.Location = new System.Drawing.Point(5, 91);
            this.labelEmailFrom.Name = "labelEmailFrom";
            this.labelEmailFrom.Size = new System.Drawing.Size(102, 13);
            this.labelEmailFrom.TabIndex = 11;
            this.labelEmailFrom.Text = "E-mail From Address";
            // 
            // textBoxSenderAddress
            // 
            this.textBoxSenderAddress.Location = new System.Drawing.Point(125, 88);
            this.textBoxSenderAddress.Name = "textBoxSenderAddress";
            this.textBoxSenderAddress.Size = new System.Drawing.Size(255, 20);
            this.textBoxSenderAddress.TabIndex = 1;
            this.textBoxSenderAddress.TextChanged += new System.EventHandler(this.textBoxSenderAddress_TextChanged);
            // 
            // labelDesc
            // 
            this.labelDesc.Location = new System.Drawing.Point(6, 20);
            this.labelDesc.Name = "labelDesc";
            this.labelDesc.Size = new System.Drawing.Size(374, 32);
            this.labelDesc.TabIndex = 9;
            this.labelDesc.Text = "These settings will be used to send e-mail notification about scheduled tasks.";
            // 
            // buttonTestEmail
            // 
            this.buttonTestEmail.Location = new System.Drawing.Point(267, 262);
            this.buttonTestEmail.Name = "buttonTestEmail";
            this.buttonTestEmail.Size = new System.Drawing.Size(107, 23);
            this.buttonTestEmail.TabIndex = 7;
            this.buttonTestEmail.Text = "Send Test E-mail";
            this.buttonTestEmail.UseVisualStyleBackColor = true;
            this.buttonTestEmail.Click += new System.EventHandler(this.buttonTestEmail_Click);
            // 
            // checkBoxNotifyOnFailure
            // 
            this.checkBoxNotifyOnFailure.AutoSize = true;
            this.checkBoxNotifyOnFailure.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxNotifyOnFailure.Location = new System.Drawing.Point(9, 205);
            this.checkBoxNotifyOnFailure.Name = "checkBoxNotifyOnFailure";
            this.checkBoxNotifyOnFailure.Size = new System.Drawing.Size(212, 17);
            this.checkBoxNotifyOnFailure.TabIndex = 4;
            this.checkBoxNotifyOnFailure.Text = "Send e-mail notification if task fails.";
            this.checkBoxNotifyOnFailure.UseVisualStyleBackColor = true;
            this.checkBoxNotifyOnFailure.CheckedChanged += new System.EventHandler(this.checkBoxNotifyOnFailure_CheckedChanged);
            // 
            // checkBoxNotifyOnSuccess
            // 
            this.checkBoxNotifyOnSuccess.AutoSize = true;
            this.checkBoxNotifyOnSuccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxNotifyOnSuccess.Location = new System.Drawing.Point(9, 228);
            this.checkBoxNotifyOnSuccess.Name = "checkBoxNotifyOnSuccess";
            this.checkBoxNotifyOnSuccess.Size = new System.Drawing.Size(283, 17);
            this.checkBoxNotifyOnSuccess.TabIndex = 5;
            this.checkBoxNotifyOnSuccess.Text = "Send e-mail notification when task succeeds.";
            this.checkBoxNotifyOnSuccess.UseVisualStyleBackColor = true;
            this.checkBoxNotifyOnSuccess.CheckedChanged += new System.EventHandler(this.checkBoxNotifyOnSuccess_CheckedChanged);
            // 
            // textBoxSubjectLine
            // 
            this.textBoxSubjectLine.Location = new System.Drawing.Point(125, 162);
            this.textBoxSubjectLine.Name = "textBoxSubjectLine";
            this.textBoxSubjectLine.Size = new System.Drawing.Size(255, 20);
            this.textBoxSubjectLine.TabIndex = 3;
            this.textBoxSubjectLine.TextChanged += new System.EventHandler(this.textBoxSubjectLine_TextChanged);
            // 
            // textBoxEmailReceipients
            // 
            this.textBoxEmailReceipients.Location = new System.Drawing.Point(125, 115);
            this.textBoxEmailReceipients.Multiline = true;
            this.textBoxEmailReceipients.Name = "textBoxEmailReceipients";
            this.textBoxEmailReceipients.Size = new System.Drawing.Size(255, 39);
            this.textBoxEmailReceipients.TabIndex = 2;
            this.textBoxEmailReceipients.TextChanged += new System.EventHandler(this.textBoxEmailReceipients_TextChanged);
            // 
            // labelSubjectLine
            // 
            this.labelSubjectLine.AutoSize = true;
            this.labelSubjectLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSubjectLine.Location = new System.Drawing.Point(6, 165);
            this.labelSubjectLine.Name = "labelSubjectLine";
            this.labelSubjectLine.Size = new System.Drawing.Size(97, 13);
            this.labelSubjectLine.TabIndex = 3;
            this.labelSubjectLine.Text = "E-mail Subject Line";
            // 
            // labelEmailRecipients
            // 
            this.labelEmailRecipients.AutoSize = true;
            this.labelEmailRecipients.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelEmailRecipients.Location = new System.Drawing.Point(5, 116);
            this.labelEmailRecipients.Name = "labelEmailRecipients";
            this.labelEmailRecipients.Size = new System.Drawing.Size(102, 13);
            this.labelEmailRecipients.TabIndex = 2;
            this.labelEmailRecipients.Text = "E-mail Recipient List";
            // 
            // labelSMTPServer
            // 
            this.labelSMTPServer.AutoSize = true;
            this.labelSMTPServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSMTPServer.Location = new System.Drawing.Point(7, 63);
            this.labelSMTPServer.Name = "labelSMTPServer";
            this.labelSMTPServer.Size = new System.Drawing.Size(71, 13);
            this.labelSMTPServer.TabIndex = 1;
            this.labelSMTPServer.Text = "SMTP Server";
            // 
            // SolbemexOptionsNotificationPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxNotifications);
            this.Name = "SolbemexOptionsNotificationPage";
            this.Size = new System.Drawing.Size(392, 309);
            this.groupBoxNotifications.ResumeLayout(false);
            this.groupBoxNotifications.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxSMTPServer;
        private System.Windows.Forms.GroupBox groupBoxNotifications;
        private System.Windows.Forms.Label labelSubjectLine;
        private System.Windows.Forms.Label labelEmailRecipients;
        private System.Windows.Forms.Label labelSMTPServer;
        private System.Windows.Forms.CheckBox checkBoxNotifyOnFailure;
        private System.Windows.Forms.CheckBox checkBoxNotifyOnSuccess;
        private System.Windows.Forms.TextBox textBoxSubjectLine;
        private System.Windows.Forms.TextBox textBoxEmailReceipients;
        private System.Windows.Forms.Button buttonTestEmail;
        private System.Windows.Forms.Label labelDesc;
        private System.Windows.Forms.Label labelEmailFrom;
        private System.Windows.Forms.TextBox textBoxSenderAddress;
    }
}
