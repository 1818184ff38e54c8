/*
 * Shows the properties of the selected provider node as label and value rows. The identifier rows
 * are added only in advanced user mode.
 */
using System;
using Microsoft.ManagementConsole;

namespace ValvoRa
{
	/// <summary>
	/// Class: EqlProviderView
	/// Description:
	///     View of details of the selected provider
	/// </summary>
	public class EqlProviderView : SolbemexFormView
	{
		public EqlProviderView()	{}

		protected override void OnInitialize(AsyncStatus status)
		{
			base.OnInitialize(status);
			base.Refresh();
			// Refresh calls base.Refresh again before it adds any rows.
			Refresh();
		}

		public override void Refresh()
		{
			try
			{
				base.Refresh();
				// The scope node must be an EqlProviderNode; a node of any other type throws, and
				// the catch below logs it.
				EqlProviderNode node = (EqlProviderNode) ScopeNode;
				if ( node == null )
				{
					AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
					return;
				}

				// Name, version and type are always shown, in this order.
				AddProperty( Properties.Resources.LBL_VIEW_PROVIDER_NAME, node.m_properties.m_pwszProviderName );
				AddProperty( Properties.Resources.LBL_VIEW_PROVIDER_VERSION, node.m_properties.m_pwszProviderVersion );
				AddProperty( Properties.Resources.LBL_VIEW_PROVIDER_TYPE, node.m_properties.m_eProviderType );
				// The class, provider and version identifiers appear only when the advanced user
				// mode setting is on.
				if ( EqlSettings.s_advancedUserMode )
				{
					AddProperty( Properties.Resources.LBL_VIEW_PROVIDER_CLASS_ID, node.m_properties.m_ClassId );
					AddProperty( Properties.Resources.LBL_VIEW_PROVIDER_PRVDR_ID, node.m_properties.m_ProviderId );
					AddProperty( Properties.Resources.LBL_VIEW_PROVIDER_VER_ID, node.m_properties.m_ProviderVersionId );
				}
			}
			catch ( Exception ex )
			{
				// A failure is only logged, so the rows added before it remain visible.
				EqlUtil.DebugMessage( "EqlProviderView.Refresh > Exception caught. " + ex);
			}
		}
	}
}
