/*
 * Collects a collection name in a wizard and writes the trimmed text into the shared EqlCollection
 * as the user types. Keystrokes first pass through OnKeyPress, which drops reserved path
 * characters. OnTextChanged then stores the name and calls FirePageChange so the wizard can
 * re-read WizardPageValid. That property checks the characters again, rejects names already known
 * to EqlRequestor, and sets the note label to a red warning or to the naming rules.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValvoRa
{
	/// <summary>
    /// Class: EqlBackupNamePage
    /// Description:
    ///     Class to prompt user for the collection name
	/// </summary>
	public class EqlBackupNamePage : SolbemexWizardPage
	{
        private SolbemexSnapIn m_snapin;
        private EqlCollection m_collection;
		/// <summary>
		/// While true, OnTextChanged neither copies the text into the collection nor signals the
		/// wizard.
		/// </summary>
		private bool settingData = false;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label noteLabel;

        public EqlBackupNamePage(SolbemexSnapIn snapin, EqlCollection collection)
        {
	        m_snapin = snapin;
	        m_collection = collection;

	        InitializeComponent();

	        // The name box gets focus, so the user can type as soon as the page shows.
	        ActiveControl = nameTextBox;
        }

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.noteLabel = new System.Windows.Forms.Label();

			this.SuspendLayout();
			
			// pictWizLogo
            //
            this.pictWizLogo.Name = "pictWizLogo";
            //
			// lblExpandedDescription
 			//
			this.lblExpandedDescription.Name= "lblExpandedDescription";
			this.lblExpandedDescription.Size = new System.Drawing.Size(320, 16);
			this.lblExpandedDescription.Text = ValvoRa.Properties.Resources.TITLE_PAGE_COLL_NAME;
			//
			// lblPageCaption
			//
			this.lblPageCaption.Name = "lblPageCaption";
			this.lblPageCaption.Text = ValvoRa.Properties.Resources.LBL_PAGE_COLL_CAPTION;
           
			//
			// nameLabel
			//
			this.nameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nameLabel.Location = new System.Drawing.Point(8, 80);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(104, 16);
			this.nameLabel.TabIndex = 12;
			this.nameLabel.Text = ValvoRa.Properties.Resources.LBL_PAGE_COLL_NAME;
			//
			// nameTextBox
			//
			this.nameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.nameTextBox.Location = new System.Drawing.Point(128, 80);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(360, 20);
			this.nameTextBox.TabIndex = 1;
			this.nameTextBox.Text = "";
			this.nameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnKeyPress);
			this.nameTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			//
			// noteLabel
			//
			this.noteLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.noteLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			this.noteLabel.Location = new System.Drawing.Point(128, 112);
			this.noteLabel.Name = "noteLabel";
			this.noteLabel.Size = new System.Drawing.Size(360, 64);
			this.noteLabel.TabIndex = 13;

			//
			// This page
			//
			this.Controls.Add(this.noteLabel);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Name = "EqlBackupNamePage";
			this.Size = new System.Drawing.Size(496, 336);
			this.Load += new System.EventHandler(this.OnLoad);
			
			this.Controls.SetChildIndex(this.nameTextBox, 0);
			this.Controls.SetChildIndex(this.nameLabel, 0);
			this.Controls.SetChildIndex(this.noteLabel, 0);
			this.ResumeLayout(false);
		}

        /// <summary>
        /// Runs once when the page loads, so the Next button reflects the empty name before any
        /// typing.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
			// Enable/disable next button
			FirePageChange();
		}

        private void OnEnter(object sender, System.EventArgs e)
        {
            // Enable/disable next button
            FirePageChange();
        }

		private void OnTextChanged(object sender, System.EventArgs e)
		{
			if ( settingData )
			{
				return;
			}

            // Update collection with text box contents.
            m_collection.m_collectionName = nameTextBox.Text.Trim();

			// Enable/disable next button
			FirePageChange();
		}
        // characters that are not allowed in a collection name.
		static char[] s_invalidChars = new char[] { '\\','/',':','*','?','"','<','>', '|' };
	
        /// <summary>
        /// Only typed characters arrive here; text pasted into the box skips this filter, which is
        /// why WizardPageValid scans for the same characters.
        /// </summary>
        private void OnKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
			if ( Array.IndexOf(s_invalidChars, e.KeyChar) >= 0 )
			{
				// set the handled property so the  character
				// in  KeyChar won't be displayed in the textbox.
				e.Handled = true;
			}
        }

        /// <summary>
		/// Function: WizardPageValid
		/// Description:
		///     Verifies the validity of user inputs on this wizard page
		/// </summary>
		public override bool  WizardPageValid
		{
			 get
			 {
				 // Trimming matches what OnTextChanged stores, so "  Daily " is checked and saved
				 // as "Daily".
				 string name = nameTextBox.Text.Trim();
				 // check for characters that can't be used in a collection name
				 if ( name.IndexOfAny(s_invalidChars) >= 0 )
				 {
					 noteLabel.Text = Properties.Resources.MSG_WARN_COLL_INVALID_CHAR;
					 noteLabel.ForeColor = Color.Red;
					 return false;
				 }

				 // make sure collection name doesn't already exist
				 if ( EqlRequestor.FindCollection( name ) != null )
				 {
					 noteLabel.Text = Properties.Resources.MSG_WARN_COLL_NAME_EXIST;
					 noteLabel.ForeColor = Color.Red;
					 return false;
				 }

				 noteLabel.Text = Properties.Resources.MSG_COLL_NAMING_RULES;
				 noteLabel.ForeColor = SystemColors.WindowText;

				 // A blank name clears both warnings and shows the naming rules, but still keeps
				 // the page invalid; for example "   " trims to "" and returns false.
				 return (name.Length > 0);
			 }
		 }
	}
}
