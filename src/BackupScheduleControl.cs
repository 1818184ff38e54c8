using System;
using System.Windows.Forms;
using System.ComponentModel;


namespace ValvoRa
{
	public class BackupScheduleControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckBox m_chkFullDay;
		private System.Windows.Forms.TabControl m_tabControl;
		private System.Windows.Forms.TabPage m_tpSchedule;
		private System.Windows.Forms.PictureBox m_pictureBox;
		private System.Windows.Forms.GroupBox m_grpSingleDayBackups;
		private System.Windows.Forms.Label m_lblFullDayBackup;
		private System.Windows.Forms.Label ml_bld_desc_maxbkcount;
		private System.Windows.Forms.GroupBox m_grpMSB;//max snaps per backup
		private System.Windows.Forms.Label m_lblLimit;
		private System.Windows.Forms.Label m_lblLimitDesc;
		private System.Windows.Forms.Label lbl_bld_desc_maxbkcount;
		/// <summary>
		/// The constructor rejects a null value here, but its exception is caught, so the control
		/// is then constructed with InitializeComponent skipped.
		/// </summary>
		private BackupSchedule m_schedule;
		private Component m_component;
		//+++++ TLS_SCHEDB +++++
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#region Constructor/Destructor

		public BackupScheduleControl( BackupSchedule schedule, Component component  ):base(  )
		{
			
			try
			{
				if( schedule == null )
					throw new Exception( "Passed in schedule is invalid" );
					
				m_schedule = schedule;
				
				m_component = component;
				// This call is required by the Windows.Forms Designer.
				InitializeComponent();
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage( "BackupScheduleControl > Exception caught. " + e  );
			}
		} // end constructor
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
                if(components != null)
				{
					components.Dispose();
				}
				// Clean up the leftovers
				HourCollection.FreeIconBitmaps();
                
			}
            
			base.Dispose( disposing );
		}
		#endregion Constructor/Destructor

		#region Properties

		public bool Enabled
		{
			get
			{
				// The checkbox reads "Disable", so Enabled is its inverse.
				return	!this.m_chkFullDay.Checked;
			}
			
			set
			{
				this.m_chkFullDay.Checked = !value;
			}
		}

		#endregion Properties

		#region Event Handlers
		
		
		
		// This event is generated when someone checks the
		// full day box
		private void ChkFullDay_CheckedChanged( Object sender, EventArgs e )
		{
		        
			SetForFullDayMode(sender as CheckBox, e);
            

		}

		#endregion Event Handlers

		#region Initialization

		// Sets up the full day if any of the options are checked
		//
		// NOTE: nothing at this point gurantees that the enabled bitmap has already been
		// loaded... so do this after that has been accomplished.
		//
		private void SetForFullDayMode( CheckBox chkFullDay, EventArgs e)
		{

			// The picture box is shown only in full day mode.
			this.m_pictureBox.Visible = chkFullDay.Checked;

			// Hour specific ones stop functions
			this.m_grpSingleDayBackups.Enabled = !chkFullDay.Checked;
			this.m_grpSingleDayBackups.Visible = !chkFullDay.Checked;


			if(chkFullDay.Checked)
				SetFullDayBitmaps();
            
                   
		}

		// sets up the full day presentation in an easy to use function
		//
		private void SetFullDayBitmaps()
		{

			EqlUtil.DebugMessage("BackupScheduleControl.SetFullDayBitmaps called");

			// Single max backups and restores do not apply...
			// nothing we can do! until the user chooses to un-check
			this.m_pictureBox.Image = HourCollection.EnabledBitmap;                         


			// Periodic eeds to be made invisible
			this.m_grpSingleDayBackups.Visible = false;


		}

		// fills out the UI element with the values
		// that are currently in the schedule
		//
		public  void FillControlsWithScheduleStruct(  )
		{
			try
			{
				EqlUtil.DebugMessage("BackupScheduleControl.FillControlsWithScheduleStruct called");

			//++++ Set the initial values ++++
			
			// This line is to initiliaze the flags from the properties page

			if ( (m_schedule.Schedule.usFlags & ( UInt16 ) DailyFlags.FullDay ) > 0 )
				this.m_chkFullDay.Checked = true;
				

			// The mode is applied explicitly because CheckedChanged does not fire when the box was
			// already checked.
			SetForFullDayMode( this.m_chkFullDay, (EventArgs)null  );
				

            

			}
			catch( Exception e )
			{
				EqlUtil.DebugMessage( "FillControlsWithScheduleStruct > Exception caught. " + e  );
			}

		} // end FillControlsWithScheduleStruct		
		
		#endregion Initialization

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>

		private void InitializeComponent()
		{
			this.m_chkFullDay = new System.Windows.Forms.CheckBox();
			this.m_tabControl = new System.Windows.Forms.TabControl();
			this.m_tpSchedule = new System.Windows.Forms.TabPage();
			this.lbl_bld_desc_maxbkcount = new System.Windows.Forms.Label();
			this.m_lblFullDayBackup = new System.Windows.Forms.Label();
			this.m_grpSingleDayBackups = new System.Windows.Forms.GroupBox();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_grpMSB = new System.Windows.Forms.GroupBox();
			this.m_lblLimit = new System.Windows.Forms.Label();
			this.m_lblLimitDesc = new System.Windows.Forms.Label();
			this.ml_bld_desc_maxbkcount = new System.Windows.Forms.Label();
			this.m_tpSchedule.SuspendLayout();
			this.m_pictureBox.SuspendLayout();
			this.m_grpMSB.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_chkFullDay
			// 
			this.m_chkFullDay.Location = new System.Drawing.Point(0, 16);
			this.m_chkFullDay.Name = "m_chkFullDay";
			this.m_chkFullDay.Size = new System.Drawing.Size(144, 24);
			this.m_chkFullDay.Text = "Disable this backup type";
			this.m_chkFullDay.CheckedChanged += new System.EventHandler(this.ChkFullDay_CheckedChanged);
			// 
			// m_tabControl
			// 
			this.m_tabControl.Controls.Add(this.m_tpSchedule);
			this.m_tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_tabControl.Name = "m_tabControl";
			// 
			// m_tpSchedule
			// 
			this.m_tpSchedule.Controls.Add(this.lbl_bld_desc_maxbkcount);
			this.m_tpSchedule.Controls.Add(this.m_lblFullDayBackup);
			this.m_tpSchedule.Controls.Add(this.m_grpSingleDayBackups);
			this.m_tpSchedule.Controls.Add(this.m_pictureBox);
			this.m_tpSchedule.Controls.Add(this.m_chkFullDay);
			this.m_tpSchedule.Controls.Add(this.m_grpMSB);
			this.m_tpSchedule.Name = "m_tpSchedule";
			this.m_tpSchedule.Size = new System.Drawing.Size(488, 243);
			// 
			// lbl_bld_desc_maxbkcount
			// 
			this.lbl_bld_desc_maxbkcount.Location = new System.Drawing.Point(0, 40);
			this.lbl_bld_desc_maxbkcount.Name = "lbl_bld_desc_maxbkcount";
			this.lbl_bld_desc_maxbkcount.Size = new System.Drawing.Size(424, 48);
			this.lbl_bld_desc_maxbkcount.Text = "This option would eliminate all the scheduled periodic backups";
			// 
			// m_lblFullDayBackup
			// 
			this.m_lblFullDayBackup.Location = new System.Drawing.Point(0, 16);
			this.m_lblFullDayBackup.Name = "m_lblFullDayBackup";
			this.m_lblFullDayBackup.Size = new System.Drawing.Size(122, 24);
			this.m_lblFullDayBackup.Text = "No periodic backups :";
			// 
			// m_grpSingleDayBackups
			// 
			this.m_grpSingleDayBackups.Location = new System.Drawing.Point(0, 94);
			this.m_grpSingleDayBackups.Name = "m_grpSingleDayBackups";
			this.m_grpSingleDayBackups.Size = new System.Drawing.Size(488, 148);
			this.m_grpSingleDayBackups.TabStop = false;
			this.m_grpSingleDayBackups.Text = "   Single day   ";
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.Controls.Add(this.m_lblFullDayBackup);
			this.m_pictureBox.Location = new System.Drawing.Point(184, 105);
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.Size = new System.Drawing.Size(144, 37);
			// 
			// m_grpMSB
			// 
			this.m_grpMSB.Controls.Add(this.m_lblLimit);
			this.m_grpMSB.Controls.Add(this.m_lblLimitDesc);
			this.m_grpMSB.Controls.Add(this.ml_bld_desc_maxbkcount);
			this.m_grpMSB.Location = new System.Drawing.Point(0, 48);
			this.m_grpMSB.Name = "m_grpMSB";
			this.m_grpMSB.Size = new System.Drawing.Size(488, 48);
			this.m_grpMSB.TabStop = false;
			this.m_grpMSB.Text = "   Max backups   ";
			// 
			// m_lblLimit
			// 
			this.m_lblLimit.Location = new System.Drawing.Point(176, 16);
			this.m_lblLimit.Name = "m_lblLimit";
			this.m_lblLimit.Size = new System.Drawing.Size(152, 24);
			this.m_lblLimit.Text = "24";
			// 
			// m_lblLimitDesc
			// 
			this.m_lblLimitDesc.Location = new System.Drawing.Point(8, 16);
			this.m_lblLimitDesc.Name = "m_lblLimitDesc";
			this.m_lblLimitDesc.Size = new System.Drawing.Size(160, 24);
			this.m_lblLimitDesc.Text = "Number of backups per day :";
			// 
			// ml_bld_desc_maxbkcount
			// 
			this.ml_bld_desc_maxbkcount.Location = new System.Drawing.Point(8, 40);
			this.ml_bld_desc_maxbkcount.Name = "ml_bld_desc_maxbkcount";
			this.ml_bld_desc_maxbkcount.Size = new System.Drawing.Size(312, 56);
			this.ml_bld_desc_maxbkcount.Text = "";
			// 
			// BackupScheduleControl
			// 
			this.Controls.Add(this.m_tabControl);
			this.Name = "BackupScheduleControl";
			this.Size = new System.Drawing.Size(496, 312);
			this.m_tpSchedule.ResumeLayout(false);
			this.m_pictureBox.ResumeLayout(false);
			this.m_grpMSB.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
