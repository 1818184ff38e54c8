using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValvoRa
{
	/// <summary>
	/// Implémentation de base de la classe SolbemexWizardPage.
	/// Elle implémente les méthodes et les fonctions communes à tous les ``WizardPage``.
	/// </summary>
	public class SolbemexWizardPage : System.Windows.Forms.UserControl
	{
	    /// <summary>
	    /// Base page for the wizard, with the header caption, description, logo and the page-change
	    /// listener list.
	    /// </summary>
	    private System.Windows.Forms.Panel pnlHeader;
		public System.Windows.Forms.PictureBox pictWizLogo;
		protected System.Windows.Forms.Label lblExpandedDescription;
		protected System.Windows.Forms.Label lblPageCaption;
    
		private System.ComponentModel.Container components = null;
		protected SolbemexWizardBase wizardBase;
		// The parent node of this page
		public SolbemexScopeNode m_parentNode;

		#region Constructeur/Destructeur

		public SolbemexWizardPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public SolbemexWizardPage(ValvoRa.SolbemexScopeNode Node)
		{
			m_parentNode = Node;
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion

		#region Methods

		public SolbemexScopeNode Node
		{
			get
			{
				return m_parentNode;
			}
		}

		/// <summary>
		/// Pages read this during construction and event handlers, so it must be set before the
		/// page loads.
		/// </summary>
		public SolbemexWizardBase WizardBase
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
		// Returns TRUE..... 
		// rendered questionable by the fact that implicitly, if the WizardPage instance
		// exists then it must be ready
		public bool PageReady
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Listeners are kept in the order they were added, and the same delegate can be added more
		/// than once.
		/// </summary>
		protected ArrayList listeners = new ArrayList();
		public delegate void WizardPageChanged(SolbemexWizardPage me);
		public void Add_WizardPageStateChange(WizardPageChanged listener)
		{
			listeners.Add(listener);
		}
		public void Remove_WizardPageStateChange(WizardPageChanged listener)
		{
			listeners.Remove(listener);
		}
		// Fires the WizardPageChanged event (defined above) for all listeners
		public void FirePageChange()
		{
			object [] subscribers;
			// A copy is made so that listeners may add or remove themselves while the event fires.
			subscribers = listeners.ToArray();
			for ( int i = 0, j = subscribers.Length; i < j; i++ )
				//for Synchronous operation and Beginnvoke for Asynchronous
				this.Invoke((WizardPageChanged)subscribers[i], new object[1] {this});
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

		#endregion

		#region WINDOWS Generated Code
		/// <summary> 
		/// Nettoyage des ressources utilisées.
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
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pictWizLogo = new System.Windows.Forms.PictureBox();
            this.lblExpandedDescription = new System.Windows.Forms.Label();
            this.lblPageCaption = new System.Windows.Forms.Label();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.SystemColors.Window;
            this.pnlHeader.Controls.Add(this.pictWizLogo);
            this.pnlHeader.Controls.Add(this.lblExpandedDescription);
            this.pnlHeader.Controls.Add(this.lblPageCaption);
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(496, 64);
            this.pnlHeader.TabIndex = 1;
            // 
            // pictWizLogo
            // 
            this.pictWizLogo.Location = new System.Drawing.Point(440, 8);
            this.pictWizLogo.Name = "pictWizLogo";
            this.pictWizLogo.Size = new System.Drawing.Size(48, 48);
            this.pictWizLogo.TabIndex = 2;
            this.pictWizLogo.TabStop = false;
            // 
            // lblExpandedDescription
            // 
            this.lblExpandedDescription.Location = new System.Drawing.Point(48, 32);
            this.lblExpandedDescription.Name = "lblExpandedDescription";
            this.lblExpandedDescription.Size = new System.Drawing.Size(320, 24);
            this.lblExpandedDescription.TabIndex = 1;
            this.lblExpandedDescription.Text = "Wizard page explanation";
            // 
            // lblPageCaption
            // 
            this.lblPageCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPageCaption.Location = new System.Drawing.Point(16, 16);
            this.lblPageCaption.Name = "lblPageCaption";
            this.lblPageCaption.Size = new System.Drawing.Size(352, 16);
            this.lblPageCaption.TabIndex = 0;
            this.lblPageCaption.Text = "Wizard page caption";
            // 
            // SolbemexWizardPage
            // 
            this.Controls.Add(this.pnlHeader);
            this.Name = "SolbemexWizardPage";
            this.Size = new System.Drawing.Size(496, 328);
            this.pnlHeader.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
