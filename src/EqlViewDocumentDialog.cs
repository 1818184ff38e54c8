/*
 * Shows a document string read-only in a fixed-width text box without word wrap, and lets the user
 * save it. ShowXmlDocument stores the string in m_document and then shows the form modally through
 * the snap-in's console. The Save As handler writes m_document rather than the text box's
 * contents, so the form must be shown through that method for Save As to have anything to write.
 */
using System;
using System.Windows.Forms;
using ValvoRa.Properties;

namespace ValvoRa
{
    /// <summary>
    /// Shows the text of a backup document; Save As writes it to a file the user picks.
    /// </summary>
    public class EqlViewDocumentDialog : Form
    {
        private SolbemexSnapIn m_snapIn;
        /// <summary>
        /// The text Save As writes; null until ShowXmlDocument has run.
        /// </summary>
        private string m_document;

        private System.Windows.Forms.TextBox txtDocument;
        private System.Windows.Forms.Button btnSaveAs;
        private System.Windows.Forms.Button btnClose;

        public EqlViewDocumentDialog(SolbemexSnapIn snapIn)
        {
            m_snapIn = snapIn;
            InitializeComponent();
        }

        /// <summary>
        /// Shows the document in the dialog, modal to the console, and returns when it is closed.
        /// A null document (EqlUtil.ReadDocument could not read the file) throws, so the caller
        /// reports the read error instead of showing an empty dialog.
        /// </summary>
        public void ShowXmlDocument(string xml)
        {
            if (xml == null)
            {
                throw new ArgumentNullException("xml");
            }
            m_document = xml;
            txtDocument.Text = xml;
            // Leaves the caret at the start with nothing selected, so the document opens at its
            // top.
            txtDocument.Select(0, 0);
            m_snapIn.Console.ShowDialog(this);
        }

        private void InitializeComponent()
        {
            this.txtDocument = new System.Windows.Forms.TextBox();
            this.btnSaveAs = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtDocument
            // 
            this.txtDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDocument.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.txtDocument.Location = new System.Drawing.Point(12, 12);
            this.txtDocument.Multiline = true;
            this.txtDocument.Name = "txtDocument";
            this.txtDocument.ReadOnly = true;
            this.txtDocument.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDocument.Size = new System.Drawing.Size(600, 380);
            this.txtDocument.TabIndex = 0;
            this.txtDocument.WordWrap = false;
            // 
            // btnSaveAs
            // 
            this.btnSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSaveAs.Location = new System.Drawing.Point(456, 402);
            this.btnSaveAs.Name = "btnSaveAs";
            this.btnSaveAs.Size = new System.Drawing.Size(75, 23);
            this.btnSaveAs.TabIndex = 1;
            this.btnSaveAs.Text = Resources.LBL_BUTTON_SAVE_AS;
            this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(537, 402);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = Resources.LBL_BUTTON_CLOSE;
            // 
            // EqlViewDocumentDialog
            // 
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(624, 437);
            this.Controls.Add(this.txtDocument);
            this.Controls.Add(this.btnSaveAs);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "EqlViewDocumentDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnSaveAs_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = Resources.TITLE_SAVE_BCKP_DOC;
            saveFileDialog.Filter = InternalResources.PARAM_BCKP_FILTER_XML;
            // Cancelling the file picker writes nothing.
            if (saveFileDialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            try
            {
                EqlUtil.WriteDocument(saveFileDialog.FileName, m_document);
            }
            catch (Exception ex)
            {
                EqlUtil.DebugMessage("EqlViewDocumentDialog > Exception caught. " + ex);
                // A failed write is logged and reported, and the dialog stays open so the user can
                // try another file.
                m_snapIn.ShowErrorMsg(Resources.MSG_ERR_SAVE_BCKP_DOC, ex);
            }
        }
    }
}
