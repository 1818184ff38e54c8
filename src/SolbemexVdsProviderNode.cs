/*
 * A scope node wraps one VDS provider property value and is named from its pwszName. It has a
 * fixed image index and one provider view.
 */
using Microsoft.ManagementConsole;

namespace ValvoRa
{
    public class SolbemexVdsProviderNode : SolbemexScopeNode
    {
        public VDS._VDS_PROVIDER_PROP m_properties;

        public SolbemexVdsProviderNode(VDS._VDS_PROVIDER_PROP properties)
        {
            // The overridden DataObject setter casts the value back and stores it in m_properties.
            this.DataObject = properties;
            this.DisplayName = properties.pwszName;
            this.NodeID = Properties.Resources.TITLE_VDS_DISP_NAME + "." + this.DisplayName;
            this.ImageIndex = this.SelectedImageIndex = 8;

            AddView(Properties.Resources.LBL_VIEW_VDS_NODE, typeof (SolbemexVdsProviderView));
        }

        public override object DataObject // override base so we can cast
        {
            get {return m_properties; }
            set {m_properties = (VDS._VDS_PROVIDER_PROP) value; }
        }

    } // class
}
