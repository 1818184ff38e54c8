// Stand-in for the MMC 3.0 managed SDK (Microsoft.ManagementConsole.dll): the console's dialog
// service and the wait (progress) dialog.
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.ManagementConsole.Advanced
{
    /// <summary>
    /// Shows dialogs modally over the console window.
    /// </summary>
    public sealed class Console
    {
        private readonly SnapIn m_snapIn;

        internal Console(SnapIn snapIn)
        {
            m_snapIn = snapIn;
        }

        public DialogResult ShowDialog(Form form)
        {
            IWin32Window owner = Owner;
            return owner == null ? form.ShowDialog() : form.ShowDialog(owner);
        }

        public DialogResult ShowDialog(CommonDialog dialog)
        {
            IWin32Window owner = Owner;
            return owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
        }

        private IWin32Window Owner
        {
            get { return m_snapIn.m_host == null ? null : m_snapIn.m_host.DialogOwner; }
        }
    }

    /// <summary>
    /// A small progress form. ShowDialog blocks (on whatever thread calls it) until CompleteDialog
    /// is called. The form itself lives on the thread that created the WaitDialog, and is shown and
    /// painted from that thread's own calls (the property setters), once ShowDialog has waited
    /// DisplayDelay: Mono's GDI+ must not draw on two threads at once.
    /// </summary>
    public sealed class WaitDialog
    {
        private readonly object m_lock = new object();
        private readonly ManualResetEvent m_completedEvent = new ManualResetEvent(false);
        private readonly Thread m_ownerThread;
        private string m_title = "";
        private string m_statusText = "";
        private int m_totalWork = 100;
        private int m_workProcessed;
        private bool m_showRequested;
        private bool m_completed;
        private Form m_form;
        private Label m_titleLabel;
        private Label m_label;
        private ProgressBar m_progress;
        private DateTime m_shownAt;
        private TimeSpan m_displayDelay;

        public WaitDialog()
        {
            m_ownerThread = Thread.CurrentThread;
            DisplayDelay = TimeSpan.FromSeconds(1);
        }

        public string Title
        {
            get { lock (m_lock) { return m_title; } }
            set { lock (m_lock) { m_title = value ?? ""; } UpdateForm(); }
        }

        public string StatusText
        {
            get { lock (m_lock) { return m_statusText; } }
            set { lock (m_lock) { m_statusText = value ?? ""; } UpdateForm(); }
        }

        public int TotalWork
        {
            get { lock (m_lock) { return m_totalWork; } }
            set { lock (m_lock) { m_totalWork = value; } UpdateForm(); }
        }

        public int WorkProcessed
        {
            get { lock (m_lock) { return m_workProcessed; } }
            set { lock (m_lock) { m_workProcessed = value; } UpdateForm(); }
        }

        /// <summary>
        /// With no delay the dialog shows at once, before ShowDialog's thread gets to run.
        /// </summary>
        public TimeSpan DisplayDelay
        {
            get { return m_displayDelay; }
            set
            {
                m_displayDelay = value;
                if (value == TimeSpan.Zero && Thread.CurrentThread == m_ownerThread)
                {
                    lock (m_lock) { m_showRequested = true; }
                    UpdateForm();
                }
            }
        }

        public TimeSpan MinimumDisplayTime { get; set; }

        public bool CanCancel { get; set; }

        /// <summary>
        /// Returns when CompleteDialog has been called.
        /// </summary>
        public void ShowDialog()
        {
            if (!m_completedEvent.WaitOne(DisplayDelay))
            {
                lock (m_lock)
                {
                    m_showRequested = !m_completed;
                }
                m_completedEvent.WaitOne();
            }
        }

        public void CompleteDialog()
        {
            lock (m_lock)
            {
                m_completed = true;
            }
            m_completedEvent.Set();
            OnOwnerThread(new MethodInvoker(CloseForm));
        }

        /// <summary>
        /// Runs the method on the owner thread: now if called there, else posted to the form.
        /// </summary>
        private void OnOwnerThread(MethodInvoker method)
        {
            if (Thread.CurrentThread == m_ownerThread)
            {
                method();
                return;
            }
            Form form = m_form;
            if (form != null)
            {
                try
                {
                    form.BeginInvoke(method);
                }
                catch (InvalidOperationException)
                {
                    // the form has closed meanwhile
                }
            }
        }

        private void UpdateForm()
        {
            if (Thread.CurrentThread != m_ownerThread)
            {
                OnOwnerThread(new MethodInvoker(UpdateForm));
                return;
            }
            lock (m_lock)
            {
                if (m_completed || (m_form == null && !m_showRequested) || (m_form != null && m_form.IsDisposed))
                {
                    return;
                }
            }
            if (m_form == null)
            {
                CreateForm();
            }
            lock (m_lock)
            {
                m_form.Text = m_title;
                m_titleLabel.Text = m_title;
                m_label.Text = m_statusText;
                m_progress.Maximum = Math.Max(1, m_totalWork);
                m_progress.Value = Math.Max(0, Math.Min(m_progress.Maximum, m_workProcessed));
            }
            // the owner thread is busy with the work, so paint now
            m_form.Refresh();
            m_form.Controls[0].Refresh();
            foreach (Control control in m_form.Controls[0].Controls)
            {
                control.Refresh();
            }
        }

        private void CreateForm()
        {
            // no frame: the owner thread paints it at once, before any frame would be laid out
            m_form = new Form();
            m_form.FormBorderStyle = FormBorderStyle.None;
            m_form.ShowInTaskbar = false;
            m_form.TopMost = true;
            m_form.StartPosition = FormStartPosition.CenterScreen;
            m_form.ClientSize = new Size(360, 100);
            Panel frame = new Panel();
            frame.BorderStyle = BorderStyle.FixedSingle;
            frame.Dock = DockStyle.Fill;
            m_titleLabel = new Label();
            m_titleLabel.SetBounds(12, 10, 336, 20);
            m_titleLabel.Font = new Font(m_titleLabel.Font, FontStyle.Bold);
            m_label = new Label();
            m_label.SetBounds(12, 36, 336, 24);
            m_progress = new ProgressBar();
            m_progress.SetBounds(12, 66, 336, 20);
            frame.Controls.Add(m_titleLabel);
            frame.Controls.Add(m_label);
            frame.Controls.Add(m_progress);
            m_form.Controls.Add(frame);
            m_form.Show();
            m_shownAt = DateTime.Now;
        }

        private void CloseForm()
        {
            Form form = m_form;
            if (form == null)
            {
                return;
            }
            m_form = null;
            TimeSpan left = MinimumDisplayTime - (DateTime.Now - m_shownAt);
            if (form.IsDisposed)
            {
                return;
            }
            if (left.TotalMilliseconds < 1)
            {
                form.Close();
                return;
            }
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = (int)left.TotalMilliseconds;
            timer.Tick += delegate
            {
                timer.Dispose();
                if (!form.IsDisposed)
                {
                    form.Close();
                }
            };
            timer.Start();
        }
    }
}
