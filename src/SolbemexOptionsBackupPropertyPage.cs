using Microsoft.ManagementConsole;

namespace ValvoRa
{
	/// <summary>
	/// Displays the backup Property Page that modifies global options.
	/// </summary>
	public class SolbemexOptionsBackupPropertyPage : PropertyPage
	{
		private SolbemexOptionsBackupPage m_backupPage;
		private SolbemexScopeNode m_parentScopeNode;

		/// <summary>
		/// Initializes a new instance of the SolbemexOptionsBackupPropertyPage class.
		/// </summary>
		/// <param name="parentScopeNode">Parent scope node of this property sheet.</param>
		public SolbemexOptionsBackupPropertyPage(SolbemexScopeNode parentScopeNode)
		{
			// Keeps the scope node so the page can be refilled on init and cancel and can write
			// changes back on apply.
			m_parentScopeNode = parentScopeNode;
			this.Title = Properties.Resources.TITLE_OPTION_BACKUP_PROP;
			m_backupPage = new SolbemexOptionsBackupPage(this);
			this.Control = m_backupPage;
		}

		/// <summary>
		/// Method that is called to initialize the sheet.
		/// </summary>
		protected override void OnInitialize()
		{
			base.OnInitialize ();
			m_backupPage.RefreshData(m_parentScopeNode);
		}

		/// <summary>
		/// Occurs when the sheet receives the ApplyChanges notification.
		/// </summary>
		/// <returns>True if changes are ok, false otherwise.</returns>
		protected override bool OnApply()
		{
			// Nothing is written unless the page is dirty; a failed validation returns false and
			// the sheet stays open.
			if (this.Dirty)
			{
				if (m_backupPage.CanApplyChanges())
				{
					m_backupPage.UpdateData(m_parentScopeNode);
				}
				else
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Occurs when the sheet receives the OK notification.
		/// </summary>
		/// <returns>True if ok, false otherwise.</returns>
		protected override bool OnOK()
		{
			// OK applies the same way, so invalid data also blocks closing with OK.
			return this.OnApply();
		}

		/// <summary>
		/// Occurs when the sheet receives the QueryCancel notification.
		/// </summary>
		/// <returns>True if ok, false otherwise.</returns>
		protected override bool QueryCancel()
		{
			return true;
		}

		/// <summary>
		/// Occurs when the sheet receives the Cancel notification.
		/// </summary>
		protected override void OnCancel()
		{
			// Reloads the stored settings so the page drops any edits when cancelled.
			m_backupPage.RefreshData(m_parentScopeNode);
		}

		/// <summary>
		/// Occurs when the sheet is being destroyed.
		/// </summary>
		protected override void OnDestroy()
		{
		}
	}
}
