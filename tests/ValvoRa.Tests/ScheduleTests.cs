/*
 * Tests collections and schedules by scripting the snap-in's wizards, then checking the task files
 * in the session's tasks folder and the children of each node. Steps turns a list of per-page
 * predicates into one answer that moves through a wizard page by page. It tries a step again when
 * the step returns false or throws InvalidOperationException, and fails after 30 tries, reporting
 * the page's status text. Press, Tick, Next and Later build these predicates. WriteTask and
 * WriteSales put a task file or a collection file in place before Start, so tests that need them
 * create the Session without starting it. The last three tests call the requestor directly on the
 * UI thread to check argument parsing, collection building and deletion by keep count.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Interop.SolbemexVssApi;
using Microsoft.ManagementConsole;
using Xunit;
using R = ValvoRa.Properties.InternalResources;
using T = ValvoRa.Properties.Resources;

namespace ValvoRa.Tests
{
    /// <summary>
    /// Collections (C1-C5), schedules (S0-S4) and their rules: task arguments, collection
    /// building, keep-count clean-up.
    /// </summary>
    public class ScheduleTests
    {
        /// <summary>
        /// Display name of the built-in collection. Task file names replace its spaces with
        /// underscores, as in "ASM_Collection{All_Supported_Volumes}".
        /// </summary>
        const string All = "All Supported Volumes";

        // One step per tick of the dialog watcher; a step that fails (page still loading) is
        // tried again on the next tick.
        static Func<Form, bool> Steps(params Func<Form, bool>[] steps)
        {
            // i and tries are captured and shared by every call, so each Steps result serves only
            // one wizard run.
            int i = 0, tries = 0;
            return f =>
            {
                bool done;
                // An InvalidOperationException, for example from First finding no visible control,
                // counts as not ready. Any other exception passes through.
                try { done = steps[i](f); } catch (InvalidOperationException) { done = false; }
                // A step that succeeds moves on and resets tries. After 30 failed ticks on one
                // step, the form is closed and the test fails with the step index and the status
                // text.
                if (done) { i++; tries = 0; }
                else if (++tries > 30) { string text = Status(f); f.Close(); throw new InvalidOperationException("stuck at " + i + ": " + text); }
                // Returns true only once the last step has run.
                return i == steps.Length;
            };
        }

        /// <summary>
        /// Only visible controls are matched, by their text with '&amp;' mnemonics removed or by
        /// their Name. A null name takes the first visible control of the type. No match throws,
        /// which Steps treats as not ready.
        /// </summary>
        internal static TC On<TC>(Form f, string textOrName = null) where TC : Control =>
            Session.All<TC>(f).First(c => c.Visible && (textOrName == null || c.Text.Replace("&", "") == textOrName || c.Name == textOrName));

        /// <summary>
        /// first runs before every attempt. If the button is not found, Press returns false, so
        /// Steps tries again and first runs again.
        /// </summary>
        internal static Func<Form, bool> Press(string button, Action<Form> first = null) =>
            f => { first?.Invoke(f); return Session.Press(f, button); };

        /// <summary>
        /// Press keeps no state of its own, so this one instance serves every step that only moves
        /// on.
        /// </summary>
        static readonly Func<Form, bool> Next = Press("Next >");

        // Presses the buttons in turn after the answering tick (Mono does not re-enter a busy
        // timer), so that a dialog they open meets the watcher.
        static Func<Form, bool> Later(params string[] buttons) =>
            f => { f.BeginInvoke((MethodInvoker)(() => { foreach (string b in buttons) Session.Press(f, b); })); return true; };

        /// <summary>
        /// Takes the first Label placed directly on the form, which the tests read as the wizard's
        /// status or warning text.
        /// </summary>
        static string Status(Form f) => f.Controls.OfType<Label>().First().Text;

        /// <summary>
        /// dynamic is used because ButtonBase has no Checked property, so one helper works for both
        /// check boxes and radio buttons.
        /// </summary>
        static Action<Form> Tick(string box) => f => ((dynamic)On<ButtonBase>(f, box)).Checked = true;

        /// <summary>
        /// A task that has been deleted reads as an empty string in the asserts below.
        /// </summary>
        static string Task(Session s, string name) => s.Read("tasks/" + name + ".job");

        static void WriteTask(Session s, string name, string objectId, string extra = "")
        {
            Directory.CreateDirectory(Path.Combine(s.Dir, "tasks"));
            // The job gets schedule id s-1, the given object id and any extra arguments, along
            // with a daily trigger.
            s.Write("tasks/" + name + ".job", "Parameters=" + R.PARAM_SCHEDULE_ID + "\"s-1\" " + R.PARAM_OBJECT_ID + "\"" + objectId + "\" " + extra,
                "Trigger=TIME_TRIGGER_DAILY;2026-1-1;10:30;0-0-0;0;0;0;0;1,0,0");
        }

        internal static void WriteSales(Session s)
        {
            // The collections folder is created here because Start has not yet run.
            Directory.CreateDirectory(s.Collections);
            File.WriteAllText(Path.Combine(s.Collections, "Sales.bcc"),
                "<COLLECTION name='Sales' editableCollection='yes'><COMPONENTS><COMPONENT componentName='SalesDB'/></COMPONENTS></COLLECTION>");
        }

        [Fact]
        public void CreateSmartCopyOfCollection()
        {
            using (Session s = new Session().Start())
            {
                s.Select<object>("Collections", All);
                s.Answer(Steps(Press("Finish")), "OK").Run("CreateShadow");
                // The copy document is written to a folder named after the collection's object id.
                Assert.Single(Directory.GetFiles(Path.Combine(s.Backups, "Collection{" + All + "}")));
                Assert.Contains(All, s.Children("Smart Copies"));
            }
        }

        [Fact]
        public void ScheduleCollectionDailyWithRepeatAndKeepCount()
        {
            using (Session s = new Session().Start())
            {
                s.Select<object>("Collections", All);
                // The last page's only visible NumericUpDown is set to 3, which comes back as the
                // keep count.
                s.Answer("No", Steps(Next, Next, Press("Next >", Tick("Repeat task")),
                    Press("Finish", f => On<NumericUpDown>(f).Value = 3))).Run("ConfigureSchedule");
                string job = Task(s, "ASM_Collection{All_Supported_Volumes}");
                Assert.Contains(R.PARAM_OBJECT_ID + "\"Collection{" + All + "}\"", job);
                Assert.Contains(R.PARAM_KEEP_COUNT + "3", job);
                Assert.Contains("Trigger=TIME_TRIGGER_DAILY;", job);
                Assert.Contains(";1440;60;", job);
                Assert.Equal(new[] { "Collection{All_Supported_Volumes}" }, s.Children("Schedules"));
            }
        }

        /// <summary>
        /// Duration mode turns on the interval and duration, not the until time; an until time
        /// earlier than the start runs past midnight.
        /// </summary>
        [Fact]
        public void ScheduleRepeatUntilTimePastMidnight()
        {
            using (Session s = new Session().Start())
            {
                string enabled = null;
                s.Select<object>("Collections", All);
                // Sets the start time to 22:00 on the second page.
                s.Answer("No", Steps(Next, Press("Next >", f => On<DateTimePicker>(f, "dateTimePickerTime").Value = DateTime.Today.AddHours(22)),
                    Press("Next >", f =>
                    {
                        Tick("Repeat task")(f);
                        Tick("Time")(f);
                        Tick("Duration")(f);
                        // Records whether the interval, until-time and duration controls are
                        // enabled while duration mode is on.
                        enabled = string.Join(",", new Control[] { On<NumericUpDown>(f, "numericUpDownEvery"),
                            On<DateTimePicker>(f, "dateTimePickerUntilTime"), On<NumericUpDown>(f, "numericUpDownDurationHours") }.Select(c => c.Enabled));
                        // Switches back to time mode and sets the until time to 01:00, which is
                        // earlier than the start.
                        Tick("Time")(f);
                        On<DateTimePicker>(f, "dateTimePickerUntilTime").Value = DateTime.Today.AddHours(1);
                    }), Press("Finish"))).Run("ConfigureSchedule");
                Assert.Equal("True,False,True", enabled);
                // The expected 180 matches the minutes from 22:00 to 01:00 the next day.
                Assert.Contains(";22:0;0-0-0;180;60;", Task(s, "ASM_Collection{All_Supported_Volumes}"));
            }
        }

        /// <summary>The advanced page's start date becomes the begin date (disabled for one time).</summary>
        [Theory]
        [InlineData("One time only", null, "TIME_TRIGGER_ONCE")]
        [InlineData("Weekly", "Monday", "TIME_TRIGGER_WEEKLY")]
        [InlineData("Monthly", "Jan", "TIME_TRIGGER_MONTHLYDATE")]
        public void ScheduleVolumeWithEachFrequency(string frequency, string day, string trigger)
        {
            using (Session s = new Session().Start())
            {
                s.Select<object>("Volumes", s.Children("Volumes")[0]);
                // The weekly and monthly cases tick a day. The date is set only when its picker is
                // enabled.
                s.Answer("No", Steps(Press("Next >", Tick(frequency)), Press("Next >", day == null ? null : Tick(day)),
                    Press("Next >", f => { DateTimePicker p = On<DateTimePicker>(f, "dateTimePickerStartDate"); if (p.Enabled) p.Value = new DateTime(2030, 1, 15); }),
                    Press("Finish"))).Run("ConfigureSchedule");
                string job = File.ReadAllText(Directory.GetFiles(Path.Combine(s.Dir, "tasks"))[0]);
                Assert.Contains("Trigger=" + trigger + ";", job);
                // For "One time only" the date picker is disabled, so 2030-1-15 must not appear in
                // the job.
                Assert.Equal(day != null, job.Contains(";2030-1-15;"));
            }
        }

        /// <summary>
        /// A check on bad input (on the page after this many steps) shows its message and keeps
        /// Next/Finish off; Cancel leaves the tasks as they were.
        /// </summary>
        [Theory]
        [InlineData(0, "", "LBL_TASK_NAME")]
        [InlineData(0, "my task", "WARN_TASK_NO_SPACE")]
        [InlineData(0, "Other", "WARN_TASK_NAME_IN_USE")]
        [InlineData(1, "Monthly", "MSG_SELECT_MONTH")]
        [InlineData(2, "End", "MSG_WARN_END_DATE")]
        [InlineData(2, "Duration", "MSG_WARN_DURATION")]
        [InlineData(2, "Repeat", "MSG_WARN_REPEAT")]
        [InlineData(3, "Gone", "MSG_MISSING_COMP")]
        public void ScheduleWizardRefusesBadInput(int steps, string input, string message)
        {
            using (Session s = new Session())
            {
                // ASM_Other makes "Other" a name already in use, and ASM_Gone points at a
                // collection that does not exist.
                WriteTask(s, "ASM_Other", "Collection{" + All + "}");
                WriteTask(s, "ASM_Gone", "Collection{Gone}");
                string before = Task(s, "ASM_Other") + Task(s, "ASM_Gone"), seen = null;
                // The "Gone" case selects the schedule, because ModifySchedule opens from there.
                s.Start().Select<object>(input == "Gone" ? new[] { "Schedules", "Gone" } : new[] { "Collections", All });
                Func<Form, bool> last = Press("Cancel", f =>
                {
                    if (steps == 0) On<TextBox>(f, "textBoxTaskName").Text = input;
                    if (input == "End") { Tick("checkBoxEndDate")(f); On<DateTimePicker>(f, "dateTimePickerEndDate").Value = DateTime.Today.AddDays(-1); }
                    if (input == "Duration" || input == "Repeat")
                    {
                        Tick("checkBoxRepeatTask")(f);
                        On<ComboBox>(f, "comboBoxHoursMinutes").SelectedIndex = input == "Repeat" ? 1 : 0;
                        On<NumericUpDown>(f, "numericUpDownEvery").Value = input == "Repeat" ? 1 : 48;
                    }
                    // seen is the status text followed by whether Next or Finish could be pressed.
                    // Finish is tried only when Next fails, so a trailing "False" means both were
                    // off.
                    seen = Status(f) + (Session.Press(f, "Next >") || Session.Press(f, "Finish"));
                });
                // steps copies of the page-advancing step come before last. In the one-step case,
                // that step also ticks the input, such as "Monthly".
                s.Answer("No", Steps(Enumerable.Repeat(steps == 1 ? Press("Next >", Tick(input)) : Next, steps).Concat(new[] { last }).ToArray()))
                    .Run(input == "Gone" ? "ModifySchedule" : "ConfigureSchedule");
                Assert.StartsWith(T.ResourceManager.GetString(message), seen);
                Assert.EndsWith("False", seen);
                // Both seeded task files are still there, with unchanged text.
                Assert.Equal(2, Directory.GetFiles(Path.Combine(s.Dir, "tasks")).Length);
                Assert.Equal(before, Task(s, "ASM_Other") + Task(s, "ASM_Gone"));
            }
        }

        [Fact]
        public void RunScheduleNow()
        {
            using (Session s = new Session())
            {
                WriteTask(s, "ASM_Nightly", "Collection{" + All + "}");
                s.Start().Select<object>("Schedules", "Nightly");
                s.Run("RunNow");
                Assert.Contains("LastRun=", Task(s, "ASM_Nightly"));
                s.Select<object>("Schedules");
                // After a manual run, the schedule's row shows the not-started status after "| ".
                Assert.Contains("| " + T.PARAM_SCHED_NOT_START, s.ViewText());
            }
        }

        [Fact]
        public void ModifyScheduleUnderNewNameKeepsIdAndComment()
        {
            using (Session s = new Session())
            {
                // The keep count and backup type are passed as extra arguments, and the asserts
                // below expect them carried into the renamed task.
                WriteTask(s, "ASM_Nightly", "Collection{" + All + "}", R.PARAM_KEEP_COUNT + "5 " + R.PARAM_BACKUP_TYPE + T.PARAM_BCKP_TYPE_INCR);
                s.Start().Select<object>("Schedules", "Nightly");
                s.Answer("No", Steps(Press("Next >", f =>
                {
                    On<TextBox>(f, "textBoxTaskName").Text = "Weekly";
                    On<TextBox>(f, "textBoxComment").Text = "kept";
                    Tick("Weekly")(f);
                }), Press("Next >", Tick("Friday")), Later("Next >", "Finish"))).Run("ModifySchedule");
                // The task under the old name is removed and the new file keeps id s-1.
                Assert.Equal("", Task(s, "ASM_Nightly"));
                string job = Task(s, "ASM_Weekly");
                Assert.Contains(R.PARAM_SCHEDULE_ID + "\"s-1\"", job);
                Assert.Contains(R.PARAM_COMMENT + "kept" + R.PARAM_COMMENT_END_TAG, job);
                Assert.Contains(R.PARAM_KEEP_COUNT + "5", job);
                Assert.Contains(R.PARAM_BACKUP_TYPE + T.PARAM_BCKP_TYPE_INCR, job);
                Assert.Equal(new[] { "Weekly" }, s.Children("Schedules"));
            }
        }

        [Fact]
        public void DeleteSchedule()
        {
            using (Session s = new Session())
            {
                WriteTask(s, "ASM_Nightly", "Collection{" + All + "}");
                s.Start().Select<object>("Schedules", "Nightly");
                s.Answer("Yes").Run("DeleteSchedule");
                Assert.Equal("", Task(s, "ASM_Nightly"));
                Assert.Empty(s.Children("Schedules"));
            }
        }

        [Fact]
        public void ScheduleViewsAndRefresh()
        {
            using (Session s = new Session().Start())
            {
                // The view shut down when another node is selected is no longer refreshed.
                ListView shutDown = null;
                s.Select<object>("Schedules");
                Session.Ui(() => shutDown = Session.All<ListView>(s.Host.Form).Single());
                s.Select<object>("Collections");
                s.Select<object>("Schedules");
                // The task is written after Start, so it shows up only after Refresh.
                WriteTask(s, "ASM_Gone", "Collection{Gone}", R.PARAM_KEEP_COUNT + "70");
                s.Verb(StandardVerbs.Refresh);
                Assert.Equal(new[] { "Gone" }, s.Children("Schedules"));
                Assert.Contains("Gone", s.ViewText());
                // The view captured before the selection change still has no items after Refresh.
                Session.Ui(() => Assert.Empty(shutDown.Items));
                s.Select<object>("Schedules", "Gone");
                string view = s.ViewText();
                Assert.Contains(" | Collection{Gone}", view);
                Assert.Contains(" | " + T.LBL_VIEW_NOT_AVAIL, view);
                Assert.Contains(T.MSG_WARN_MSNG_COMP + "Collection{Gone}", view);
            }
        }

        /// <summary>A new name saves under it; a used name or a pasted bad character shows its note.</summary>
        [Theory]
        [InlineData("Finance", null)]
        [InlineData(All, "MSG_WARN_COLL_NAME_EXIST")]
        [InlineData("a/b", "MSG_WARN_COLL_INVALID_CHAR")]
        public void ModifyCollection(string name, string message)
        {
            using (Session s = new Session())
            {
                WriteSales(s);
                string seen = null;
                s.Start().Select<object>("Collections", "Sales");
                // A valid name goes on to Finish. A rejected one is cancelled after its note has
                // been read.
                Func<Form, bool> page = Press(message == null ? "Next >" : "Cancel", f =>
                {
                    // Takes the first visible TextBox, which is the collection's name.
                    On<TextBox>(f).Text = name;
                    seen = On<Label>(f, "noteLabel").Text;
                });
                s.Answer(Steps(message == null ? new[] { page, Press("Finish") } : new[] { page })).Run("ModifyCollection");
                if (message != null)
                {
                    Assert.Equal(T.ResourceManager.GetString(message), seen);
                    // After a rejection the collection keeps the name "Sales".
                    name = "Sales";
                }
                Assert.Equal(new[] { All, name }, s.Children("Collections"));
                Assert.Contains("SalesDB", File.ReadAllText(Path.Combine(s.Collections, name + ".bcc")));
            }
        }

        [Fact]
        public void DeleteCollectionAndItsSchedules()
        {
            using (Session s = new Session())
            {
                WriteSales(s);
                WriteTask(s, "ASM_Sales", "Collection{Sales}");
                WriteTask(s, "ASM_Other", "Collection{" + All + "}");
                WriteTask(s, "ASM_Sales2", "Collection{Sales}");
                string locked = Path.Combine(s.Dir, "tasks/ASM_Sales2.job");
                // Its deletion fails while the file is read-only.
                File.SetAttributes(locked, FileAttributes.ReadOnly);   // its delete fails
                s.Start().Select<object>("Collections", "Sales");
                // Should the same schedule be matched again, its second error unlocks it, so the run ends.
                s.Answer("Yes", "OK", (Func<Form, bool>)(f => { File.SetAttributes(locked, FileAttributes.Normal); return Session.Press(f, "OK"); }))
                    .Run("DeleteCollection");
                // Exactly one schedule-delete error is shown.
                Assert.Single(s.Seen, t => t.Contains(T.MSG_ERR_DEL_SCHED));
                Assert.False(File.Exists(Path.Combine(s.Collections, "Sales.bcc")));
                Assert.Equal(new[] { All }, s.Children("Collections"));
                // Sales2 survives because its delete failed, while Sales is removed with the
                // collection.
                Assert.Equal(new[] { "Other", "Sales2" }, s.Children("Schedules"));
            }
        }

        [Fact]
        public void CollectionViewsAndCorruptCollection()
        {
            using (Session s = new Session())
            {
                WriteSales(s);
                // The XML is cut off, so this collection fails to load.
                File.WriteAllText(Path.Combine(s.Collections, "Broken.bcc"), "<COLLECTION name='Broken'><VOL");
                // OK answers the load-failure message shown at Start.
                s.Answer("OK").Start();
                Assert.Contains(T.MSG_FAILED_TO_LOAD_COLLECTION + "Broken", s.Seen[0]);
                s.Select<object>("Collections");
                Assert.Contains("Sales | " + T.PARAM_VIEW_CUSTOM, s.ViewText());
                s.Select<object>("Collections", "Sales");
                Assert.Contains(" | SalesDB", s.ViewText());
            }
        }

        /// <summary>
        /// What the backup page writes, after the ids and comment the wizard puts first, reads
        /// back through the parsers.
        /// </summary>
        [Theory]
        [InlineData(_EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_DIFFERENTIAL, _VSS_BACKUP_TYPE.VSS_BT_FULL)]
        [InlineData(_EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA, _VSS_BACKUP_TYPE.VSS_BT_COPY)]
        public void TaskArgumentsRoundTrip(_EQL_VSS_SNAPSHOT_TYPE snapshot, _VSS_BACKUP_TYPE backup)
        {
            using (new Session().Start())
            {
                Session.Ui(() =>
                {
                    EqlScheduleTaskBackupPage page = new EqlScheduleTaskBackupPage(new EqlCollection("Sales", false), true);
                    page.BackupArguments = R.PARAM_SNAPSHOT_TYPE + EqlRequestor.DumpSnapshotType(snapshot) + " " +
                        R.PARAM_BACKUP_TYPE + EQL_VSS_BACKUP_TYPE_INFO.GetVSSBackupTypeName(backup);
                    // The object id holds a space and the comment holds a comma and a space, so
                    // the parsers have to keep both intact.
                    string args = R.PARAM_SCHEDULE_ID + "\"s-1\" " + R.PARAM_OBJECT_ID + "\"Collection{My Sales}\" " +
                        R.PARAM_COMMENT + "nightly, full" + R.PARAM_COMMENT_END_TAG + " " + page.BackupArguments;
                    Assert.Equal("Collection{My Sales}", EqlRequestor.ParseObjectID(args));
                    Assert.Equal("s-1", EqlRequestor.ParseScheduleID(args));
                    Assert.Equal("nightly, full", EqlRequestor.ParseComment(args));
                    // No keep count is written into args here, and 8 is the value expected back.
                    Assert.Equal(8, EqlRequestor.ParseKeepCount(args));
                    Assert.Equal(snapshot, EqlRequestor.ParseSnapshotType(args));
                    Assert.Equal(backup, EqlRequestor.ParseBackupType(args));
                });
            }
        }

        /// <summary>Counts of volumes, components and writers; -1: no collection.</summary>
        [Theory]
        [InlineData("Volume", 1, 1, 0)]
        [InlineData("Collection{" + All + "}", 1, 1, 0)]
        [InlineData("Application{SqlServerWriter}", 0, 0, 1)]
        [InlineData("Component{SalesDB}", 1, 1, 0)]
        [InlineData("Collection{Nothing}", -1, 0, 0)]
        [InlineData("Volume{00000000-0000-0000-0000-000000000000}", -1, 0, 0)]
        public void BuildCollectionFromObjectId(string objectId, int volumes, int components, int writers)
        {
            using (new Session().Start())
            {
                Session.Ui(() =>
                {
                    // "Volume" is replaced by the object id of the first volume.
                    EqlCollection c = EqlRequestor.BuildCollection(objectId != "Volume" ? objectId : ((SolbemexVolume)EqlRequestor.Volumes[0]).ObjectId);
                    // A negative volume count stands for BuildCollection returning null.
                    Assert.Equal(volumes < 0 ? null : new[] { volumes, components, writers },
                        c == null ? null : new[] { c.Volumes.Count, c.Components.Count, c.Writers.Count });
                });
            }
        }

        /// <summary>
        /// Three copies of schedule s-1 (the first then imported) and one of s-2: only s-1's
        /// non-imported copies count, the oldest go first; a count of 0 or outside 0..64 deletes none.
        /// </summary>
        [Theory]
        [InlineData(1, 1)]
        [InlineData(2, 0)]
        [InlineData(0, 0)]
        [InlineData(65, 0)]
        [InlineData(-1, 0)]
        public void KeepCountDeletesOldestCopiesOfTheSchedule(int keep, int deleted)
        {
            using (new Session().Start())
            {
                Session.Ui(() =>
                {
                    EqlCollection c = EqlRequestor.BuildCollection("Collection{" + All + "}");
                    // Three copies are made for s-1, in this order, then one for s-2.
                    SolbemexShadow first = EqlRequestor.DoBackup(c, null, "s-1");
                    SolbemexShadow second = EqlRequestor.DoBackup(c, null, "s-1");
                    SolbemexShadow third = EqlRequestor.DoBackup(c, null, "s-1");
                    EqlRequestor.DoBackup(c, null, "s-2");
                    // Importing the first copy marks it imported, so it no longer counts toward
                    // s-1's keep count.
                    EqlRequestor.ImportShadow(first, first.m_documentPath);
                    EqlRequestor.ShadowsStale = true;
                    // Keeping 1 of the second and third copies deletes the older one, the second.
                    // Keeping 2 deletes none, and 0, 65 and -1 also delete none.
                    Assert.Equal(deleted, EqlRequestor.DeleteShadowCopiesBasedOnKeepCount(c, keep, "s-1"));
                    // The imported first copy and the newest third copy stay in every case.
                    Assert.Equal(new[] { true, deleted == 0, true },
                        new[] { first, second, third }.Select(x => File.Exists(x.m_documentPath)).ToArray());
                });
            }
        }
    }
}
