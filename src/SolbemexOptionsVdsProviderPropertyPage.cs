/*
 * Wraps a SolbemexOptionsVdsPage control in an MMC property page for the VDS provider options of
 * its parent scope node. Initialize and Cancel reload the control from the node. Apply and OK
 * write back only when the page is dirty and the control accepts the changes.
 */
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using ValvoRa;
using ValvoRa.Properties;
using MessageBox = System.Windows.Forms.MessageBox;

namespace ValvoRa
{
    public class SolbemexOptionsVdsProviderPropertyPage : PropertyPage
    {
        private SolbemexOptionsVdsPage m_vdsPage = null;
        public SolbemexScopeNode m_parentScopeNode;

        public SolbemexOptionsVdsProviderPropertyPage(SolbemexScopeNode parentScopeNode)
        {
            m_parentScopeNode = parentScopeNode;
            Title = Resources.TITLE_OPTION_VDS_PROP;
            m_vdsPage = new SolbemexOptionsVdsPage(this);
            Control = m_vdsPage;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            m_vdsPage.RefreshData(m_parentScopeNode);
        }

        protected override bool OnApply()
        {
            // If the page is clean, it reports success without touching the node.
            if (Dirty == true)
            {
                if (m_vdsPage.CanApplyChanges() == true)
                {
                    m_vdsPage.UpdateData(m_parentScopeNode);
                }
                else
                {
                    // Returning false reports a failed apply to MMC, and nothing is written.
                    return false;
                }
            }
            return true;
        }

        protected override bool OnOK()
        {
            // OK uses the same dirty check and validation as Apply.
            return (OnApply());
        }

        protected override bool QueryCancel()
        {
            return true;
        }

        protected override void OnCancel()
        {
            // Reloading from the node throws away any edits still in the control.
            m_vdsPage.RefreshData(m_parentScopeNode);
        }

        protected override void OnDestroy()
        {
        }
    }
}
