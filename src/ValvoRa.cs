using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceProcess;
using Microsoft.ManagementConsole;
using System.Resources;
using System.IO;

namespace ValvoRa {
	/// <summary>
	/// Contains all the <see cref="SolbemexWriterNode"/> nodes.
	/// </summary>
	public class EqlWriterListNode : SolbemexScopeNode{
		
		#region Variables
		public ArrayList	m_warningList;
		#endregion

		public EqlWriterListNode() {
			m_warningList = new ArrayList();

            DisplayName = Properties.Resources.TITLE_WRITER_LIST_NAME;
			NodeID = Properties.InternalResources.LBL_ROOT + "." + DisplayName;
			
			ImageIndex = SelectedImageIndex = (int) EqlImageList.WritersListFolder;
			EnabledStandardVerbs = StandardVerbs.Refresh;
			
			AddView(Properties.Resources.LBL_VIEW_WRITER_LIST,
				typeof(SolbemexWriterListView));
			
			CreateChildren(true);
		}

		/// <summary>
		/// This function is called whenever the "Refresh" verb is invoked on this
		/// node. We must post a request to VSS to regather all the subscriber
		/// volume information.
		/// </summary>
		// User initiated refresh.
		protected override void OnRefresh(AsyncStatus status) {
			// The volume data is marked stale so it is gathered again. The writer list is
			// re-polled by CreateChildren(true).
			EqlRequestor.VolumesStale = true;

			// Refreshing usually does a reselect of the same node. We need to
			// ignore this so the task pad window does not flicker.
			((SolbemexSnapIn)SnapIn).m_ignoreNextNodeSelection = true;
			CreateChildren(true);
			base.OnRefresh(status);
		}
			
		/// <summary>
		/// Creates a node for each application we back up or restore.
		/// </summary>
		/// <param name="forceRepoll">Whether or not to force poll the writers. A bit faster off
		/// than on as we don't force a call to gather the pertinent volume data. This is done on
		/// demand when one expands a writer node.</param>
		public override void CreateChildren(bool forceRepoll){

			Cursor.Current = Cursors.WaitCursor;
			try {
				if (forceRepoll) {
					EqlRequestor.WritersStale = true;
				}

				ArrayList	l_writers = EqlRequestor.WritersReportedByVSS;

				// The nodes and warnings are cleared before rebuilding, so repeated refreshes do
				// not add duplicates.
				RemoveChildren();
				m_warningList.Clear();
            
				foreach (EqlWriter l_writer in l_writers) {
					try {
						// The framework might return "empty" writers.
						if (! l_writer.m_hideWriter) {
							AddChildNode(new SolbemexWriterNode(l_writer));
						}
					} catch (Exception e) {
						EqlUtil.DebugMessage("EqlWriterListNode.CreateChildren > Exception caught. " + e);
					}
				}

				// If we've got nothing, check why?
				if (Children.Count == 0) {
					SQLInfo l_sqlInfo = new SQLInfo();
					if (l_sqlInfo.IsSQLWriterPresent() && !l_sqlInfo.IsSQLWriterRunning()) {
						string l_msg = Properties.Resources.MSG_SQL_VSS_WRITER_NOT_FOUND;
						// The message is flattened to one line.
						l_msg = l_msg.Replace('\n', ' ');
						l_msg = l_msg.Replace('\r', ' ');
						m_warningList.Add(l_msg);
					}
					if (l_sqlInfo.IsSQL2005Present() && !l_sqlInfo.IsSQLWriterPresent()) {
						m_warningList.Add(Properties.Resources.MSG_INSTALL_SQL_WRITER);
					}
					// The SQL 2000 service warning is given only when SQL 2005 is absent.
					if (!l_sqlInfo.IsSQL2005Present() && l_sqlInfo.IsSQL2000Present() && !l_sqlInfo.IsSQL2000Running()) {
						m_warningList.Add(Properties.Resources.MSG_START_SQL_SERVICE);
					}
				}

				OnDataChanged(new System.EventArgs());
			} catch (Exception e) {
				EqlUtil.DebugMessage("EqlWriterListNode.CreateChildren > Could not retrieve list of applications.\n\r\n\r" + e);
				// A scheduled run gets no modal box, which would otherwise wait for someone to
				// close it.
				if (! EqlRequestor.s_launchedByScheduler) {
                    MessageBox.Show(Properties.Resources.MSG_ERR_GET_APP_LIST + e, Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}
	}

	/// <summary>
	/// Displays the load errors of the root node.
	/// </summary>
	public class EqlRootView : SolbemexFormView {

		public EqlRootView() {}

		/// <summary>
		/// A version of <see cref="Microsoft.ManagementConsole.View.OnInitialize"/> that allows
		/// you to fill the the details pane.
		/// </summary>
		/// <param name="status">An asynchronous status object used to record the status of this call.</param>
		protected override void OnInitialize(AsyncStatus status) {
            base.OnInitialize(status);
            
			Refresh();
		}

		/// <summary>
		/// Refresh the view.
		/// </summary>
		public override void Refresh() {
			try {	
                base.Refresh();

				EqlRootNode	l_parent = (EqlRootNode) ScopeNode;

				if (l_parent == null) {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
					return;
				}
                else if (l_parent.m_loadError.Length > 0) {
                    AddError(l_parent.m_loadError);
                }

                if (! ((SolbemexSnapIn) l_parent.SnapIn).m_bSchedulerPresent) {
                    AddError(Properties.Resources.MSG_ERR_LOAD_SYS_SCHED);
                }
			} catch (Exception e) {
				EqlUtil.DebugMessage("EqlRootView.Refresh > Exception caught. " + e);
			}
		}
	}

	/// <summary>
	/// Wizard page for volume name mapping. Purely for restores.
	/// </summary>
	public partial class EqlRestoreVolMappingPage : SolbemexWizardPage {
		public ArrayList m_volList;
		private System.Windows.Forms.Label labelVol1;
		private System.Windows.Forms.ComboBox comboBoxVol1;
		private System.Windows.Forms.ListBox listBoxOrgVolumes;
		private System.Windows.Forms.Label labelOrgList;
		private System.Windows.Forms.Label labelNewList;
		private System.Windows.Forms.ListBox listBoxNewVolumes;
		private System.Windows.Forms.Label labelDriveMap;
		private System.Windows.Forms.Label noteLabel;

		/// <summary>
		/// The page keeps the caller's list, and the new labels are written into its entries.
		/// </summary>
		public EqlRestoreVolMappingPage(ref ArrayList volList) : base() {
			EqlUtil.DebugMessage("EqlRestoreVolMappingPage > CTOR called. ");
			InitializeComponent();
			m_volList = volList;
		}

		private void EqlRestoreVolMappingPage_Load(object sender, System.EventArgs e) {
			EqlUtil.DebugMessage("EqlRestoreVolMappingPage_Load > Called. ");

			lblPageCaption.Text = Properties.Resources.TITLE_PAGE_VOL_MAPPING;
			lblExpandedDescription.Text = Properties.Resources.MSG_SELECT_NEW_DRIVES;

            // Get any free drive letters.
			string[] strExistingDrives = System.IO.Directory.GetLogicalDrives();
			char l_letter;
			string l_path;
			// Only C through Z are offered. The path uses the same "X:\" form that
			// GetLogicalDrives returns, so IndexOf can match it exactly.
			for (l_letter = 'C'; l_letter <= 'Z'; l_letter++) {
				l_path = l_letter + ":\\";
				if (System.Array.IndexOf(strExistingDrives, l_path) < 0) {
					comboBoxVol1.Items.Add(l_path);
				}
			}

			// Enough drives?
			if (comboBoxVol1.Items.Count < m_volList.Count) {
				EqlUtil.DebugMessage("EqlRestoreVolMappingPage_Load > " + Properties.Resources.MSG_NOT_ENOUGH_DRIVES);
				return;
			}

			if (m_volList.Count == 0) {
				EqlUtil.DebugMessage("EqlRestoreVolMappingPage_Load > " + Properties.Resources.MSG_NO_DRIVES_FOUND);
				return;
			}

			int l_count = 0;
			foreach (EqlVolMapping l_volMapping in m_volList) {
				listBoxOrgVolumes.Items.Add(l_volMapping.m_volLable);
				// Free letters are handed out in order, one per volume. If C:\, D:\ and E:\ exist,
				// the first volume gets F:\ and the second gets G:\.
				l_volMapping.m_newVolLable = (string) comboBoxVol1.Items [l_count];
				listBoxNewVolumes.Items.Add(l_volMapping.m_newVolLable);
				l_count++;
			}
			// This is always true here, since an empty list returned above.
			if (m_volList.Count > 0) {
				listBoxOrgVolumes.SelectedIndex = 0;
				
				// The label is there merely to show to the user what drive has been mapped to what.
				labelDriveMap.Text = listBoxOrgVolumes.SelectedItem + "  <=>";
			}
		}

		// User selected a volume from the original volume list.
		// Set the highlight on the corresponding volume in the new map volume list.
		// Set the default combo-box to the newly assigned drive letter for this volume.
		private enum caller {unknown, new_list, org_list, combo_list, user};
		caller last_caller;
		
		private void listBoxOrgVolumes_SelectedIndexChanged(object sender, System.EventArgs e) {
			// With nothing selected, the combo box is disabled so no letter can be assigned.
			if (listBoxOrgVolumes.SelectedIndex == -1) {
				listBoxNewVolumes.ClearSelected();
				comboBoxVol1.Enabled = false;
				return;
			}
			
			comboBoxVol1.Enabled = true;

			last_caller = caller.org_list;

			// Each list box sets the other's index only when the two differ. Without this check
			// the two handlers would keep raising each other's event.
			if (listBoxNewVolumes.SelectedIndex != listBoxOrgVolumes.SelectedIndex) {
				listBoxNewVolumes.SelectedIndex = listBoxOrgVolumes.SelectedIndex;
			}

			if (listBoxOrgVolumes.SelectedIndex != -1) {
                labelDriveMap.Text = listBoxOrgVolumes.SelectedItem + "  <=>";
			}
		}

		// User selected a volume from the new volume list.
		// Set the highlight on the corresponding volume in the original map volume list.
		// Set the default combo-box to the newly assigned drive letter for this volume.
		private void listBoxNewVolumes_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (listBoxNewVolumes.SelectedIndex == -1) {
				listBoxOrgVolumes.ClearSelected();
				listBoxNewVolumes.ClearSelected();
				return;
			}

			last_caller = caller.new_list;
			if (listBoxOrgVolumes.SelectedIndex != listBoxNewVolumes.SelectedIndex) {
				listBoxOrgVolumes.SelectedIndex = listBoxNewVolumes.SelectedIndex;
			}
			string strTemp = (string) listBoxNewVolumes.SelectedItem;
			if (!strTemp.Equals(comboBoxVol1.SelectedItem)) {
				comboBoxVol1.SelectedItem = strTemp;
			}
		}

		// User selected a new letter in the combo box.
		// Just change the letter in this list in the new list.
		private void comboBoxVol1_SelectedIndexChanged(object sender, System.EventArgs e) {
			try {
				// Only a change that follows a mouse press on the combo box is applied. Changes
				// made by the list-box handlers leave last_caller as org_list or new_list, so they
				// do not rewrite the mapping.
				if (last_caller == caller.user) {
					// This is set before the lists are edited. A selection event raised by the
					// edit below then finds combo_list here and does not apply the change a second
					// time.
					last_caller = caller.combo_list;

					int l_index = listBoxOrgVolumes.SelectedIndex;
					if (l_index < 0) {
						SolbemexWizardPage l_parent = this;
						l_parent.m_parentNode.ShowMessage(Properties.Resources.MSG_ERR_SELECT_ORIG_VOL);
						return;
					}

					string l_selText = (string) comboBoxVol1.SelectedItem;

					((EqlVolMapping) m_volList[l_index]).m_newVolLable = l_selText;
                    // Inserting the new letter after the old entry and then removing the old one
                    // leaves the new letter at the same index. For example, with [F:\, G:\, H:\],
                    // index 1 and "K:\", the list becomes [F:\, G:\, K:\, H:\] and then [F:\, K:\,
                    // H:\].
                    listBoxNewVolumes.Items.Insert(l_index + 1, l_selText);
                    listBoxNewVolumes.Items.RemoveAt(l_index);

					wizardBase.CheckWizardStatus(this);
				}
			} catch (Exception ex) {
				EqlUtil.DebugMessage("EqlRestoreVolMappingPage > Exception caught. " + ex);
			}
		}

		/// <summary>
		/// This marks the next combo change as made by the user.
		/// </summary>
		private void comboBoxVol1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
			last_caller = caller.user;
		}

		/// <summary>
		/// Did the user map drives to all the original volumes <b>and</b> did the user ensure that
		/// no two new volumes have the same label?
		/// </summary>
		public override bool WizardPageValid {
			get {
				// Enough drives?
				if (comboBoxVol1.Items.Count < m_volList.Count) {
					noteLabel.Text = Properties.Resources.MSG_NOT_ENOUGH_DRIVES;
					noteLabel.Text = noteLabel.Text.Replace('\n', ' ');
					noteLabel.ForeColor = Color.Red;

					return false;
				}
	
				if (m_volList.Count == 0) {
					noteLabel.Text = Properties.Resources.MSG_NO_DRIVES_FOUND;
					noteLabel.Text = noteLabel.Text.Replace('\n', ' ');
					noteLabel.ForeColor = Color.Red;

					return false;
				} 

				int l_cur = 0;
				int l_index;
				foreach (EqlVolMapping l_volMapping in m_volList) {
					// An empty new label fails validation before the duplicate check runs.
					if (l_volMapping.m_newVolLable.Length == 0) {
						noteLabel.Text = Properties.Resources.MSG_EMPTY_VOL_NAME;
						noteLabel.ForeColor = Color.Red;

						return false;
					}

					// Each mapping is compared only with the ones after it, so every pair is
					// checked once. Case is ignored, so "f:\" and "F:\" count as duplicates.
					for (l_index = l_cur + 1; l_index < m_volList.Count; l_index++) {
						EqlVolMapping l_otherVol = (EqlVolMapping) m_volList[l_index];
						if (l_volMapping.m_newVolLable.Equals(l_otherVol.m_newVolLable, StringComparison.OrdinalIgnoreCase)) {
							noteLabel.Text = Properties.Resources.MSG_DUPLICATE_VOL_LABELS + l_volMapping.m_newVolLable;
							noteLabel.Text = noteLabel.Text.Replace('\n', ' ');
							noteLabel.ForeColor = Color.Red;

							return false;
						}
					}

					l_cur++;
				}

				noteLabel.Text = "";

				return true;
			}
		}
	}
}
