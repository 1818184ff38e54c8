using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

using ValvoRa.Properties;
namespace ValvoRa
{
    /// <summary>
    /// Wizard page that shows only a warning text and never blocks the user from continuing.
    /// </summary>
    public class SolbemexImportWarningPage : EqlWizardPageEx
    {
        private IContainer components;
        private System.Windows.Forms.Label labelImportWarningDesc;
        private bool m_bLoading;
        private bool m_bReplica;

        #region constructor and event handlers
        public SolbemexImportWarningPage(bool bReplica)
        {
            // Must be set before Load runs, since it chooses between the replica mount text and
            // the import warning.
            m_bReplica = bReplica;
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call

            lblPageCaption.Text = Resources.TITLE_IMPORT_WARNING;
        }
        private void SolbemexImportWarningPage_Load(object sender, System.EventArgs e)
        {
            // While loading, WizardPageValid short-circuits so the status check during setup does
            // not touch the status text.
            m_bLoading = true;
            if (m_bReplica)
                labelImportWarningDesc.Text = Resources.MSG_MOUNT_REPLICA;
            else
                labelImportWarningDesc.Text = Resources.MSG_IMPORT_WARNING;

            RefreshPage();
            m_bLoading = false;
            // Re-evaluated after loading clears so the wizard buttons reflect the finished page.
            wizardBase.CheckWizardStatus(this);
        }
        private void SolbemexImportWarningPage_Enter(object sender, System.EventArgs e)
        {
            RefreshPage();
        }
        #endregion

        /// <summary>
        /// This function will refresh the data in the controls on the page to reflect the current state of the module...
        /// </summary>
        private void RefreshPage()
        {
        }
        /// <summary>
        /// This function will test whether the page is valid and whether the user can continue...
        /// </summary>
        public override bool WizardPageValid
        {
            get
            {
                // Returns early during Load; otherwise clears any status left by another page.
                if (m_bLoading)
                    return true;

                WizardBase.StatusText = "";
                return true;
            }
        }

        #region Form Designer Generated Code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        ///		<summary>
		///		 Required method for Designer support - do not modify 
		///		 the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
		{
            this.labelImportWarningDesc = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelImportWarningDesc; 
            // 
            this.labelImportWarningDesc.Location = new System.Drawing.Point(112, 70);
            this.labelImportWarningDesc.Name = "labelImportWarningDesc";
            this.labelImportWarningDesc.Size = new System.Drawing.Size(325, 210);//325 x 210
            this.labelImportWarningDesc.TabIndex = 6;
            this.labelImportWarningDesc.Text = "<Warning Text>";
            // 
            // SolbemexImportWarningPage 
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelImportWarningDesc);
            this.Name = "SolbemexImportWarningPage";
            this.Size = new System.Drawing.Size(450, 290);
            this.Load += new System.EventHandler(this.SolbemexImportWarningPage_Load);
            this.ResumeLayout(false);

        }
		#endregion

    }
}
