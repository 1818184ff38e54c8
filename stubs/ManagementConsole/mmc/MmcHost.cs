// Stand-in for the MMC 3.0 console (mmc.exe), the host's part only: it loads a snap-in assembly,
// creates the class marked [SnapInSettings] and shows one window with the scope tree, the selected
// node's view and the actions pane. Tests drive the same class in-process.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.Host
{
    public class MmcHost : IConsoleHost
    {
        private readonly SnapIn m_snapIn;
        private readonly Form m_form = new Form();
        private readonly TreeView m_tree = new TreeView();
        private readonly Panel m_viewPanel = new Panel();
        private readonly ToolStrip m_actionsPane = new ToolStrip();
        private readonly ImageList m_images = new ImageList();
        private readonly Dictionary<ScopeNode, TreeNode> m_treeNodes = new Dictionary<ScopeNode, TreeNode>();
        /// <summary>
        /// Only these four standard verbs ever reach the actions pane. Copy, Cut, Paste and Rename,
        /// which MMC also offers when a node enables them, never appear here.
        /// </summary>
        private readonly Action[] m_verbActions =
        {
            new Action("Refresh", "Refresh the node", -1, StandardVerbs.Refresh),
            new Action("Properties", "Show the node's properties", -1, StandardVerbs.Properties),
            new Action("Delete", "Delete the node", -1, StandardVerbs.Delete),
            new Action("Print", "Print the node", -1, StandardVerbs.Print)
        };
        private ScopeNode m_selected;
        private ViewBase m_view;
        private ScopeNode m_pendingSelect;
        private bool m_selecting;

        /// <summary>
        /// mmc.exe &lt;snap-in assembly&gt; [-add]
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // The snap-in assembly is loaded straight from its path and needs no registration. The
            // real mmc.exe instead opens console files and adds registered snap-ins through its
            // Add or Remove Snap-ins dialog.
            string path = null;
            bool add = false;
            foreach (string arg in args)
            {
                if (arg == "-add" || arg == "/add")
                {
                    add = true;
                }
                else
                {
                    path = arg;
                }
            }
            if (path == null)
            {
                Console.Error.WriteLine("usage: mmc.exe <snap-in assembly> [-add]");
                return 2;
            }
            MmcHost host = Load(path, add);
            if (host == null)
            {
                return 1;
            }
            Application.Run(host.Form);
            return 0;
        }

        /// <summary>
        /// Loads the assembly, creates its [SnapInSettings] snap-in, shows the window, calls
        /// OnInitialize (with add also OnShowInitializationWizard) and selects the root node.
        /// Returns null when the initialization wizard cancels the add.
        /// </summary>
        public static MmcHost Load(string dllPath, bool add)
        {
            string path = Path.GetFullPath(dllPath);
            string name = AssemblyName.GetAssemblyName(path).FullName;
            Assembly assembly = null;
            foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (loaded.FullName == name)
                {
                    assembly = loaded;
                }
            }
            if (assembly == null)
            {
                // as in MMC, the snap-in's folder is where its own references are found
                string folder = Path.GetDirectoryName(path);
                AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
                {
                    string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                    return File.Exists(file) ? Assembly.LoadFrom(file) : null;
                };
                assembly = Assembly.LoadFrom(path);
            }
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type type in types)
            {
                if (type == null || !typeof(SnapIn).IsAssignableFrom(type)
                    || !type.IsDefined(typeof(SnapInSettingsAttribute), false))
                {
                    continue;
                }
                SnapIn snapIn;
                try
                {
                    snapIn = (SnapIn)Activator.CreateInstance(type);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
                SnapInSettingsAttribute settings = (SnapInSettingsAttribute)Attribute.GetCustomAttribute(type, typeof(SnapInSettingsAttribute));
                MmcHost host = new MmcHost(snapIn, settings.DisplayName ?? type.Name);
                // the tree selects its first node when shown: nothing is selected before OnInitialize
                host.m_selecting = true;
                host.m_form.Show();
                host.m_selecting = false;
                snapIn.DoInitialize();
                if (add && !snapIn.DoShowInitializationWizard())
                {
                    host.m_form.Close();
                    host.m_form.Dispose();
                    return null;
                }
                if (snapIn.RootNode != null)
                {
                    host.Select(snapIn.RootNode);
                }
                return host;
            }
            throw new ArgumentException("No class marked [SnapInSettings] in " + path);
        }

        private MmcHost(SnapIn snapIn, string title)
        {
            m_snapIn = snapIn;
            m_form.Text = title;
            m_form.Size = new Size(1000, 650);

            m_images.ColorDepth = ColorDepth.Depth32Bit;
            m_images.ImageSize = new Size(16, 16);
            foreach (Icon icon in snapIn.SmallImages.m_icons)
            {
                m_images.Images.Add(icon);
            }

            m_tree.Dock = DockStyle.Left;
            m_tree.Width = 260;
            m_tree.HideSelection = false;
            m_tree.ImageList = m_images;
            m_tree.AfterSelect += new TreeViewEventHandler(TreeAfterSelect);
            Splitter splitter = new Splitter();
            splitter.Dock = DockStyle.Left;
            m_viewPanel.Dock = DockStyle.Fill;
            m_actionsPane.Dock = DockStyle.Right;
            m_actionsPane.AutoSize = false;
            m_actionsPane.Width = 220;
            m_actionsPane.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
            m_actionsPane.GripStyle = ToolStripGripStyle.Hidden;
            m_actionsPane.ImageList = m_images;

            // docking is laid out from the last control added to the first
            m_form.Controls.Add(m_viewPanel);
            m_form.Controls.Add(m_actionsPane);
            m_form.Controls.Add(splitter);
            m_form.Controls.Add(m_tree);

            if (snapIn.RootNode != null)
            {
                TreeNode root = CreateTreeNode(snapIn.RootNode);
                m_tree.Nodes.Add(root);
                root.Expand();
            }
            snapIn.m_host = this;
        }

        public Form Form
        {
            get { return m_form; }
        }

        public SnapIn SnapIn
        {
            get { return m_snapIn; }
        }

        public ScopeNode SelectedNode
        {
            get { return m_selected; }
        }

        /// <summary>
        /// The view of the selected node (null for an HTML view or a node without views).
        /// </summary>
        public ViewBase CurrentView
        {
            get { return m_view; }
        }

        /// <summary>
        /// Selects the node as a click in the tree does: shuts the shown view down and creates the
        /// node's default view (OnInitialize, then OnShow) and returns it. Selecting the selected
        /// node does nothing.
        /// </summary>
        public ViewBase Select(ScopeNode node)
        {
            if (!m_treeNodes.ContainsKey(node))
            {
                throw new ArgumentException("The node is not in the tree: " + node.DisplayName);
            }
            m_pendingSelect = null;
            if (node == m_selected)
            {
                return m_view;
            }
            m_selected = node;
            if (m_view != null)
            {
                m_view.DoShutdown();
            }
            m_view = null;
            SelectTreeNode();
            m_viewPanel.Controls.Clear();
            RebuildPane();

            List<ViewDescription> descriptions = node.ViewDescriptions.m_items;
            if (descriptions.Count == 0)
            {
                return null;
            }
            ViewDescription description = descriptions[Math.Min(Math.Max(node.ViewDescriptions.DefaultIndex, 0), descriptions.Count - 1)];
            ViewBase view = null;
            if (description.ViewType != null)
            {
                view = (ViewBase)Activator.CreateInstance(description.ViewType, true);
                view.Attach(node, m_snapIn);
                m_view = view;
            }
            Control shown;
            FormViewDescription formDescription = description as FormViewDescription;
            MessageViewDescription messageDescription = description as MessageViewDescription;
            HtmlViewDescription htmlDescription = description as HtmlViewDescription;
            if (formDescription != null)
            {
                shown = (Control)Activator.CreateInstance(formDescription.ControlType, true);
                ((FormView)view).m_control = shown;
                IFormViewControl formControl = shown as IFormViewControl;
                if (formControl != null)
                {
                    formControl.Initialize((FormView)view);
                }
            }
            else if (messageDescription != null)
            {
                // IconId is ignored, so no icon is shown, unlike MMC's message view.
                shown = MessagePanel(messageDescription.Title, messageDescription.BodyText);
            }
            else
            {
                // An HTML view only shows its URL as text here, while MMC loads the page into its
                // result pane.
                shown = MessagePanel(description.DisplayName,
                    htmlDescription != null && htmlDescription.Url != null ? htmlDescription.Url.ToString() : "");
            }
            if (view != null)
            {
                view.DoInitialize(new AsyncStatus());
            }
            shown.Dock = DockStyle.Fill;
            m_viewPanel.Controls.Add(shown);
            if (view != null)
            {
                view.DoShow();
            }
            RebuildPane();
            return view;
        }

        /// <summary>
        /// The node at this path of display names below the root (no names: the root), or null.
        /// </summary>
        public ScopeNode FindNode(params string[] path)
        {
            ScopeNode node = m_snapIn.RootNode;
            foreach (string name in path)
            {
                ScopeNode found = null;
                foreach (ScopeNode child in node.Children)
                {
                    if (child.DisplayName == name)
                    {
                        found = child;
                        break;
                    }
                }
                if (found == null)
                {
                    return null;
                }
                node = found;
            }
            return node;
        }

        /// <summary>
        /// The actions pane in order: the selected node's items (Action, ActionSeparator), its
        /// enabled standard verbs (Actions whose Tag is the StandardVerbs value), then the view's
        /// selection items while the view has a selection.
        /// </summary>
        public IList<ActionsPaneItem> ActionsPaneItems
        {
            get { return PaneItems(true); }
        }

        /// <summary>
        /// Runs an item of the actions pane as a click does, on the calling thread, and returns
        /// when its handler returns.
        /// </summary>
        public void Run(ActionsPaneItem item)
        {
            Action action = item as Action;
            if (action == null || !PaneItems(true).Contains(item))
            {
                throw new ArgumentException("Not an action of the actions pane.");
            }
            if (!action.Enabled)
            {
                throw new InvalidOperationException("The action is disabled: " + action.DisplayName);
            }
            if (Array.IndexOf(m_verbActions, action) >= 0)
            {
                RunVerb((StandardVerbs)action.Tag);
                return;
            }
            if (m_selected.ActionsPaneItems.m_items.Contains(item))
            {
                // The handler runs synchronously on this thread, whereas MMC runs a managed
                // snap-in's handlers on a thread of its own.
                m_selected.DoAction(action, new AsyncStatus());
            }
            else
            {
                m_view.DoSelectionAction(action, new AsyncStatus());
            }
            AfterHandler();
        }

        /// <summary>
        /// Runs the first action of the actions pane whose DisplayName or Tag is this text.
        /// </summary>
        public void Run(string displayNameOrTag)
        {
            foreach (ActionsPaneItem item in PaneItems(true))
            {
                Action action = item as Action;
                if (action != null && (action.DisplayName == displayNameOrTag
                    || (action.Tag != null && action.Tag.ToString() == displayNameOrTag)))
                {
                    Run(action);
                    return;
                }
            }
            throw new ArgumentException("No action '" + displayNameOrTag + "' in the actions pane.");
        }

        /// <summary>
        /// Runs an enabled standard verb of the selected node: Refresh calls OnRefresh, Properties
        /// shows the property sheet and returns when it closes; Delete and Print have no handler
        /// in the SDK's ScopeNode.
        /// </summary>
        public void RunVerb(StandardVerbs verb)
        {
            if (m_selected == null || (m_selected.EnabledStandardVerbs & verb) == 0)
            {
                throw new InvalidOperationException("The verb is not enabled: " + verb);
            }
            if (verb == StandardVerbs.Refresh)
            {
                m_selected.DoRefresh(new AsyncStatus());
            }
            else if (verb == StandardVerbs.Properties)
            {
                m_selected.ShowPropertySheet(m_selected.DisplayName);
            }
            AfterHandler();
        }

        private void AfterHandler()
        {
            RebuildPane();
            FlushPendingSelect();
        }

        private List<ActionsPaneItem> PaneItems(bool withSelection)
        {
            List<ActionsPaneItem> items = new List<ActionsPaneItem>();
            if (m_selected == null)
            {
                return items;
            }
            items.AddRange(m_selected.ActionsPaneItems.m_items);
            foreach (Action verb in m_verbActions)
            {
                if ((m_selected.EnabledStandardVerbs & (StandardVerbs)verb.Tag) != 0)
                {
                    items.Add(verb);
                }
            }
            if (withSelection && HasSelection)
            {
                items.AddRange(m_view.SelectionData.ActionsPaneItems.m_items);
            }
            return items;
        }

        private bool HasSelection
        {
            get { return m_view != null && m_view.SelectionData.SelectionObject != null; }
        }

        private void RebuildPane()
        {
            m_actionsPane.SuspendLayout();
            m_actionsPane.Items.Clear();
            if (m_selected != null)
            {
                AddPaneHeader(m_selected.DisplayName);
                foreach (ActionsPaneItem item in PaneItems(false))
                {
                    m_actionsPane.Items.Add(PaneItem(item));
                }
                if (HasSelection)
                {
                    AddPaneHeader(m_view.SelectionData.DisplayName ?? "Selection");
                    foreach (ActionsPaneItem item in m_view.SelectionData.ActionsPaneItems.m_items)
                    {
                        m_actionsPane.Items.Add(PaneItem(item));
                    }
                }
            }
            m_actionsPane.ResumeLayout();
        }

        private void AddPaneHeader(string text)
        {
            ToolStripLabel header = new ToolStripLabel(text);
            header.Font = new Font(m_actionsPane.Font, FontStyle.Bold);
            header.TextAlign = ContentAlignment.MiddleLeft;
            m_actionsPane.Items.Add(header);
        }

        private ToolStripItem PaneItem(ActionsPaneItem item)
        {
            Action action = item as Action;
            if (action == null)
            {
                return new ToolStripSeparator();
            }
            ToolStripButton button = new ToolStripButton(action.DisplayName);
            button.Enabled = action.Enabled;
            button.ToolTipText = action.Description;
            button.TextAlign = ContentAlignment.MiddleLeft;
            button.ImageAlign = ContentAlignment.MiddleLeft;
            if (action.ImageIndex >= 0 && action.ImageIndex < m_images.Images.Count)
            {
                button.ImageIndex = action.ImageIndex;
            }
            button.Click += delegate { SafeRun(action); };
            return button;
        }

        private void SafeRun(Action action)
        {
            try
            {
                Run(action);
            }
            catch (Exception e)
            {
                MessageBox.Show(m_form, e.ToString(), "Snap-in error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SafeSelect(ScopeNode node)
        {
            try
            {
                Select(node);
            }
            catch (Exception e)
            {
                m_viewPanel.Controls.Clear();
                m_viewPanel.Controls.Add(MessagePanel("The view could not be shown", e.ToString()));
            }
        }

        private static Control MessagePanel(string title, string body)
        {
            Panel panel = new Panel();
            panel.Dock = DockStyle.Fill;
            Label bodyLabel = new Label();
            bodyLabel.Text = body;
            bodyLabel.Dock = DockStyle.Fill;
            bodyLabel.Padding = new Padding(8);
            Label titleLabel = new Label();
            titleLabel.Text = title;
            titleLabel.Dock = DockStyle.Top;
            titleLabel.Height = 32;
            titleLabel.Padding = new Padding(8, 8, 8, 0);
            titleLabel.Font = new Font(titleLabel.Font.FontFamily, 12, FontStyle.Bold);
            panel.Controls.Add(bodyLabel);
            panel.Controls.Add(titleLabel);
            return panel;
        }

        private void TreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            if (!m_selecting && e.Node != null)
            {
                SafeSelect((ScopeNode)e.Node.Tag);
            }
        }

        private void SelectTreeNode()
        {
            TreeNode node;
            if (m_selected != null && m_treeNodes.TryGetValue(m_selected, out node) && m_tree.SelectedNode != node)
            {
                m_selecting = true;
                m_tree.SelectedNode = node;
                m_selecting = false;
            }
        }

        private TreeNode CreateTreeNode(ScopeNode node)
        {
            TreeNode treeNode = new TreeNode(node.DisplayName);
            treeNode.Tag = node;
            SetImages(treeNode, node);
            m_treeNodes[node] = treeNode;
            SyncChildren(treeNode, node);
            return treeNode;
        }

        private void SetImages(TreeNode treeNode, ScopeNode node)
        {
            treeNode.ImageIndex = node.ImageIndex < m_images.Images.Count ? node.ImageIndex : -1;
            treeNode.SelectedImageIndex = node.SelectedImageIndex < m_images.Images.Count ? node.SelectedImageIndex : -1;
        }

        /// <summary>
        /// Makes the tree node's children match the scope node's.
        /// </summary>
        private void SyncChildren(TreeNode treeNode, ScopeNode node)
        {
            List<ScopeNode> children = new List<ScopeNode>();
            foreach (ScopeNode child in node.Children)
            {
                children.Add(child);
            }
            for (int i = treeNode.Nodes.Count - 1; i >= 0; i--)
            {
                TreeNode childNode = treeNode.Nodes[i];
                if (!children.Contains((ScopeNode)childNode.Tag))
                {
                    TreeNode selected;
                    if (m_selected != null && m_treeNodes.TryGetValue(m_selected, out selected) && IsUnder(selected, childNode))
                    {
                        // as MMC does, the parent of a removed selected node gets selected
                        m_pendingSelect = node;
                    }
                    Forget(childNode);
                    childNode.Remove();
                }
            }
            for (int i = 0; i < children.Count; i++)
            {
                TreeNode childNode;
                if (!m_treeNodes.TryGetValue(children[i], out childNode))
                {
                    childNode = CreateTreeNode(children[i]);
                }
                if (i < treeNode.Nodes.Count && treeNode.Nodes[i] == childNode)
                {
                    continue;
                }
                if (childNode.Parent != null)
                {
                    childNode.Remove();
                }
                treeNode.Nodes.Insert(i, childNode);
            }
        }

        private static bool IsUnder(TreeNode node, TreeNode ancestor)
        {
            for (; node != null; node = node.Parent)
            {
                if (node == ancestor)
                {
                    return true;
                }
            }
            return false;
        }

        private void Forget(TreeNode treeNode)
        {
            ScopeNode node = (ScopeNode)treeNode.Tag;
            TreeNode mapped;
            if (m_treeNodes.TryGetValue(node, out mapped) && mapped == treeNode)
            {
                m_treeNodes.Remove(node);
            }
            foreach (TreeNode child in treeNode.Nodes)
            {
                Forget(child);
            }
        }

        /// <summary>
        /// Selects the parent of a removed selected node once the snap-in's handler has returned.
        /// </summary>
        private void FlushPendingSelect()
        {
            ScopeNode node = m_pendingSelect;
            if (node == null)
            {
                return;
            }
            m_pendingSelect = null;
            SafeSelect(m_treeNodes.ContainsKey(node) ? node : m_snapIn.RootNode);
        }

        private bool OnOtherThread(MethodInvoker method)
        {
            if (!m_form.InvokeRequired)
            {
                return false;
            }
            m_form.BeginInvoke(method);
            return true;
        }

        IWin32Window IConsoleHost.DialogOwner
        {
            get
            {
                if (m_form.InvokeRequired)
                {
                    return null;
                }
                Form owner = m_form;
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.InvokeRequired && form.Visible)
                    {
                        owner = form;
                    }
                }
                return owner;
            }
        }

        void IConsoleHost.ChildrenChanged(ScopeNode parent)
        {
            TreeNode treeNode;
            if (OnOtherThread(delegate { ((IConsoleHost)this).ChildrenChanged(parent); })
                || !m_treeNodes.TryGetValue(parent, out treeNode))
            {
                return;
            }
            m_selecting = true;
            m_tree.BeginUpdate();
            try
            {
                SyncChildren(treeNode, parent);
            }
            finally
            {
                m_tree.EndUpdate();
                m_selecting = false;
            }
            SelectTreeNode();
            if (m_pendingSelect != null && m_form.IsHandleCreated)
            {
                m_form.BeginInvoke(new MethodInvoker(FlushPendingSelect));
            }
        }

        void IConsoleHost.NodeChanged(ScopeNode node)
        {
            TreeNode treeNode;
            if (OnOtherThread(delegate { ((IConsoleHost)this).NodeChanged(node); })
                || !m_treeNodes.TryGetValue(node, out treeNode))
            {
                return;
            }
            treeNode.Text = node.DisplayName;
            SetImages(treeNode, node);
            if (node == m_selected)
            {
                RebuildPane();
            }
        }

        void IConsoleHost.ActionsChanged()
        {
            if (!OnOtherThread(new MethodInvoker(RebuildPane)))
            {
                RebuildPane();
            }
        }

        void IConsoleHost.SelectScopeNode(ScopeNode node)
        {
            if (!OnOtherThread(delegate { ((IConsoleHost)this).SelectScopeNode(node); }) && m_treeNodes.ContainsKey(node))
            {
                Select(node);
            }
        }

        void IConsoleHost.ShowContextMenu(FormView view, Point screenPoint, bool onResultItem)
        {
            if (view != m_view)
            {
                return;
            }
            ContextMenu menu = new ContextMenu();
            foreach (ActionsPaneItem item in PaneItems(onResultItem))
            {
                Action action = item as Action;
                if (action == null)
                {
                    menu.MenuItems.Add("-");
                    continue;
                }
                MenuItem menuItem = new MenuItem(action.DisplayName, delegate { SafeRun(action); });
                menuItem.Enabled = action.Enabled;
                menu.MenuItems.Add(menuItem);
            }
            Control control = view.Control ?? m_viewPanel;
            menu.Show(control, control.PointToClient(screenPoint));
        }
    }
}
