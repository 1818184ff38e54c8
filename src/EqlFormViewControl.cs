/*
 * Shows rows of text in a details-mode list view inside a management console form view, and lets
 * the user copy the selected rows. Callers define columns with AddColumn or SetColumn, fill rows
 * with AddProperty, AddWarning or AddError, and empty the rows with RefreshData. Initialize binds
 * the control to its parent SolbemexFormView and puts one action, tagged "CopyToClipboard", in the
 * actions pane. Selection changes pass the selected rows, as tab-separated text, into the parent's
 * SelectionData. Right-clicks ask the parent to show a context menu. Both handlers use the parent,
 * so Initialize must run before them; their exceptions are caught and logged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using System.Text;
using System.Drawing;

namespace ValvoRa {
    public class EqlFormViewControl : UserControl, IFormViewControl {

        /// <summary>
        /// Parent view, set in Initialize; it is null until then, so the mouse and selection
        /// handlers throw there and only log the error.
        /// </summary>
        private SolbemexFormView m_eqlFormView;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView m_listView;
        private System.Windows.Forms.PictureBox pictureBox1;

        public EqlFormViewControl() {
            InitializeComponent();

            // Fill docking lets the control cover its host pane; the list view is anchored on all
            // four sides, so it grows with it.
            Dock = DockStyle.Fill;
            m_listView.View = View.Details; 
            // Shared image list; the ImageIndex that AddProperty sets indexes into this list.
            m_listView.SmallImageList = EqlRequestor.s_iconImageList;
        }


        /// <summary>
        /// Existing actions are cleared first, so a second call leaves one copy action rather than
        /// two.
        /// </summary>
        void IFormViewControl.Initialize(FormView parentFormView) {

            // The cast fails unless the parent view is an SolbemexFormView.
            m_eqlFormView = ((SolbemexFormView)parentFormView);

            // Add the Copy to Clipboard action
            m_eqlFormView.SelectionData.ActionsPaneItems.Clear();

            //add the action groups
            m_eqlFormView.SelectionData.ActionsPaneItems.Add(
                new Microsoft.ManagementConsole.Action(Properties.Resources.ACT_COPY_CLIPBOARD,
                                                       Properties.Resources.DESC_COPY_CLIPBOARD,
                                                       (int)ICONS.copy16, // Custom (not SDK)
                                                       "CopyToClipboard"));


            return;
        }


        /// <summary>
        /// Copies selected lines to Clipboard
        /// </summary>
        public void CopyToClipboard() {

            try {

                // With nothing selected the user gets a message and the clipboard is left as it
                // was.
                if (m_listView.SelectedItems.Count == 0) {
                    MessageBox.Show(Properties.Resources.MSG_ERR_COPY_CLIPBOARD);
                }
                else {
                    // Any exception from setting the clipboard is caught below and only logged.
                    Clipboard.SetText(GetSelectedItems(), TextDataFormat.Text);
                }
            }
            catch (Exception e) {
                EqlUtil.DebugMessage("CopyToClipboard > Exception caught. " + e);
            }
        }


        /// <summary>
        /// Returns selected rows from listView as text
        /// </summary>
        private string GetSelectedItems() {
            // An empty string is returned when there is no list view or selection collection.
            if ((m_listView == null) || (m_listView.SelectedItems == null)) return "";

            StringBuilder clip = new StringBuilder();
            // The header line has each column name followed by a tab, then comes a blank line,
            // then one line per selected row. Columns "Name" and "Value" with one row "Size"/"10"
            // give "Name\tValue\t\r\n\r\nSize\t10\t\r\n".
            foreach (ColumnHeader header in m_listView.Columns) {
                clip.Append(header.Text + "\t");
            }
            clip.Append("\r\n" + "\r\n"); //extra line for easier read

            foreach (ListViewItem item in m_listView.SelectedItems) {
                // SubItems[0] holds the item's own text, so the row's first column comes first;
                // rows with fewer sub-items give fewer cells and are not padded.
                foreach (ListViewItem.ListViewSubItem subItem in item.SubItems) {
                    clip.Append(subItem.Text + "\t");
                }
                clip.Append("\r\n");
            }

            return clip.ToString();
        }



        
        private void m_listView_MouseClick(object sender, MouseEventArgs e) {

            try {
                if (e.Button == MouseButtons.Right) {
                    bool item_selected = false;
                    // if user click on item then display context menu
                    ListViewItem point_list_item = m_listView.GetItemAt(e.X, e.Y);
                    // A right-click counts as on a selection only when the row under the pointer
                    // is already selected; empty space or an unselected row gives false.
                    if ((point_list_item == null) || (point_list_item.Selected == false)) {
                        // No item
                        item_selected = false;
                    }
                    else {
                        // item is selected
                        item_selected = true;
                    }

                    // The click point is in list view client coordinates and is converted to
                    // screen coordinates for the menu.
                    m_eqlFormView.ShowContextMenu(m_listView.PointToScreen(e.Location), item_selected);
                }
            }
            catch (Exception ex) {
                EqlUtil.DebugMessage("m_listView_MouseClick > Exception caught. " + ex);
            }
        }


        private void m_listView_SelectedIndexChanged(object sender, EventArgs e) {

            try {
                // An empty selection clears the parent's selection data, so no stale row text
                // stays behind.
                if (m_listView.SelectedItems.Count == 0) {
                    m_eqlFormView.SelectionData.Clear();
                }
                else {
                    // The second argument indicates if the selection holds multiple items ('true') or a single item ('false')
                    m_eqlFormView.SelectionData.Update(GetSelectedItems(), (m_listView.SelectedItems.Count > 1), null, null);
                    // The display name is set after Update, on the selection data just filled.
                    m_eqlFormView.SelectionData.DisplayName = Properties.Resources.TITLE_VIEW_ACTIONS;
                }
            }
            catch (Exception ex) {
                EqlUtil.DebugMessage("m_listView_SelectedIndexChanged > Exception caught. " + ex);
            }
        }


        /// <summary>
        /// Only the rows are removed; columns stay, so calling AddColumn again after this adds
        /// further columns.
        /// </summary>
        public void RefreshData() {
            m_listView.Items.Clear();
        }

        /// <summary>
        /// Columns are appended, so their order is the order of the calls.
        /// </summary>
        public void AddColumn(string columnHeader, int width) {
            ColumnHeader column = new ColumnHeader();
            column.Text = columnHeader;
            column.Width = width;
            m_listView.Columns.Add(column);
        }


        public void SetColumn(int index, string columnHeader, int width) {
            // An index past the last column is ignored without an error.
            if (m_listView.Columns.Count <= index) {
                return;
            }
            m_listView.Columns[index].Text = columnHeader;
            m_listView.Columns[index].Width = width;
        }

        public void AddProperty(string prop, string value) {
            ListViewItem item = new ListViewItem();
            item.Text = prop;
            // A null value adds no cell, so the row shows only its first column.
            if (value != null)
                item.SubItems.Add(value);
            m_listView.Items.Add(item);
        }


        public void AddProperty(int iconIndex, string name, string val1, string val2) {
            ListViewItem item = new ListViewItem();
            // An icon index of -1 leaves the row without an image.
            if (iconIndex != -1) {
                item.ImageIndex = iconIndex;
            }
            item.Text = name;
            // Null values are skipped rather than left blank, so later values move left; val1 null
            // and val2 "x" puts "x" in the second column.
            if (val1 != null)
                item.SubItems.Add(val1);
            if (val2 != null)
                item.SubItems.Add(val2);
            m_listView.Items.Add(item);
        }

        public void AddProperty(int iconIndex, string name, string val1, string val2, string val3, string val4) {
            ListViewItem item = new ListViewItem();
            if (iconIndex != -1) {
                item.ImageIndex = iconIndex;
            }
            item.Text = name;
            if (val1 != null)
                item.SubItems.Add(val1);
            if (val2 != null)
                item.SubItems.Add(val2);
            if (val3 != null)
                item.SubItems.Add(val3);
            if (val4 != null)
                item.SubItems.Add(val4);
            m_listView.Items.Add(item);
        }

        public void AddProperty(int iconIndex, string name, string val1, string val2, string val3, string val4, string val5) {
            ListViewItem item = new ListViewItem();
            if (iconIndex != -1) {
                item.ImageIndex = iconIndex;
            }
            item.Text = name;
            if (val1 != null)
                item.SubItems.Add(val1);
            if (val2 != null)
                item.SubItems.Add(val2);
            if (val3 != null)
                item.SubItems.Add(val3);
            if (val4 != null)
                item.SubItems.Add(val4);
            if (val5 != null)
                item.SubItems.Add(val5);
            m_listView.Items.Add(item);
        }


        public void AddProperty(int iconIndex, string prop, string value) {
            ListViewItem item = new ListViewItem();
            if (iconIndex != -1) {
                item.ImageIndex = iconIndex;
            }
            item.Text = prop;
            if (value != null)
                item.SubItems.Add(value);
            m_listView.Items.Add(item);
        }

        public void AddProperty(int iconIndex, string prop) {
            ListViewItem item = new ListViewItem();
            if (iconIndex != -1) {
                item.ImageIndex = iconIndex;
            }
            item.Text = prop;
            m_listView.Items.Add(item);
        }

        /// <summary>
        /// The row is labelled with the resource warning text and drawn in orange, with the message
        /// in the second column.
        /// </summary>
        public void AddWarning(string value) {
            ListViewItem item = new ListViewItem();
            item.ForeColor = Color.Orange;
            item.Text = Properties.Resources.MSG_WARNING;
            if (value != null)
                item.SubItems.Add(value);
            m_listView.Items.Add(item);
        }

        /// <summary>
        /// Same as AddWarning but with the resource error label in red.
        /// </summary>
        public void AddError(string value) {
            ListViewItem item = new ListViewItem();
            item.ForeColor = Color.Red;
            item.Text = Properties.Resources.MSG_ERROR;
            if (value != null)
                item.SubItems.Add(value);
            m_listView.Items.Add(item);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Releases the components container when one exists, then lets the base class dispose
            // the child controls.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the list view is anchored on all sides and the logo picture is anchored
        /// to the bottom-right corner below it.
        /// </summary>
        private void InitializeComponent() {
            this.m_listView = new System.Windows.Forms.ListView();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_listView
            // 
            this.m_listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_listView.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_listView.FullRowSelect = true;
            this.m_listView.GridLines = true;
            this.m_listView.Location = new System.Drawing.Point(16, 17);
            this.m_listView.Name = "m_listView";
            this.m_listView.Size = new System.Drawing.Size(245, 172);
            this.m_listView.TabIndex = 1;
            this.m_listView.UseCompatibleStateImageBehavior = false;
            this.m_listView.View = System.Windows.Forms.View.Details;
            this.m_listView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.m_listView_MouseClick);
            this.m_listView.SelectedIndexChanged += new System.EventHandler(this.m_listView_SelectedIndexChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = global::ValvoRa.Properties.InternalResources.solbemex_logo_horizontal;
            this.pictureBox1.Location = new System.Drawing.Point(73, 195);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(188, 61);
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // EqlFormViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.m_listView);
            this.Margin = new System.Windows.Forms.Padding(3, 3, 3, 17);
            this.Name = "EqlFormViewControl";
            this.Size = new System.Drawing.Size(275, 258);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }

}
