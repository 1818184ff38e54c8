/*
 * Drives the snap-in through a Session and checks the results in the registry, in folders and in
 * window text. On, Box and Sheet build predicates that match an open form by its type name and act
 * on it through BeginInvoke. Options selects a node and hands these predicates to Answer before
 * running the Properties verb, so the answers must be listed in the order the dialogs appear.
 * Tests read saved values back through Setting, and shown messages through s.Seen, whose indexes
 * follow the order of the dialogs. Two tests start outside processes: a local SMTP listener, and
 * installutil under mono.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.ManagementConsole.Host;
using Microsoft.Win32;
using Xunit;
using I = ValvoRa.Properties.InternalResources;
using R = ValvoRa.Properties.Resources;

namespace ValvoRa.Tests
{
    /// <summary>
    /// The start (R1-R3), the Options sheet (R4-R7), Support (H1), copy to clipboard (X1), installer (X2).
    /// </summary>
    public class RootTests
    {
        /// <summary>
        /// Acts on the open dialog of this class after the answering tick, so that the dialogs it
        /// opens get the next answers.
        /// </summary>
        static Func<Form, bool> On(string type, Action<Form> act)
        {
            // The predicate returns false for a form of any other type, so that form is left
            // alone. It returns true once it has queued the action, which then runs later on the
            // form's own thread.
            return f =>
            {
                // Only the runtime type's short name is compared, without its namespace.
                if (f.GetType().Name != type) return false;
                f.BeginInvoke(new MethodInvoker(() => act(f)));
                return true;
            };
        }

        /// <summary>
        /// Answers a message box by pressing the button with this caption, such as "OK" or "Yes".
        /// </summary>
        static Func<Form, bool> Box(string button)
        {
            return On("MessageBoxForm", f => Session.Press(f, button));
        }

        /// <summary>The Options sheet on this tab: act, then press the button (if any).</summary>
        static Func<Form, bool> Sheet(int tab, Action<Form> act, string button)
        {
            // With a null button the sheet stays open for the dialogs that act opens, and a later
            // Sheet answer in the same list closes it.
            return On("PropertySheetForm", f =>
            {
                // The first TabControl holds the pages. Index 0 is General, 1 is CHAP, 2 is Smart
                // Copies and 3 is Notification, as AddOpensOptionsSheet asserts.
                Session.All<TabControl>(f).First().SelectedIndex = tab;
                act(f);
                if (button != null) Session.Press(f, button);
            });
        }

        /// <summary>
        /// Searches every control under parent by Name. First throws when nothing matches, which
        /// fails the test rather than returning null.
        /// </summary>
        static T Get<T>(Control parent, string name) where T : Control
        {
            return Session.All<T>(parent).First(c => c.Name == name);
        }

        static object Setting(string name)
        {
            // An absent value comes back as null, and TestMailNeedsServerSenderAndRecipient relies
            // on this to show that nothing was saved.
            return Registry.LocalMachine.OpenSubKey(I.REG_SETTING).GetValue(name);
        }

        static void Options(Session s, params object[] answers)
        {
            s.Select<object>();
            // The answers are queued before the verb, because the sheet opens while Verb runs.
            s.Answer(answers).Verb(StandardVerbs.Properties);
        }

        /// <summary>
        /// In the three cases an unreachable portal is listed in the verification dialog, an empty
        /// portal list gives a message box, and a disable flag of 1 shows nothing, so seen is null.
        /// </summary>
        [Theory]
        [InlineData("127.0.0.1\tgroup1\tunreachable", 0, "127.0.0.1 Unreachable")]
        [InlineData("", 0, "No storage array was found.")]
        [InlineData("127.0.0.1\tgroup1\tunreachable", 1, null)]
        public void StartCreatesFoldersAndChecksPortals(string portals, int disableCheck, string seen)
        {
            using (Session s = new Session())
            {
                // Each portal line holds an address, a group and a state, separated by tabs.
                s.Write("vss/portals", portals);
                s.Settings.SetValue(I.REG_SETTING_DISABLE_VERIFY, disableCheck);
                string rows = null;
                if (seen != null)
                {
                    // An empty portal list is answered with OK on a message box. Otherwise the
                    // first row of the verification dialog is captured before OK is pressed.
                    s.Answer(portals == "" ? Box("OK") : On("EqlVerificationDialog", f =>
                    {
                        rows = string.Join(" ", Session.All<ListView>(f).First().Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(2).Select(i => i.Text));
                        Session.Press(f, "OK");
                    }));
                }
                s.Start();
                Assert.True(Directory.Exists(s.Backups) && Directory.Exists(s.Collections));
                // If no dialog row was captured, the expected text is compared with the first seen
                // message after its ": " prefix. If no message was seen at all, FirstOrDefault
                // yields null, which matches the disabled case.
                Assert.Equal(seen, rows ?? s.Seen.Select(t => t.Substring(t.IndexOf(": ") + 2)).FirstOrDefault());
            }
        }

        [Fact]
        public void StartAsksToVerifyOnlyWhenCopiesExist()
        {
            using (Session s = new Session().Start())
            {
                // No answers were queued, so an empty Seen shows that a start without copies asks
                // nothing.
                Assert.Empty(s.Seen);
                s.Select<object>("Volumes", s.Children("Volumes")[0]);
                // A copy is created through the wizard, so the next start has one to verify.
                s.Answer(On("SolbemexBackupWizard", f => Session.Press(f, "Finish")), Box("OK")).Run("CreateShadow");
                // The host is closed and disposed on the UI thread, and DoEvents lets the close
                // finish before the second Start.
                Session.Ui(() => { s.Host.Form.Close(); s.Host.Form.Dispose(); Application.DoEvents(); });
                s.Answer(Box("Yes"), Box("OK")).Start();
                // Seen still holds the messages from the earlier run, so the verify prompt is at
                // index 2.
                Assert.Contains(R.MSG_START_VERIFY, s.Seen[2]);
                Assert.NotNull(Registry.LocalMachine.OpenSubKey(I.REG_ASM).GetValue(I.REG_LAST_VALID));
            }
        }

        [Fact]
        public void SecondConsoleShowsPlaceholder()
        {
            using (Session s = new Session().Start())
            {
                Session.Ui(() =>
                {
                    MmcHost second = MmcHost.Load(typeof(SolbemexSnapIn).Assembly.Location, false);
                    try
                    {
                        // The duplicate instance gets no child nodes under its root.
                        Assert.Equal(0, second.SnapIn.RootNode.Children.Count);
                        Assert.Contains(R.LBL_DUPLICATE_INSTANCE, Session.All<Label>(second.Form).Select(l => l.Text));
                    }
                    finally
                    {
                        second.Form.Close();
                        second.Form.Dispose();
                        Application.DoEvents();
                    }
                });
            }
        }

        [Fact]
        public void AddOpensOptionsSheet()
        {
            using (Session s = new Session())
            {
                string[] tabs = null;
                // The sheet opens during Start itself, so its answer is queued first. The handler
                // reads the tab captions and then cancels.
                s.Answer(Sheet(0, f => tabs = Session.All<TabPage>(f).Select(p => p.Text).ToArray(), "Cancel")).Start(true);
                Assert.Equal(new[] { "General", "CHAP", "Smart Copies", "Notification" }, tabs);
            }
        }

        [Fact]
        public void RefreshRebuildsTree()
        {
            using (Session s = new Session())
            {
                // The writer list is saved and emptied before Start, and restored afterwards, to
                // show that Refresh reads it again.
                string writers = s.Read("vss/writers");
                s.Write("vss/writers", "");
                s.Start();
                Assert.Empty(s.Children("Applications"));
                File.WriteAllText(Path.Combine(s.Dir, "vss/writers"), writers);
                s.Verb(StandardVerbs.Refresh);
                Assert.Equal(new[] { "SqlServerWriter" }, s.Children("Applications"));
            }
        }

        [Fact]
        public void GeneralPageSavesAndShowsAgain()
        {
            using (Session s = new Session().Start())
            {
                // New folders under the session directory. The collections folder does not exist
                // yet, and the assert below shows that OK creates it.
                string backups = Path.Combine(s.Dir, "B2"), collections = Path.Combine(s.Dir, "C2");
                Options(s, Sheet(0, f =>
                {
                    Get<TextBox>(f, "shadowsTextBox").Text = backups;
                    Get<TextBox>(f, "collectionsTextBox").Text = collections;
                    Get<CheckBox>(f, "buttonValidateBackup").Checked = false;
                    Get<CheckBox>(f, "checkBoxIscsiVerify").Checked = false;
                }, "OK"));
                Assert.Equal(backups, Setting(I.REG_SETTING_BCKP_FLDR));
                Assert.Equal(0, Setting(I.REG_SETTING_VALIDATE_START));
                // Unticking checkBoxIscsiVerify stores 1 under the disable-verify value, so the
                // box and the stored value have opposite senses.
                Assert.Equal(1, Setting(I.REG_SETTING_DISABLE_VERIFY));
                Assert.True(Directory.Exists(collections));
                string shown = null;
                // The text and the bool are concatenated, so the expected value ends in "False".
                Options(s, Sheet(0, f => shown = Get<TextBox>(f, "collectionsTextBox").Text + Get<CheckBox>(f, "checkBoxIscsiVerify").Checked, "Cancel"));
                Assert.Equal(collections + "False", shown);
            }
        }

        [Theory]
        [InlineData("shadowsTextBox", "", "The path is not valid")]
        [InlineData("collectionsTextBox", "", "The path is not valid")]
        [InlineData("shadowsTextBox", "/proc", "No write access to the backup document folder /proc")]
        [InlineData("collectionsTextBox", "/proc", "No write access to the collection folder /proc")]
        public void GeneralPageRejectsBadFolder(string box, string folder, string message)
        {
            using (Session s = new Session().Start())
            {
                // The sheet's OK is answered by an error box with OK, and then the still-open
                // sheet is cancelled.
                Options(s, Sheet(0, f => Get<TextBox>(f, box).Text = folder, "OK"), Box("OK"), Sheet(0, f => { }, "Cancel"));
                Assert.Contains(message, s.Seen[1]);
                // The rejected save leaves both folder values as the Session set them.
                Assert.Equal(s.Backups, Setting(I.REG_SETTING_BCKP_FLDR));
                Assert.Equal(s.Collections, Setting(I.REG_SETTING_COOL_FLDR));
            }
        }

        /// <summary>
        /// Fills the group dialog with group1, admin and the given secret, then presses OK.
        /// </summary>
        static Func<Form, bool> Chap(string secret)
        {
            return On("EqlChapDialog", f =>
            {
                Get<TextBox>(f, "txtGroup").Text = "group1";
                Get<TextBox>(f, "txtUser").Text = "admin";
                Get<TextBox>(f, "txtSecret").Text = secret;
                Session.Press(f, "OK");
            });
        }

        [Fact]
        public void ChapPageAddsGroupCredentials()
        {
            using (Session s = new Session().Start())
            {
                // The add-group button opens the CHAP dialog. The sheet stays open because its
                // button is null, and the third answer closes it with OK.
                Options(s, Sheet(1, f => Session.Press(f, R.LBL_CHAP_ADD_GRP), null), Chap("secret123456"), Sheet(1, f => { }, "OK"));
                // Credentials are stored under the group name, then the management key. The secret
                // is only checked for presence, never compared.
                RegistryKey key = Registry.LocalMachine.OpenSubKey(I.REG_SETTING_CHAP + @"\group1\" + EqlSettings.s_managementKey);
                Assert.Equal("admin", key.GetValue("U"));
                Assert.NotNull(key.GetValue("S"));
                string[] shown = null;
                // Node 1 is the group just added; its children name the two kinds of access.
                Options(s, Sheet(1, f => shown = Session.All<TreeView>(f).First().Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(), "Cancel"));
                Assert.Equal(new[] { R.LBL_MGMT_ACCESS_MENU, R.LBL_SNAPSHOT_ACCESS_MENU + " (not set)" }, shown);
            }
        }

        [Fact]
        public void ChapChecksShowMessagesAndChangeNothing()
        {
            using (Session s = new Session().Start())
            {
                // a short password, then deleting the global entry while it is not set
                Options(s, Sheet(1, f => Session.Press(f, R.LBL_CHAP_ADD_GRP), null), Chap("short"), Box("OK"),
                    On("EqlChapDialog", f => Session.Press(f, "Cancel")),
                    Sheet(1, f =>
                    {
                        // The first tree node is the global entry, which has nothing set.
                        TreeView tree = Session.All<TreeView>(f).First();
                        tree.SelectedNode = tree.Nodes[0];
                        Session.Press(f, R.LBL_CHAP_DEL_GRP);
                    }, null), Box("Yes"), Box("OK"), Sheet(1, f => { }, "Cancel"));
                // The length error is at Seen[2] and the delete error at Seen[6], following the
                // order of the answers above.
                Assert.Contains(R.MSG_ERR_CHAP_PWD_LENGTH, s.Seen[2]);
                Assert.Contains(R.MSG_ERR_DEL_GRP_PASSWD, s.Seen[6]);
                // Neither failed action created a group key.
                Assert.Empty(Registry.LocalMachine.OpenSubKey(I.REG_SETTING_CHAP).GetSubKeyNames());
            }
        }

        [Fact]
        public void BackupPageSavesAndShowsAgain()
        {
            using (Session s = new Session().Start())
            {
                Func<Form, string> shown = f => Get<ComboBox>(f, "backupTypeComboBox").SelectedIndex + " " + Get<ComboBox>(f, "shadowTypeComboBox").SelectedIndex
                    + " " + Get<RadioButton>(f, "radioButtonClone").Checked + " " + Get<CheckBox>(f, "checkBoxSuspendWriters").Checked;
                Options(s, Sheet(2, f =>
                {
                    Get<ComboBox>(f, "backupTypeComboBox").SelectedIndex = 1;
                    Get<ComboBox>(f, "shadowTypeComboBox").SelectedIndex = 2;
                    Get<RadioButton>(f, "radioButtonClone").Checked = true;
                    Get<CheckBox>(f, "checkBoxSuspendWriters").Checked = false;
                }, "OK"));
                // Choosing the clone radio button stores the clone snapshot type as an int.
                Assert.Equal((int)Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_CLONE, Setting(I.REG_SETTING_SNAPTYP));
                Assert.Equal(0, Setting(I.REG_SETTING_SPNDWRTR));
                string again = null;
                Options(s, Sheet(2, f => again = shown(f), "Cancel"));
                Assert.Equal("1 2 True False", again);
            }
        }

        /// <summary>
        /// Fills the notification fields and presses the test button. The sheet stays open so that
        /// the message box can be answered.
        /// </summary>
        static Action<Form> Mail(string server, string from, string to)
        {
            return f =>
            {
                Get<TextBox>(f, "textBoxSMTPServer").Text = server;
                Get<TextBox>(f, "textBoxSenderAddress").Text = from;
                Get<TextBox>(f, "textBoxEmailReceipients").Text = to;
                Get<TextBox>(f, "textBoxSubjectLine").Text = "ASM test";
                Get<CheckBox>(f, "checkBoxNotifyOnFailure").Checked = true;
                Session.Press(f, "Send Test E-mail");
            };
        }

        [Fact]
        public void NotificationPageSendsTestMailAndSaves()
        {
            // a local SMTP server on the default port (Debian's python3-aiosmtpd), printing what it gets
            Process smtp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-u -m aiosmtpd -n -l localhost:25")
                { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Gives the listener time to start before any mail is sent.
                System.Threading.Thread.Sleep(1500);
                using (Session s = new Session().Start())
                {
                    // Recipients are entered separated by ';' and are expected back stored
                    // separated by ','.
                    Options(s, Sheet(3, Mail("localhost", "asm@host.example", "ops@host.example;dba@host.example"), null), Box("OK"), Sheet(3, f => { }, "OK"));
                    Assert.Contains(R.MSG_EMAIL_SENT, s.Seen[1]);
                    Assert.Equal("ops@host.example,dba@host.example", Setting(I.REG_SETTING_MAIL_REC));
                    Assert.Equal(1, Setting(I.REG_SETTING_MAIL_FAIL));
                    string shown = null;
                    Options(s, Sheet(3, f => shown = Get<TextBox>(f, "textBoxSMTPServer").Text + " " + Get<TextBox>(f, "textBoxSenderAddress").Text, "Cancel"));
                    Assert.Equal("localhost asm@host.example", shown);
                }
            }
            finally
            {
                // Killing the listener ends its output, so the ReadToEnd below returns.
                smtp.Kill();
            }
            string received = smtp.StandardOutput.ReadToEnd();
            // In the received header the recipients are joined with ", ".
            Assert.Contains("To: ops@host.example, dba@host.example", received);
            Assert.Contains("Subject: ASM test", received);
        }

        [Theory]
        [InlineData("", "asm@host.example", "ops@host.example", "Enter the SMTP server")]
        [InlineData("localhost", "", "ops@host.example", "Enter a valid sender")]
        [InlineData("localhost", "asm@host.example", "", "Enter at least one valid recipient")]
        public void TestMailNeedsServerSenderAndRecipient(string server, string from, string to, string message)
        {
            using (Session s = new Session().Start())
            {
                Options(s, Sheet(3, Mail(server, from, to), null), Box("OK"), Sheet(3, f => { }, "Cancel"));
                Assert.Contains(message, s.Seen[1]);
                // No server is saved, because the sheet is cancelled after the failed test.
                Assert.Null(Setting(I.REG_SETTING_SMTP));
            }
        }

        [Fact]
        public void SupportShowsAddressFromRegistry()
        {
            using (Session s = new Session())
            {
                // The address is written before Start so that the page can read it.
                s.Settings.SetValue(I.REG_SETTING_SUPP_URL, "https://help.example.org/asm/");
                s.Start().Select<object>(R.TITLE_CS_NAME);
                string[] texts = null;
                Session.Ui(() => texts = Session.All<Label>(s.Host.Form).Select(l => l.Text).ToArray());
                Assert.Contains("https://help.example.org/asm/", texts);
            }
        }

        [Fact]
        public void CopyToClipboardFromList()
        {
            using (Session s = new Session().Start())
            {
                s.Select<object>("Volumes");
                string clip = null;
                // The first row is selected on the UI thread before the copy action runs.
                Session.Ui(() => Session.All<ListView>(s.Host.Form).First().Items[0].Selected = true);
                s.Run("CopyToClipboard");
                Session.Ui(() => clip = Clipboard.GetText());
                Assert.StartsWith(R.LBL_CLMN_VOL + "\t", clip);
                // A data row follows the header, and its first cell is "/".
                Assert.Contains("\r\n/\t", clip);
            }
        }

        [Fact]
        public void InstallUtilRegistersAndUnregisters()
        {
            string key = @"SOFTWARE\Microsoft\MMC\SnapIns\FX:{83bb5b17-3129-4e3d-b6d5-9c4dda94cdc2}";
            InstallUtil("");
            using (RegistryKey registered = Registry.LocalMachine.OpenSubKey(key))
            {
                Assert.Equal("CyleRia Auto-Snapshot Manager", registered.GetValue("NameString"));
            }
            // The trailing space separates the uninstall option from the dll name.
            InstallUtil("/u ");
            Assert.Null(Registry.LocalMachine.OpenSubKey(key));
        }

        /// <summary>Mono's installutil; the dll goes by a relative path, as it takes "/..." for an option.</summary>
        static void InstallUtil(string options)
        {
            // installutil.exe is looked for in the folder that holds the runtime's core library.
            string installUtil = Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "installutil.exe");
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + installUtil + "\" " + options + "ValvoRa.dll") { UseShellExecute = false };
            // The working directory is the snap-in's folder, so the relative "ValvoRa.dll"
            // resolves there.
            start.WorkingDirectory = Path.GetDirectoryName(typeof(SolbemexSnapIn).Assembly.Location);
            // The test waits for the process to exit, so the registry checks see its result.
            Process.Start(start).WaitForExit();
        }
    }
}
