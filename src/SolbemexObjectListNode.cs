namespace ValvoRa
{
    /// <summary>
    /// A folder for one segment of a component's logical path under an application node. Its
    /// children are further folders and the components of that path.
    /// </summary>
    public class SolbemexObjectListNode : SolbemexScopeNode
    {
        /// <param name="nodeId">The id the node is found again by; the caller sets the display
        /// name, tag and data object (the path segment).</param>
        public SolbemexObjectListNode(string nodeId)
        {
            NodeID = nodeId;
            ImageIndex = (int)ICONS.closedfolder16;
            SelectedImageIndex = (int)ICONS.openfolder16;

            AddView(Properties.Resources.LBL_VIEW_OBJ_LIST_NODE, typeof(SolbemexComponentListView));
        }
    }
}
