using Microsoft.ManagementConsole;

namespace ValvoRa
{
	// ===========================================================================================================
	/// <summary>
	/// Node for duplicate instance of the application
	/// </summary>
	// ===========================================================================================================
	internal class SolbemexDuplicateInstance : SolbemexScopeNode
	{
		/// ------------------------------------------------------------------------
		/// <summary>
		/// Creates an instance of the root node
		/// </summary>
		/// ------------------------------------------------------------------------
		public SolbemexDuplicateInstance()
		{
			this.DisplayName = ValvoRa.Properties.Resources.TITLE_DISPLAY_NAME;
			// The node ID joins the root label and the display name with a dot, so it stays
			// distinct from the IDs other nodes build from their own prefixes.
			this.NodeID = ValvoRa.Properties.InternalResources.LBL_ROOT + "." + this.DisplayName;
			this.ImageIndex = this.SelectedImageIndex = (int)SolbemexSnapIn.ImageIndexes.imgReadOnly;

			// Add result pane view descriptions 
			MessageViewDescription res_view = new MessageViewDescription();
			res_view.DisplayName = this.DisplayName;
			res_view.ViewType = typeof(MessageView);

			// Set message display properties 
			res_view.BodyText = ValvoRa.Properties.Resources.LBL_DUPLICATE_INSTANCE;
			res_view.IconId = MessageViewIcon.Information;
			res_view.Title = ValvoRa.Properties.Resources.TITLE_APPLICATION;

			// The message view is the only view on this node, so index 0 makes it the one shown on
			// selection.
			this.ViewDescriptions.Add(res_view);
			this.ViewDescriptions.DefaultIndex = 0;
		}

	}
}
