using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.ManagementConsole.Advanced;
using System.Windows.Forms;

namespace ValvoRa
{
	// Data structure
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
	public struct MMCBUTTON
	{
		/// <summary>
		/// The layout is sequential and the strings are marshaled as LPWSTR so the struct matches
		/// the native MMCBUTTON; fields must not be reordered.
		/// </summary>
		public int nBitmap;
		public int idCommand;
		public byte fsState;
		public byte fsType;
		[MarshalAs(UnmanagedType.LPWStr)]
		public string lpButtonText; // button text
		[MarshalAs(UnmanagedType.LPWStr)]
		public string lpTooltipText; // tooltip text

		public MMCBUTTON(	int nBitmap,
			int idCommand,
			string lpButtonText,
			string lpTooltipText ) 
		{
			this.nBitmap = nBitmap;
			this.idCommand = idCommand;
			this.fsState	 = (byte) TBSTATE.ENABLED;
			this.fsType	 = (byte) TBSTYLE.BUTTON;
			this.lpButtonText = lpButtonText; // button text
			this.lpTooltipText = lpTooltipText;
		}

		public MMCBUTTON(	int nBitmap,
			int idCommand,
			TBSTATE fsState,
			TBSTYLE fsType,
			string lpButtonText,
			string lpTooltipText ) 
		{
			this.nBitmap			= nBitmap;
			this.idCommand			= idCommand;
			this.fsState			= (byte) fsState;
			this.fsType				= (byte) fsType;
			this.lpButtonText		= lpButtonText; // button text
			this.lpTooltipText		= lpTooltipText;
		}
	}

	/// <summary>
	/// Wraps the MMC WaitDialog, shown on its own thread so the caller can keep working and report
	/// progress.
	/// </summary>
	public class SolbemexWaitDialog
	{
		private WaitDialog m_dlg;
		private String m_title = "";
		private String m_status = "";
		private int m_workProcessed = 0;
		private int m_totalWork = 0;
		private bool m_bShowing = false;

		public SolbemexWaitDialog(string title)
		{
			m_title = title;
			m_status = title;
			CreateNewDialog();
			ShowDialog(); // If MinimumDisplayTime passed, the call returns before complete.
		}

		public SolbemexWaitDialog(string title, string statusText)
		{
			m_title = title;
			m_status = statusText;
			CreateNewDialog();
			ShowDialog(); // If MinimumDisplayTime passed, the call returns before complete.
		}

		public SolbemexWaitDialog(string title, string statusText, int totalWork)
		{
			m_title = title;
			m_status = statusText;
			m_totalWork = totalWork;
			CreateNewDialog();
			ShowDialog(); // If MinimumDisplayTime passed, the call returns before complete.
		}

		private void CreateNewDialog()
		{
			m_dlg = new WaitDialog();
			m_dlg.Title = m_title;
			m_dlg.StatusText = m_status;
			m_dlg.TotalWork = m_totalWork;
			m_dlg.WorkProcessed = m_workProcessed;
			// No display delay and a 50-tick (5 microsecond) minimum display time make the dialog
			// show at once and close as soon as it is completed.
			m_dlg.DisplayDelay = new TimeSpan(0);
			m_dlg.CanCancel = false;
			m_dlg.MinimumDisplayTime = new TimeSpan(50);
		}

		private void ShowDialog()
		{
			// The m_bShowing guard stops a second show thread starting for the same dialog.
			if ((m_dlg != null) && !m_bShowing)
			{
				m_bShowing = true;
				// ShowDialog blocks, so it runs on a new thread; the constructor returns while the
				// dialog is still up.
				ThreadStart thr = new ThreadStart(m_dlg.ShowDialog);
				Thread t = new Thread(thr);
				t.Start();
			}
		}

		/// <summary>
		/// Close the dialog and show a blocking, modal dialog that the user must select 'OK' on.
		/// </summary>
		public void WaitForUser()
		{
			if (m_bShowing)
			{
				// Text and title are read before CompleteDialog so the message box can show the
				// last status.
				string statusText = m_dlg.StatusText;
				string title = m_dlg.Title;
				m_dlg.CompleteDialog();
				m_bShowing = false;
				// Let the snapin display a dialog and wait for input from the user.
				EqlSettings.s_snapIn.ShowMessage(statusText, title);
			}
		}

		/// <summary>
		/// Close the wait dialog.
		/// </summary>
		public void Close()
		{
			if (m_bShowing)
			{
				m_dlg.CompleteDialog();
				// The dialog is dropped after closing; ShowAgain makes a new one instead of
				// reusing it.
				m_dlg = null;
				m_bShowing = false;
			}
		}

		/// <summary>
		/// Show the wait dialog.
		/// </summary>
		public void ShowAgain()
		{
			CreateNewDialog();
			ShowDialog();
		}

		/// <summary>
		/// Update dialog with amount of work done and text describing the current operation.
		/// </summary>
		/// <param name="workDone">Percent of work done by thread.</param>
		/// <param name="statusText">Description of current operation.</param>
		public void UpdateProgress(int workDone, string statusText)
		{
			m_status = statusText;
			if (m_bShowing)
			{
				// Values above TotalWork are ignored, but the status text still changes.
				if (m_dlg.TotalWork >= workDone)
					m_dlg.WorkProcessed = m_workProcessed = workDone;
				m_dlg.StatusText = statusText;
			}
		}

		/// <summary>
		/// Get or set the status text.
		/// </summary>
		public string Operation
		{
			get { return m_status; }
			set 
			{
				m_status = value;
				if (m_bShowing)
					m_dlg.StatusText = m_status;
			}
		}

		/// <summary>
		/// Get or set the total amount of work to be done. Specifying a value of zero changes the wait dialog to an infinite progress indicator.
		/// </summary>
		public int TotalWork
		{
			get { return m_totalWork; }
			set 
			{
				m_totalWork = value;
				if (m_bShowing)
					m_dlg.TotalWork = m_totalWork;
			}
		}

		/// <summary>
		/// Update dialog with amount of work done.
		/// </summary>
		/// <param name="workDone">Percent of work done by thread.</param>
		public void UpdateProgress(int workDone)
		{
			// Unlike the two-argument overload, this one also skips a value equal to TotalWork.
			if (m_bShowing && (m_dlg.TotalWork > workDone))
				m_dlg.WorkProcessed = m_workProcessed = workDone;
		}

		/// <summary>
		/// Update dialog with text describing current operation.
		/// </summary>
		/// <param name="statusText">Description of current operation.</param>
		public void UpdateProgress(string statusText)
		{
			m_status = statusText;
			if (m_bShowing)
				m_dlg.StatusText = m_status;
		}
	}
}
