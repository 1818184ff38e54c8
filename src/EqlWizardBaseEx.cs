/*
 * Hosts a wizard whose pages are the tabs of a tab control placed at y = -24, which hides its tab
 * strip. Callers register pages with AddWizardPage, each under a PageIndex that maps to its
 * position in the pages list. InitPages then rebuilds the tabs from that list. InitButtons sets
 * the Next/Finish text, enables Back, and enables Next according to the selected page's validity.
 * Setting NextPage or PreviousPage makes the buttons jump to a mapped page instead of the adjacent
 * tab. Finish, or Cancel, stores CachedDialogResult and closes the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValvoRa
{
	public class EqlWizardBaseEx : System.Windows.Forms.Form
	{
		#region indices
		
		/// <summary>
		/// These values are keys into m_pageMap, not tab positions. NotUsing means no jump is set.
		/// </summary>
		public enum PageIndex : int
		{
			NotUsing			= -1,
			MissingDependencyPage =	0,
			FrequencyPage		= 1,
			Daily				= 2,
			Weekly				= 3,
			Monthly				= 4,
			Advance				= 5,
			ShadowOptions		= 6,
		}
		#endregion
		#region delegates
		public delegate void WizardAction(  EqlWizardPageEx[] pages);		
		/// Delegate that allows us to work on main thead
		public delegate void RepaintDelegate();
		#endregion
		#region private data members
		private Container components;
		[NonSerialized]
		private PageIndex   m_nextPage = PageIndex.NotUsing;
		[NonSerialized]
		private PageIndex   m_previousPage = PageIndex.NotUsing;
		/// <summary>
		/// Maps a PageIndex to its zero-based slot in pages, which is also its tab index after
		/// InitPages; for example, a page added third under Daily maps Daily to 2.
		/// </summary>
		[NonSerialized]
		private Hashtable	m_pageMap = new Hashtable();

		private System.Windows.Forms.TabControl tabWizardPages;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnBack;
		#endregion
		#region protected data members
		protected ArrayList			pages				= new ArrayList();
		protected Bitmap            m_Logo;
		protected DialogResult      m_CachedDialogResult;
		protected System.Windows.Forms.Label labelStatus;
		#endregion
		#region public data members
		public EqlTaskTriggerInfo   m_taskTriggerInfo;
		public SolbemexSnapIn    m_snapIn;
		public Hashtable	m_driveMap;
		#endregion

		/// <summary>
		/// One-based view of the selected tab: tab 0 reads as 1, and setting 3 selects tab 2.
		/// </summary>
		public int SelectedPage
		{
			get{return tabWizardPages.SelectedIndex + 1;}
			set{tabWizardPages.SelectedIndex = value - 1;}
		}

		public PageIndex NextPage
		{
			get {return m_nextPage ;}
			set
			{
				// An unregistered or NotUsing value falls back to MissingDependencyPage. If that
				// page is not mapped either, btnNext_Click ignores the jump and moves to the next
				// tab.
				if(value == PageIndex.NotUsing || !m_pageMap.ContainsKey(value))
					m_nextPage = PageIndex.MissingDependencyPage;
				else
					m_nextPage = value;
			}
		}
		public PageIndex PreviousPage
		{
			get {return m_previousPage ;}
			set
			{
				if(value == PageIndex.NotUsing || !m_pageMap.ContainsKey(value))
				{
					m_previousPage = PageIndex.MissingDependencyPage;
				}
				else
					m_previousPage = value;
			}
		}
		public string StatusText
		{
			get{return labelStatus.Text;}
			set{labelStatus.Text = value;}
		}

		#region constructor
		public EqlWizardBaseEx( string title, EqlTaskTriggerInfo taskTriggerInfo, SolbemexSnapIn snapIn )
		{
			m_snapIn = snapIn;
			InitializeComponent();
			Text = title;
			StartPosition = FormStartPosition.CenterParent;
			m_taskTriggerInfo = taskTriggerInfo;
		}
		public EqlWizardBaseEx( string title, Hashtable driveMap, SolbemexSnapIn snapIn )
		{
			m_snapIn = snapIn;
			m_driveMap = driveMap;			
			InitializeComponent();
			Text = title;
			StartPosition = FormStartPosition.CenterParent;
		}
		#endregion
		#region Properties

		/// <summary>
		/// The wizard's illustration.  
		/// </summary>
		public virtual Bitmap Logo
		{
			get{return m_Logo;}
			set{m_Logo = value;}
		}

		public DialogResult CachedDialogResult
		{
			get{ return m_CachedDialogResult; }
			set{ m_CachedDialogResult = value; }
		}

		
		#endregion

		public void AddWizardPage( EqlWizardPageEx wp, PageIndex pageIndex)
		{
			wp.WizardBase = this;
			wp.Add_WizardPageStateChange(new EqlWizardPageEx.WizardPageChanged(CheckWizardStatus));
			// Hashtable.Add throws on a PageIndex that is already registered. The page only
			// appears as a tab after InitPages runs.
			m_pageMap.Add(pageIndex, pages.Count);
			EqlUtil.DebugMessage("Mapping " + pageIndex + " - " + pages.Count);
			pages.Add(wp);
		}

		public void AddWizardPage( EqlWizardPageEx wp, PageIndex pageIndex, bool rebuild )
		{
			AddWizardPage(wp, pageIndex);
			if(rebuild)
			{
				InitPages();
			}
		}

		public void RemoveWizardPage( EqlWizardPageEx wp )
		{
			wp.Remove_WizardPageStateChange(new EqlWizardPageEx.WizardPageChanged(CheckWizardStatus));
			wp.WizardBase = null;

			int position = pages.IndexOf(wp);
			pages.Remove(wp);			
			// The page's index leaves the map and the pages after it move up one tab, so jumps
			// still land on their page and the index can be added again.
			foreach(object key in new ArrayList(m_pageMap.Keys))
			{
				// Keys are looped over from a copy because entries are removed or rewritten inside
				// the loop. If wp was not in pages, position is -1, so no entry matches or shifts.
				int mapped = System.Convert.ToInt32(m_pageMap[key]);
				if(mapped == position)
					m_pageMap.Remove(key);
				else if(position >= 0 && mapped > position)
					m_pageMap[key] = mapped - 1;
			}
		}

		public void RemoveWizardPage( EqlWizardPageEx wp, bool rebuild)
		{
			RemoveWizardPage(wp);

			if(rebuild)
			{
				InitPages();
			}
		}
		/// <summary>
		/// Dynamic method that manages the state of the wizard buttons.  This methiod is 
		/// called when a property page's state is changed.
		/// </summary>
		public void CheckWizardStatus(EqlWizardPageEx wp)
		{
			try
			{
				// Next follows the validity of whichever page raised the change, even if it is not
				// the selected one.
				if(wp.WizardPageValid)
				{
					btnNext.Enabled= true;
				}
				else
				{
					btnNext.Enabled= false;
				}
			}
			catch(Exception e)
			{
				m_snapIn.ShowErrorMsg(Properties.Resources.MSG_ERR_WIZ_CHECK, e);
			}
		}
	

		public void InitPages()
		{
			tabWizardPages.SuspendLayout();
			// Every tab is rebuilt from pages in list order, numbered from 1, so removed pages
			// vanish and the map's indices line up with the tabs again.
			tabWizardPages.Controls.Clear();
			int i = 0;
			foreach(EqlWizardPageEx wp in pages)
			{
				i++;
				//create the tab page and add to ctrl
				TabPage newTabPage = new TabPage(Properties.Resources.LBL_PAGE_NUM + i );
				newTabPage.Controls.Add(wp);
				tabWizardPages.Controls.Add(newTabPage);
			}
			tabWizardPages.ResumeLayout(true);
			// Make sure enable/disable buttons are set correctly for whatever page the
			// user is now looking at.
			InitButtons();
		}

		protected void InitButtons()
		{
			try
			{
				// Make sure next button has correct text.
				if(tabWizardPages.SelectedIndex == (tabWizardPages.TabCount - 1))
				{
					btnNext.Text = Properties.Resources.LBL_BUTTON_FINISH;
				}
				else
				{
					btnNext.Text = Properties.Resources.LBL_BUTTON_NEXT;
				}

				// Set back button correctly.
				if(tabWizardPages.SelectedIndex == 0)
				{
					btnBack.Enabled = false;
				}
				else
				{
					btnBack.Enabled = true;
				}			

				// Make sure next button's correct state is shown.
				EqlWizardPageEx wp = (EqlWizardPageEx)this.tabWizardPages.SelectedTab.Controls[0];
				CheckWizardStatus(wp);
			}
			catch(Exception e)
			{
				m_snapIn.ShowErrorMsg(Properties.Resources.MSG_ERR_BUTTON, e);
			}
		}
		protected override void Dispose( bool disposing )
		{
			// Wakes any threads waiting on this form's monitor before the form is torn down.
			lock(this)
			{
				System.Threading.Monitor.PulseAll(this);
			}

			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabWizardPages = new System.Windows.Forms.TabControl();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnNext = new System.Windows.Forms.Button();
			this.btnBack = new System.Windows.Forms.Button();
			this.labelStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tabWizardPages
			// 
			this.tabWizardPages.Location = new System.Drawing.Point(-3, -24);
			this.tabWizardPages.Margin = new System.Windows.Forms.Padding(0);
			this.tabWizardPages.Name = "tabWizardPages";
			this.tabWizardPages.SelectedIndex = 0;
			this.tabWizardPages.Size = new System.Drawing.Size(455, 315);
			this.tabWizardPages.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(350, 314);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 24);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = Properties.Resources.LBL_BUTTON_CANCEL;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnNext
			// 
			this.btnNext.Location = new System.Drawing.Point(259, 314);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(80, 24);
			this.btnNext.TabIndex = 2;
			this.btnNext.Text = Properties.Resources.LBL_BUTTON_NEXT;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnBack
			// 
			this.btnBack.Location = new System.Drawing.Point(179, 314);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(80, 24);
			this.btnBack.TabIndex = 3;
			this.btnBack.Text = Properties.Resources.LBL_BUTTON_BACK;
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// labelStatus
			// 
			this.labelStatus.AutoEllipsis = true;
			this.labelStatus.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(0)), ((System.Byte)(0)));
			this.labelStatus.Location = new System.Drawing.Point(10, 295);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(428, 14);
			this.labelStatus.TabIndex = 4;
			this.labelStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WizardBase
			// 
			this.AcceptButton = this.btnNext;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(443, 344);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.tabWizardPages);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "EqlWizardBaseEx";
			this.VisibleChanged += new System.EventHandler(this.WizardBase_VisibleChanged);
			this.Click += new System.EventHandler(this.WizardBase_Click);
			this.ResumeLayout(false);
		}
		#endregion
		private void btnBack_Click(object sender, EventArgs e)
		{
			int curTab = tabWizardPages.SelectedIndex;
			int tabCount = tabWizardPages.TabCount;
			int newTabIndex = curTab - 1;

			// A mapped PreviousPage replaces the previous tab. An out-of-range target is only
			// logged, and the buttons are refreshed either way.
			if(m_previousPage != PageIndex.NotUsing && m_pageMap.Contains(m_previousPage))
			{
				newTabIndex = System.Convert.ToInt32(m_pageMap[m_previousPage]);
			}
			if(newTabIndex >= 0 && newTabIndex < tabCount)
			{
				tabWizardPages.SelectedIndex = newTabIndex;
			}
			else
			{
				EqlUtil.DebugMessage("EqlWizardBaseEx.btnBack_Click > Invalid value for the back button." + newTabIndex);
			}
			InitButtons();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			int curTab = tabWizardPages.SelectedIndex;
			int tabCount = tabWizardPages.TabCount;
			int newTabIndex = curTab + 1;

			// For example, on tab 1 of 4 with NextPage mapped to 3, the wizard goes to tab 3. On
			// the last tab, Finish blocks the jump, newTabIndex equals tabCount, and the wizard
			// closes with OK.
			if(m_nextPage != PageIndex.NotUsing && !btnNext.Text.Equals(Properties.Resources.LBL_BUTTON_FINISH) && m_pageMap.Contains(m_nextPage))
			{
				newTabIndex = System.Convert.ToInt32(m_pageMap[m_nextPage]);
			}
			if(newTabIndex < tabCount)
			{
				tabWizardPages.SelectedIndex = newTabIndex;
				InitButtons();
			}
			else // Last tab (finish it).
			{
				this.CachedDialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.CachedDialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void WizardBase_Click(object sender, EventArgs e)
		{
			// Invoke runs RepaintMe, whose Invalidate and Update force an immediate repaint.
			this.Invoke(new RepaintDelegate(RepaintMe), new object[]{});
		}

		private void RepaintMe()
		{
			this.Invalidate();
			this.Update();
		}

		private void WizardBase_VisibleChanged(object sender, EventArgs e)
		{
			this.Invoke(new RepaintDelegate(RepaintMe), new object[]{});
		}
	}
}
