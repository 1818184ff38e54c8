/*
 * Puts a scope node for one master object into the snap-in tree, labelled and given an icon from
 * the object found by its id. Its action pane offers deletion of every shadow copy under it.
 * DeleteMenuHandler deletes the child shadows one by one and can fall back to removing their
 * document files. It then marks the shadow list stale and revalidates the tree, which OnRefresh
 * also does.
 */
using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using System.IO;
using System.Net.NetworkInformation;
using ValvoRa.Properties;
namespace ValvoRa
{
    public class SolbemexMasterNode : SolbemexScopeNode
    {
        public String m_objectId;
        public SolbemexMasterNode(String objectId) 
        {
            // The setter casts to String and stores the id in m_objectId, so any other type throws
            // here.
            DataObject = objectId;
            // Enabling the Refresh verb lets the console call OnRefresh for this node.
            EnabledStandardVerbs |= StandardVerbs.Refresh;

            AddView(Resources.LBL_VIEW_MASTER_NODE, typeof(SolbemexMasterView));

            // When no object is found, the raw id becomes the name; the broken icon is used only
            // when that id equals the NODE_BROKEN text, otherwise the question icon.
            EqlObject obj = EqlRequestor.FindObject(objectId);
            if (obj != null)
            {
                DisplayName = obj.Label;
                ImageIndex = SelectedImageIndex = obj.ImageIndex;
            }
            else
            {
                DisplayName = objectId;
                if (DisplayName.Equals(Resources.NODE_BROKEN))
                    ImageIndex = SelectedImageIndex = (int)ICONS.broken;
                else
                    ImageIndex = SelectedImageIndex = (int)ICONS.question16;
            }

            // Built from DisplayName, so a node for a missing object gets its id from the raw
            // objectId.
            NodeID = InternalResources.LBL_MASTER + "." + DisplayName;

            // The tag "DeleteAllShadow" is the key matched in OnAction.
            ActionsPaneItems.Add(new Microsoft.ManagementConsole.Action(Resources.ACT_DEL_ALL_COPIES, Resources.DESC_DEL_ALL_COPIES, (int)ICONS.cancel16, "DeleteAllShadow"));

        } //SolbemexMasterNode ends

        #region Properties
        public override Object DataObject
        {
            get
            {
                return m_objectId;
            }
            set
            {
                m_objectId = (String) value;
            }
        } 
        #endregion       

        #region Action event Handlers
        /// <summary>
        /// Flags the cached shadow list as stale before ValidateTree, so the tree is checked
        /// against a fresh list.
        /// </summary>
        protected override void OnRefresh(AsyncStatus status)
        {
            //refresh the shadowlist for the UI each time...
            EqlRequestor.ShadowsStale = true;
            ((SolbemexSnapIn)SnapIn).ValidateTree();
        }

        protected override void OnAction(Microsoft.ManagementConsole.Action action, AsyncStatus status)
        {
            // A null tag is ignored and unknown tags fall through the switch.
            string actType = (string) action.Tag;
            if (actType != null)
            {
                switch (actType)
                {
                    case ("DeleteAllShadow"):
                        DeleteMenuHandler();
                        break;
                }

            }
        }

        
        /// <summary>
        /// This method handles the deletion of all shadow copies. If there is a problem in deleting any shadow
        /// the delete process will continue, except for that specific shadow which cannot be deleted.
        /// 
        /// If the VSS API indicate a problem in deleting, then an option is given to delete ignoring the
        /// VSS API.
        /// </summary>
        protected void DeleteMenuHandler()
        {
            // Check if the Delete was instantiated by the user
            String msg = Resources.MSG_DEL_ALL_COPIES  + DisplayName + "?";
            DialogResult result = ShowMessage(msg, Resources.TITLE_DEL_SHADOWS, MessageBoxButtons.YesNo);

            if (result != DialogResult.Yes)
                return;

            bool bDeleteForced = false;
            Cursor.Current = Cursors.WaitCursor;

            // Walks backwards because RemoveNode shrinks Children, which would skip items going
            // forward.
            for (int i = Children.Count - 1; i >= 0; i--)
            {
                // Assumes every child is an EqlShadowNode; any other child throws.
                EqlShadowNode shadownode = (EqlShadowNode)Children[i];

                if (shadownode.m_shadow.DeleteShadow())
                {
                    shadownode.RemoveNode(shadownode);
                }
                else
                {
                    // After the user has agreed once, later failures delete the document file
                    // without asking again.
                    if (bDeleteForced)
                    {
                        if (File.Exists(shadownode.m_shadow.m_documentPath))
                        {
                            File.Delete(shadownode.m_shadow.m_documentPath);
                            shadownode.RemoveNode(shadownode);
                        }
                    }
                    else
                    {
                        // On the first failure the user is asked; No stops the loop and leaves the
                        // remaining children in place.
                        result = ShowMessage(Resources.MSG_CONT_DEL_REMAIN, Resources.TITLE_DEL_COPIES, MessageBoxButtons.YesNo);

                        if (result != DialogResult.Yes)
                            break;

                        // If the document file does not exist, the node stays and counts as not
                        // deleted.
                        if (File.Exists(shadownode.m_shadow.m_documentPath))
                        {
                            File.Delete(shadownode.m_shadow.m_documentPath);
                            shadownode.RemoveNode(shadownode);
                        }
                        bDeleteForced = true;
                    }
                }
            }
            // The master node removes itself only when no children remain; otherwise a message
            // reports the copies left.
            if (Children.Count == 0)
            {
                RemoveNode(this);
            }
            else
            {
                ShowMessage(Resources.MSG_COPIES_NOT_DEL);
            }
            Cursor.Current = Cursors.Default;

            //refresh the shadowlist for the UI each time...
            EqlRequestor.ShadowsStale = true;
            ((SolbemexSnapIn)SnapIn).ValidateTree();
        } //DeleteMenuHandler ends

   
        #endregion Action event Handlers

    } //class SolbemexMasterNode ends
} //namespace ValvoRa ends
