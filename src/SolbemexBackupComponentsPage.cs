using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValvoRa
{
	public class SolbemexBackupComponentsPage : SolbemexWizardPage
	{
		private System.Windows.Forms.ColumnHeader Component;
		private System.Windows.Forms.ColumnHeader Files;
		private System.Windows.Forms.ColumnHeader Comment;

		private System.Windows.Forms.ColumnHeader Writer;
		private System.Windows.Forms.TreeView componentTree;
		private System.Windows.Forms.TreeView volumeTree;
		private System.Windows.Forms.Label componentLabel;
		private System.Windows.Forms.Label volumeLabel;
		private System.Windows.Forms.Label providerLabel;

		private SolbemexSnapIn m_snapin;
		private EqlCollection m_collection;

		/// <summary>
		/// While true, both check handlers return at once, so code that sets Checked on nodes does
		/// not trigger another read and update pass. It is set only around the code that changes
		/// nodes.
		/// </summary>
		private volatile bool settingData = false;

		public SolbemexBackupComponentsPage(SolbemexSnapIn snapin, EqlCollection collection)
		{
			m_snapin = snapin;
			m_collection = collection;

			InitializeComponent();
		}

		#region InitializeComponent
		private void InitializeComponent()
		{
			this.Component = new System.Windows.Forms.ColumnHeader();
			this.Files = new System.Windows.Forms.ColumnHeader();
			this.Writer = new System.Windows.Forms.ColumnHeader();
			this.Comment = new System.Windows.Forms.ColumnHeader();
			this.componentTree = new System.Windows.Forms.TreeView();
			this.volumeTree = new System.Windows.Forms.TreeView();
			this.componentLabel = new System.Windows.Forms.Label();
			this.volumeLabel = new System.Windows.Forms.Label();
			this.providerLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pictWizLogo
			// 
			this.pictWizLogo.Name = "pictWizLogo";
			// 
			// lblExpandedDescription
			// 
			this.lblExpandedDescription.Name = "lblExpandedDescription";
			this.lblExpandedDescription.Size = new System.Drawing.Size(320, 16);
			this.lblExpandedDescription.Text = global::ValvoRa.Properties.Resources.DESC_SELECT_COMP;
			// 
			// lblPageCaption
			// 
			this.lblPageCaption.Name = "lblPageCaption";
			this.lblPageCaption.Text = global::ValvoRa.Properties.Resources.LBL_PAGE_COMP;
			// 
			// Writer
			// 
			this.Writer.Text = global::ValvoRa.Properties.Resources.LBL_PAGE_NAME;
			this.Writer.Width = 100;
			// 
			// Comment
			// 
			this.Comment.Text = global::ValvoRa.Properties.Resources.LBL_PAGE_COMMENT;
			this.Comment.Width = 300;
			// 
			// componentTree
			// 
			this.componentTree.CheckBoxes = true;
			this.componentTree.ImageIndex = -1;
			this.componentTree.Indent = 19;
			this.componentTree.Location = new System.Drawing.Point(0, 88);
			this.componentTree.Name = "componentTree";
			this.componentTree.SelectedImageIndex = -1;
			this.componentTree.Size = new System.Drawing.Size(240, 224);
			this.componentTree.TabIndex = 5;
			this.componentTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterCheck);
			this.componentTree.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeCheck);
			// 
			// volumeTree
			// 
			this.volumeTree.CheckBoxes = true;
			this.volumeTree.ImageIndex = -1;
			this.volumeTree.Indent = 19;
			this.volumeTree.Location = new System.Drawing.Point(248, 88);
			this.volumeTree.Name = "volumeTree";
			this.volumeTree.SelectedImageIndex = -1;
			this.volumeTree.Size = new System.Drawing.Size(240, 224);
			this.volumeTree.TabIndex = 7;
			this.volumeTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterCheck);
			this.volumeTree.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeCheck);
			// 
			// componentLabel
			// 
			this.componentLabel.Location = new System.Drawing.Point(0, 72);
			this.componentLabel.Name = "componentLabel";
			this.componentLabel.Size = new System.Drawing.Size(232, 16);
			this.componentLabel.TabIndex = 8;
			this.componentLabel.Text = global::ValvoRa.Properties.Resources.LBL_PAGE_APP;
			// 
			// volumeLabel
			// 
			this.volumeLabel.Location = new System.Drawing.Point(248, 72);
			this.volumeLabel.Name = "volumeLabel";
			this.volumeLabel.Size = new System.Drawing.Size(240, 16);
			this.volumeLabel.TabIndex = 9;
			this.volumeLabel.Text = global::ValvoRa.Properties.Resources.LBL_PAGE_VOL;
			// 
			// providerLabel
			// 
			this.providerLabel.Location = new System.Drawing.Point(0, 320);
			this.providerLabel.Name = "providerLabel";
			this.providerLabel.Size = new System.Drawing.Size(488, 16);
			this.providerLabel.TabIndex = 10;
			// 
			// SolbemexBackupComponentsPage
			// 
			this.Controls.Add(this.providerLabel);
			this.Controls.Add(this.volumeLabel);
			this.Controls.Add(this.componentLabel);
			this.Controls.Add(this.volumeTree);
			this.Controls.Add(this.componentTree);
			this.Name = "SolbemexBackupComponentsPage";
			this.Size = new System.Drawing.Size(496, 336);
			this.Load += new System.EventHandler(this.OnLoad);
			this.Controls.SetChildIndex(this.componentTree, 0);
			this.Controls.SetChildIndex(this.volumeTree, 0);
			this.Controls.SetChildIndex(this.componentLabel, 0);
			this.Controls.SetChildIndex(this.volumeLabel, 0);
			this.Controls.SetChildIndex(this.providerLabel, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private void OnLoad(object sender, System.EventArgs e)
		{
			BuildComponentTree();
			BuildVolumeTree();

			// Display the provider
			providerLabel.Text = global::ValvoRa.Properties.Resources.LBL_PAGE_PROV + EqlRequestor.DumpProviderName(m_collection.m_providerId);

			// Components must be read into the collection before the volume tree is updated,
			// because the required volumes are derived from the collection's components.
			ReadComponentList();

			// Let the requestor figure out which volumes are required
			UpdateVolumeTree();
			// This read comes after the update so that volumes checked automatically are counted
			// too.
			ReadVolumeList();

			// This runs last so that WizardPageValid sees the final volume list.
			FirePageChange();
		}


		#region Writer Treeview routines
		private void BuildComponentTree()
		{
			Cursor.Current = Cursors.WaitCursor;
			settingData = true;
			componentTree.BeginUpdate();
			componentTree.Nodes.Clear();

			// Fill the tree with the writers reported by VSS
			// and their components
			ArrayList writers = EqlRequestor.WritersReportedByVSS;
			foreach (EqlWriter writer in writers)
			{
				// The components of a hidden writer never appear, so they cannot be selected on
				// this page.
				if (writer.m_hideWriter)
					continue;

				TreeNode writerNode = CreateWriterNode(writer);
				componentTree.Nodes.Add(writerNode);

				// Add the component here
				foreach (EqlComponent component in writer.m_components)
				{
					TreeNode parentNode = writerNode;

					// Add fake logical path nodes, if they exist
					if (component.m_logicalPath != null && component.m_logicalPath.Length > 0)
					{
						// Components that share a path prefix share the folder nodes. For example,
						// "A\B" and "A\C" both hang under a single "A" node with children "B" and
						// "C".
						string[] subPaths = component.m_logicalPath.Split('\\');

						foreach (string name in subPaths)
						{
							// Any existing child whose Name or Text equals the segment is reused
							// as the parent, including a component or writer node.
							TreeNode subPathNode = FindChildNode(parentNode, name);
							if (subPathNode == null)
							{
								subPathNode = CreateFolderNode(name);
								parentNode.Nodes.Add(subPathNode);
							}

							parentNode = subPathNode;
						}
					}

					TreeNode componentNode = CreateComponentNode(component);
					parentNode.Nodes.Add(componentNode);
				}
			}

			componentTree.ExpandAll();
			componentTree.EndUpdate();
			Cursor.Current = Cursors.Default;
			settingData = false;
		}
		#endregion

		#region Volume Treeview routines
		private void BuildVolumeTree()
		{
			Cursor.Current = Cursors.WaitCursor;
			settingData = true;
			volumeTree.BeginUpdate();
			volumeTree.Nodes.Clear();

			// Fill the tree with a list of candidate volumes from the list
			// provided by the requestor
			ArrayList availableVolumes = EqlRequestor.Volumes;
			foreach (SolbemexVolume volume in availableVolumes)
			{
				TreeNode volumeNode = CreateVolumeNode(volume);
				volumeTree.Nodes.Add(volumeNode);

				// Add the mount points here
				foreach (SolbemexVolume mountPoint in volume.m_mountPoints)
				{
					TreeNode mountNode = CreateVolumeNode(mountPoint);
					volumeNode.Nodes.Add(mountNode);
				}
			}

			volumeTree.ExpandAll();
			volumeTree.EndUpdate();
			Cursor.Current = Cursors.Default;
			settingData = false;
		}

		private TreeNode CreateVolumeNode(SolbemexVolume volume)
		{
			TreeNode vol = new TreeNode();
			vol.Tag = volume;
			vol.ImageIndex = vol.SelectedImageIndex = volume.m_imageIndex;

			if (EqlRequestor.IsVolumeSupported(volume.m_volumeName, m_collection.m_providerId))
			{
				vol.Text = volume.Label;
				vol.ForeColor = Color.Black;
				// The check state is restored from the collection, so earlier selections show
				// again when the page is rebuilt.
				vol.Checked = m_collection.Volumes.Contains(volume);
			}
			else
			{
				vol.Text = volume.Label + global::ValvoRa.Properties.Resources.LBL_PAGE_COPY_NO_SUPP;
				vol.ForeColor = Color.Gray;
				// An unsupported volume always starts unchecked, even if the collection holds it.
				vol.Checked = false;
			}

			return vol;
		}
		#endregion

		#region CreateWriterNode
		private TreeNode CreateWriterNode(EqlWriter writer)
		{
			TreeNode comp = new TreeNode();
			comp.Tag = writer;
			comp.ImageIndex = comp.SelectedImageIndex = writer.ImageIndex;

			if (writer.m_selectableForBackup)
			{
				comp.Text = writer.Label;
				comp.ForeColor = Color.Black;
				comp.Checked = m_collection.Writers.Contains(writer);
			}
			else
			{
				comp.Text = writer.Label + global::ValvoRa.Properties.Resources.LBL_PAGE_COMP_DNE;
				comp.ForeColor = Color.Gray;
				comp.Checked = false;
			}

			return comp;
		}
		#endregion

		#region CreateFolderNode
		private TreeNode CreateFolderNode(string folder)
		{
			// Folder nodes are Gray, so the user can never check them. Because of that, the casts
			// in ReadComponentList never reach their string Tag.
			TreeNode node = new TreeNode();
			node.Tag = folder;
			node.ImageIndex = node.SelectedImageIndex = 1;
			node.Text = folder;
			node.ForeColor = Color.Gray;
			node.Checked = false;

			return node;
		}
		#endregion

		#region FindChildNode
		private TreeNode FindChildNode(TreeNode parentNode, string name)
		{
			foreach (TreeNode node in parentNode.Nodes)
			{
				if (node.Tag is EqlObject && name.Equals(((EqlObject)node.Tag).Name))
					return node;

				if (name.Equals(node.Text))
					return node;
			}

			return null;
		}
		#endregion

		#region CreateComponentNode
		private TreeNode CreateComponentNode(EqlComponent component)
		{
			TreeNode comp = new TreeNode();
			comp.Tag = component;
			comp.ImageIndex = comp.SelectedImageIndex = component.ImageIndex;

			if (component.SupportsAnyTypeOfShadowCopy)
			{
				comp.Text = component.Label;
				comp.ForeColor = Color.Black;
				comp.Checked = m_collection.Components.Contains(component);
			}
			else
			{
				comp.Text = component.Label + global::ValvoRa.Properties.Resources.LBL_PAGE_NOT_SELECT;
				comp.ForeColor = Color.Gray;
				comp.Checked = false;
			}

			return comp;
		}
		#endregion

		#region Treeview Events
		//
		// Since the writers are listed separately from their
		// components, we can recieve after-check events from both
		// treeviews. Sort this mess out here.
		//
		private void OnAfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Don't reentrency on the event handler
			if (settingData)
				return;

			// Each branch reads the tree the user changed, lets the collection derive what the
			// other tree requires, then reads the other tree back. Swapping these steps would
			// compute dependencies from stale lists.
			if (sender == componentTree)
			{
				ReadComponentList();
				UpdateVolumeTree();
				ReadVolumeList();
			}
			else
			{
				ReadVolumeList();
				UpdateComponentTree();
				ReadComponentList();
			}

			FirePageChange();
		}
		#endregion

		#region Treeview Events
		//
		// Keep the user from changing the check state of items
		// that are unsupported or were selected automatically.
		//
		private void OnBeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			// Don't reentrency on the event handler
			if (settingData)
				return;

			// Gray is an unsupported item by the provider
			// Red is an automatically selected item by us.
			// We don't want people fiddling with either.
			// DarkBlue means that one of us checked the item automatically
			// because it depends on something.
			if (e.Node.ForeColor == Color.Gray ||
				e.Node.ForeColor == Color.Red ||
				e.Node.ForeColor == Color.DarkBlue)
				e.Cancel = true;
		}
		#endregion

		#region UpdateVolumeTree
		// Need to update the volume tree if new selections
		// are made in the component tree. If new volumes are
		// added as a result of a Requestor function, the
		// treeviewnode is checked and displayed red
		private void UpdateVolumeTree()
		{
			Cursor.Current = Cursors.WaitCursor;
			settingData = true;
			// Volumes are cleared first, so the required set comes from the components alone.
			// ReadVolumeList refills the volume list afterwards.
			m_collection.ResetVolumesList();
			ArrayList requiredVolumes = m_collection.ShadowVolumesWithDependencies;

			// Only two levels are visited, which matches the volume and mount point levels built
			// in BuildVolumeTree.
			foreach (TreeNode volumeNode in volumeTree.Nodes)
			{
				UpdateVolumeTreeNode(volumeNode, requiredVolumes);

				// Enumerate the mount point nodes below us
				foreach (TreeNode vnode in volumeNode.Nodes)
					UpdateVolumeTreeNode(vnode, requiredVolumes);
			}

			Cursor.Current = Cursors.Default;
			settingData = false;
		}

		private void UpdateVolumeTreeNode(TreeNode volumeNode, ArrayList requiredVolumes)
		{
			EqlUtil.DebugMessage("UpdateVolumeTreeNode > called for " + volumeNode.Name + " fore color = " + volumeNode.ForeColor.ToString());

			SolbemexVolume v = (SolbemexVolume)volumeNode.Tag;				

			if (requiredVolumes.Contains(v))
			{
				EqlUtil.DebugMessage("UpdateVolumeTreeNode > volume is required. " + v.Label);

				// Colour records the node's state: Black is selectable, DarkBlue is required and
				// supported, Gray is unsupported, and Red is required but unsupported. Moves
				// happen only between Black and DarkBlue or between Gray and Red, so the original
				// colour can be restored.
				if (volumeNode.ForeColor == Color.Black)
				{	// Change color to Dark Blue
					volumeNode.Checked = true;
					volumeNode.ForeColor = Color.DarkBlue;
					volumeNode.Text	= v.Label + global::ValvoRa.Properties.Resources.LBL_PAGE_APP_REQ;
				}
				else if (volumeNode.ForeColor == Color.Gray)
				{
					// Change color to Red 
					volumeNode.Checked = true;
					volumeNode.ForeColor = Color.Red;
				}
			}
			else
			{
				EqlUtil.DebugMessage("UpdateVolumeTreeNode > volume is NOT required. " + v.Label);
				// Revert any nodes that we changed back to their original color
				if (volumeNode.ForeColor == Color.DarkBlue)
				{	// Change color to Black
					// Reverting always clears the check, even one the user set before the node
					// became required.
					volumeNode.Checked = false;
					volumeNode.ForeColor = Color.Black;
					volumeNode.Text	= v.Label;
				}
				else if (volumeNode.ForeColor == Color.Red)
				{
					// Change color to Gray
					volumeNode.Checked = false;
					volumeNode.ForeColor = Color.Gray;
				}
			}
		}

		#endregion

		#region UpdateComponentTree
		// Need to update the component tree if new selections
		// are made in the volume tree

		private void UpdateComponentTree()
		{
			Cursor.Current = Cursors.WaitCursor;
			settingData = true;
			m_collection.ResetComponentsList();
			// Get a list of predecessor components and apply the same marking
			// as the volume tree would do.
			ArrayList requiredComponents = m_collection.GetContainedComponentsThatAreNotIncluded(true);

			foreach (TreeNode writerNode in componentTree.Nodes)
			{
				UpdateComponentTree(writerNode, requiredComponents);
			}

			Cursor.Current = Cursors.Default;
			settingData = false;
		}

		//
		// Recursive UpdateComponentTree version
		//
		private void UpdateComponentTree(TreeNode compNode, ArrayList requiredComponents)
		{
			// Recurse first
			foreach (TreeNode childnode in compNode.Nodes)
				UpdateComponentTree(childnode, requiredComponents);

			// Now process
			UpdateComponentTreeNode(compNode, requiredComponents);
		}

		private void UpdateComponentTreeNode(TreeNode compNode, ArrayList requiredComponents)
		{
			EqlUtil.DebugMessage("UpdateComponentTreeNode > called for " + compNode.Text + " fore color = " + compNode.ForeColor.ToString());

			try
			{
				// Nodes whose Tag is not a EqlComponent, such as the string-tagged folder
				// nodes, throw here and are skipped silently. Only component nodes get marked.
				EqlComponent requestedComponent = (EqlComponent) compNode.Tag;

				if (requiredComponents.Contains(requestedComponent))
				{
					EqlUtil.DebugMessage("UpdateComponentTreeNode > Component is required. " + requestedComponent.Label);
					if (compNode.ForeColor == Color.Black)
					{	// Change color to Dark Blue
						compNode.Checked = true;
						compNode.ForeColor = Color.DarkBlue;
						compNode.Text	= requestedComponent.Label + global::ValvoRa.Properties.Resources.LBL_PAGE_VOL_REQ;
					}
					else if (compNode.ForeColor == Color.Gray)
					{
						// Change color to Red 
						compNode.Checked = true;
						compNode.ForeColor = Color.Red;
					}
				}
				else
				{
					EqlUtil.DebugMessage("UpdateComponentTreeNode > Component is NOT required. " + requestedComponent.Label);
					// Revert any nodes that we changed back to their original color
					if (compNode.ForeColor == Color.DarkBlue)
					{	// Change color to Black
						compNode.Checked = false;
						compNode.ForeColor = Color.Black;
						compNode.Text	= requestedComponent.Label;
					}
					else if (compNode.ForeColor == Color.Red)
					{
						// Change color to Gray
						compNode.Checked = false;
						compNode.ForeColor = Color.Gray;
					}
				}
			}
			catch (InvalidCastException )
			{
			}
			catch (Exception exc)
			{
				EqlUtil.DebugMessage("UpdateComponentTreeNode > Exception caught. " + exc);
			}
		}

		#endregion


		#region ReadComponentList

		//
		// The component tree has been changed. Update the collection to reflect the changes.
		//
		private void ReadComponentList()
		{
			EqlUtil.DebugMessage("ReadComponentList > called.");

			// Both lists are rebuilt from scratch, so the collection mirrors exactly the checked
			// nodes. This includes nodes checked automatically.
			m_collection.ResetWritersList();
			m_collection.ResetComponentsList();

			foreach (TreeNode writerNode in componentTree.Nodes)
			{
				if (writerNode.Checked)
					m_collection.AddWriter((EqlWriter) writerNode.Tag);

				ReadComponentList(writerNode);
			}
		}

		private void ReadVolumeList()
		{
			m_collection.ResetVolumesList();
			bool volumeSelected = false;

			foreach (TreeNode volumeNode in volumeTree.Nodes)
			{
				if (volumeNode.Checked)
				{
					m_collection.AddVolume((SolbemexVolume)volumeNode.Tag);
					volumeSelected = true;
				}

				ReadVolumeList(volumeNode);
			}

			// This is called only when at least one top-level volume is checked. The recursive
			// version makes its own call for each level that has a checked child.
			if (volumeSelected)
				m_collection.AddFullyContainedComponents(true);
		}

		//
		// Recursive ReadComponentList version
		//
		private void ReadComponentList(TreeNode parentNode)
		{
			foreach (TreeNode compNode in parentNode.Nodes)
			{
				if (compNode.Checked)
					m_collection.AddComponent((EqlComponent) compNode.Tag);

				ReadComponentList(compNode);
			}
		}

		//
		// Recursive ReadVolumeList version
		//
		private void ReadVolumeList(TreeNode parentNode)
		{
			bool volumeSelected = false;

			foreach (TreeNode vnode in parentNode.Nodes)
			{
				if (vnode.Checked)
				{
					m_collection.AddVolume((SolbemexVolume)vnode.Tag);
					volumeSelected = true;
				}

				ReadVolumeList(vnode);
			}

			if (volumeSelected)
				m_collection.AddFullyContainedComponents(true);
		}

		#endregion

		public override bool WizardPageValid
		{
			get
			{
				// Mount points count as well, because ReadVolumeList adds checked child nodes too.
				return m_collection.Volumes.Count > 0;
			}
		}
	}

}
