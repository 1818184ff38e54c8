/*
 * Lists every provider under the selected provider folder, one row per child node, with name, type
 * and version columns.
 */
using System;
using Microsoft.ManagementConsole;

namespace ValvoRa
{
    /// <summary>
    /// Class: EqlProviderListView
    /// Description:
    ///     View listing the providers
    /// </summary>
    public class EqlProviderListView : SolbemexFormView
    {
        public EqlProviderListView() { }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            // The base refresh runs before the columns are defined, and Refresh below runs it
            // again before adding rows.
            base.Refresh();

			// The first two columns are set by index, and the version column is appended as a
			// third.
			SetColumn(0, Properties.Resources.LBL_CLMN_PROVIDER, 250);
			SetColumn(1, Properties.Resources.LBL_CLMN_TYPE, 150);
			AddColumn(Properties.Resources.LBL_CLMN_VER, 50);

            Refresh();
        }

        public override void Refresh()
        {
            try
            {
                base.Refresh();
                // The scope node must be an EqlProviderListNode; any other type throws, and the
                // catch below only logs it.
                EqlProviderListNode node = (EqlProviderListNode)ScopeNode;
                if (node == null)
                {
					AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }

				// Each child is cast to EqlProviderNode, and its three cells fill the provider,
				// type and version columns in that order.
				for (int i = 0; i < node.Children.Count; i++)
				{
					EqlProviderNode pNode = (EqlProviderNode)node.Children[i];
					AddProperty(-1, pNode.DisplayName, pNode.m_properties.m_eProviderType.ToString(), pNode.m_properties.m_pwszProviderVersion);
				}
            }
			catch ( Exception ex )
			{
				// A failure is written to the debug log only, so rows added before it stay in the
				// view.
				EqlUtil.DebugMessage( "EqlProviderListView.Refresh > Exception caught. " + ex);
			}
        }
    }
}
