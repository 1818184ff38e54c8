// Stand-in for the MMC 3.0 managed SDK (Microsoft.ManagementConsole.dll): nodes of the scope tree,
// their children, standard verbs and the status object passed to their handlers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole
{
    /// <summary>
    /// This stub defines only Delete, Properties, Refresh and Print, while the StandardVerbs enum
    /// of the MMC managed SDK has more, such as Rename.
    /// </summary>
    [Flags]
    public enum StandardVerbs
    {
        Delete = 0x1,
        Properties = 0x2,
        Refresh = 0x4,
        Print = 0x8
    }

    /// <summary>
    /// Passed to the handlers the console calls; nothing in the stand-in reports through it.
    /// </summary>
    public class AsyncStatus
    {
        internal AsyncStatus()
        {
        }
    }

    public class SyncStatus
    {
        internal SyncStatus()
        {
        }
    }

    public abstract class Node
    {
        internal SnapIn m_snapIn;
        private string m_displayName = "";
        private int m_imageIndex = -1;
        private int m_selectedImageIndex = -1;
        private StandardVerbs m_verbs;
        private readonly ActionsPaneItemCollection m_actions;

        internal Node()
        {
            m_snapIn = SnapIn.s_current;
            m_actions = new ActionsPaneItemCollection(() => m_snapIn);
        }

        public string DisplayName
        {
            get { return m_displayName; }
            set
            {
                m_displayName = value;
                NotifyChanged();
            }
        }

        public int ImageIndex
        {
            get { return m_imageIndex; }
            set
            {
                m_imageIndex = value;
                NotifyChanged();
            }
        }

        public int SelectedImageIndex
        {
            get { return m_selectedImageIndex; }
            set
            {
                m_selectedImageIndex = value;
                NotifyChanged();
            }
        }

        public object Tag { get; set; }

        public string HelpTopic { get; set; }

        public SnapIn SnapIn
        {
            get { return m_snapIn; }
        }

        public StandardVerbs EnabledStandardVerbs
        {
            get { return m_verbs; }
            set
            {
                m_verbs = value;
                m_actions.Changed();
            }
        }

        public ActionsPaneItemCollection ActionsPaneItems
        {
            get { return m_actions; }
        }

        internal IConsoleHost Host
        {
            get { return m_snapIn == null ? null : m_snapIn.m_host; }
        }

        internal virtual void NotifyChanged()
        {
        }
    }

    public class ScopeNode : Node
    {
        private readonly ScopeNodeCollection m_children;
        private readonly ViewDescriptionCollection m_viewDescriptions = new ViewDescriptionCollection();
        internal ScopeNode m_parent;
        private Form m_openSheet;

        public ScopeNode()
        {
            m_children = new ScopeNodeCollection(this);
        }

        public ScopeNodeCollection Children
        {
            get { return m_children; }
        }

        public ViewDescriptionCollection ViewDescriptions
        {
            get { return m_viewDescriptions; }
        }

        /// <summary>
        /// Shows the node's property sheet (pages from OnAddPropertyPages) and returns when it
        /// closes; false if the node has no pages or a sheet of it is already open.
        /// </summary>
        public bool ShowPropertySheet(string title)
        {
            if (m_openSheet != null)
            {
                m_openSheet.Activate();
                return false;
            }
            PropertyPageCollection pages = new PropertyPageCollection();
            OnAddPropertyPages(pages);
            if (pages.m_pages.Count == 0)
            {
                return false;
            }
            using (PropertySheetForm sheet = new PropertySheetForm(title, pages))
            {
                m_openSheet = sheet;
                try
                {
                    IWin32Window owner = Host == null ? null : Host.DialogOwner;
                    sheet.ShowDialog(owner);
                }
                finally
                {
                    m_openSheet = null;
                }
            }
            return true;
        }

        protected virtual void OnRefresh(AsyncStatus status)
        {
        }

        protected virtual void OnAction(Action action, AsyncStatus status)
        {
        }

        protected virtual void OnAddPropertyPages(PropertyPageCollection propertyPageCollection)
        {
        }

        internal void DoRefresh(AsyncStatus status)
        {
            OnRefresh(status);
        }

        internal void DoAction(Action action, AsyncStatus status)
        {
            OnAction(action, status);
        }

        internal void SetSnapIn(SnapIn snapIn)
        {
            m_snapIn = snapIn;
            foreach (ScopeNode child in m_children)
            {
                if (child.m_snapIn == null)
                {
                    child.SetSnapIn(snapIn);
                }
            }
        }

        internal override void NotifyChanged()
        {
            if (Host != null)
            {
                Host.NodeChanged(this);
            }
        }
    }

    /// <summary>
    /// The children of a scope node; every change shows in the console's tree.
    /// </summary>
    public sealed class ScopeNodeCollection : IEnumerable
    {
        private readonly ScopeNode m_owner;
        private readonly List<ScopeNode> m_nodes = new List<ScopeNode>();

        internal ScopeNodeCollection(ScopeNode owner)
        {
            m_owner = owner;
        }

        public int Count
        {
            get { return m_nodes.Count; }
        }

        public ScopeNode this[int index]
        {
            get { return m_nodes[index]; }
        }

        public void Add(ScopeNode node)
        {
            if (node.m_parent != null)
            {
                throw new InvalidOperationException("The scope node already has a parent.");
            }
            node.m_parent = m_owner;
            if (node.m_snapIn == null)
            {
                node.SetSnapIn(m_owner.m_snapIn);
            }
            m_nodes.Add(node);
            Changed();
        }

        public void Remove(ScopeNode node)
        {
            if (m_nodes.Remove(node))
            {
                node.m_parent = null;
                Changed();
            }
        }

        public void Clear()
        {
            foreach (ScopeNode node in m_nodes)
            {
                node.m_parent = null;
            }
            m_nodes.Clear();
            Changed();
        }

        public IEnumerator GetEnumerator()
        {
            return m_nodes.GetEnumerator();
        }

        private void Changed()
        {
            if (m_owner.Host != null)
            {
                m_owner.Host.ChildrenChanged(m_owner);
            }
        }
    }
}
