/*
 * A WinForms wizard frame hosts SolbemexWizardPage controls, one per tab, with Back, Next/Finish
 * and Cancel buttons. AddWizardPage hooks each page's state-change event to CheckWizardStatus, so
 * the Next button follows the current page's WizardPageValid. InitPages, called directly or
 * through the rebuild overloads, turns the page list into tabs and sets up the buttons. Back and
 * Next change the tab index and rerun InitButtons. Finish and Cancel store the outcome in
 * CachedDialogResult before closing, so another thread can read it. ShowWizard starts an
 * EqlWizardThread on a new thread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Management;
using System.Management.Instrumentation;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using System.Security.Principal;

namespace ValvoRa
{
	/// <summary>
	/// Wizard framework class.  Will create the tabbed dialog corresponding to the SolbemexWizardPage(s) added to it.
	/// Also displays common buttons ('Back', 'Next', etc.) and allows next button to be enabled using
	/// SolbemexWizardPage.wizardPageValid property
	/// </summary>
	public class SolbemexWizardBase : System.Windows.Forms.Form
	{
		// Delegate for refresh of window asynchronously
		public delegate void RepaintDelegate();


		public delegate void WizardAction(SolbemexWizardPage[] pages);

		protected ArrayList pages = new ArrayList();

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TabControl tabWizardPages;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Button btnBack;

		protected Bitmap m_Logo = null;

		// Note: this enables us to capture the response in the pages spawned in a new thread.
		protected DialogResult m_CachedDialogResult;

		/// <summary>
		/// One-based view of the tab index: index 0 reads as page 1, and setting 3 selects index 2.
		/// </summary>
		public int SelectedPage
		{
			get {return tabWizardPages.SelectedIndex + 1; }
			set { tabWizardPages.SelectedIndex = value - 1; }
		}

		public SolbemexWizardBase(string title) : base()
		{
			InitializeComponent();
			this.Text = title;
			StartPosition = FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// Get the logo used on each page.
		/// </summary>
		public virtual Bitmap Logo
		{
			get { return m_Logo; }
			set { m_Logo = value; }
		}

		/// <summary>
		/// Display the wizard to the user and perform the specified corresponding action on ok
		/// </summary>
		public static void ShowWizard(string title, Bitmap logo, SolbemexWizardPage[] pages, WizardAction wizardAction)
		{
			EqlUtil.DebugMessage("WizardsBase::showWizard");

			// The wizard runs on its own thread, so ShowWizard returns without waiting for it to
			// finish.
			EqlWizardThread wt = new EqlWizardThread(pages, wizardAction, title, logo);

			ThreadStart thr = new ThreadStart(wt.Run);
			Thread t = new Thread(thr);
			t.Start();
		}

		public DialogResult CachedDialogResult
		{
			get { return m_CachedDialogResult; }
			set { m_CachedDialogResult = value; }
		}

		/// <summary>
		/// Show exception in message box with message text.
		/// </summary>
		/// <param name="msg">Text to display in message box.</param>
		/// <param name="e">Exception object to obtain exception message and stack trace.</param>
		public static void ShowException(string msg, Exception e)
		{
			StringBuilder sb = new StringBuilder();
			// The message is followed directly by the exception's string form with no separator,
			// then a newline and the stack trace.
			sb.Append(msg + e + "\n");
			sb.Append(e.StackTrace);
			MessageBox.Show(sb.ToString());
		}

		public void AddWizardPage(SolbemexWizardPage wp)
		{
			wp.WizardBase = this;
			wp.Add_WizardPageStateChange(new SolbemexWizardPage.WizardPageChanged(CheckWizardStatus));
			pages.Add(wp);
		}

		public void AddWizardPage(SolbemexWizardPage wp, bool rebuild)
		{
			AddWizardPage(wp);
			if (rebuild)
			{
				InitPages();
			}
		}

		public void RemoveWizardPage(SolbemexWizardPage wp)
		{
			// A new delegate over the same method and target compares equal to the one added in
			// AddWizardPage, which lets it identify that subscription.
			wp.Remove_WizardPageStateChange(new SolbemexWizardPage.WizardPageChanged(CheckWizardStatus));
			wp.WizardBase = null;
			pages.Remove(wp);
		}

		public void RemoveWizardPage(SolbemexWizardPage wp, bool rebuild)
		{
			RemoveWizardPage(wp);

			if (rebuild)
			{
				InitPages();
			}
		}

		/// <summary>
		/// This only decides whether Next is enabled; the state of Back is set in InitButtons.
		/// </summary>
		public void CheckWizardStatus(SolbemexWizardPage wp)
		{
			try
			{
				if (wp.WizardPageValid)
				{
					btnNext.Enabled = true;
				}
				else
				{
					btnNext.Enabled = false;
				}
			}
			catch (Exception ex)
			{
				ShowException (Properties.Resources.MSG_ERR_WIZ_CHECK, ex);
			}
		}

		public void InitPages()
		{
			tabWizardPages.SuspendLayout();

			// Every rebuild clears and recreates all tabs, numbering pages from 1 in list order.
			tabWizardPages.Controls.Clear();
			int pageNum = 0;
			IEnumerator iEnum = pages.GetEnumerator ();
			while (iEnum.MoveNext ())
			{
				pageNum++;
				SolbemexWizardPage wp = (SolbemexWizardPage) iEnum.Current;
				TabPage tp = new TabPage(Properties.Resources.LBL_PAGE_NUM + pageNum);
				tp.Controls.Add(wp);

				if (m_Logo != null)
				{
					int width = 48;
					int height = 48;
					// The logo is cut down to a 48x48 thumbnail for each page's picture box; the
					// thumbnail of an earlier rebuild is released.
					Image oldLogo = wp.pictWizLogo.Image;
					wp.pictWizLogo.Image = m_Logo.GetThumbnailImage(width, height, null, IntPtr.Zero);
					if (oldLogo != null) oldLogo.Dispose();
				}

				tabWizardPages.Controls.Add(tp);
			}

			tabWizardPages.ResumeLayout(true);

			// The buttons are refreshed after the tabs exist, because InitButtons reads the
			// selected tab.
			InitButtons();
		}

		protected void InitButtons()
		{
			try
			{
				// On the last tab, Next is relabelled Finish. With a single page, this shows
				// Finish and Back is disabled.
				if (tabWizardPages.SelectedIndex == (tabWizardPages.TabCount - 1))
				{
					btnNext.Text = Properties.Resources.LBL_BUTTON_FINISH;
				}
				else
				{
					btnNext.Text = Properties.Resources.LBL_BUTTON_NEXT;
				}

				if (tabWizardPages.SelectedIndex == 0)
				{
					btnBack.Enabled = false;
				}
				else
				{
					btnBack.Enabled = true;
				}

				// InitPages adds only the page to each tab, so Controls[0] is the page. With no
				// tabs, SelectedTab is null, and the resulting exception is shown by the catch.
				SolbemexWizardPage wp = (SolbemexWizardPage) tabWizardPages.SelectedTab.Controls[0];

				CheckWizardStatus(wp);
			}
			catch (Exception ex)
			{
				ShowException (Properties.Resources.MSG_ERR_BUTTON, ex);
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Avoid dispose/death race. 
			lock (this) 
			{
				// Releases any thread blocked in Monitor.Wait on this form before its resources
				// are disposed.
				Monitor.PulseAll (this);
			}

			if (disposing && (components != null))
				components.Dispose();

			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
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
            this.SuspendLayout();
            // 
            // tabWizardPages
            // 
            this.tabWizardPages.Location = new System.Drawing.Point(-1, -23);
            this.tabWizardPages.Name = "tabWizardPages";
            this.tabWizardPages.SelectedIndex = 0;
            this.tabWizardPages.Size = new System.Drawing.Size(499, 367);
            this.tabWizardPages.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(408, 352);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = Properties.Resources.LBL_BUTTON_CANCEL;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnNext
            // 
            this.btnNext.Location = new System.Drawing.Point(320, 352);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(80, 24);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = Properties.Resources.LBL_BUTTON_NEXT;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(240, 352);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(80, 24);
            this.btnBack.TabIndex = 3;
            this.btnBack.Text = Properties.Resources.LBL_BUTTON_BACK;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // SolbemexWizardBase
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(496, 381);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tabWizardPages);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SolbemexWizardBase";
            this.VisibleChanged += new System.EventHandler(this.WizardBase_VisibleChanged);
            this.Click += new System.EventHandler(this.WizardBase_Click);
            this.ResumeLayout(false);

		}
		#endregion

		private void btnBack_Click(object sender, System.EventArgs e)
		{
			int selectedIndex = tabWizardPages.SelectedIndex;

			// On the first tab nothing moves, but the buttons are still refreshed.
			if (selectedIndex > 0)
			{
				tabWizardPages.SelectedIndex = selectedIndex - 1;
			}

			InitButtons();
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			int selectedIndex = tabWizardPages.SelectedIndex;
			int tabCount = tabWizardPages.TabCount;

			// On the last tab, Next acts as Finish: it records OK and then closes the form.
			if (selectedIndex < (tabCount - 1))
			{
				tabWizardPages.SelectedIndex = selectedIndex + 1;

				InitButtons();
			}
			else
			{
				CachedDialogResult = DialogResult.OK;

				this.Close();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// The result is stored before Close so that code reacting to the closing sees Cancel.
			CachedDialogResult = DialogResult.Cancel;

			this.Close();
		}

		private void WizardBase_Click(object sender, System.EventArgs e)
		{
			// Both handlers run on the form's own thread, so Invoke calls RepaintMe synchronously.
			this.Invoke(new RepaintDelegate(this.RepaintMe));
		}

		private void RepaintMe()
		{
			// Invalidate followed by Update forces the pending paint to happen immediately, not
			// later.
			this.Invalidate();
			this.Update();
		}

		private void WizardBase_VisibleChanged(object sender, System.EventArgs e)
		{
			this.Invoke(new RepaintDelegate(this.RepaintMe));
		}
	}
}
