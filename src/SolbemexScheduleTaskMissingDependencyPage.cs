/*
 * Wizard page that shows, as read-only text, what the given collection depends on but does not
 * contain. On load it numbers each missing component together with its volumes, and only when
 * there are none does it list missing volumes instead. Its validity check always passes and sends
 * the wizard on to the frequency page.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValvoRa
{
    public partial class SolbemexScheduleTaskMissingDependencyPage : EqlWizardPageEx
    {
        /// <summary>
        /// Set once by the constructor and read by the Load handler.
        /// </summary>
        EqlCollection m_collection;

        public SolbemexScheduleTaskMissingDependencyPage(EqlCollection collection)
        {
            m_collection = collection;
            InitializeComponent();

        }

        /// <summary>
        /// Any exception is logged and swallowed, so the page still shows whatever text was
        /// appended before it.
        /// </summary>
        private void SolbemexScheduleTaskMissingDependencyPage_Load(object sender, EventArgs e)
        {
            try
            {
                EqlUtil.DebugMessage("SolbemexScheduleTaskMissingDependencyPage_Load > OnLoad ");

                lblPageCaption.Text = Properties.Resources.LBL_PAGE_MISSING_COMPONENT;
                labelTitle.Text = Properties.Resources.LBL_TORN_WARNING;
                labelWarning.Text = Properties.Resources.LBL_TORN_WARNING_DETAILS;

                //
                // Build a text list of missing components
                //
                textBoxMissingComponents.Clear();
                int k = 0;
                IList list = m_collection.DependentComponentsThatAreNotIncludedInCollection;
                foreach (EqlComponent component in list)
                {
                    EqlUtil.DebugMessage("SolbemexScheduleTaskMissingDependencyPage_Load > Adding Component: " + component.Label);
                    // Post-increment makes k both the first-item test and the 1-based number: two
                    // components give one heading, then "1." and "2.".
                    if (k++ == 0)
                    {
                        textBoxMissingComponents.AppendText(Properties.Resources.LBL_MISSING_COMPONENTS + "\r\n");
                    }
                    textBoxMissingComponents.AppendText(
                        "\r\n" + k + ". Component \"" + component.Label + "\" residing on " );

                    // Each volume string is quoted on the same line as its component.
                    foreach (string volumeString in component.VolumeListStringWithDependencies)
                    {
                        EqlUtil.DebugMessage("SolbemexScheduleTaskMissingDependencyPage_Load > Adding           " + volumeString );
                        textBoxMissingComponents.AppendText(" '" + volumeString + "' ");
                    }
                }
                // If k is still 0, no missing components were found, so the volume list is the
                // fallback; the two lists never appear together.
                if (k <= 0)
                {
                    textBoxMissingComponents.AppendText("\r\n");
                    k = 0;
                    foreach (SolbemexVolume volume in m_collection.DependentVolumesThatAreNotIncludedInCollection)
                    {
                        if (k++ == 0)
                        {
                            textBoxMissingComponents.AppendText("\r\n" + Properties.Resources.LBL_MISSING_VOLUMES + "\r\n");
                        }
                        EqlUtil.DebugMessage("SolbemexScheduleTaskMissingDependencyPage_Load > Volume: " + volume.Label);
                        textBoxMissingComponents.AppendText(
                            "\r\n" + k + ". Volume: " + volume.Label);
                    }
                }
            }
            catch (Exception ce)
            {
                EqlUtil.DebugMessage("SolbemexScheduleTaskMissingDependencyPage_Load > Exception caught. " + ce);
            }
        }

        private void SolbemexScheduleTaskMissingDependencyPage_Enter(object sender, EventArgs e)
        {
        }

        public override bool WizardPageValid
        {
            get
            {
                // Reading this property has a side effect: it sets the next page to the frequency
                // page, and the page never blocks Next.
                WizardBase.NextPage = EqlWizardBaseEx.PageIndex.FrequencyPage;
                return true;
            }
        }
    }
}
