// Stand-in for the MMC 3.0 managed SDK (Microsoft.ManagementConsole.dll): the items of the
// actions pane.
using System;
using System.Collections.Generic;

namespace Microsoft.ManagementConsole
{
    public abstract class ActionsPaneItem
    {
        internal ActionsPaneItemCollection m_owner;
        private object m_tag;

        internal ActionsPaneItem()
        {
        }

        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        internal void Changed()
        {
            if (m_owner != null)
            {
                m_owner.Changed();
            }
        }
    }

    public class Action : ActionsPaneItem
    {
        private string m_displayName;
        private bool m_enabled = true;

        public Action(string displayName, string description, int imageIndex, object tag)
        {
            m_displayName = displayName;
            Description = description;
            ImageIndex = imageIndex;
            Tag = tag;
        }

        public string DisplayName
        {
            get { return m_displayName; }
            set
            {
                m_displayName = value;
                Changed();
            }
        }

        public string Description { get; set; }

        public int ImageIndex { get; set; }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                Changed();
            }
        }
    }

    public class ActionSeparator : ActionsPaneItem
    {
        public ActionSeparator()
        {
        }
    }

    /// <summary>
    /// Items of a node's or a selection's actions pane; changes show in the console.
    /// </summary>
    public sealed class ActionsPaneItemCollection
    {
        private readonly Func<SnapIn> m_snapIn;
        internal readonly List<ActionsPaneItem> m_items = new List<ActionsPaneItem>();

        internal ActionsPaneItemCollection(Func<SnapIn> snapIn)
        {
            m_snapIn = snapIn;
        }

        public void Add(ActionsPaneItem item)
        {
            item.m_owner = this;
            m_items.Add(item);
            Changed();
        }

        public void Clear()
        {
            m_items.Clear();
            Changed();
        }

        internal void Changed()
        {
            SnapIn snapIn = m_snapIn();
            if (snapIn != null && snapIn.m_host != null)
            {
                snapIn.m_host.ActionsChanged();
            }
        }
    }
}
