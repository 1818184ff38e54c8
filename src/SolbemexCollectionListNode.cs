using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace ValvoRa
{
    /// <summary>
    /// Contains one <see cref="SolbemexCollectionNode"/> per collection: the predefined ones and
    /// those saved in the collection folder.
    /// </summary>
    public class SolbemexCollectionListNode : SolbemexScopeNode
    {
        public SolbemexCollectionListNode()
        {
            DisplayName = Properties.Resources.LBL_COLLECT_LIST;
            NodeID = Properties.InternalResources.LBL_ROOT + "." + DisplayName;

            ImageIndex = SelectedImageIndex = (int)ICONS.collection16;
            EnabledStandardVerbs = StandardVerbs.Refresh;

            AddView(Properties.Resources.LBL_VIEW_COLLECT_LIST, typeof(SolbemexCollectionListView));

            CreateChildren(true);
        }

        /// <summary>
        /// User initiated refresh: the collection folder is read again.
        /// </summary>
        protected override void OnRefresh(AsyncStatus status)
        {
            // Refreshing usually does a reselect of the same node, which is ignored so the view
            // does not flicker.
            ((SolbemexSnapIn)SnapIn).m_ignoreNextNodeSelection = true;
            CreateChildren(true);
            base.OnRefresh(status);
        }

        /// <summary>
        /// Rebuilds the collection nodes from <see cref="EqlRequestor.Collections"/>.
        /// </summary>
        /// <param name="forceRepoll">Marks the cached collection list stale so it is read again.</param>
        public override void CreateChildren(bool forceRepoll)
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (forceRepoll)
                {
                    EqlRequestor.CollectionsStale = true;
                }

                // Read before the old nodes go, so a failed read keeps the existing ones.
                ArrayList collections = EqlRequestor.Collections;

                RemoveChildren();

                foreach (EqlCollection collection in collections)
                {
                    // A collection whose node fails to build is logged and left out.
                    try
                    {
                        AddChildNode(new SolbemexCollectionNode(collection));
                    }
                    catch (Exception e)
                    {
                        EqlUtil.DebugMessage("SolbemexCollectionListNode.CreateChildren > Exception caught. " + e);
                    }
                }

                OnDataChanged(new EventArgs());
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("SolbemexCollectionListNode.CreateChildren > Could not retrieve list of collections. " + e);
                // A scheduled run gets no modal box, which no one would close.
                if (!EqlRequestor.s_launchedByScheduler)
                {
                    MessageBox.Show(Properties.Resources.MSG_ERR_GET_COLLECT_LIST + e, Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
