using Microsoft.ManagementConsole;

namespace ValvoRa
{
    /// <summary>
    /// One component of an application (VSS writer), under the writer node or under the
    /// logical-path folder (<see cref="SolbemexObjectListNode"/>) it belongs to.
    /// </summary>
    public class SolbemexComponentNode : SolbemexScopeNode
    {
        public EqlComponent m_component;

        public SolbemexComponentNode(EqlComponent component, string parentNodeID)
        {
            // The DataObject setter fills m_component, which the lines below read.
            DataObject = component;
            DisplayName = m_component.Label;
            NodeID = parentNodeID + "." + DisplayName;
            ImageIndex = SelectedImageIndex = m_component.ImageIndex;

            AddView(Properties.Resources.LBL_VIEW_COMP, typeof(SolbemexComponentView));
        }

        /// <summary>
        /// Keeps DataObject and m_component as one value; anything other than a component throws
        /// InvalidCastException.
        /// </summary>
        public override object DataObject
        {
            get { return m_component; }
            set { m_component = (EqlComponent)value; }
        }
    }
}
