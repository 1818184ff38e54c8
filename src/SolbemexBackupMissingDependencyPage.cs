/*
 * Shows a wizard page that lists what a collection depends on but does not contain. Nothing is
 * computed until the Load event. The handler then fills the captions from resources and numbers
 * each missing component, with the volumes it sits on. Only when no component is listed does it
 * number the missing volumes instead. The page always reports itself valid, so it only informs and
 * never blocks the wizard.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValvoRa.Properties;

namespace ValvoRa
{
    public class SolbemexBackupMissingDependencyPage : SolbemexWizardPage
    {
        /// <summary>
        /// Stored but not read anywhere in this file.
        /// </summary>
        private SolbemexSnapIn m_snapin;
        /// <summary>
        /// Source of both dependency lists that the Load handler walks.
        /// </summary>
        private EqlCollection m_collection;

        public SolbemexBackupMissingDependencyPage(SolbemexSnapIn snapin, EqlCollection collection)
        {
            m_snapin = snapin;
            m_collection = collection;
            InitializeComponent();
            // Must follow InitializeComponent, because the text box only exists after that call.
            ActiveControl = textBoxMissingComponents;
        }

        private void SolbemexBackupMissingDependencyPage_Load(object sender, System.EventArgs e)
        {
            try
            {
                EqlUtil.DebugMessage("SolbemexBackupMissingDependencyPage > OnLoad ");
                lblPageCaption.Text = Resources.LBL_PAGE_MISSING_COMPONENT;
                // The Load handler replaces the designer text of the title and warning labels with
                // resource strings.
                lblExpandedDescription.Text = "";

                labelTitle.Text = Resources.LBL_TORN_WARNING;
                labelWarning.Text = Resources.LBL_TORN_WARNING_DETAILS;
                textBoxMissingComponents.Clear();
                // Serves as both the first-item flag and the running item number.
                int missingCount = 0;

                // try to print out missing components, if there are any to print
                foreach (EqlComponent component in m_collection.DependentComponentsThatAreNotIncludedInCollection)
                {
                    EqlUtil.DebugMessage("SolbemexBackupMissingDependencyPage > Adding Component: " + component.Label);
                    // The post-increment compares the old value, so the header is written once.
                    // For the first component 0 == 0 writes the header, then the count is 1 and
                    // the line reads "1. Component".
                    if (missingCount++ == 0)
                    {
                        textBoxMissingComponents.AppendText(Resources.LBL_MISSING_COMPONENTS + "\r\n");
                    }
                    textBoxMissingComponents.AppendText("\r\n" + missingCount + ". Component \"" + component.Label + "\" residing on ");

                    // All of a component's volumes go on the same line, each in quotes with spaces
                    // around it.
                    foreach (string volumeLabel in component.VolumeListStringWithDependencies)
                    {
                        EqlUtil.DebugMessage("SolbemexBackupMissingDependencyPage > Adding           " + volumeLabel);
                        textBoxMissingComponents.AppendText(" '" + volumeLabel + "' ");
                    }
                }

                // try to print out missing volumes assuming components didn't exist, if there were no 
                // components missing
                if (missingCount <= 0)
                {
                    // Written before the volume loop, so a blank line appears even when there are
                    // no volumes to list.
                    textBoxMissingComponents.AppendText("\r\n");
                    missingCount = 0;
                    foreach (SolbemexVolume volume in m_collection.DependentVolumesThatAreNotIncludedInCollection)
                    {
                        if (missingCount++ == 0)
                        {
                            textBoxMissingComponents.AppendText("\r\n" + Resources.LBL_MISSING_VOLUMES + "\r\n");
                        }
                        EqlUtil.DebugMessage("SolbemexBackupMissingDependencyPage > Volume: " + volume.Label);
                        textBoxMissingComponents.AppendText("\r\n" + missingCount + ". Volume: " + volume.Label);
                    }
                }
            }
            catch (System.Exception err)
            {
                // The exception is logged and swallowed, so the text box keeps whatever had been
                // appended before the failure.
                EqlUtil.DebugMessage("SolbemexBackupMissingDependencyPage_Load > Exception caught. " + err);
            }

        }

        public override bool WizardPageValid
        {
            // Always true, so the wizard may move past this page whatever was listed.
            get { return true; }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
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

        private void InitializeComponent()
        {
            this.textBoxMissingComponents = new System.Windows.Forms.TextBox();
            this.labelMissingComponents = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxMissingComponents
            // 
            this.textBoxMissingComponents.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxMissingComponents.Location = new System.Drawing.Point(17, 215);
            this.textBoxMissingComponents.Multiline = true;
            this.textBoxMissingComponents.Name = "textBoxMissingComponents";
            this.textBoxMissingComponents.ReadOnly = true;
            this.textBoxMissingComponents.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxMissingComponents.Size = new System.Drawing.Size(450, 100);
            this.textBoxMissingComponents.TabIndex = 0;
            // 
            // labelMissingComponents
            // 
            this.labelMissingComponents.AutoSize = true;
            this.labelMissingComponents.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelMissingComponents.Location = new System.Drawing.Point(17, 196);
            this.labelMissingComponents.Name = "labelMissingComponents";
            this.labelMissingComponents.Size = new System.Drawing.Size(407, 13);
            this.labelMissingComponents.TabIndex = 1;
            this.labelMissingComponents.Text = "The following components or volumes are missing from the Smart Copy:";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(17, 75);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(185, 13);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "Missing Dependencies Warning";
            // 
            // labelWarning
            // 
            this.labelWarning.Location = new System.Drawing.Point(17, 97);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(450, 81);
            this.labelWarning.TabIndex = 3;
            this.labelWarning.Text = "<TODO : Missing components warning text goes here>";
            // 
            // SolbemexBackupMissingDependencyPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelMissingComponents);
            this.Controls.Add(this.textBoxMissingComponents);
            this.Name = "SolbemexBackupMissingDependencyPage";
            this.Size = new System.Drawing.Size(496, 336);
            this.Load += new System.EventHandler(this.SolbemexBackupMissingDependencyPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IContainer components;
        private TextBox textBoxMissingComponents;
        private Label labelMissingComponents;
        private Label labelTitle;
        private Label labelWarning;
    }
}
