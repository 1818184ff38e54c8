using System.Windows.Forms;
using System.Drawing;

namespace ValvoRa
{
	/// <summary>
	/// Class: EqlWizardThread
	/// Description:
	/// 	Shows a wizard with the given pages and runs its action
	/// 	when the user finishes it with OK.
	/// </summary>
	internal class EqlWizardThread
	{
        protected SolbemexWizardBase m_Form;
		protected DialogResult	formResult;
		protected SolbemexWizardPage[] m_Pages;
        protected SolbemexWizardBase.WizardAction   m_Action;
        protected string m_Title;
		protected Bitmap m_Logo;

        public EqlWizardThread(SolbemexWizardPage[] pages, SolbemexWizardBase.WizardAction act, string title, Bitmap logo)
		{
			m_Pages = pages;
			m_Action = act;
			m_Title = title;
			m_Logo = logo;
		}

		/// <summary>
		/// Builds the wizard, shows it modally, and runs the action with all pages only when the
		/// cached result is OK. The form is disposed even if the action throws. Any exception is
		/// shown in a dialog.
		/// </summary>
		public void Run()
		{
			try
			{
				m_Form = new SolbemexWizardBase(m_Title);
				for ( int i=0; i<m_Pages.Length; i++ )
				{
					m_Form.AddWizardPage(m_Pages[i]);
				}
				m_Form.Logo = m_Logo;
				m_Form.InitPages();

				// show the dialog
				EqlUtil.DebugMessage(  "Showing wizard..."  );
				formResult = m_Form.ShowDialog();
				// The cached result is used instead of the value returned by ShowDialog.
				EqlUtil.DebugMessage( "Return from ShowDialog. Current result: " + m_Form.CachedDialogResult );
				try
				{
					// OK button.
					if ( m_Form.CachedDialogResult == DialogResult.OK )
					{
						m_Action(m_Pages);
					}
				}
				finally
				{
					m_Form.Dispose();
				}
			}
			catch ( System.Exception ex )
			{
				SolbemexWizardBase.ShowException( Properties.Resources.MSG_ERR_CAUGHT_EXCEPTION, ex);
			}
		}

		/// <summary>
		/// Function: CachedDialogResult
		/// Description:
		///     Property to get the result of the ShowDialog() method (cached)
		/// </summary>
		public DialogResult CachedDialogResult
		{
			// Reads from m_Form, which is null before Run. The form may already be disposed after
			// Run returns.
			get
			{
				return m_Form.CachedDialogResult;
			}
		}
	}
}
