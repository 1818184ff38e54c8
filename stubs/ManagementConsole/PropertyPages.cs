// Stand-in for the MMC 3.0 managed SDK (Microsoft.ManagementConsole.dll): property pages and the
// property sheet MMC shows for them.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole
{
    public class PropertyPage
    {
        internal PropertySheetForm m_sheet;
        private bool m_dirty;
        private bool m_initialized;

        public PropertyPage()
        {
        }

        public string Title { get; set; }

        public Control Control { get; set; }

        /// <summary>
        /// Set when the page has changes to apply; enables the sheet's Apply button.
        /// </summary>
        public bool Dirty
        {
            get { return m_dirty; }
            set
            {
                m_dirty = value;
                if (m_sheet != null)
                {
                    m_sheet.UpdateApplyButton();
                }
            }
        }

        /// <summary>
        /// True once OnInitialize has returned.
        /// </summary>
        public bool Initialized
        {
            get { return m_initialized; }
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual bool OnApply()
        {
            return true;
        }

        protected virtual bool OnOK()
        {
            return OnApply();
        }

        protected virtual bool QueryCancel()
        {
            return true;
        }

        protected virtual void OnCancel()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        internal void DoInitialize()
        {
            OnInitialize();
            m_initialized = true;
        }

        internal bool DoApply()
        {
            return OnApply();
        }

        internal bool DoOK()
        {
            return OnOK();
        }

        internal bool DoQueryCancel()
        {
            return QueryCancel();
        }

        internal void DoCancel()
        {
            OnCancel();
        }

        internal void DoDestroy()
        {
            OnDestroy();
        }
    }

    public sealed class PropertyPageCollection
    {
        internal readonly List<PropertyPage> m_pages = new List<PropertyPage>();

        internal PropertyPageCollection()
        {
        }

        public void Add(PropertyPage page)
        {
            m_pages.Add(page);
        }
    }

    /// <summary>
    /// The sheet: one tab per page, OK / Cancel / Apply calling the pages' overrides.
    /// </summary>
    internal sealed class PropertySheetForm : Form
    {
        private readonly List<PropertyPage> m_pages;
        private readonly TabControl m_tabs = new TabControl();
        private readonly Button m_apply = new Button();
        private bool m_closing;

        /// <summary>
        /// This stub builds the sheet as its own Windows Forms dialog with fixed English button
        /// texts, while MMC hosts each page's Control in its native property sheet.
        /// </summary>
        internal PropertySheetForm(string title, PropertyPageCollection pages)
        {
            m_pages = pages.m_pages;
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            Size content = new Size(300, 200);
            foreach (PropertyPage page in m_pages)
            {
                TabPage tab = new TabPage(page.Title);
                if (page.Control != null)
                {
                    content.Width = Math.Max(content.Width, page.Control.Width);
                    content.Height = Math.Max(content.Height, page.Control.Height);
                    page.Control.Dock = DockStyle.Fill;
                    tab.Controls.Add(page.Control);
                }
                m_tabs.TabPages.Add(tab);
                page.m_sheet = this;
            }
            m_tabs.Location = new Point(8, 8);
            m_tabs.Size = new Size(content.Width + 16, content.Height + 32);
            Controls.Add(m_tabs);

            Button ok = new Button();
            Button cancel = new Button();
            ok.Text = "OK";
            cancel.Text = "Cancel";
            m_apply.Text = "&Apply";
            int y = m_tabs.Bottom + 8;
            int x = m_tabs.Right;
            foreach (Button button in new Button[] { m_apply, cancel, ok })
            {
                x -= 80;
                button.SetBounds(x, y, 75, 25);
                Controls.Add(button);
                x -= 6;
            }
            ClientSize = new Size(m_tabs.Right + 8, y + 25 + 8);
            ok.Click += new EventHandler(OkClick);
            cancel.Click += new EventHandler(CancelClick);
            m_apply.Click += new EventHandler(ApplyClick);
            AcceptButton = ok;
            // Escape clicks Cancel, whose handler asks the pages first
            CancelButton = cancel;
            cancel.DialogResult = DialogResult.None;
            UpdateApplyButton();
        }

        internal void UpdateApplyButton()
        {
            bool dirty = false;
            foreach (PropertyPage page in m_pages)
            {
                dirty |= page.Dirty;
            }
            m_apply.Enabled = dirty;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (PropertyPage page in m_pages)
            {
                page.DoInitialize();
            }
            UpdateApplyButton();
        }

        private void OkClick(object sender, EventArgs e)
        {
            for (int i = 0; i < m_pages.Count; i++)
            {
                if (!m_pages[i].DoOK())
                {
                    m_tabs.SelectedIndex = i;
                    return;
                }
                m_pages[i].Dirty = false;
            }
            CloseAs(DialogResult.OK);
        }

        private void ApplyClick(object sender, EventArgs e)
        {
            for (int i = 0; i < m_pages.Count; i++)
            {
                if (!m_pages[i].DoApply())
                {
                    m_tabs.SelectedIndex = i;
                    return;
                }
                m_pages[i].Dirty = false;
            }
        }

        private void CancelClick(object sender, EventArgs e)
        {
            if (QueryCancel())
            {
                CloseAs(DialogResult.Cancel);
            }
        }

        private bool QueryCancel()
        {
            foreach (PropertyPage page in m_pages)
            {
                if (!page.DoQueryCancel())
                {
                    return false;
                }
            }
            foreach (PropertyPage page in m_pages)
            {
                page.DoCancel();
            }
            return true;
        }

        private void CloseAs(DialogResult result)
        {
            m_closing = true;
            DialogResult = result;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing from the title bar counts as Cancel.
            if (!m_closing && !QueryCancel())
            {
                e.Cancel = true;
            }
            m_closing = !e.Cancel;
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            foreach (PropertyPage page in m_pages)
            {
                page.DoDestroy();
                page.m_sheet = null;
                if (page.Control != null)
                {
                    page.Control.Parent = null;
                }
            }
        }
    }
}
