// Stand-in for the MMC 3.0 managed SDK (Microsoft.ManagementConsole.dll): result-pane views, their
// descriptions and the selection data of a view. The SDK's base class "View" is named ViewBase
// here, so that "View.Details" still means the Windows Forms enum in files importing both.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole
{
    /// <summary>
    /// A result-pane view; the console creates it when its node is selected.
    /// </summary>
    public abstract class ViewBase
    {
        private ScopeNode m_scopeNode;
        private SnapIn m_snapIn;
        private readonly SelectionData m_selectionData;

        protected ViewBase()
        {
            m_snapIn = SnapIn.s_current;
            m_selectionData = new SelectionData(this);
        }

        public ScopeNode ScopeNode
        {
            get { return m_scopeNode; }
        }

        public SnapIn SnapIn
        {
            get { return m_snapIn; }
        }

        public SelectionData SelectionData
        {
            get { return m_selectionData; }
        }

        /// <summary>
        /// Selects the node in the console's tree, which shows its view.
        /// </summary>
        public void SelectScopeNode(ScopeNode node)
        {
            if (m_snapIn != null && m_snapIn.m_host != null)
            {
                m_snapIn.m_host.SelectScopeNode(node);
            }
        }

        protected virtual void OnInitialize(AsyncStatus status)
        {
        }

        protected virtual void OnShow()
        {
        }

        protected virtual void OnSelectionAction(Action action, AsyncStatus status)
        {
        }

        protected virtual void OnShutdown(SyncStatus status)
        {
        }

        internal void Attach(ScopeNode node, SnapIn snapIn)
        {
            m_scopeNode = node;
            m_snapIn = snapIn;
        }

        internal void DoInitialize(AsyncStatus status)
        {
            OnInitialize(status);
        }

        internal void DoShow()
        {
            OnShow();
        }

        internal void DoSelectionAction(Action action, AsyncStatus status)
        {
            OnSelectionAction(action, status);
        }

        internal void DoShutdown()
        {
            OnShutdown(new SyncStatus());
        }
    }

    /// <summary>
    /// A view that shows a Windows Forms control (FormViewDescription.ControlType).
    /// </summary>
    public class FormView : ViewBase
    {
        internal Control m_control;

        public FormView()
        {
        }

        public Control Control
        {
            get { return m_control; }
        }

        /// <summary>
        /// Shows the actions as a context menu at the screen point: the node's, and the selection's
        /// when the click was on a selected item.
        /// </summary>
        public void ShowContextMenu(Point screenCoordinates, bool onResultItem)
        {
            if (SnapIn != null && SnapIn.m_host != null)
            {
                SnapIn.m_host.ShowContextMenu(this, screenCoordinates, onResultItem);
            }
        }
    }

    /// <summary>
    /// The view a MessageViewDescription shows (its title and body text).
    /// </summary>
    public sealed class MessageView : ViewBase
    {
    }

    public interface IFormViewControl
    {
        void Initialize(FormView view);
    }

    /// <summary>
    /// What is selected in a view, and the actions offered for it while there is a selection.
    /// </summary>
    public sealed class SelectionData
    {
        private readonly ViewBase m_view;
        private readonly ActionsPaneItemCollection m_actions;
        private string m_displayName;
        private object m_selectionObject;
        private bool m_multiSelection;

        internal SelectionData(ViewBase view)
        {
            m_view = view;
            m_actions = new ActionsPaneItemCollection(() => m_view.SnapIn);
        }

        public ActionsPaneItemCollection ActionsPaneItems
        {
            get { return m_actions; }
        }

        public string DisplayName
        {
            get { return m_displayName; }
            set
            {
                m_displayName = value;
                m_actions.Changed();
            }
        }

        public void Update(object selectionObject, bool multiSelection, Guid[] nodeTypes, object sharedData)
        {
            m_selectionObject = selectionObject;
            m_multiSelection = multiSelection;
            m_actions.Changed();
        }

        public void Clear()
        {
            m_selectionObject = null;
            m_multiSelection = false;
            m_actions.Changed();
        }

        internal object SelectionObject
        {
            get { return m_selectionObject; }
        }
    }

    public abstract class ViewDescription
    {
        internal ViewDescription()
        {
        }

        public string DisplayName { get; set; }

        public Type ViewType { get; set; }
    }

    public sealed class FormViewDescription : ViewDescription
    {
        public FormViewDescription()
        {
        }

        public Type ControlType { get; set; }
    }

    public sealed class HtmlViewDescription : ViewDescription
    {
        public HtmlViewDescription()
        {
        }

        public Uri Url { get; set; }
    }

    public enum MessageViewIcon
    {
        Information = 4
    }

    public sealed class MessageViewDescription : ViewDescription
    {
        public MessageViewDescription()
        {
        }

        public string Title { get; set; }

        public string BodyText { get; set; }

        public MessageViewIcon IconId { get; set; }
    }

    /// <summary>
    /// A node's views; the console shows the one at DefaultIndex when the node is selected.
    /// </summary>
    public sealed class ViewDescriptionCollection
    {
        internal readonly List<ViewDescription> m_items = new List<ViewDescription>();

        internal ViewDescriptionCollection()
        {
        }

        public int DefaultIndex { get; set; }

        public void Add(ViewDescription description)
        {
            m_items.Add(description);
        }

        public void Clear()
        {
            m_items.Clear();
            DefaultIndex = 0;
        }
    }
}
