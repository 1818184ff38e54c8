using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValvoRa
{
	/// <summary>
	/// Base page of EqlWizardBaseEx: the page caption, the wizard the page sits in and the
	/// page-change listener list. The caption exists before a derived page's constructor runs.
	/// </summary>
	public class EqlWizardPageEx : System.Windows.Forms.UserControl
	{
		protected System.Windows.Forms.Label lblPageCaption;

		private System.ComponentModel.Container components = null;
		protected EqlWizardBaseEx wizardBase;

		#region Constructor

		public EqlWizardPageEx()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion

		#region Methods

		/// <summary>
		/// Set by EqlWizardBaseEx.AddWizardPage before the page loads; pages read it in their Load
		/// and change handlers.
		/// </summary>
		public EqlWizardBaseEx WizardBase
		{
			get
			{
				return wizardBase;
			}
			set
			{
				wizardBase = value;
			}
		}

		/// <summary>
		/// Listeners are kept in the order they were added, and the same delegate can be added more
		/// than once.
		/// </summary>
		protected ArrayList listeners = new ArrayList();
		public delegate void WizardPageChanged(EqlWizardPageEx me);
		public void Add_WizardPageStateChange(WizardPageChanged listener)
		{
			listeners.Add(listener);
		}
		public void Remove_WizardPageStateChange(WizardPageChanged listener)
		{
			listeners.Remove(listener);
		}

		/// <summary>
		/// The wizard asks this to decide whether it can move on; derived pages may also save their
		/// state here.
		/// </summary>
		public virtual bool WizardPageValid
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Pages refresh their controls in their Enter handler and select a control while doing so.
		/// Mono raises Enter again for that selection, so an Enter raised while one is being
		/// handled is dropped, as Windows does not raise it there.
		/// </summary>
		private bool m_bEntering;
		protected override void OnEnter(System.EventArgs e)
		{
			if (m_bEntering)
			{
				return;
			}
			m_bEntering = true;
			try
			{
				base.OnEnter(e);
			}
			finally
			{
				m_bEntering = false;
			}
		}

		#endregion

		#region WINDOWS Generated Code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblPageCaption = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblPageCaption
			// 
			this.lblPageCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblPageCaption.Location = new System.Drawing.Point(16, 8);
			this.lblPageCaption.Name = "lblPageCaption";
			this.lblPageCaption.Size = new System.Drawing.Size(418, 16);
			this.lblPageCaption.TabIndex = 0;
			this.lblPageCaption.Text = "Wizard page caption";
			// 
			// EqlWizardPageEx
			// 
			this.Controls.Add(this.lblPageCaption);
			this.Name = "EqlWizardPageEx";
			this.Size = new System.Drawing.Size(450, 290);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
