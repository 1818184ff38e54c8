using System;
using System.Drawing;
using System.Windows.Forms;
using ValvoRa.Properties;

namespace ValvoRa
{
    /// <summary>
    /// This page displays a wizard page that warns the user before a restore.
    /// By sublclassing SolbemexWizardPage we ensure that the top of this page will look the same as any
    /// other wizard page.
    /// </summary>
    public class SolbemexRestoreWarningPage : SolbemexWizardPage
    {
        private System.Windows.Forms.RichTextBox summaryTextBox;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Also disposes the designer components container, then lets the base page release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Design time generated method. Do not modify.
        /// </summary>
        private void InitializeComponent()
        {
            this.summaryTextBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // summaryTextBox
            // 
            this.summaryTextBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.summaryTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.summaryTextBox.Location = new System.Drawing.Point(5, 70);
            this.summaryTextBox.Name = "summaryTextBox";
            this.summaryTextBox.ReadOnly = true;
            this.summaryTextBox.Size = new System.Drawing.Size(483, 256);
            this.summaryTextBox.TabIndex = 3;
            this.summaryTextBox.Text = "";
            // 
            // SolbemexRestoreWarningPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.summaryTextBox);
            this.Name = "SolbemexRestoreWarningPage";
            this.Size = new System.Drawing.Size(496, 333);
            base.Load += new System.EventHandler(this.SolbemexRestoreWarningPage_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Create a new SolbemexRestoreWarningPage to be used in the restore wizard.
        /// </summary>
        public SolbemexRestoreWarningPage()
        {
            EqlUtil.DebugMessage("SolbemexRestoreWarningPage > CTOR called. ");

            InitializeComponent();
        }

        private void SolbemexRestoreWarningPage_Load(object sender, EventArgs e)
        {
            lblPageCaption.Text = Resources.TITLE_RESTORE_NEW_DB;
            lblExpandedDescription.Text = Resources.MSG_IMPORTANT_INFO;
            // The box is read-only, so this warning is the only text the user sees there.
            summaryTextBox.Text = Resources.MSG_RESTORE_NEW_DB_WARNING;
        }
    }
}
