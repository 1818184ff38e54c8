/*
 * Builds a wizard page that lists, in a read-only scrolling text box, the names of the
 * collection's dependent unsupported writers and then the labels of the collection's volumes. The
 * constructor stores the snap-in and collection, and the Load handler reads the collection, fills
 * the captions from resource strings and appends both lists under their headings. The page always
 * reports itself valid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValvoRa
{
    public class SolbemexBackupUnsupportedWriterPage : SolbemexWizardPage
    {
        private System.ComponentModel.IContainer components = null;


        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private System.Windows.Forms.TextBox textBoxUnsupportedWriters;
        private System.Windows.Forms.Label labelUnsupportedWriters;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelWarning;

        private void InitializeComponent()
        {
            this.textBoxUnsupportedWriters = new System.Windows.Forms.TextBox();
            this.labelUnsupportedWriters = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // textBoxUnsupportedWriters
            this.textBoxUnsupportedWriters.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.textBoxUnsupportedWriters.Location = new System.Drawing.Point(17, 222);
            this.textBoxUnsupportedWriters.Multiline = true;
            this.textBoxUnsupportedWriters.Name = "textBoxUnsupportedWriters";
            this.textBoxUnsupportedWriters.ReadOnly = true;
            this.textBoxUnsupportedWriters.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxUnsupportedWriters.Size = new System.Drawing.Size(450, 93);
            this.textBoxUnsupportedWriters.TabIndex = 0;
            // labelUnsupportedWriters
            this.labelUnsupportedWriters.AutoSize = true;
            this.labelUnsupportedWriters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUnsupportedWriters.Location = new System.Drawing.Point(14, 206);
            this.labelUnsupportedWriters.Name = "labelUnsupportedWriters";
            this.labelUnsupportedWriters.Size = new System.Drawing.Size(457, 13);
            this.labelUnsupportedWriters.TabIndex = 1;
            this.labelUnsupportedWriters.Text = "The following unsupported applications are sharing volumes included in the Smart " +
                "Copy";
            // labelTitle
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new System.Drawing.Point(17, 72);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(203, 13);
            this.labelTitle.TabIndex = 2;
            this.labelTitle.Text = "Unsupported Applications Warning";
            // labelWarning
            this.labelWarning.Location = new System.Drawing.Point(17, 89);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(450, 107);
            this.labelWarning.TabIndex = 3;
            this.labelWarning.Text = "<TODO : Unsupported writers warning text goes here>";
            // SolbemexBackupUnsupportedWriterPage
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.labelUnsupportedWriters);
            this.Controls.Add(this.textBoxUnsupportedWriters);
            this.Name = "SolbemexBackupUnsupportedWriterPage";
            this.Size = new System.Drawing.Size(496, 336);
            this.Load += new System.EventHandler(this.SolbemexBackupUnsupportedWriterPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


        private SolbemexSnapIn m_snapin = null;
        private EqlCollection m_collection = null;

        #region Constructors
        /// <summary>
        /// The collection is only read when Load fires, so it must be in place before the page is
        /// shown; focus starts in the text box.
        /// </summary>
        public SolbemexBackupUnsupportedWriterPage(SolbemexSnapIn snapin, EqlCollection collection) {
            m_snapin = snapin;
            m_collection = collection;
            // Required for Windows Form Designer support
            InitializeComponent();
            this.ActiveControl = textBoxUnsupportedWriters;
        }
        #endregion


        #region Event Handlers
        void SolbemexBackupUnsupportedWriterPage_Load(object sender, EventArgs e) {
            // Any exception, such as from a null collection, is logged and swallowed, so the page
            // still shows whatever text was appended before the failure.
            try {
                EqlUtil.DebugMessage("SolbemexBackupUnsupportedWriterPage > OnLoad ");
                lblPageCaption.Text = Properties.Resources.LBL_PAGE_UNSUPPORTED_WRITERS;
                lblExpandedDescription.Text = "";

                this.labelTitle.Text = Properties.Resources.LBL_UNSUPPORTED_WRITERS_WARNING;
                this.labelWarning.Text = Properties.Resources.LBL_UNSUPPORTED_WRITERS_WARNING_DETAILS;
                
                // Clearing first means a repeated Load gives one listing rather than a duplicate.
                textBoxUnsupportedWriters.Clear();
                textBoxUnsupportedWriters.AppendText(Properties.Resources.LBL_UNSUPPORTED_WRITERS_IN_SMART_COPY);

                foreach (EqlWriter w in m_collection.DependentUnsupportedWritersThatShareVolumesIncludedInCollection) {
                    EqlUtil.DebugMessage("SolbemexBackupUnsupportedWriterPage > Adding Writer: " + w.Name);
                    // The line break comes before each name, so writers A and B appear as heading,
                    // A, B on three lines.
                    textBoxUnsupportedWriters.AppendText("\r\n" + w.Name);
                }

                // Two line breaks leave a blank line between the writer list and the volume
                // heading.
                textBoxUnsupportedWriters.AppendText("\r\n\r\n" + Properties.Resources.LBL_VOLS_IN_SMART_COPY);
                foreach (SolbemexVolume v in m_collection.Volumes) {
                    textBoxUnsupportedWriters.AppendText("\r\n" + v.Label);
                }
                
                
            }
            catch (Exception ex) {
                EqlUtil.DebugMessage("SolbemexBackupUnsupportedWriterPage_Load > Exception caught. " + ex);
            }
        }
        #endregion


        #region Overrides of Parent Functions in SolbemexWizardPage

        /// <summary>
        /// Always true, so this page never stops the wizard from moving on.
        /// </summary>
        public override bool WizardPageValid {
            get {return true;}
        }
        #endregion
    }
}
