using System;
using System.Windows.Forms;

namespace ValvoRa
{
    /// <summary>
    /// Options page for the Virtual Disk Service setting EqlSettings holds: whether VDS is
    /// restarted on error. It reports edits to its parent through the Dirty property.
    /// </summary>
    public class SolbemexOptionsVdsPage : UserControl
    {
        private SolbemexOptionsVdsProviderPropertyPage m_parent;
        private CheckBox checkBoxRestartVds;

        private void InitializeComponent()
        {
            this.checkBoxRestartVds = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // checkBoxRestartVds
            // 
            this.checkBoxRestartVds.AutoSize = true;
            this.checkBoxRestartVds.Location = new System.Drawing.Point(20, 20);
            this.checkBoxRestartVds.Name = "checkBoxRestartVds";
            this.checkBoxRestartVds.Size = new System.Drawing.Size(250, 17);
            this.checkBoxRestartVds.TabIndex = 0;
            this.checkBoxRestartVds.Text = "Restart the Virtual Disk Service on error.";
            this.checkBoxRestartVds.UseVisualStyleBackColor = true;
            this.checkBoxRestartVds.CheckedChanged += new System.EventHandler(this.checkBoxRestartVds_CheckedChanged);
            // 
            // SolbemexOptionsVdsPage
            // 
            this.Controls.Add(this.checkBoxRestartVds);
            this.Name = "SolbemexOptionsVdsPage";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// m_parent is set before InitializeComponent because the designer code wires a change
        /// handler that reads it.
        /// </summary>
        public SolbemexOptionsVdsPage(SolbemexOptionsVdsProviderPropertyPage parent)
        {
            m_parent = parent;
            InitializeComponent();
        }

        /// <summary>
        /// Loads the current setting into the control and marks the page as unchanged.
        /// </summary>
        public void RefreshData(SolbemexScopeNode scopeNode)
        {
            checkBoxRestartVds.Checked = EqlSettings.s_restartVdsOnError;
            m_parent.Dirty = false;
        }

        /// <summary>
        /// Copies the control value into the settings, persists them and clears Dirty.
        /// </summary>
        public void UpdateData(SolbemexScopeNode scopeNode)
        {
            EqlSettings.s_restartVdsOnError = checkBoxRestartVds.Checked;
            EqlSettings.SaveSettings();
            m_parent.Dirty = false;
        }

        public bool CanApplyChanges()
        {
            return true;
        }

        private void checkBoxRestartVds_CheckedChanged(object sender, EventArgs e)
        {
            if (m_parent != null && m_parent.Initialized)
            {
                m_parent.Dirty = true;
            }
        }
    }
}
