/*
 * Fills a property view for a source node with three counts gathered on each refresh: all child
 * nodes, the copy sets that are imported, and the copy sets with at least one exposed snapshot.
 * OnInitialize runs the first refresh, and any failure while counting is only logged.
 */
using System;
using Microsoft.ManagementConsole;

namespace ValvoRa
{
    /// <summary>
    /// Shows how many copy sets one source (a <see cref="SolbemexMasterNode"/>) has, and how many
    /// of them are imported and exposed.
    /// </summary>
    public class SolbemexMasterView : SolbemexFormView
    {
        public SolbemexMasterView()
        {
        }

        protected override void OnInitialize(AsyncStatus status)
        {
            base.OnInitialize(status);
            Refresh();
        }

        public override void Refresh()
        {
            try
            {
                base.Refresh();

                // A scope node of another type throws InvalidCastException, which the catch below
                // logs.
                SolbemexMasterNode node = (SolbemexMasterNode)ScopeNode;
                if (node == null)
                {
                    AddError(Properties.Resources.MSG_ERR_NULL_PARENT);
                    return;
                }

                uint imported = 0;
                uint exposed = 0;
                foreach (ScopeNode child in node.Children)
                {
                    EqlShadowNode shadowNode = child as EqlShadowNode;
                    if (shadowNode == null)
                    {
                        // Children that are not copy nodes are skipped here but still counted in
                        // the total below. For example, three children, two of them copy nodes,
                        // one imported and one with two exposed snapshots, give 3, 1 and 1.
                        continue;
                    }
                    if (shadowNode.m_shadow.Imported)
                    {
                        imported++;
                    }
                    // A copy set counts as exposed when any of its snapshots is.
                    if (shadowNode.m_shadow.m_exposedSnaps > 0)
                    {
                        exposed++;
                    }
                }

                AddProperty(Properties.Resources.LBL_VIEW_NUM_COPIES, (uint)node.Children.Count);
                AddProperty(Properties.Resources.LBL_VIEW_IMP_COPIES, imported);
                AddProperty(Properties.Resources.LBL_VIEW_EXP_COPIES, exposed);
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("SolbemexMasterView.Refresh > Exception caught. " + e);
            }
        }
    }
}
