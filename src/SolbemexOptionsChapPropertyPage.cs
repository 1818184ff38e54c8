using System.Windows.Forms;

using Microsoft.ManagementConsole;

namespace ValvoRa
{
    /// <summary>
    /// Property page that hosts the CHAP options control for a scope node.
    /// </summary>
    public class SolbemexOptionsChapPropertyPage : PropertyPage
    {
        private EqlOptionsChapPage m_chapPage = null;

        public SolbemexScopeNode m_parentScopeNode = null;

        public SolbemexOptionsChapPropertyPage(SolbemexScopeNode parentScopeNode)
        {
            // Set the property page title
            m_parentScopeNode = parentScopeNode;
            Title = Properties.Resources.TITLE_OPTION_CHAP_PROP;
            m_chapPage = new EqlOptionsChapPage(this);
            this.Control = m_chapPage;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The control is filled from the node's current values when the page opens.
            m_chapPage.RefreshData(m_parentScopeNode);
        }

        // Handle the OK or Apply button being clicked
        protected override bool OnApply()
        {
            // If something has changed, apply changes to the machine
            if (Dirty)
            {
                // Changes are written only when the page is dirty and passes CanApplyChanges.
                // Returning false keeps the sheet from applying.
                if (m_chapPage.CanApplyChanges())
                {
                    m_chapPage.UpdateData(m_parentScopeNode);
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        protected override bool OnOK()
        {
            // OK runs the same checks as Apply.
            return OnApply();
        }

        /// <summary>
        /// Cancel is never refused.
        /// </summary>
        protected override bool QueryCancel()
        {
            return true;
        }

        // Handle the Cancel button
        protected override void OnCancel()
        {
            // Reset the control to reflect the machine's values
            m_chapPage.RefreshData(m_parentScopeNode);
        }

        // Handle the property sheet being closed
        protected override void OnDestroy()
        {

        }
    }
}
