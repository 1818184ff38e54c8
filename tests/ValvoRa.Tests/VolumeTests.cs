/*
 * Drives the Applications, Volumes and provider nodes of the snap-in through Session. Each test
 * builds a new Session, rewrites the input files under its Dir (writers, services, array volumes,
 * mount points, devices, read-only list), then selects nodes, runs actions and checks view rows,
 * child names, answered dialogs or written files. Input written before Start is read on load;
 * input written after Start shows only once Refresh has run. Answers must be queued before Run,
 * because Watch closes any dialog it has no answer for and fails the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using ValvoRa.Properties;
using Xunit;

namespace ValvoRa.Tests
{
    /// <summary>
    /// Applications (A1, A2), Volumes (V1-V5) and, in advanced mode, the providers (P1, D1).
    /// </summary>
    public class VolumeTests
    {
        /// <summary>
        /// Reads the message from the snap-in's own resources, so assertions compare against the
        /// same text the views and dialogs show.
        /// </summary>
        static string Text(string key)
        {
            return Resources.ResourceManager.GetString(key);
        }

        /// <summary>A volume of the array mounted in a folder below "/" (tester input).</summary>
        static void ArrayVolumeInFolder(Session s, bool withDevice = true)
        {
            // The folder lies inside Dir, so Session.Dispose deletes it along with everything
            // else.
            string mount = Path.Combine(s.Dir, "mnt");
            Directory.CreateDirectory(mount);
            s.Write("mountpoints", mount + "\t\\\\?\\Volume{5eed0000-0000-0000-0000-00000000da7a}\\");
            // Rewrites the array list with the root line kept and a second line for the folder,
            // both in group1, so the root volume stays on the array.
            s.Write("vss/array", "/\tvol-root\tgroup1", mount + "\tvol-data\tgroup1");
            // With withDevice false no devices file is written at all, which the log-off tests use
            // to reach the error path.
            if (withDevice)
                s.Write("devices", mount + "\t\\\\.\\PHYSICALDRIVE7");
        }

        static string VolumeName(Session s, string mount)
        {
            // Field 1 of the tab-separated line whose first field is the mount; First throws when
            // no line matches, so the volumes file must already hold the mount.
            return s.Read("volumes").Split('\n').First(l => l.StartsWith(mount + "\t")).Split('\t')[1];
        }

        [Fact]
        public void ApplicationsListTheWriters()
        {
            using (Session s = new Session().Start())
            {
                s.Select<object>("Applications");
                // Each row is its subitems joined by " | ", so this matches one whole row built
                // from the vss/writers input.
                Assert.Contains("SqlServerWriter | VSS UT USERDATA | 1", s.ViewText());
            }
        }

        /// <summary>
        /// Each case clears the writers and leaves only one service line; the Applications view
        /// must then show the warning text for that key.
        /// </summary>
        [Theory]
        [InlineData("SQL Server VSS Writer\tStopped", "MSG_SQL_VSS_WRITER_NOT_FOUND")]
        [InlineData("SQL Server (MSSQLSERVER)\tRunning", "MSG_INSTALL_SQL_WRITER")]
        [InlineData("MSSQLSERVER\tStopped", "MSG_START_SQL_SERVICE")]
        public void NoWritersShowWhySqlIsMissing(string service, string warning)
        {
            using (Session s = new Session())
            {
                // Write still appends a newline, so the file holds "\n", a single blank line.
                s.Write("vss/writers", "");
                s.Write("services", service);
                s.Start().Select<object>("Applications");
                Assert.Contains(Text(warning), s.ViewText());
            }
        }

        [Fact]
        public void ApplicationShowsComponentFoldersAndComponents()
        {
            using (Session s = new Session())
            {
                // Appends a component with no host path and no files; it sits directly under the
                // writer, next to the HOST1 folder taken from HOST1\SQL.
                s.Write("vss/writers", s.Read("vss/writers") + "component\tOrphan\n");
                s.Start();
                Assert.Equal(new[] { "HOST1", "Orphan" }, s.Children("Applications", "SqlServerWriter"));
                s.Select<object>("Applications", "SqlServerWriter");
                Assert.Contains(Text("LBL_VIEW_APP_NAME") + " | SqlServerWriter", s.ViewText());
                s.Select<object>("Applications", "SqlServerWriter", "HOST1", "SQL");
                Assert.Contains("SalesDB | VSS CT DATABASE | yes | yes | no", s.ViewText());
                s.Select<object>("Applications", "SqlServerWriter", "HOST1", "SQL", "SalesDB");
                // The database files lie under Dir on the root volume, so the component's first
                // host volume is "/".
                Assert.Contains(Text("LBL_VIEW_HOST_VOL") + "-1 | /", s.ViewText());
                s.Select<object>("Applications", "SqlServerWriter", "Orphan");
                Assert.Contains(Text("MSG_ERR_COMP_NO_HOST_VOL"), s.ViewText());
            }
        }

        /// <summary>A component whose files lie on a volume mounted in a folder is found on that volume.</summary>
        [Fact]
        public void ComponentOnFolderMountedVolumeHasItsHostVolume()
        {
            using (Session s = new Session())
            {
                ArrayVolumeInFolder(s);
                // Adds a component whose database file lies inside the folder-mounted volume
                // rather than on "/".
                s.Write("vss/writers", s.Read("vss/writers") + "component\tOrders\tHOST1\\SQL\ndb\t" + Path.Combine(s.Dir, "mnt", "orders.mdf") + "\n");
                s.Start().Select<object>("Applications", "SqlServerWriter", "HOST1", "SQL", "Orders");
                Assert.Contains(Text("LBL_VIEW_HOST_VOL") + "-1 | ", s.ViewText());
                // The component must resolve to a host volume and must not be reported as missing
                // from the system.
                Assert.DoesNotContain(Text("MSG_WARN_NOT_FND_ON_SYS"), s.ViewText());
            }
        }

        [Fact]
        public void CreateSmartCopyOfVolume()
        {
            using (Session s = new Session().Start())
            {
                // The ObjectId is read first because the backup document is stored in a folder
                // named after it.
                string id = ((SolbemexVolumeNode)s.Node("Volumes", "/")).m_volume.ObjectId;
                s.Select<object>("Volumes", "/");
                // Two dialogs in order: Finish in the wizard, then OK on the result message.
                s.Answer("Finish", "OK").Run("CreateShadow");
                Assert.Equal(new[] { "/" }, s.Children("Smart Copies"));
                Assert.Single(s.Children("Smart Copies", "/"));
                // Single fails if the backup folder holds no document or more than one.
                string doc = Directory.GetFiles(Path.Combine(s.Backups, id)).Single();
                Assert.Contains("SalesDB", File.ReadAllText(doc));
            }
        }

        [Fact]
        public void ScheduleVolume()
        {
            using (Session s = new Session().Start())
            {
                string id = ((SolbemexVolumeNode)s.Node("Volumes", "/")).m_volume.ObjectId;
                s.Select<object>("Volumes", "/");
                // Five dialogs answered in order: No first, then three wizard pages with Next >,
                // then Finish.
                s.Answer("No", "Next >", "Next >", "Next >", "Finish").Run("ConfigureSchedule");
                // Exactly one task file must exist, and it must name the volume by its ObjectId.
                Assert.Contains("-objectID=\"" + id + "\"", File.ReadAllText(Directory.GetFiles(Path.Combine(s.Dir, "tasks")).Single()));
                Assert.Equal(new[] { id }, s.Children("Schedules"));
            }
        }

        [Fact]
        public void VolumeViewsAndRefresh()
        {
            using (Session s = new Session().Start())
            {
                s.Select<object>("Volumes");
                Assert.Contains("/ |  | yes | yes | no", s.ViewText());
                // Written after Start, so the folder volume stays hidden until the Refresh below.
                ArrayVolumeInFolder(s);
                Assert.Empty(s.Children("Volumes", "/"));
                s.Verb(StandardVerbs.Refresh);
                // The folder volume's display name is not known in advance, so it is taken from
                // the single child of "/".
                s.Select<object>("Volumes", "/", s.Children("Volumes", "/").Single());
                Assert.Contains("vol-data", s.ViewText());
                Assert.Contains("\\\\.\\PHYSICALDRIVE7", s.ViewText());
            }
        }

        [Fact]
        public void UnmountAndLogOffArrayVolume()
        {
            using (Session s = new Session())
            {
                ArrayVolumeInFolder(s);
                s.Start().Select<object>("Volumes", "/", s.Children("Volumes", "/").Single());
                // Starts true so the assertion fails if the dialog never opened; the answer
                // records whether any visible check box was offered, then presses OK.
                bool offered = true;
                s.Answer((Func<Form, bool>)(f => { offered = Session.All<CheckBox>(f).Any(c => c.Visible); return Session.Press(f, "OK"); }));
                s.Run("UnmountLogoff");
                Assert.False(offered);
                // A successful log-off removes the volume's line from the devices file.
                Assert.DoesNotContain("PHYSICALDRIVE7", s.Read("devices"));
                Assert.Empty(s.Children("Volumes", "/"));
            }
        }

        [Theory]
        [InlineData(true, "MSG_ERR_UNMOUNT_LOG_OFF_LEG")]
        [InlineData(false, "MSG_ERR_LOG_OFF")]
        public void LogOffWithoutArrayDeviceShowsWhy(bool folder, string message)
        {
            using (Session s = new Session())
            {
                if (folder)
                    ArrayVolumeInFolder(s, false);
                s.Start();
                // The folder case targets the volume without a device; the other case targets the
                // root volume.
                string[] path = folder ? new[] { "Volumes", "/", s.Children("Volumes", "/").Single() } : new[] { "Volumes", "/" };
                s.Select<object>(path);
                // The folder case expects one dialog, the root case two; either way the last one
                // answered must carry the error text.
                s.Answer(folder ? new object[] { "OK" } : new object[] { "OK", "OK" }).Run("UnmountLogoff");
                Assert.Contains(Text(message), s.Seen.Last());
                // After the failed log-off the node must still be in the tree.
                Assert.NotNull(s.Node(path));
            }
        }

        [Theory]
        [InlineData("Yes", false)]
        [InlineData("No", true)]
        public void MakeReadOnlyVolumeWritable(string answer, bool stillReadOnly)
        {
            using (Session s = new Session().Start())
            {
                string name = VolumeName(s, "/");
                // Lists the root volume as read-only; Refresh below makes the cached volumes be
                // read again.
                s.Write("readonly", name);
                s.Select<object>("Volumes");
                s.Verb(StandardVerbs.Refresh);
                s.Select<object>("Volumes", "/");
                s.Answer(answer).Run("SetReadWrite");
                // Yes must remove the name from the read-only list, while No must leave it there.
                Assert.Equal(stillReadOnly, s.Read("readonly").Contains(name));
            }
        }

        /// <summary>
        /// A copy mounted read-only in a folder: making it writable breaks it off its set first;
        /// it is then a snapshot volume, whose log-off offers deleting the snapshot.
        /// </summary>
        [Fact]
        public void MountedCopyIsBrokenOffThenDeletedAtLogOff()
        {
            using (Session s = new Session().Start())
            {
                s.Select<object>("Volumes", "/");
                s.Answer("Finish", "OK").Run("CreateShadow");
                Session.Ui(() =>
                {
                    // Runs directly on the UI thread: takes the first shadow made by CreateShadow,
                    // imports it and mounts its first snapshot at Dir\copy\.
                    SolbemexShadow shadow = (SolbemexShadow)EqlRequestor.Shadows[0];
                    shadow.ImportShadow(false);
                    EqlRequestor.MountSnapshot(((SolbemexSnapshot)shadow.m_snapshots[0]).m_properties.m_SnapshotId, Path.Combine(s.Dir, "copy") + "\\", false);
                });
                s.Select<object>("Volumes");
                // Refresh makes the mounted copy appear as a child of "/".
                s.Verb(StandardVerbs.Refresh);
                s.Select<object>("Volumes", "/", s.Children("Volumes", "/").Single());
                s.Answer("Yes").Run("SetReadWrite");
                // Breaking the copy off its set removes it from Smart Copies and clears the
                // read-only list.
                Assert.Empty(s.Children("Smart Copies"));
                Assert.Equal("", s.Read("readonly").Trim());
                s.Select<object>("Volumes", "/", s.Children("Volumes", "/").Single());
                // Now exactly one check box must be offered (Single fails otherwise); checking it
                // asks for the snapshot to be deleted.
                s.Answer((Func<Form, bool>)(f => { Session.All<CheckBox>(f).Single().Checked = true; return Session.Press(f, "OK"); })).Run("UnmountLogoff");
                Assert.Empty(s.Children("Volumes", "/"));
                // The snapshot input file must mark the snapshot deleted.
                Assert.Contains("\tdeleted\t", s.Read("vss/snapshots"));
            }
        }

        [Theory]
        [InlineData("Providers", "Array VSS Provider", "VSS_PROV_HARDWARE")]
        [InlineData("VDS Providers", "Basic Provider", "VDS_PT_SOFTWARE")]
        public void AdvancedModeShowsProviders(string list, string provider, string type)
        {
            using (Session s = new Session())
            {
                // Set before Start, which reloads settings; without this flag the provider nodes
                // are not shown.
                s.Settings.SetValue(InternalResources.REG_SETTING_ADVUSER, 1);
                s.Start();
                // Each list must hold only the one provider from the matching input file.
                Assert.Equal(new[] { provider }, s.Children(list));
                s.Select<object>(list, provider);
                Assert.Contains(type, s.ViewText());
            }
        }
    }
}
