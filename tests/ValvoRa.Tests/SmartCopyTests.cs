using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interop.SolbemexVssApi;
using Microsoft.ManagementConsole;
using Microsoft.Win32;
using ValvoRa.Properties;
using Xunit;

namespace ValvoRa.Tests
{
    /// <summary>
    /// The Smart Copies jobs (SC1-SC12) on copies of "/" made through the volume node.
    /// </summary>
    public class SmartCopyTests
    {
        /// <summary>Makes a smart copy of "/" as a user does and returns its path in the tree.</summary>
        static string[] Copy(Session s)
        {
            // The "/" node appears only with the first copy.
            string[] before = s.Node("Smart Copies", "/") == null ? new string[0] : s.Children("Smart Copies", "/");
            Do(s, new[] { "Volumes", "/" }, "CreateShadow", Resources.LBL_BUTTON_FINISH, "OK");
            Pump(1100);   // copy sets are named by the second; the console reselects its node meanwhile
            // The new set is the one child that was not there before.
            return new[] { "Smart Copies", "/", s.Children("Smart Copies", "/").Except(before).Single() };
        }

        static string[] Docs(Session s)
        {
            // Documents sit in one folder for each object, so the search goes through subfolders.
            return Directory.GetFiles(s.Backups, "*", SearchOption.AllDirectories);
        }

        /// <summary>Another program deletes every snapshot on the array.</summary>
        static void DeleteOnArray(Session s)
        {
            // Read gives the text back with a trailing newline and Write adds one to each line.
            // Trimming keeps the file from gaining an empty line.
            s.Write("vss/snapshots", s.Read("vss/snapshots").Replace("\tonline\t", "\tdeleted\t").TrimEnd('\n'));
        }

        /// <summary>Fills a file dialog (opened in the file's folder: Mono's last one may be gone) and accepts it.</summary>
        static Func<Form, bool> Pick(string path)
        {
            return f =>
            {
                // The editable file name box. None yet means the dialog is still being built, and
                // false retries on the next tick.
                ComboBox name = Session.All<ComboBox>(f).FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name == null) return false;
                // The same helper serves both Save and Open dialogs.
                string button = Session.All<Button>(f).Any(b => b.Text.Replace("&", "") == "Save") ? "Save" : "Open";
                Control view = Session.All<Control>(f).First(c => c.GetType().Name == "MWFFileView");
                view.GetType().GetMethod("ChangeDirectory", new[] { typeof(object), typeof(string) }).Invoke(view, new object[] { null, Path.GetDirectoryName(path) });
                // The full path goes in the name box, so the folder change does not decide which
                // file is picked.
                name.Text = path;
                return Later(f, button);
            };
        }

        /// <summary>Presses a button outside the answering timer (Mono does not re-enter a busy timer).</summary>
        static bool Later(Form f, string text)
        {
            // Only an enabled, visible button, so a hidden button with the same text on another
            // page is never clicked.
            Button b = Session.All<Button>(f).FirstOrDefault(x => x.Text.Replace("&", "") == text && x.Enabled && x.Visible);
            if (b != null) f.BeginInvoke((MethodInvoker)b.PerformClick);
            // false when no such button exists yet, so the step is retried.
            return b != null;
        }

        /// <summary>Answers a message box only (other dialogs may still be open below it).</summary>
        static Func<Form, bool> Box(string button)
        {
            // The private msgbox_text field marks a message box form. Any other dialog is left for
            // another answer.
            return f => f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) != null
                && Session.Press(f, button);
        }

        static Func<Form, bool> Chap(string user, string secret)
        {
            return f =>
            {
                // Other forms are left unanswered by this step.
                if (!(f is EqlChapDialog)) return false;
                TextBox[] boxes = Session.All<TextBox>(f).ToArray();   // group, user, secret
                boxes[1].Text = user;
                boxes[2].Text = secret;
                return Later(f, Resources.LBL_BUTTON_OK);
            };
        }

        static void Saw(Session s, string text)
        {
            Assert.Contains(s.Seen, seen => seen.Contains(text));
        }

        /// <summary>Selects the node and runs its action, answering the dialogs it opens.</summary>
        static void Do(Session s, string[] node, string action, params object[] answers)
        {
            // The node is selected first because the action runs on the selected node.
            s.Select<object>(node);
            s.Answer(answers).Run(action);
        }

        static void Pump(int milliseconds)
        {
            Session.Ui(() =>
            {
                DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
                // Pumps messages on the UI thread so that timers and queued BeginInvoke calls run
                // during the wait.
                while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            });
        }

        /// <summary>
        /// The root of the Smart Copies tree.
        /// </summary>
        static readonly string[] List = { "Smart Copies" };

        [Fact]
        public void ImportAttachesADocumentAndAsksBeforeOverwriting()
        {
            using (Session s = new Session().Start())
            {
                string[] set = Copy(s);
                string doc = Docs(s).Single(), moved = Path.Combine(s.Dir, "export.bcd");
                // With its document moved away, the copy is no longer listed after a refresh.
                File.Move(doc, moved);
                s.Select<object>(List);
                s.Verb(StandardVerbs.Refresh);
                Assert.Empty(s.Children(List));

                Do(s, List, "ImportShadow", Pick(moved));
                Assert.Equal(new[] { set[2] }, s.Children("Smart Copies", "/"));
                // The imported document lands where the backup wrote it, with a .bcd extension.
                Assert.Equal(Path.ChangeExtension(doc, ".bcd"), Docs(s).Single());

                // "No" declines to overwrite the document already there.
                Do(s, List, "ImportShadow", Pick(moved), "No");
                Saw(s, Resources.MSG_OVERWRITE_IMPORT);

                // Yes keeps the document and writes the imported copy beside it.
                Do(s, List, "ImportShadow", Pick(moved), "Yes");
                Assert.Equal(new[] { ".bcd", ".imported" }, Docs(s).Select(Path.GetExtension).OrderBy(e => e));
            }
        }

        [Fact]
        public void ImportRefusesGoneSnapshotsAndNonXml()
        {
            using (Session s = new Session().Start())
            {
                Copy(s);
                string moved = Path.Combine(s.Dir, "export.bcd"), junk = Path.Combine(s.Dir, "junk.bcd");
                File.Move(Docs(s).Single(), moved);
                File.WriteAllText(junk, "not a document");
                // The moved document's snapshots are gone, so its import is refused. The junk file
                // is not XML and is refused with another message.
                DeleteOnArray(s);
                Do(s, List, "ImportShadow", Pick(moved), "OK");
                Do(s, List, "ImportShadow", Pick(junk), "OK", "Cancel");
                Saw(s, Resources.MSG_ERR_INVALID_ATTACH);
                Saw(s, Resources.MSG_ERR_IMPORT_COPY);
                // Neither import left a document.
                Assert.Empty(Docs(s));
            }
        }

        [Fact]
        public void VerifyFilesDeletedCopiesUnderBroken()
        {
            using (Session s = new Session().Start())
            {
                Do(s, List, "Validate", "OK");
                Saw(s, Resources.MSG_VALIDATE_NO_BCKPS);
                // CreateSubKey opens the key or creates it, so the read works before any check has
                // run.
                Func<object> verified = () => Registry.LocalMachine.CreateSubKey(InternalResources.REG_ASM).GetValue(InternalResources.REG_LAST_VALID);
                // No check has been recorded yet, since there was nothing to check.
                Assert.Null(verified());

                Copy(s);
                // Only the first copy's snapshot is marked deleted. The second copy is made after
                // this.
                DeleteOnArray(s);
                Copy(s);
                Do(s, List, "Validate", "OK");
                Saw(s, Resources.NODE_BROKEN);
                // The copy whose snapshot is gone moves under the broken node. The live one stays
                // under "/".
                Assert.Equal(new[] { "/", Resources.NODE_BROKEN }, s.Children(List).OrderBy(n => n));
                Assert.Single(s.Children("Smart Copies", Resources.NODE_BROKEN));
                Assert.NotNull(verified());
            }
        }

        [Fact]
        public void ChangesSignalledInTheRegistryArePickedUp()
        {
            using (Session s = new Session().Start())
            {
                string[] first = Copy(s), second = Copy(s);
                // Oldest first: docs[0] belongs to the first copy.
                string[] docs = Docs(s).OrderBy(File.GetLastWriteTime).ToArray();
                string away = Path.Combine(s.Dir, "away");
                File.Move(docs[1], away);
                s.Select<object>(List);
                s.Verb(StandardVerbs.Refresh);
                Assert.Equal(new[] { first[2] }, s.Children("Smart Copies", "/"));

                // A scheduled run elsewhere adds one copy, removes the other and raises the flag
                // (again while consoles of earlier tests, whose timers still run, take it first).
                File.Move(away, docs[1]);
                File.Delete(docs[0]);
                // Up to 40 tries of 250 ms. The flag is raised again each time because another
                // console may take and clear it first.
                for (int i = 0; i < 40 && s.Children("Smart Copies", "/").Contains(first[2]); i++)
                {
                    s.Settings.SetValue(InternalResources.REG_SETTING_CHNGD, 1);
                    Pump(250);
                }
                Assert.Equal(new[] { second[2] }, s.Children("Smart Copies", "/"));
                // The console clears the flag once it has picked up the change.
                Assert.Equal(0, s.Settings.GetValue(InternalResources.REG_SETTING_CHNGD));
            }
        }

        [Fact]
        public void DeleteAllRemovesEveryCopyOfTheSource()
        {
            using (Session s = new Session().Start())
            {
                Copy(s);
                DeleteOnArray(s);   // this one fails on the array: its document goes after a question
                Copy(s);
                // The first "Yes" confirms deleting all copies. The second agrees to go on with
                // the remaining copy's document after its array delete fails.
                Do(s, new[] { "Smart Copies", "/" }, "DeleteAllShadow", "Yes", "Yes");
                Saw(s, Resources.MSG_CONT_DEL_REMAIN);
                Assert.Null(s.Node("Smart Copies", "/"));
                Assert.Empty(Docs(s));
                // No snapshot is left online.
                Assert.DoesNotContain("\tonline\t", s.Read("vss/snapshots"));
            }
        }

        [Fact]
        public void ImportAndMountGoesThroughChapThenBreakTurnsTheSetIntoVolumes()
        {
            using (Session s = new Session().Start())
            {
                // CHAP credentials for the snapshot role of group1.
                s.Write("vss/chap", "group1\tsnapshot\tsnapuser\tsnapsecret1234");
                // The first attempt uses a secret that is too short. Its error box is closed, then
                // the right secret is given.
                Do(s, Copy(s), "ImportAndMountShadow", Resources.LBL_BUTTON_NEXT, Resources.LBL_BUTTON_FINISH,
                    Chap("snapuser", "short"), Box("OK"), Chap("snapuser", "snapsecret1234"));
                Saw(s, Resources.MSG_ERR_CHAP_PWD_LENGTH);
                Assert.StartsWith("C:\\\t", s.Read("mountpoints"));
                // The user name is stored in the registry under the group's snapshot key.
                Assert.Equal("snapuser", Registry.LocalMachine.OpenSubKey(InternalResources.REG_SETTING_CHAP + @"\group1\Snapshots").GetValue("U"));

                // The set is named after its document's time, which the import changed.
                string[] set = { "Smart Copies", "/", s.Children("Smart Copies", "/").Single() };
                Do(s, set, "BreakShadow", "Yes");
                Assert.Null(s.Node(set));
                Assert.Empty(Docs(s));
                Assert.Contains("\tbroken\t", s.Read("vss/snapshots"));
            }
        }

        [Fact]
        public void ImportAndMountSkipsAVolumeAndTakesAKeyboardPick()
        {
            using (Session s = new Session())
            {
                // SalesDB keeps a second log on an array volume mounted in a folder: its copy has two volumes.
                string mnt = Path.Combine(s.Dir, "mnt");
                Directory.CreateDirectory(mnt);
                // The array volume mounted in the folder.
                s.Write("mountpoints", mnt + "\t\\\\?\\Volume{5eed0000-0000-0000-0000-00000000da7a}\\");
                s.Write("vss/array", "/\tvol-root\tgroup1", mnt + "\tvol-data\tgroup1");
                // Appends the log line to the default writer file, putting a file of SalesDB on
                // the second volume.
                s.Write("vss/writers", s.Read("vss/writers") + "log\t" + Path.Combine(mnt, "sales.ldf"));
                ScheduleTests.WriteSales(s);
                Do(s.Start(), new[] { "Collections", "Sales" }, "CreateShadow", Resources.LBL_BUTTON_NEXT, Resources.LBL_BUTTON_FINISH, "OK");

                // The first volume is skipped and its page entered again; the second then offers
                // every letter but its own and takes F: picked by keyboard.
                string[] offered = null;
                Do(s, new[] { "Smart Copies", "Sales", s.Children("Smart Copies", "Sales").Single() }, "ImportAndMountShadow",
                    Resources.LBL_BUTTON_NEXT,
                    ScheduleTests.Press(Resources.LBL_BUTTON_NEXT, f => ScheduleTests.On<CheckBox>(f, "checkBoxSkipVolume").Checked = true), Resources.LBL_BUTTON_BACK,
                    ScheduleTests.Press(Resources.LBL_BUTTON_NEXT, f =>
                    {
                        // the user tabs from the Back button into the page
                        f.ActiveControl = ScheduleTests.On<Button>(f, "btnBack");
                        f.ActiveControl = ScheduleTests.On<CheckBox>(f, "checkBoxSkipVolume");
                    }),
                    ScheduleTests.Press(Resources.LBL_BUTTON_FINISH, f =>
                    {
                        ComboBox letters = ScheduleTests.On<ComboBox>(f, "comboBoxVolumes");
                        f.ActiveControl = letters;
                        // Captured before the pick, so it shows what the page offers.
                        offered = letters.Items.Cast<string>().ToArray();
                        // Windows raises SelectionChangeCommitted for a keyboard pick too (Mono only for a mouse pick)
                        letters.SelectedItem = "F:\\";
                        typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .Invoke(letters, new object[] { EventArgs.Empty });
                    }));
                Assert.Contains("C:\\", offered);
                Assert.Contains("D:\\", offered);
                // The second volume is mounted at F:.
                Assert.Contains("F:\\\t", s.Read("mountpoints"));
            }
        }

        [Fact]
        public void DeleteRemovesTheSetOrOnlyItsDocument()
        {
            using (Session s = new Session().Start())
            {
                string[] set = Copy(s);
                Do(s, set, "DeleteShadow", "Yes");
                Assert.Null(s.Node(set));
                Assert.Contains("\tdeleted\t", s.Read("vss/snapshots"));

                set = Copy(s);
                DeleteOnArray(s);
                // The array delete fails because the snapshot is already gone. The second "Yes"
                // agrees to drop only the document.
                Do(s, set, "DeleteShadow", "Yes", "Yes");
                Saw(s, Resources.MSG_DEL_UNKNOWN_COPY);
                Assert.Empty(Docs(s));
            }
        }

        [Fact]
        public void RestoreAllDatabasesRollsBackAfterChap()
        {
            using (Session s = new Session().Start())
            {
                string[] set = Copy(s);
                // The data file is changed after the copy, so the restore must bring back its
                // earlier text.
                s.Write("data/sales.mdf", "changed");
                s.Write("vss/chap", "group1\tmanagement\tmgmtuser\tmgmtsecret1234");
                Do(s, set, "RestoreShadow", Resources.LBL_BUTTON_FINISH, Chap("mgmtuser", "mgmtsecret1234"), "OK");
                Saw(s, Resources.MSG_REFRESH_DB_MGMT_GUI);
                // The text the file held when the copy was made.
                Assert.Equal("sales data\n", s.Read("data/sales.mdf"));
            }
        }

        /// <summary>A session, not yet started, whose SQL writer has these lines; "~" stands for the data folder.</summary>
        static Session Writer(params string[] lines)
        {
            Session s = new Session();
            // The writer line comes first. Each given line follows it, with "~" replaced by the
            // data folder.
            s.Write("vss/writers", new[] { "writer\tSqlServerWriter\ta65faa63-5ea8-4ebc-9dbd-a0c4db26912a\tUSERDATA" }
                .Concat(lines.Select(l => l.Replace("~", Path.Combine(s.Dir, "data")))).ToArray());
            return s;
        }

        static Session WithWriter(params string[] lines)
        {
            return Writer(lines).Start();
        }

        [Fact]
        public void RestoreOneDatabaseWithASpaceInItsName()
        {
            using (Session s = WithWriter("component\tSales DB\tHOST1\\SQL", "db\t~/sales.mdf", "component\tHR\tHOST1\\SQL", "db\t~/hr.mdf"))
            {
                // hr.mdf gets its own content before the copy, so a wrong restore would show.
                s.Write("data/hr.mdf", "hr data");
                string[] set = Copy(s);
                s.Write("data/sales.mdf", "changed");
                s.Write("data/hr.mdf", "hr changed");
                // Two databases live on the volume, so the one is copied back from a clone.
                Do(s, set, "RestoreComponent Sales DB", Resources.LBL_BUTTON_FINISH, "OK");
                Saw(s, Resources.MSG_REST_COMPL_SUCC);
                Assert.Equal("sales data\n", s.Read("data/sales.mdf"));
                // HR keeps its change: only Sales DB is restored.
                Assert.Equal("hr changed\n", s.Read("data/hr.mdf"));
            }
        }

        [Fact]
        public void RestoreAsNewDatabaseAttachesItThroughSql()
        {
            using (Session s = WithWriter("component\tSalesDB\tlocalhost", "db\t~/sales.mdf"))
            {
                string[] set = Copy(s);
                // "localhost" does not name this machine, so the page asks whether it is local.
                Do(s, set, "RestoreAsNewDB", Resources.LBL_BUTTON_NEXT, Resources.LBL_BUTTON_NEXT, Box("Yes"), Resources.LBL_BUTTON_FINISH, "OK");
                Saw(s, Resources.MSG_MAKE_SURE_DB_IS_LOCAL);
                Saw(s, Resources.MSG_ATTACH_DB_SUCC);
                // The new database takes the original name with "_new" and is read-write.
                Assert.StartsWith("SalesDB_new\tREAD_WRITE", s.Read("sql/MSSQLSERVER/databases"));
            }
        }

        [Fact]
        public void ReplicasMountAndDemoteOrCloneAsNewDatabase()
        {
            // Not started yet, so the array and snapshot-type settings are in place when the
            // console starts.
            Session s = Writer("component\tSalesDB\tlocalhost", "db\t~/sales.mdf");
            s.Write("vss/array", "/\tvol-root\tgroup1\treplicated");
            s.Settings.SetValue(InternalResources.REG_SETTING_SNAPTYP, (int)_EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA);
            // Disposing the started session ends it.
            using (s.Start())
            {
                Do(s, Copy(s), "ImportAndMountShadow", Resources.LBL_BUTTON_NEXT, Resources.LBL_BUTTON_FINISH);
                Assert.Contains("\treplica\tvol-root\tgroup1\t", s.Read("vss/snapshots"));
                // Mounting a replica promotes it.
                Assert.Contains("\tpromoted\t", s.Read("vss/snapshots"));
                string[] set = { "Smart Copies", "/", s.Children("Smart Copies", "/").Single() };
                Do(s, set, "DemoteReplica", "Yes");
                Saw(s, Resources.MSG_UNMOUNT_REPLICA);
                Assert.Null(s.Node(set));
                // Demoting removes the promotion.
                Assert.DoesNotContain("\tpromoted\t", s.Read("vss/snapshots"));

                // Cloning breaks the set first; the replica is still cloned and demoted after that.
                Do(s, Copy(s), "RestoreReplicaAsNewDB", Resources.LBL_BUTTON_NEXT, Resources.LBL_BUTTON_NEXT, Box("Yes"), Resources.LBL_BUTTON_FINISH, "OK");
                Saw(s, Resources.MSG_ATTACH_DB_SUCC);
                Assert.StartsWith("SalesDB_new\tREAD_WRITE", s.Read("sql/MSSQLSERVER/databases"));
                Assert.Contains("-clone-", s.Read("vss/clones"));
                // The clone path also leaves the replica demoted.
                Assert.DoesNotContain("\tpromoted\t", s.Read("vss/snapshots"));
            }
        }

        [Fact]
        public void ViewDocumentShowsAndSavesIt()
        {
            using (Session s = new Session().Start())
            {
                string[] set = Copy(s);
                string saved = Path.Combine(s.Dir, "saved.xml"), doc = Docs(s).Single();
                // Save As opens a file dialog, which Pick fills. Close then shuts the viewer.
                Do(s, set, "ViewBackupDoc", (Func<Form, bool>)(f => Later(f, Resources.LBL_BUTTON_SAVE_AS)), Pick(saved), Resources.LBL_BUTTON_CLOSE);
                Assert.Equal(File.ReadAllText(doc), File.ReadAllText(saved));

                // With its document gone the set can no longer be viewed.
                File.Delete(doc);
                Do(s, set, "ViewBackupDoc", "OK");
                Saw(s, Resources.MSG_ERR_READ_BCKP_DOC);
            }
        }

        [Fact]
        public void BrowseShowsTheListsAndRefreshRereadsThem()
        {
            using (Session s = new Session().Start())
            {
                string[] set = Copy(s);
                s.Select<object>(List);
                // The "/" row counts one copy.
                Assert.Contains("/ | 1", s.ViewText());
                s.Select<object>(set);
                Assert.Contains("SalesDB", s.ViewText());
                // The set's child node shows the original volume.
                s.Select<object>(set.Concat(s.Children(set)).ToArray());
                Assert.Contains("Original volume | /", s.ViewText());

                File.Delete(Docs(s).Single());
                s.Select<object>(List);
                s.Verb(StandardVerbs.Refresh);
                Assert.Empty(s.Children(List));
            }
        }

        [Fact]
        public void ParsingADocumentWrittenByABackup()
        {
            using (Session s = new Session().Start())
            {
                Copy(s);
                // The volume name is the second field of the first line of the volumes file.
                string doc = Docs(s).Single(), volume = s.Read("volumes").Split('\t', '\n')[1];
                SolbemexShadow shadow = new SolbemexShadow(null, null);
                Session.Ui(() => shadow.ParseBackupDocument(File.ReadAllText(doc)));
                // The document's file name is its snapshot set id.
                Assert.Equal(Path.GetFileNameWithoutExtension(doc), shadow.m_snapshotSetId.ToString());
                Assert.Equal(volume, ((SolbemexSnapshot)shadow.m_snapshots.Cast<object>().Single()).m_properties.m_pwszOriginalVolumeName);
                Assert.Equal("SalesDB", ((WMComponent)shadow.m_writerComponents.Cast<object>().Single()).m_strName);
                Assert.Single(shadow.m_components);
                EqlVolMapping map = (EqlVolMapping)shadow.m_volMappings.Cast<object>().Single();
                Assert.Equal(new[] { "/", volume, "vol-root" }, new[] { map.m_volLable, map.m_vssVolLable, map.m_psaVolName });
                // The folder holding the document is named after the object id.
                Assert.Equal(Path.GetFileName(Path.GetDirectoryName(doc)), shadow.m_docInfo.m_objectID);
                Assert.Equal(1, shadow.m_devices.GetDeviceIDCnt());
            }
        }

        [Fact]
        public void SnapshotCheckTellsLiveFromDeleted()
        {
            using (Session s = new Session().Start())
            {
                Copy(s);
                SolbemexShadow shadow = null;
                EQL_SNAPSHOT_STATUS status = 0;
                // Built on the UI thread from the document's path.
                Session.Ui(() => shadow = new SolbemexShadow(null, Docs(s).Single()));
                Assert.False(shadow.IsInvalidSnapshot(ref status));
                // A live snapshot is reported as readable on mount.
                Assert.Equal(EQL_SNAPSHOT_STATUS.EQL_VSS_SNAPSHOT_STATUS_READABLE_ON_MOUNT, status);
                DeleteOnArray(s);
                Assert.True(shadow.IsInvalidSnapshot(ref status));
                Assert.Equal(EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_DELETED, status);
            }
        }
    }
}
