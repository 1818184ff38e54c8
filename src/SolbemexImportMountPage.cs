/*
 * Builds one wizard page that lets the user choose the drive letter for one imported volume, skip
 * mounting it, or make it read-write. Pages share WizardBase.m_driveMap, where a value of true
 * marks a letter as free and false marks it as taken. Each page keeps the letter it holds in
 * m_volLabel and moves that letter between the two states when the selection or the skip box
 * changes. RefreshPage rebuilds the list from the map on Load, on Enter and when skip is cleared.
 * m_lastCaller marks combo changes made by code so the commit handler ignores them. The wizard
 * reads the result from the public fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using System.Collections;

using ValvoRa.Properties;
namespace ValvoRa
{
    public class SolbemexImportMountPage : EqlWizardPageEx
    {
        private IContainer components;
        private System.Windows.Forms.Label labelOriginalVolume;
        private System.Windows.Forms.GroupBox groupBoxVolLables;
        private System.Windows.Forms.CheckBox checkBoxSkipVolume;
        private System.Windows.Forms.CheckBox checkBoxMakeReadWrite;
        private System.Windows.Forms.Label labelOriginalVol;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxVolumes;
        /// <summary>
        /// True only while Load runs, so WizardPageValid reports the page as valid before its
        /// controls are filled.
        /// </summary>
        private bool m_bLoading;
        private bool m_bReplica;
        private enum caller
        {
            unknown = 0,
            user,
            program
        }
        /// <summary>
        /// Set to program while RefreshPage fills the combo, to user after a mouse press on it, and
        /// to unknown otherwise; only program commits are ignored.
        /// </summary>
        private caller m_lastCaller;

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

        private string m_strOriginalDriveLetter;
        private int m_nSequenceNo;
        private int m_nTotal;
        /// <summary>
        /// The letter this page holds in the shared map, where it is marked false; an empty string
        /// means the page holds none.
        /// </summary>
        public string m_volLabel = "";
        /// <summary>
        /// Read by the wizard once the pages are done, along with m_bMakeReadWrite and m_volLabel.
        /// </summary>
        public bool m_bSkipThisVol;
        public bool m_bMakeReadWrite;

        ///<summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.labelOriginalVolume = new System.Windows.Forms.Label();
            this.groupBoxVolLables = new System.Windows.Forms.GroupBox();
            this.checkBoxSkipVolume = new System.Windows.Forms.CheckBox();
            this.checkBoxMakeReadWrite = new System.Windows.Forms.CheckBox();
            this.labelOriginalVol = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxVolumes = new System.Windows.Forms.ComboBox();
            this.groupBoxVolLables.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelOriginalVolume
            // 
            this.labelOriginalVolume.AutoSize = true;
            this.labelOriginalVolume.Location = new System.Drawing.Point(206, 153);
            this.labelOriginalVolume.Name = "labelOriginalVolume";
            this.labelOriginalVolume.Size = new System.Drawing.Size(0, 13);
            this.labelOriginalVolume.TabIndex = 2;
            // 
            // groupBoxVolLables
            // 
            this.groupBoxVolLables.Controls.Add(this.checkBoxSkipVolume);
            this.groupBoxVolLables.Controls.Add(this.checkBoxMakeReadWrite);
            this.groupBoxVolLables.Controls.Add(this.labelOriginalVol);
            this.groupBoxVolLables.Controls.Add(this.label1);
            this.groupBoxVolLables.Controls.Add(this.comboBoxVolumes);
            this.groupBoxVolLables.Location = new System.Drawing.Point(165, 100);
            this.groupBoxVolLables.Name = "groupBoxVolLables";
            this.groupBoxVolLables.Size = new System.Drawing.Size(254, 164);
            this.groupBoxVolLables.TabIndex = 7;
            this.groupBoxVolLables.TabStop = false;
            this.groupBoxVolLables.Text = " Select New Volume Labels ";
            // 
            // checkBoxSkipVolume
            // 
            this.checkBoxSkipVolume.AutoSize = true;
            this.checkBoxSkipVolume.Location = new System.Drawing.Point(13, 124);
            this.checkBoxSkipVolume.Name = "checkBoxSkipVolume";
            this.checkBoxSkipVolume.Size = new System.Drawing.Size(146, 17);
            this.checkBoxSkipVolume.TabIndex = 11;
            this.checkBoxSkipVolume.Text = "Do not mount this volume";
            this.checkBoxSkipVolume.UseVisualStyleBackColor = true;
            this.checkBoxSkipVolume.CheckedChanged += new System.EventHandler(this.checkBoxSkipVolume_CheckedChanged);
            // 
            // checkBoxMakeReadWrite
            // 
            this.checkBoxMakeReadWrite.AutoSize = true;
            this.checkBoxMakeReadWrite.Location = new System.Drawing.Point(13, 90);
            this.checkBoxMakeReadWrite.Name = "checkBoxMakeReadWrite";
            this.checkBoxMakeReadWrite.Size = new System.Drawing.Size(110, 17);
            this.checkBoxMakeReadWrite.TabIndex = 10;
            this.checkBoxMakeReadWrite.Text = "Make Read-Write";
            this.checkBoxMakeReadWrite.UseVisualStyleBackColor = true;
            this.checkBoxMakeReadWrite.CheckedChanged += new System.EventHandler(this.checkBoxMakeReadWrite_CheckedChanged);
            // 
            // labelOriginalVol
            // 
            this.labelOriginalVol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
            this.labelOriginalVol.Location = new System.Drawing.Point(13, 43); 
            this.labelOriginalVol.Name = "labelOriginalVol";
            this.labelOriginalVol.Size = new System.Drawing.Size(87, 13);
            this.labelOriginalVol.TabIndex = 9;
            this.labelOriginalVol.Text = "<c:>";
            this.labelOriginalVol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0))); 
            this.label1.Location = new System.Drawing.Point(99, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 8;
            this.label1.Text = "<==>";
            // 
            // comboBoxVolumes
            // 
            this.comboBoxVolumes.FormattingEnabled = true;
            this.comboBoxVolumes.Location = new System.Drawing.Point(138, 40);
            this.comboBoxVolumes.Name = "comboBoxVolumes";
            this.comboBoxVolumes.Size = new System.Drawing.Size(47, 21);
            this.comboBoxVolumes.Sorted = true;
            this.comboBoxVolumes.TabIndex = 7;
            this.comboBoxVolumes.SelectionChangeCommitted += new System.EventHandler(this.comboBoxVolumes_SelectionChangeCommitted);
            this.comboBoxVolumes.MouseDown += new System.Windows.Forms.MouseEventHandler(comboBoxVolumes_MouseDown); 
            // 
            // SolbemexImportMountPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxVolLables);
            this.Controls.Add(this.labelOriginalVolume);
            this.Name = "SolbemexImportMountPage";
            this.Size = new System.Drawing.Size(450, 290);
            this.Enter += new System.EventHandler(this.SolbemexImportMountPage_Enter);
            this.Load += new System.EventHandler(this.SolbemexImportMountPage_Load);
            this.groupBoxVolLables.ResumeLayout(false);
            this.groupBoxVolLables.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region constructor and event handlers
        /// <summary>
        /// The arguments are stored before InitializeComponent because the Load handler reads them.
        /// </summary>
        public SolbemexImportMountPage(string strOriginalDriveLetter, int nSequenceNo, int nTotal, bool bReplica)
        {
            m_strOriginalDriveLetter = strOriginalDriveLetter;
            m_nSequenceNo = nSequenceNo;
            m_nTotal = nTotal;
            m_bReplica = bReplica;
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call

            lblPageCaption.Text = Resources.TITLE_SELECT_VOL_LABEL;
        }

        private void SolbemexImportMountPage_Load(object sender, System.EventArgs e)
        {
            EqlUtil.DebugMessage("SolbemexImportMountPage_Load > called.");
            m_bLoading = true;
            // For example, m_nSequenceNo 2 and m_nTotal 3 append " (2 of 3)" to the group caption.
            groupBoxVolLables.Text = Resources.TITLE_SEL_NEW_VOL_LABLES + " (" + m_nSequenceNo + " of " + m_nTotal + ")";
            labelOriginalVol.Text = m_strOriginalDriveLetter;

            // A replica never offers read-write: the box is hidden and the flag is forced to
            // false.
            if (m_bReplica)
            {
                checkBoxMakeReadWrite.Hide();
                m_bMakeReadWrite = false;
            }

            // With one volume or none, skip is disabled, so that volume must get a letter.
            if (m_nTotal <= 1)
                checkBoxSkipVolume.Enabled = false;

            RefreshPage();
            m_bLoading = false;
            // Runs once the loading flag is cleared, so the validity check sees the letter
            // RefreshPage just claimed.
            wizardBase.CheckWizardStatus(this);
        }
        private void SolbemexImportMountPage_Enter(object sender, System.EventArgs e)
        {
            EqlUtil.DebugMessage("SolbemexImportMountPage_Enter > called.");
            // Other pages share the map, so rebuilding on each entry drops letters they have
            // claimed since and offers letters they have released.
            RefreshPage();
        }

        private void comboBoxVolumes_MouseDown(object sender, MouseEventArgs e)
        {
            EqlUtil.DebugMessage("comboBoxVolumes_MouseDown > called");
            m_lastCaller = caller.user;
        }

        private void comboBoxVolumes_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if (m_lastCaller != caller.program)
            {
                EqlUtil.DebugMessage("comboBoxVolumes_SelectionChangeCommitted > called. Old selection was = " + m_volLabel);
                // The previously held letter is set back to true, so it becomes free and other
                // pages list it again.
                if ((m_volLabel.Length > 0) && WizardBase.m_driveMap.Contains(m_volLabel))
                {
                    EqlUtil.DebugMessage("comboBoxVolumes_SelectionChangeCommitted > old item set to false");
                    WizardBase.m_driveMap[m_volLabel] = true;
                }
                m_volLabel = comboBoxVolumes.SelectedItem.ToString();
                EqlUtil.DebugMessage("comboBoxVolumes_SelectionChangeCommitted > New selection = " + m_volLabel);
                // The newly chosen letter is marked taken, so other pages' lists leave it out.
                WizardBase.m_driveMap[m_volLabel] = false;
            }
            else
                EqlUtil.DebugMessage("comboBoxVolumes_SelectionChangeCommitted > program change ignored.");

            // Reset after every commit; only the commits raised while RefreshPage repopulates the
            // combo are ignored, a pick by mouse or keyboard moves the claim.
            m_lastCaller = caller.unknown;
        }

        private void checkBoxMakeReadWrite_CheckedChanged(object sender, System.EventArgs e)
        {
            m_bMakeReadWrite = checkBoxMakeReadWrite.Checked;
        }

        private void checkBoxSkipVolume_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBoxSkipVolume.Checked)
            {
                checkBoxMakeReadWrite.Enabled = false;
                comboBoxVolumes.Enabled = false;
                // Skipping releases the held letter and clears m_volLabel, so this page holds
                // nothing.
                if ((m_volLabel.Length > 0) && WizardBase.m_driveMap.Contains(m_volLabel))
                    WizardBase.m_driveMap[m_volLabel] = true;
                m_volLabel = "";
                m_bSkipThisVol = true;
            }
            else
            {
                checkBoxMakeReadWrite.Enabled = true;
                comboBoxVolumes.Enabled = true;
                // Checked is already false here and m_volLabel is empty, so RefreshPage claims the
                // first free letter in sorted order.
                RefreshPage();
                m_bSkipThisVol = false;
            }
        }
        #endregion
        /// <summary>
        /// This function will refresh the data in the controls on the page to reflect the current state of the module...
        /// </summary>
        private void RefreshPage()
        {
            EqlUtil.DebugMessage("SolbemexImportMountPage.RefreshPage > called.");

            // Marks the repopulation as program-made so any commit raised by it is ignored.
            m_lastCaller = caller.program;
            comboBoxVolumes.Items.Clear();
            int nIndex = -1;
            // The list holds every free letter plus the letter this page itself holds (false,
            // matching m_volLabel ignoring case); letters held by other pages are left out.
            foreach (DictionaryEntry entry in WizardBase.m_driveMap)
            {
                if (Convert.ToBoolean(entry.Value))
                {
                    comboBoxVolumes.Items.Add(entry.Key.ToString());
                }
                else if (m_volLabel.Equals(entry.Key.ToString(), StringComparison.CurrentCultureIgnoreCase))
                {
                    nIndex = comboBoxVolumes.Items.Add(entry.Key.ToString());
                }
            }
            EqlUtil.DebugMessage("SolbemexImportMountPage.RefreshPage > Volume Lable = " + m_volLabel);
            // A skipped page claims no letter.
            if (comboBoxVolumes.Items.Count > 0 && !checkBoxSkipVolume.Checked)
            {
                // The combo is sorted, so the index Add returned can shift as later items sort
                // before it (F: added at 0 moves to 1 once D: is added); the loop finds the
                // position again.
                if (nIndex >= 0)
                {
                    EqlUtil.DebugMessage("SolbemexImportMountPage.RefreshPage > Selecting previous selection " + nIndex.ToString());
                    nIndex = 0;
                    foreach (string item in comboBoxVolumes.Items)
                    {
                        if (item.Equals(m_volLabel, StringComparison.CurrentCultureIgnoreCase))
                        {
                            comboBoxVolumes.SelectedIndex = nIndex;
                            break;
                        }
                        nIndex++;
                    }
                }
                else
                {
                    EqlUtil.DebugMessage("SolbemexImportMountPage.RefreshPage > Selecting first item");
                    // The previous letter is no longer available, so the first letter in sorted
                    // order is taken.
                    comboBoxVolumes.SelectedIndex = 0;
                }
                // Claims the selected letter; if nothing was added, m_volLabel keeps its old value
                // and may be empty.
                m_volLabel = comboBoxVolumes.SelectedItem.ToString();
                WizardBase.m_driveMap[m_volLabel] = false;
                EqlUtil.DebugMessage("SolbemexImportMountPage.RefreshPage > selected item is " + m_volLabel);
            }
            if (checkBoxSkipVolume.Checked)
            {
                checkBoxMakeReadWrite.Enabled = false;
                comboBoxVolumes.Enabled = false;
            }
            else
            {
                checkBoxMakeReadWrite.Enabled = true;
                comboBoxVolumes.Enabled = true;
            }
            m_lastCaller = caller.unknown;
        }
        /// <summary>
        /// This function will test whether the page is valid and whether the user can continue...
        /// </summary>
        public override bool WizardPageValid
        {
            get
            {
                if (m_bLoading)
                    return true;


                // Invalid only when the page is not skipped and holds no letter; the message goes
                // to the status line, which is otherwise cleared.
                if (!checkBoxSkipVolume.Checked && (m_volLabel.Length <= 0))
                {
                    WizardBase.StatusText = Resources.MSG_SELECT_VOL_LABEL;
                    return false;
                }

                WizardBase.StatusText = "";
                return true;
            }
        }
    }				//  @class SolbemexImportMountPage
}
