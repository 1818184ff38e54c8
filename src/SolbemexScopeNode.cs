using System;
using System.Windows.Forms;
using Microsoft.ManagementConsole;

namespace ValvoRa
{
    /// <summary>
    /// Base of every node of the tree: its id, its data object, its children, its views and
    /// the message boxes shown from it.
    /// </summary>
    public class SolbemexScopeNode : ScopeNode
    {
        private string m_nodeId;
        private object m_dataObject;
        private SolbemexScopeNode m_parentNode;

        /// <summary>
        /// Raised when the data shown by the node's views has changed.
        /// </summary>
        public event EventHandler DataChanged;

        public SolbemexScopeNode()
        {
        }

        /// <summary>
        /// "&lt;prefix&gt;.&lt;DisplayName&gt;": identifies the node when it is looked up again.
        /// </summary>
        public string NodeID
        {
            get { return m_nodeId; }
            set { m_nodeId = value; }
        }

        public virtual object DataObject
        {
            get { return m_dataObject; }
            set { m_dataObject = value; }
        }

        public virtual void CreateChildren(bool forceRepoll)
        {
        }

        public virtual void RemoveChildren()
        {
            Children.Clear();
        }

        public void AddChildNode(SolbemexScopeNode node)
        {
            node.m_parentNode = this;
            Children.Add(node);
        }

        /// <summary>
        /// Removes the node from its parent, and so from the visible tree.
        /// </summary>
        public void RemoveNode(SolbemexScopeNode node)
        {
            if (node.m_parentNode != null)
            {
                node.m_parentNode.Children.Remove(node);
                node.m_parentNode = null;
            }
        }

        /// <summary>
        /// The child with this display name, or null.
        /// </summary>
        public SolbemexScopeNode FindChildNode(string name)
        {
            foreach (ScopeNode child in Children)
            {
                if (child.DisplayName == name)
                {
                    return child as SolbemexScopeNode;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches start and everything below it for the node with this id.
        /// </summary>
        public SolbemexScopeNode FindMatchingNodeRecursive(SolbemexScopeNode start, string nodeId)
        {
            if (start.NodeID == nodeId)
            {
                return start;
            }
            foreach (ScopeNode child in start.Children)
            {
                SolbemexScopeNode childNode = child as SolbemexScopeNode;
                if (childNode != null)
                {
                    SolbemexScopeNode found = FindMatchingNodeRecursive(childNode, nodeId);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Makes the node's views show its data again.
        /// </summary>
        public void RefreshView()
        {
            OnDataChanged(EventArgs.Empty);
        }

        /// <summary>
        /// Drops the node's views, before the node leaves the tree.
        /// </summary>
        public void RemoveView()
        {
            ViewDescriptions.Clear();
        }

        protected virtual void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        /// <summary>
        /// Adds a form view of the given type, shown in an <see cref="EqlFormViewControl"/>.
        /// </summary>
        public void AddView(string displayName, Type viewType)
        {
            FormViewDescription description = new FormViewDescription();
            description.DisplayName = displayName;
            description.ViewType = viewType;
            description.ControlType = typeof(EqlFormViewControl);
            ViewDescriptions.Add(description);
        }

        public void AddHtmlView(string displayName, string url)
        {
            HtmlViewDescription description = new HtmlViewDescription();
            description.DisplayName = displayName;
            description.Url = new Uri(url);
            ViewDescriptions.Add(description);
        }

        public void ShowMessage(string message)
        {
            ShowMessage(message, Properties.Resources.TITLE_APPLICATION);
        }

        public void ShowMessage(string message, string caption)
        {
            ShowMessage(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons)
        {
            return ShowMessage(message, caption, buttons, MessageBoxIcon.None);
        }

        public DialogResult ShowMessage(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(message, caption, buttons, icon);
        }

        public void ShowErrorMsg(string message)
        {
            ShowMessage(message, Properties.Resources.TITLE_APPLICATION, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowErrorMsg(Exception e)
        {
            ShowErrorMsg(e.Message);
        }

        /// <summary>
        /// Shows the text with the exception's message and source.
        /// </summary>
        public void ShowErrorMsg(string message, Exception e)
        {
            ShowErrorMsg(message + Environment.NewLine + Environment.NewLine
                + Properties.Resources.PARAM_SHW_ERR_ERR + e.Message + Environment.NewLine
                + Properties.Resources.PARAM_SHW_ERR_SRC + e.Source);
        }
    }
}
