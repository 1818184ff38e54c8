/*
 * Builds the console node that lists the shadow-copy providers, with one child node per provider.
 * The constructor fills the children right away with a forced poll. Each refresh first reads the
 * provider list from EqlRequestor and only then replaces the children. When the read fails, the
 * error is logged, and a message is shown unless the snap-in was started by the scheduler.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
    /// <summary>
    /// Console tree node listing the machine's shadow-copy (VSS) providers, one child per
    /// provider. Shown only in advanced user mode.
    /// </summary>
    public class EqlProviderListNode : SolbemexScopeNode
    {
        /// <summary>
        /// The node ID joins the root label and the display name.
        /// </summary>
        public EqlProviderListNode()
        {
            DisplayName = Properties.Resources.TITLE_COPY_PROVIDERS;
            NodeID = Properties.InternalResources.LBL_ROOT + "." + DisplayName;
            ImageIndex = SelectedImageIndex = (int)ICONS.chart16;
            AddView(Properties.Resources.LBL_VIEW_PROVIDERS, typeof(EqlProviderListView));
            CreateChildren(true);
        }

        public override void CreateChildren(bool forceRepoll)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // Without forceRepoll, ShadowProviders is read without first raising the stale
                // flag.
                if (forceRepoll)
                {
                    EqlRequestor.ShadowProvidersStale = true;
                }

                ArrayList providerList = EqlRequestor.ShadowProviders;
                // The old children are removed only after the list has been read. If the read
                // throws, the existing children remain.
                RemoveChildren();

                foreach (_VSS_PROVIDER_PROP p in providerList)
                {
                    AddChildNode(new EqlProviderNode(p));
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("EqlProviderListNode.CreateChildren > Could not retrieve list of providers. " + e);
                if (!EqlRequestor.s_launchedByScheduler)
                {
                    MessageBox.Show(Properties.Resources.MSG_ERR_COPY_PROV_NOT_FND + e,
                        Properties.Resources.TITLE_APPLICATION,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                // The finally block resets the wait cursor even when the read fails.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
