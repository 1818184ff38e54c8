using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Host;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValvoRa.Tests
{
    /// <summary>
    /// The snap-in started in the stand-in console as mmc.exe starts it, on one UI thread, with
    /// fresh stand-in input in $STANDIN_DIR and fresh settings in the registry. Modal dialogs that
    /// the jobs open are answered by <see cref="Answer"/>.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public const string ArrayProvider = "d4689bdf-7b60-4f6e-9afb-2d13c01b12ea";
        public readonly string Dir;
        public readonly string Backups;
        public readonly string Collections;
        public MmcHost Host;
        /// <summary>Title and text of every dialog answered, in order.</summary>
        public readonly List<string> Seen = new List<string>();
        private readonly Queue<Func<Form, bool>> m_answers = new Queue<Func<Form, bool>>();

        static readonly BlockingCollection<System.Action> s_work = new BlockingCollection<System.Action>();

        static Session()
        {
            Thread ui = new Thread(() => { foreach (System.Action a in s_work.GetConsumingEnumerable()) a(); });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        /// <summary>
        /// Runs the body on the UI thread and rethrows what it throws.
        /// </summary>
        public static void Ui(System.Action body)
        {
            ExceptionDispatchInfo error = null;
            using (ManualResetEvent done = new ManualResetEvent(false))
            {
                s_work.Add(() =>
                {
                    try { body(); }
                    catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
                    finally { done.Set(); }
                });
                done.WaitOne();
            }
            if (error != null) error.Throw();
        }

        /// <summary>
        /// Lays out the stand-in input (a SQL writer with one database on this machine's root
        /// volume, which lies on the array) and settings pointing the folders at a temp folder.
        /// </summary>
        public Session()
        {
            Dir = Path.Combine(Path.GetTempPath(), "valvora-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Dir, "vss"));
            Directory.CreateDirectory(Path.Combine(Dir, "vds"));
            Directory.CreateDirectory(Path.Combine(Dir, "data"));
            Environment.SetEnvironmentVariable("STANDIN_DIR", Dir);
            Write("vss/providers", ArrayProvider + "\tArray VSS Provider\t3.0\thardware");
            Write("vss/array", "/\tvol-root\tgroup1");
            Write("vss/writers",
                "writer\tSqlServerWriter\ta65faa63-5ea8-4ebc-9dbd-a0c4db26912a\tUSERDATA",
                "component\tSalesDB\tHOST1\\SQL",
                "db\t" + Path.Combine(Dir, "data/sales.mdf"),
                "log\t" + Path.Combine(Dir, "data/sales.ldf"));
            Write("vss/portals", "127.0.0.1\tgroup1");
            Write("vds/providers", "Basic Provider\tSOFTWARE\t1.0");
            Write("services", "SQL Server (MSSQLSERVER)\tRunning", "SQL Server VSS Writer\tRunning");
            Write("data/sales.mdf", "sales data");
            Write("data/sales.ldf", "sales log");

            Backups = Path.Combine(Dir, "Backups");
            Collections = Path.Combine(Dir, "Collections");
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\CyleRia", false);
            Settings.SetValue(Properties.InternalResources.REG_SETTING_BCKP_FLDR, Backups);
            Settings.SetValue(Properties.InternalResources.REG_SETTING_COOL_FLDR, Collections);
        }

        public RegistryKey Settings
        {
            get { return Registry.LocalMachine.CreateSubKey(Properties.InternalResources.REG_SETTING); }
        }

        public void Write(string file, params string[] lines)
        {
            File.WriteAllText(Path.Combine(Dir, file), string.Join("\n", lines) + "\n");
        }

        public string Read(string file)
        {
            string path = Path.Combine(Dir, file);
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>
        /// Starts the snap-in as a fresh process would: settings read again, every cache stale.
        /// </summary>
        public Session Start(bool add = false)
        {
            Ui(() =>
            {
                // The built-in settings first, then the registry's, as in a new process.
                typeof(EqlSettings).TypeInitializer.Invoke(null, null);
                EqlRequestor.WritersStale = EqlRequestor.VolumesStale = EqlRequestor.CollectionsStale = true;
                EqlRequestor.ShadowsStale = EqlRequestor.ShadowProvidersStale = true;
                EqlVdsService.AccessPathsStale = EqlVdsService.VdsProvidersStale = true;
                SolbemexWMI.s_deviceInfoStale = true;
                Watch(() => Host = MmcHost.Load(typeof(SolbemexSnapIn).Assembly.Location, add));
            });
            return this;
        }

        public SolbemexSnapIn SnapIn
        {
            get { return (SolbemexSnapIn)Host.SnapIn; }
        }

        public EqlRootNode Root
        {
            get { return (EqlRootNode)Host.SnapIn.RootNode; }
        }

        /// <summary>
        /// Queues answers for the next modal dialogs: a button text to press, or a function that
        /// fills the dialog and returns true once it has closed it.
        /// </summary>
        public Session Answer(params object[] answers)
        {
            foreach (object answer in answers)
            {
                string button = answer as string;
                m_answers.Enqueue(button != null ? (f => Press(f, button)) : (Func<Form, bool>)answer);
            }
            return this;
        }

        public static bool Press(Form form, string text)
        {
            Button button = All<Button>(form).FirstOrDefault(b => b.Text.Replace("&", "") == text && b.Enabled && b.Visible);
            if (button == null)
            {
                return false;
            }
            button.PerformClick();
            return true;
        }

        public static IEnumerable<T> All<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T inner in All<T>(c)) yield return inner;
            }
        }

        /// <summary>
        /// Selects the node at this path of display names and returns its view.
        /// </summary>
        public T Select<T>(params string[] path) where T : class
        {
            T view = null;
            Ui(() =>
            {
                ScopeNode node = Host.FindNode(path);
                Assert.True(node != null, "no node " + string.Join("/", path));
                view = Watch(() => Host.Select(node)) as T;
            });
            return view;
        }

        public void Run(string action)
        {
            Ui(() => Watch(() => { Host.Run(action); return 0; }));
        }

        public void Verb(StandardVerbs verb)
        {
            Ui(() => Watch(() => { Host.RunVerb(verb); return 0; }));
        }

        public ScopeNode Node(params string[] path)
        {
            ScopeNode node = null;
            Ui(() => node = Host.FindNode(path));
            return node;
        }

        public string[] Children(params string[] path)
        {
            string[] names = null;
            Ui(() => names = Host.FindNode(path).Children.Cast<ScopeNode>().Select(n => n.DisplayName).ToArray());
            return names;
        }

        /// <summary>
        /// The rows of the current form view, as text.
        /// </summary>
        public string ViewText()
        {
            string text = "";
            Ui(() =>
            {
                foreach (ListView list in All<ListView>(Host.Form))
                    foreach (ListViewItem item in list.Items)
                        text += string.Join(" | ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)) + "\n";
            });
            return text;
        }

        /// <summary>
        /// Runs the body while a timer answers each modal dialog that opens with the next queued
        /// answer; a dialog with no answer left fails the test (it is closed).
        /// </summary>
        public T Watch<T>(Func<T> body)
        {
            string unanswered = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 150;
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!form.Modal || !form.Visible)
                        continue;
                    // Mono's message box draws its text itself.
                    System.Reflection.FieldInfo boxText = form.GetType().GetField("msgbox_text",
                        System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                    string text = form.Text + ": " + (boxText != null ? boxText.GetValue(form) : string.Join(" ",
                        All<Control>(form).Where(c => c is Label || c is TextBox).Select(c => c.Text)));
                    if (m_answers.Count == 0)
                    {
                        unanswered = text;
                        form.Close();
                        continue;
                    }
                    if (m_answers.Peek()(form))
                    {
                        m_answers.Dequeue();
                        Seen.Add(text);
                    }
                }
            };
            timer.Start();
            try
            {
                return body();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
                Assert.True(unanswered == null, "unanswered dialog " + unanswered);
            }
        }

        public void Dispose()
        {
            Ui(() =>
            {
                if (Host != null)
                {
                    Host.Form.Close();
                    Host.Form.Dispose();
                    // Lets Mono destroy the X windows now; FindWindow would still see them.
                    Application.DoEvents();
                }
                // libgdiplus frees fonts on the finalizer thread and is not thread-safe: let it
                // run now, while this thread makes no drawing calls.
                GC.Collect();
                GC.WaitForPendingFinalizers();
            });
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }
}
