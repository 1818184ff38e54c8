/*
 * Shows the list of VDS providers as a tree node. The constructor sets the node's name, id, icon
 * and list view, then fills the node at once. CreateChildren reads the provider list from
 * EqlVdsService and wraps each provider in a child node.
 */
using System;
using System.Windows.Forms;

namespace ValvoRa
{
	public class EqlVdsProviderListNode : SolbemexScopeNode
	{
		#region consructor
		public EqlVdsProviderListNode()
        {
			DisplayName				=Properties.Resources.TITLE_VDS_DISP_NAME;
			NodeID					=Properties.InternalResources.LBL_ROOT + "." + DisplayName;
	        ImageIndex				= (int)ICONS.chart16;
	        SelectedImageIndex		= (int)ICONS.chart16;
			AddView(Properties.Resources.LBL_VIEW_VDS_LIST, typeof(SolbemexVdsProviderListView));
			CreateChildren(true);
		}

		public override void CreateChildren(bool forceRepoll)
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				if (forceRepoll)
				{
					// A forced repoll marks the service's cached provider list stale before it is
					// read on the next line.
					EqlVdsService.VdsProvidersStale = true;
				}

				System.Collections.ArrayList providerList = EqlVdsService.VdsProviders;
				// Old children are removed only after the fetch succeeds, so if the fetch throws,
				// the existing children stay.
				RemoveChildren();

				foreach (VDS._VDS_PROVIDER_PROP p in providerList)
				{
					AddChildNode(new SolbemexVdsProviderNode(p));
				}
			}
			catch (Exception e)
			{
				EqlUtil.DebugMessage(Properties.Resources.MSG_ERR_GET_VDS_LIST + e);
				// Runs started by the scheduler only get the debug message and no dialog.
				if (!EqlRequestor.s_launchedByScheduler)
				{
					MessageBox.Show("Could not retrieve list of VDS providers.\n\r\n\r" + e, 
						Properties.Resources.TITLE_APPLICATION,
						MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation);
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		#endregion
    }
}
