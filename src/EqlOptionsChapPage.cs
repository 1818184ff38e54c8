/*
 * Shows the CHAP credentials kept under the local-machine registry as a tree and lets the user
 * add, change or remove them. The first root stands for the global values on the base key and has
 * one snapshot-access child. Each subkey of the base key becomes another root, with management and
 * snapshot children. Every child is marked "(not set)" with a warning icon when its U or S value
 * is missing. After each successful action the whole tree is rebuilt from the registry.
 * RefreshData does the first build.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;


namespace ValvoRa
{
    public class EqlOptionsChapPage : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Supplies the Dirty flag and the scope node that shows every message and error box on
        /// this page.
        /// </summary>
        private SolbemexOptionsChapPropertyPage m_parent;

        /// <summary>
        /// Image indexes given to the tree nodes: cyleria16 for roots, lock16 for a child whose
        /// credential is set, and warning16 for a child missing one.
        /// </summary>
        public enum ICONS { cyleria16 = 0, warning16 = 1, lock16 = 2 };

        private System.Windows.Forms.GroupBox passwordsGroupBox;
        private System.Windows.Forms.Button modifyButton;
        private System.Windows.Forms.Button deleteButton;
        private System.Windows.Forms.TreeView passwordTree;
        private System.Windows.Forms.Button addGroupButton;
        private System.Windows.Forms.Label passwordTreeLabel;
        private void InitializeComponent() {
			this.passwordsGroupBox = new System.Windows.Forms.GroupBox();
			this.addGroupButton = new System.Windows.Forms.Button();
			this.passwordTree = new System.Windows.Forms.TreeView();
			this.passwordTreeLabel = new System.Windows.Forms.Label();
			this.deleteButton = new System.Windows.Forms.Button();
			this.modifyButton = new System.Windows.Forms.Button();
			this.passwordsGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// passwordsGroupBox
			// 
			this.passwordsGroupBox.Controls.Add(this.addGroupButton);
			this.passwordsGroupBox.Controls.Add(this.passwordTree);
			this.passwordsGroupBox.Controls.Add(this.passwordTreeLabel);
			this.passwordsGroupBox.Controls.Add(this.deleteButton);
			this.passwordsGroupBox.Controls.Add(this.modifyButton);
			this.passwordsGroupBox.Location = new System.Drawing.Point(8, 8);
			this.passwordsGroupBox.Name = "passwordsGroupBox";
			this.passwordsGroupBox.Size = new System.Drawing.Size(376, 280);
			this.passwordsGroupBox.TabIndex = 6;
			this.passwordsGroupBox.TabStop = false;
			this.passwordsGroupBox.Text = global::ValvoRa.Properties.Resources.TITLE_CHAP_CRED;
			// 
			// addGroupButton
			// 
			this.addGroupButton.Location = new System.Drawing.Point(264, 48);
			this.addGroupButton.Name = "addGroupButton";
			this.addGroupButton.Size = new System.Drawing.Size(104, 24);
			this.addGroupButton.TabIndex = 7;
			this.addGroupButton.Text = global::ValvoRa.Properties.Resources.LBL_CHAP_ADD_GRP;
			this.addGroupButton.Click += new System.EventHandler(this.OnClickAddGroup);
			// 
			// passwordTree
			// 
			this.passwordTree.ImageIndex = -1;
			this.passwordTree.Location = new System.Drawing.Point(8, 48);
			this.passwordTree.Name = "passwordTree";
			this.passwordTree.SelectedImageIndex = -1;
			this.passwordTree.Size = new System.Drawing.Size(248, 224);
			this.passwordTree.TabIndex = 6;
			this.passwordTree.DoubleClick += new System.EventHandler(this.OnClickModify);
			this.passwordTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnSelect);
			// 
			// passwordTreeLabel
			// 
			this.passwordTreeLabel.Location = new System.Drawing.Point(8, 24);
			this.passwordTreeLabel.Name = "passwordTreeLabel";
			this.passwordTreeLabel.Size = new System.Drawing.Size(352, 16);
			this.passwordTreeLabel.TabIndex = 4;
			this.passwordTreeLabel.Text = global::ValvoRa.Properties.Resources.LBL_CHAP_PS_ACCESS;
			// 
			// deleteButton
			// 
			this.deleteButton.Location = new System.Drawing.Point(264, 248);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(104, 24);
			this.deleteButton.TabIndex = 3;
			this.deleteButton.Text = global::ValvoRa.Properties.Resources.LBL_CHAP_DEL_GRP;
			this.deleteButton.Click += new System.EventHandler(this.OnClickDelete);
			// 
			// modifyButton
			// 
			this.modifyButton.Location = new System.Drawing.Point(264, 80);
			this.modifyButton.Name = "modifyButton";
			this.modifyButton.Size = new System.Drawing.Size(104, 24);
			this.modifyButton.TabIndex = 2;
			this.modifyButton.Text = global::ValvoRa.Properties.Resources.LBL_CHAP_MOD_GRP;
			this.modifyButton.Click += new System.EventHandler(this.OnClickModify);
			// 
			// EqlOptionsChapPage
			// 
			this.Controls.Add(this.passwordsGroupBox);
			this.Name = "EqlOptionsChapPage";
			this.Size = new System.Drawing.Size(400, 300);
			this.passwordsGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
        public EqlOptionsChapPage(SolbemexOptionsChapPropertyPage parent) : base()
        {
            // This call is required by the Win Form Designer.
            InitializeComponent();

            m_parent = parent;
            // The tree gets focus first because the buttons act on its selection.
            this.ActiveControl = passwordTree;
        }

        /// <summary>
        /// Rebuilds the tree from nothing. The Tag values set here are what the handlers read back.
        /// A root's Tag is its group name, or the global resource string. A child's Tag is the name
        /// of its subkey, or LBL_SNAP_ACCESS for the global child.
        /// </summary>
        private void BuildPasswordTree()
        {
            Cursor.Current = Cursors.WaitCursor;
            
            passwordTree.BeginUpdate();
            passwordTree.Nodes.Clear();
            
            RegistryKey baseKey = null;
            try {
                // CreateSubKey makes sure the base key exists even before any credential has been
                // saved. The global U and S values sit directly on this key.
                baseKey = Registry.LocalMachine.CreateSubKey(EqlSettings.s_chapRegistryKey);
                
                TreeNode globalNode = new TreeNode(global::ValvoRa.Properties.Resources.GLOBAL_SNAP_ACCESS, (int)EqlOptionsChapPage.ICONS.cyleria16, (int)EqlOptionsChapPage.ICONS.cyleria16);
                globalNode.Tag = global::ValvoRa.Properties.Resources.GLOBAL_SNAP_ACCESS;
                passwordTree.Nodes.Add(globalNode);
                
                TreeNode snapNode = new TreeNode(global::ValvoRa.Properties.Resources.LBL_GLOBAL_SNAP_ACCESS_MENU, (int)EqlOptionsChapPage.ICONS.lock16,(int)EqlOptionsChapPage.ICONS.lock16);
                // A credential counts as set only when both values are present. If just one of
                // them is missing, the node is flagged.
                if (baseKey.GetValue("U") == null || baseKey.GetValue("S") == null) {
                    snapNode.Text += " (not set)";
                    snapNode.ImageIndex = snapNode.SelectedImageIndex = (int)EqlOptionsChapPage.ICONS.warning16;
                }
                snapNode.Tag = global::ValvoRa.Properties.Resources.LBL_SNAP_ACCESS;
                globalNode.Nodes.Add(snapNode);
                
                // Every subkey is treated as a group, whatever it contains.
                foreach(string groupName in baseKey.GetSubKeyNames()) {
                    TreeNode groupNode = new TreeNode(groupName, (int)EqlOptionsChapPage.ICONS.cyleria16, (int)EqlOptionsChapPage.ICONS.cyleria16);
                    groupNode.Tag = groupName;
                    passwordTree.Nodes.Add(groupNode);
                                       
                    // The group key is opened writable because the CreateSubKey calls below add
                    // empty management and snapshot subkeys when they are absent. So building the
                    // tree can write to the registry.
                    RegistryKey groupKey = baseKey.OpenSubKey(groupName, true);
                    RegistryKey manageKey = groupKey.CreateSubKey(EqlSettings.s_managementKey);
                    
                    TreeNode manageNode = new TreeNode(global::ValvoRa.Properties.Resources.LBL_MGMT_ACCESS_MENU, (int)EqlOptionsChapPage.ICONS.lock16, (int)EqlOptionsChapPage.ICONS.lock16);
                    if (manageKey.GetValue("U") == null || manageKey.GetValue("S") == null) {
                        manageNode.Text += " (not set)";
                        manageNode.ImageIndex = manageNode.SelectedImageIndex = (int)EqlOptionsChapPage.ICONS.warning16;
                    }
                    manageNode.Tag = EqlSettings.s_managementKey;
                    groupNode.Nodes.Add(manageNode);
                    
                    RegistryKey snapKey = groupKey.CreateSubKey(EqlSettings.s_snapshotsKey);
                    
                    TreeNode snapsNode = new TreeNode(global::ValvoRa.Properties.Resources.LBL_SNAPSHOT_ACCESS_MENU, (int)EqlOptionsChapPage.ICONS.lock16,(int)EqlOptionsChapPage.ICONS.lock16);
                    if (snapKey.GetValue("U") == null || snapKey.GetValue("S") == null) {
                        snapsNode.Text += " (not set)";
                        snapsNode.ImageIndex = snapsNode.SelectedImageIndex = (int)EqlOptionsChapPage.ICONS.warning16;
                    }
                    snapsNode.Tag = EqlSettings.s_snapshotsKey;
                    groupNode.Nodes.Add(snapsNode);
                    snapKey.Close();
                    manageKey.Close();
                    groupKey.Close();
                }
            } 
            catch (Exception ex) {
                // One error box is shown for any failure. The tree keeps the nodes that were added
                // before the failure.
                m_parent.m_parentScopeNode.ShowErrorMsg(global::ValvoRa.Properties.Resources.MSG_ERR_GET_PASSWD, ex);
            }
            finally {
                if (baseKey != null) baseKey.Close();
                // This runs on success and on failure, so the tree is always redrawn and the wait
                // cursor is always cleared.
                passwordTree.ExpandAll();
                passwordTree.EndUpdate();
                Cursor.Current = Cursors.Default;
            }

            // Clearing the nodes can drop the selection, so the buttons are re-evaluated against
            // whatever is selected now.
            UpdateControls();
        }
        
        private void OnSelect(object sender, TreeViewEventArgs e)
        {
            UpdateControls();
        }
        
        private void UpdateControls()
        {
            TreeNode selectedNode = passwordTree.SelectedNode;
            // Modify applies only to a credential node, which is a child, and Delete only to a
            // group node, which is a root. With nothing selected, both buttons are off.
            modifyButton.Enabled = (selectedNode != null) && (selectedNode.Parent != null);
            deleteButton.Enabled = (selectedNode != null) && (selectedNode.Parent == null);
        }
        
        private void OnClickAddGroup(object sender, System.EventArgs e)
        {
            EqlChapDialog dialog = new EqlChapDialog(null, EqlSettings.s_managementKey);
            DialogResult result = EqlSettings.s_snapIn.Console.ShowDialog(dialog);
            
            // A cancelled dialog leaves the tree as it was.
            if (result == DialogResult.OK) {
                BuildPasswordTree();
            }
        }
        
        private void OnClickModify(object sender, System.EventArgs e)
        {
            TreeNode selectedNode = passwordTree.SelectedNode;
            if (selectedNode != null && selectedNode.Parent != null) {
                TreeNode groupNode = selectedNode.Parent;
                // The parent's Tag and the child's Tag together identify the registry location the
                // dialog edits. The tree is rebuilt whatever the dialog returns.
                EqlChapDialog dialog = new EqlChapDialog((string)groupNode.Tag, (string)selectedNode.Tag);
                EqlSettings.s_snapIn.Console.ShowDialog(dialog);
                BuildPasswordTree();
            }
        }
        
        private void OnClickDelete(object sender, System.EventArgs e)
        {
            TreeNode selectedNode = passwordTree.SelectedNode;
            if (selectedNode != null) {
                // A selected child stands for its whole group. For example, selecting the
                // management node under group G1 deletes all of G1.
                TreeNode groupNode = (selectedNode.Parent != null) ? selectedNode.Parent : selectedNode;
                if (m_parent.m_parentScopeNode.ShowMessage(global::ValvoRa.Properties.Resources.MSG_DEL_ALL_CRED + groupNode.Tag + "?", global::ValvoRa.Properties.Resources.TITLE_DEL_ALL_CRED, MessageBoxButtons.YesNo) != DialogResult.Yes) return;
                
                RegistryKey baseKey = null;
                try {
                    baseKey = Registry.LocalMachine.OpenSubKey(EqlSettings.s_chapRegistryKey, true);
                    // The global root removes only the S and U values from the base key and leaves
                    // the group subkeys alone. DeleteValue throws when a value is missing, so
                    // removing unset global credentials ends in the error box.
                    if (groupNode.Tag.Equals(global::ValvoRa.Properties.Resources.GLOBAL_SNAP_ACCESS)) {
                        baseKey.DeleteValue("S");
                        baseKey.DeleteValue("U");
                    } else {
                        baseKey.DeleteSubKeyTree((string)groupNode.Tag);
                    }
                    BuildPasswordTree();
                } catch (Exception ex) {
                    m_parent.m_parentScopeNode.ShowErrorMsg(global::ValvoRa.Properties.Resources.MSG_ERR_DEL_GRP_PASSWD, ex);
                } finally {
                    if (baseKey != null) baseKey.Close();
                }
            }
        }
        
        /// <summary>
        /// Building the tree reads straight from the registry, so afterwards the page matches the
        /// stored state and is marked clean.
        /// </summary>
        public void RefreshData(SolbemexScopeNode scopeNode)
        {
            BuildPasswordTree();
            m_parent.Dirty = false;
        }
        
        /// <summary>
        /// Dialogs and deletes change the registry directly, so there is nothing left to write here
        /// beyond clearing Dirty.
        /// </summary>
        public void UpdateData(SolbemexScopeNode scopeNode)
        {
            m_parent.Dirty = false;
        }
        
        public bool CanApplyChanges()
        {
            return true;
        }
        
    }
}
