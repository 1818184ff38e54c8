/*
 * Result panes for a management console snap-in, each filling a two-or-more-column property list
 * from the fields of the scope node it is attached to. SolbemexFormView wraps an
 * EqlFormViewControl: its AddProperty overloads turn values into display strings, and it calls
 * Refresh whenever the node raises DataChanged. Each subclass overrides Refresh to call the base
 * version (the control's RefreshData), cast ScopeNode to its own node type, and add rows; any
 * exception is only written to the debug log. OnShow records the selected node in the shared
 * SolbemexSnapIn fields. A separate property page loads and saves general options through an
 * EqlOptionsGeneralPage.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace ValvoRa
{
	public class SolbemexFormView : Microsoft.ManagementConsole.FormView
	{
		/// <summary>
		/// Stays null until OnInitialize assigns it, so every Add/Set/Refresh helper below may only
		/// be called after initialization.
		/// </summary>
		private EqlFormViewControl m_listControl = null;

		public SolbemexFormView()
		{
		}
		
		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize (status);
			
			// The console creates the hosted control; it must be an EqlFormViewControl or this
			// cast throws InvalidCastException.
			m_listControl = (EqlFormViewControl)Control;
			// These two columns are the defaults; list views rename them with SetColumn(0/1, ...)
			// and append further columns with AddColumn.
			m_listControl.AddColumn(Properties.Resources.LBL_VIEW_PROPERTY,150);
			m_listControl.AddColumn(Properties.Resources.LBL_VIEW_VALUE,300);
			SolbemexScopeNode parentNode = (SolbemexScopeNode)this.ScopeNode;
			// Subscribes so any DataChanged raised by the node rebuilds the pane; OnShutdown
			// removes the handler again.
			parentNode.DataChanged+=new EventHandler(this.ScopeNodeDataChanged);	
			// Refresh is virtual, so this runs the subclass override while the subclass's own
			// OnInitialize is still inside its base call.
			Refresh();
		}

		/// <summary>
		/// Removing a freshly built delegate works because C# delegate removal matches on target
		/// object and method, not on the delegate instance.
		/// </summary>
		protected override void OnShutdown(SyncStatus status)
		{
			((SolbemexScopeNode)this.ScopeNode).DataChanged-=new EventHandler(this.ScopeNodeDataChanged);
			base.OnShutdown (status);
		}
		
		protected override void OnSelectionAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
			// Action.Tag must be a string or the cast throws; a null or unknown tag matches no
			// case and does nothing.
			switch ((string)action.Tag)
			{
				case "CopyToClipboard":
					m_listControl.CopyToClipboard();
					break;
			} // end switch
		}
		
		/// <summary>
		/// Handler for the scope node's DataChanged event; it simply rebuilds the pane.
		/// </summary>
		public virtual void ScopeNodeDataChanged(Object sender, EventArgs e)
		{
			Refresh();
		}
		
		public virtual void Refresh()
		{
			m_listControl.RefreshData();
		}
		
		public void AddColumn(string columnHeader, int width)
		{
			m_listControl.AddColumn(columnHeader,width);
		}
		
		public void SetColumn(int index, string columnHeader, int width)
		{
			m_listControl.SetColumn(index, columnHeader,width);
		}
		
		public void AddProperty(string name, string value)
		{
			m_listControl.AddProperty(name,value);
		}
		
		public void AddProperty(int iconIndex, string name, string val1, string val2)
		{
			m_listControl.AddProperty(iconIndex, name,val1,val2);
		}
		
		public void AddProperty(int iconIndex, string name, string val1, string val2, string val3, string val4)
		{
			m_listControl.AddProperty(iconIndex, name,val1,val2,val3,val4);
		}
		
		public void AddProperty(int iconIndex, string name, string val1, string val2, string val3, string val4, string val5)
		{
			m_listControl.AddProperty(iconIndex, name,val1,val2, val3, val4, val5);
		}
		
		public void AddProperty(string name, bool value)
		{
			// Booleans always appear as the literal text "Yes" or "No".
			m_listControl.AddProperty(name,(value)?"Yes":"No");
		}
		
		public void AddProperty(string name, uint value)
		{
			m_listControl.AddProperty(name,Convert.ToString(value));
		}
		
		public void AddProperty(string name, Guid value)
		{
			m_listControl.AddProperty(name,value.ToString());
		}
		
		public void AddProperty(string name, DateTime value)
		{
            // The "G" format is the general date with long time in the current culture, so output
            // varies by locale.
            m_listControl.AddProperty(name, value.ToString("G"));
		}
		
		public void AddProperty(string name, Object value)
		{
			// A null object is shown as the text "null" instead of throwing on ToString.
			if (value == null)
				m_listControl.AddProperty(name,"null");
			else
				m_listControl.AddProperty(name,value.ToString());
		}
		
		public void AddProperty(int iconIndex, string name, string value)
		{
			m_listControl.AddProperty(iconIndex, name,value);
		}
		
		public void AddProperty(int iconIndex, string name)
		{
			m_listControl.AddProperty(iconIndex,name);
		}
		
		public void AddWarning(string value)
		{
			m_listControl.AddWarning(value);
		}
		
		public void AddError(string value)
		{
			m_listControl.AddError(value);
		}	

		/// <summary>
		/// Adds one Yes/No row per member of the flags enum. For an enum member Read_Only = 0x4 and
		/// flags = 0x6, the row is "Read Only" = Yes, since 0x6 &amp; 0x4 = 0x4. A member whose
		/// value is 0 always shows No. Enum.GetNames and GetValues return members in the same
		/// order, so index i pairs a name with its value.
		/// </summary>
		public void AddFlags(Type flagEnumType, uint flags)
		{
			// get the enum value names
			string[] names = Enum.GetNames(flagEnumType);
			
			// get the enum values
			Array values = Enum.GetValues(flagEnumType);
			
			
			// check if any of the bits are set
			for (int i=0; i<names.Length; i++)
			{
				string label = names[i].Replace('_',' ');
				// Unboxing to uint only succeeds when the enum's underlying type is uint; any
				// other type throws InvalidCastException.
				bool isSet = (flags & (uint)values.GetValue(i)) != 0;
				AddProperty(label,isSet);
			}

		}

		protected override void OnShow()
		{
			base.OnShow ();
			
			// check to see if the pane is being shown because a node was
			// selected
			// or if another pane that cleared the display pane needs to
			// reinstate itself

            SolbemexScopeNode self = (SolbemexScopeNode)this.ScopeNode;
            // A pane shown without a scope node has nothing to record, so the selection
            // bookkeeping is skipped.
            if (self == null)
                return;
		
			// The snap-in's m_ignoreNextNodeSelection flag is consumed exactly once: when set,
			// this show leaves m_selectedNodeObjectID unchanged and clears the flag; otherwise the
			// current NodeID becomes the selected ID.
			EqlUtil.DebugMessage("SolbemexFormView.OnShow > OnShow called " + ((SolbemexScopeNode)this.ScopeNode).NodeID);
			
			// now, has the snapin chosen to ignore this node selection
			// because the resulting node selection results in the same node
			// being selected

            if (((SolbemexSnapIn)this.SnapIn).m_ignoreNextNodeSelection)
			{
				EqlUtil.DebugMessage("SolbemexFormView.OnShow > Ignored & flag was reset.");
				// we have to reset the flag - otherwise the next click won't work!
				((SolbemexSnapIn)this.SnapIn).m_ignoreNextNodeSelection = false;
			}
			else
			{
				((SolbemexSnapIn)this.SnapIn).m_selectedNodeObjectID = ((SolbemexScopeNode)this.ScopeNode).NodeID;
			}
			
			// the node selection is stored globally in the SnapIn; a result pane
			// shown for a root node becomes the active view

			if (((SolbemexScopeNode)this.ScopeNode).NodeID.StartsWith(Properties.InternalResources.LBL_ROOT, StringComparison.CurrentCultureIgnoreCase))
			{
				((SolbemexSnapIn)this.SnapIn).m_activeView = this;
				// Only nodes whose NodeID begins with the root label, compared case-insensitively
				// in the current culture, make this pane the snap-in's m_activeView.
				EqlUtil.DebugMessage("SolbemexFormView.OnShow > active view set");
			}
		}
	}
	
	/// <summary>
	/// A result pane that shows detailed information about a provider 
	/// </summary>
	public class SolbemexVdsProviderView : SolbemexFormView
	{
		public SolbemexVdsProviderView()
		{
		}

		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize (status);
			
			Refresh();
		}
		
		/// <summary>
		/// Refreshes all the provider properties
		/// </summary>
		public override void Refresh()
		{
			// Any failure, including a wrong node type in the cast, is only logged, so the pane
			// keeps whatever rows were added before the exception.
			try
			{
				base.Refresh();
				
				// A direct cast passes null through unchanged, so the following null check catches
				// a pane with no node and shows an error row.
				SolbemexVdsProviderNode parentNode = (SolbemexVdsProviderNode)this.ScopeNode;
                if (parentNode == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }

                AddProperty(Properties.Resources.LBL_VIEW_VDS_NAME, parentNode.m_properties.pwszName);
				AddProperty(Properties.Resources.LBL_VIEW_VDS_VER, parentNode.m_properties.pwszVersion);
				AddProperty(Properties.Resources.LBL_VIEW_VDS_TYPE, parentNode.m_properties.type);
				AddProperty(Properties.Resources.LBL_VIEW_VDS_FLAGS, parentNode.m_properties.ulFlags);
				AddProperty(Properties.Resources.LBL_VIEW_VDS_STRIPE, parentNode.m_properties.ulStripeSizeFlags);
				AddProperty(Properties.Resources.LBL_VIEW_VDS_REBUILD, parentNode.m_properties.sRebuildPriority);
				
				// Raw object and version identifiers appear only in advanced user mode.
				if (EqlSettings.s_advancedUserMode)
				{
					AddProperty(Properties.Resources.LBL_VIEW_OBJ_ID, parentNode.m_properties.id);
					AddProperty(Properties.Resources.LBL_VIEW_VER_ID, parentNode.m_properties.guidVersionId);
				}
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("SolbemexVdsProviderView.Refresh > Exception caught. " + e );
			}
		}
	}
	
	
	public class SolbemexVdsProviderListView : SolbemexFormView
	{
		public SolbemexVdsProviderListView()
		{
		}

		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize (status);
			
			// Calls only the base Refresh, which calls the control's RefreshData without adding
			// provider rows, before the columns are reshaped.
			base.Refresh();

			// Columns become provider, type and version, matching the three values passed per
			// child in Refresh.
			SetColumn(0, Properties.Resources.LBL_CLMN_PROV, 250);
			SetColumn(1, Properties.Resources.LBL_CLMN_TYPE, 150);
			AddColumn(Properties.Resources.LBL_CLMN_VER, 50);
			Refresh();

		}
		
		public override void Refresh()
		{
			try
			{
				base.Refresh();
				EqlVdsProviderListNode parentNode = (EqlVdsProviderListNode)this.ScopeNode;
                if (parentNode == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }

                // One row per child provider node; each child must be a SolbemexVdsProviderNode or
                // the cast throws and the loop ends in the catch.
                for (int i = 0; i < parentNode.Children.Count; i++)
					{
						SolbemexVdsProviderNode child = (SolbemexVdsProviderNode)parentNode.Children[i];

						AddProperty(-1, child.DisplayName,child.m_properties.type.ToString(),child.m_properties.pwszVersion);
					}
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("SolbemexVdsProviderListView.Refresh > Caught exception " + e);
			}
		}
		
	}
	
	
	/// <summary>
	/// View the contents of an object with
	/// the SolbemexScheduleView class
	/// </summary>
	public class SolbemexScheduleView : SolbemexFormView
	{
		public SolbemexScheduleView()
		{
		}

		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize (status);
			
			base.Refresh();
			
			Refresh();
		}
		
		public override void Refresh()
		{
			try
			{
				base.Refresh();
				SolbemexScheduleNode parentNode = (SolbemexScheduleNode)this.ScopeNode;
                if (parentNode == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }
				// Adds one row per schedule field, in this fixed order.
				AddProperty(Properties.Resources.LBL_VIEW_SCHED_TASK,parentNode.m_taskName);
				AddProperty(Properties.Resources.LBL_VIEW_SCHED_OID,parentNode.m_objectId);
				AddProperty(Properties.Resources.LBL_VIEW_SCHED,parentNode.m_strSchedule);
				AddProperty(Properties.Resources.LBL_VIEW__SCHED_ARGS,parentNode.m_arguments);
				AddProperty(Properties.Resources.LBL_VIEW_SCHED_STATS,parentNode.m_taskStatus.ToString().Replace('_',' '));
				// A DateTime with zero ticks, the default value, means the time was never set and
				// is shown as "Never".
				AddProperty(Properties.Resources.LBL_VIEW_SCHED_NEXTRN,(parentNode.m_nextRunTime.Ticks > 0) ? parentNode.m_nextRunTime.ToString() : "Never");
				AddProperty(Properties.Resources.LBL_VIEW_SCHED_LASTRN,(parentNode.m_lastRunTime.Ticks > 0) ? parentNode.m_lastRunTime.ToString() : "Never");
				// The last result is only meaningful once a last run time exists; otherwise an
				// empty string is shown.
				AddProperty(Properties.Resources.LBL_VIEW_SCHED_RESULT,(parentNode.m_lastRunTime.Ticks > 0) ? parentNode.m_lastRunResult : "");
				AddProperty(Properties.Resources.LBL_VIEW_SCHED_ID,parentNode.m_scheduleId);

                // Keep counts outside 0 to EqlSettings.s_maxKeepCount show the not-available
                // label; for example -1 or s_maxKeepCount + 1 do, while 0 shows "0".
                AddProperty(Properties.Resources.LBL_VIEW_SCHED_KEEP_COUNT, 
                    (parentNode.m_keepCount < 0 || parentNode.m_keepCount > EqlSettings.s_maxKeepCount) ?
                    Properties.Resources.LBL_VIEW_NOT_AVAIL : 
                    parentNode.m_keepCount.ToString());

				// The collection is built only to test whether the scheduled object can still be
				// resolved; a null result adds a warning built from a prefix, the object id and a
				// suffix.
				EqlCollection collection = EqlRequestor.BuildCollection(parentNode.m_objectId);
				if (collection == null)
				{
					AddWarning(Properties.Resources.MSG_WARN_MSNG_COMP+parentNode.m_objectId+Properties.Resources.MSG_WARN_MSNG_COMP_END);
				}
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("SolbemexScheduleView.Refresh > Exception caught. " + e );
			}
		}
	}
	
	public class SolbemexScheduleListView : SolbemexFormView
	{
		public SolbemexScheduleListView()
		{
		}

		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize (status);
			
			base.Refresh();
			// Five columns line up with the five strings passed per child: target name, status,
			// next run, last run and result.
			SetColumn(0, Properties.Resources.LBL_CLMN_SCHED_TARGET,150);
			SetColumn(1, Properties.Resources.LBL_VIEW_SCHED_STATS,100);
			AddColumn(Properties.Resources.LBL_VIEW_SCHED_NEXTRN,150);
			AddColumn(Properties.Resources.LBL_VIEW_SCHED_LASTRN,150);
			AddColumn(Properties.Resources.LBL_VIEW_SCHED_RESULT,100);
			Refresh();
		}
		
		public override void Refresh()
		{
			try
			{
				base.Refresh();
				SolbemexScheduleListNode parentNode = (SolbemexScheduleListNode)this.ScopeNode;
                if (parentNode == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }

                for (int i = 0; i < parentNode.Children.Count; i++)
				{
					SolbemexScheduleNode child = (SolbemexScheduleNode)parentNode.Children[i];
					// Status enum names have underscores turned into spaces, and the same
					// never-run rules as the single schedule view apply to each child.
					AddProperty(-1,child.DisplayName, (child.m_taskStatus).ToString().Replace('_',' '), 
                        (child.m_nextRunTime.Ticks > 0) ? child.m_nextRunTime.ToString() : "Never",
                        (child.m_lastRunTime.Ticks > 0) ? child.m_lastRunTime.ToString() : "Never",
                        (child.m_lastRunTime.Ticks > 0) ? child.m_lastRunResult : "");
				}
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("SolbemexScheduleListView.Refresh > Exception caught. " + e);
			}
		}
	}



    /// <summary>
    /// Property page whose control edits general options for the given scope node; edits flow from
    /// the node into the control on initialize and cancel, and back to the node on apply.
    /// </summary>
    public class SolbemexOptionsGeneralPropertyPage : PropertyPage
    {
        EqlOptionsGeneralPage m_generalPage = null;
        public SolbemexScopeNode m_parentScopeNode = null;


        public SolbemexOptionsGeneralPropertyPage(SolbemexScopeNode parentScopeNode)
        {

            m_parentScopeNode = parentScopeNode;

            Title = Properties.Resources.TITLE_OPTION_GENRL_PROP;

            // The control receives this page so it can reach the page from its own code.
            m_generalPage = new EqlOptionsGeneralPage(this);
            Control = m_generalPage;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();


            m_generalPage.RefreshData(m_parentScopeNode);
        }

        /// <summary>
        /// Writes to the node only when the page is Dirty and the control's validation passes;
        /// failed validation returns false, and an unchanged page returns true without writing.
        /// </summary>
        protected override bool OnApply()
        {
            
            // Apply changes made in this page

            if (Dirty)
            {
                if (m_generalPage.CanApplyChanges())
                {
                    m_generalPage.UpdateData(m_parentScopeNode);
                }
                else
                {
                    // validation failed
                    return false;
                }
            }
            return true;
        }

        protected override bool OnOK()
        {
            // OK follows the same validate-and-write path as Apply.
            return OnApply();
        }

        protected override bool QueryCancel()
        {
            return true;
        }
        protected override void OnCancel()
        {
            // Reloading from the node discards any unsaved edits shown in the control.
            m_generalPage.RefreshData(m_parentScopeNode);
        }
        protected override void OnDestroy()
        {
        }
    }


	/// <summary>
	/// This result pane is for the collection node
	/// and shows the following information about a collection
	/// 
	/// * Name
	/// * Suspended Writers
	/// * App1 to App8 Name
	/// * Comp1 to Comp100 Name
	/// * Vol1 to Vol100 Name
	/// * Vol1 to Vol100 Type
	/// * Vol1 to Vol100 Supports Diff Area
	/// * Vol1 to Vol100 Supports Clone
	/// * Vol1 to Vol100 Supports Replica
	/// </summary>
	public class SolbemexCollectionView : SolbemexFormView
	{
		public SolbemexCollectionView()
		{
		}

		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize (status);
			
			Refresh();
		}
		
		/// <summary>
		/// Refreshes the information in this result pane
		/// </summary>
		public override void Refresh()
		{
			try
			{
				base.Refresh();
				SolbemexCollectionNode parentNode = (SolbemexCollectionNode)this.ScopeNode;
                if (parentNode == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }
				
				// we need to make sure that the collection has been actually
				// loaded - since the user might wish to
				// "view" the collection without it loading
				// remember that the collection node under the provider node 
				// do not load their contents
				
				// we always add these values
				AddProperty(Properties.Resources.LBL_COLLECT_NAME, parentNode.m_collection.m_collectionName);
				// Editable collections are labelled custom; all others are labelled predefined.
				AddProperty(Properties.Resources.LBL_COLLECT_TYPE,(parentNode.m_collection.m_editableCollection)?Properties.Resources.PARAM_VIEW_CUSTOM:Properties.Resources.PARAM_VIEW_PREDEF);
				
				// load the collection manually
				if (!parentNode.m_collection.Loaded)
					parentNode.m_collection.LoadSettings();
				
				// LoadSettings runs only for a collection that is not yet loaded, and it runs
				// before writers, components and volumes are read; the name and type rows come
				// earlier, so they still appear if loading throws.
				AddProperty(Properties.Resources.LBL_VIEW_SUSPND_WRTR,parentNode.m_collection.SuspendWriters);
				
				// Numbering starts at 1 and post-increment uses the current value, so the first
				// writer row is the app label followed by 1.
				int count = 1;
				foreach (EqlWriter w in parentNode.m_collection.Writers)
				{
					AddProperty(Properties.Resources.LBL_VIEW_APP + count++,w.Label);
				}

				count = 1;
				foreach (EqlComponent c in parentNode.m_collection.Components)
				{
					AddProperty(Properties.Resources.LBL_VIEW_COMP + count++,c.Label);
				}

				count = 1;
				// Each volume yields five rows sharing its number; for the second volume the type
				// row is labelled volume label + "2-" + type label, and count advances once per
				// volume.
				foreach (SolbemexVolume v in parentNode.m_collection.Volumes)
				{
					AddProperty(Properties.Resources.LBL_VIEW_VOLUME + count, v.Label);
					AddProperty(Properties.Resources.LBL_VIEW_VOLUME + count + "-" + Properties.Resources.LBL_VIEW_VOL_TYPE ,v.m_volType);
					AddProperty(Properties.Resources.LBL_VIEW_VOLUME + count + "-" + Properties.Resources.LBL_VIEW_VOL_SUP_DIFF ,v.SupportsDifferential);
					AddProperty(Properties.Resources.LBL_VIEW_VOLUME + count + "-" + Properties.Resources.LBL_VIEW_VOL_SUP_CLONE ,v.SupportsClone);
					AddProperty(Properties.Resources.LBL_VIEW_VOLUME + count + "-" + Properties.Resources.LBL_VIEW_VOL_SUP_REPLICA ,v.SupportsReplica);
					count ++;
				}

				// Messages gathered in the collection's exception list are shown as warning rows
				// after all other rows.
				foreach (string exception in parentNode.m_collection.m_exceptions)
				{
					AddWarning(exception);
				}
			}
			catch(Exception e)
			{
				// Only the exception message is logged here, not the full exception text as in the
				// other panes.
				EqlUtil.DebugMessage("SolbemexCollectionView.Refresh > Collection could not be loaded: " + e.Message);
			}
		}
	}
	
	
	/// <summary>
	/// A result pane that shows a list of collections
	/// </summary>
	public class SolbemexCollectionListView : SolbemexFormView
	{
		public SolbemexCollectionListView()
		{
		}

		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize (status);

			// Only the two default columns are retitled, since each row holds just the collection
			// name and its type.
			SetColumn(0, Properties.Resources.TITLE_COLLECT,150);
			SetColumn(1, Properties.Resources.TITLE_COLLECT_TYPE,100);
			Refresh();
		}
		
		/// <summary>
		/// Refreshes the collection list view by
		/// going to the collectionlistnode and obtaining
		/// all the collections and their types
		/// </summary>
		public override void Refresh()
		{
			try
			{
				base.Refresh();
				SolbemexCollectionListNode parentNode = (SolbemexCollectionListNode)this.ScopeNode;
                if (parentNode == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }
	
				for (int i = 0; i < parentNode.Children.Count; i++)
				{
					// Each child must be a SolbemexCollectionNode; type labels follow the same
					// editable rule as the single collection view.
					SolbemexCollectionNode child = (SolbemexCollectionNode)parentNode.Children[i];
					AddProperty(child.m_collection.m_collectionName,child.m_collection.m_editableCollection?Properties.Resources.PARAM_VIEW_CUSTOM:Properties.Resources.PARAM_VIEW_PREDEF);
				}
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("SolbemexCollectionListView.Refresh > Exception cught. " + e);
			}
		}

	}
}
