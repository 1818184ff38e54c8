/*
 * Represents one shadow-copy provider as a console node whose data object is the provider's
 * property record.
 */
using Interop.SolbemexVssApi;

namespace ValvoRa
{
    /// <summary>
    /// One shadow-copy (VSS) provider under <see cref="EqlProviderListNode"/>.
    /// </summary>
    public class EqlProviderNode : SolbemexScopeNode
    {
        public _VSS_PROVIDER_PROP m_properties;

        public EqlProviderNode(_VSS_PROVIDER_PROP properties)
        {
            // The DataObject setter fills m_properties, so this assignment must come before the
            // provider name is read.
            DataObject = properties;
            DisplayName = m_properties.m_pwszProviderName;
            NodeID = Properties.Resources.TITLE_COPY_PROVIDERS + "." + DisplayName;
            ImageIndex = SelectedImageIndex = (int)ICONS.chart16;

            AddView(Properties.Resources.LBL_CLMN_PROVIDER, typeof(EqlProviderView));
        }

        public override object DataObject
        {
            get { return m_properties; }
            set { m_properties = (_VSS_PROVIDER_PROP)value; }
        }
    }
}
