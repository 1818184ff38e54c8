/*
 * Wraps the Task Scheduler COM object for the snap-in. It lists task names, finds, creates, runs
 * and deletes tasks, and drives the wizard that edits a task's schedule. Task names are cached in
 * m_taskNames and rebuilt only when TasksStale is true; running, deleting, and saving through the
 * wizard set it again, so the next read enumerates afresh. ShowTaskWizard finds or creates the
 * task, builds the wizard pages around shared trigger info, and after OK writes parameters and the
 * trigger back. When the name changed, it creates a task under the new name instead.
 */
using System;
using System.Collections;
using Microsoft.ManagementConsole;
using System.Runtime.InteropServices;
using System.IO;
using System.Windows.Forms;
using ValvoRa.Properties;
using MTaskScheduler;

namespace ValvoRa
{
    public class EqlScheduler
    {
        // Core Objects
        private ITaskScheduler m_scheduler;
        /// <summary>
        /// Names without their file extension; null until TaskNames is first read.
        /// </summary>
        private ArrayList m_taskNames;
        /// <summary>
        /// Kept in fields because Activate and NewWorkItem take these GUIDs by ref.
        /// </summary>
        private Guid m_ITaskGuid;
        private Guid m_CTaskGuid;
        /// <summary>
        /// Starts true so the first TaskNames read enumerates. It is volatile so a write made on
        /// one thread is seen on another.
        /// </summary>
        private volatile bool m_tasksStale = true;

        private SolbemexSnapIn m_snapin;

        public EqlScheduler(SolbemexSnapIn snapin)
        {
            m_snapin = snapin;
            // GenerateGuidForType yields the GUID the interop type declares, giving the interface
            // ID and class ID the scheduler calls need.
            m_ITaskGuid = Marshal.GenerateGuidForType(typeof(ITask));
            m_CTaskGuid = Marshal.GenerateGuidForType(typeof(CTask));

            m_scheduler = new CTaskScheduler() as ITaskScheduler;
        }

        /// <summary>
        /// Releases the scheduler's COM wrapper when this object is finalized, if it is still a COM
        /// object.
        /// </summary>
        ~EqlScheduler()
        {
            if (m_scheduler != null && Marshal.IsComObject(m_scheduler))
            {
                Marshal.ReleaseComObject(m_scheduler);
            }
        }

        public ArrayList TaskNames
        {

            get
            {
                // Rebuilds when the list was never built or has been marked stale; otherwise the
                // same ArrayList instance is returned.
                if (m_taskNames == null || m_tasksStale)
                {
                    // Each call gets a new enumerator, so a rebuild always starts from the first
                    // work item.
                    m_scheduler.Enum(out IEnumWorkItems workItems);

                    m_taskNames = new ArrayList();

                    IntPtr task_ptr_array;
                    uint fetched = 0;
                    // Fetches one name per call; the loop ends when Next fails or returns no item.
                    // Each name and its array are freed after copying; the extension is stripped so
                    // entries compare against the bare names used elsewhere in this class.
                    while (workItems.Next(1, out task_ptr_array, out fetched) >= 0 && (fetched == 1))
                    {
                        IntPtr task_ptr = Marshal.ReadIntPtr(task_ptr_array, 0);
                        string name = Marshal.PtrToStringUni(task_ptr);
                        Marshal.FreeCoTaskMem(task_ptr);
                        Marshal.FreeCoTaskMem(task_ptr_array);
                        m_taskNames.Add(Path.GetFileNameWithoutExtension(name));
                    }
                    // The enumerator is released after it is drained, and the flag is cleared only
                    // once the full list has been rebuilt.
                    if (Marshal.IsComObject(workItems))
                        Marshal.ReleaseComObject(workItems);
                    TasksStale = false;
                }
                return m_taskNames;
            }
        }

        public bool TasksStale
        {
            get { return m_tasksStale; }
            set { m_tasksStale = value; }
        }

        /// <summary>
        /// Returns null when Activate throws, for example when no task has that name, because otask
        /// is still null then. RunTask and ShowTaskWizard check for null.
        /// </summary>
        public ITask GetTask(string taskName)
        {
            object otask = null;
            try
            {
                // I need to pass by reference the m_ITaskGuid prevoiusly taken 
                m_scheduler.Activate(taskName, ref m_ITaskGuid, out otask);
                return (ITask)otask;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("GetTask > Exception caught. " + e);
                return (ITask)otask;
            }
        }

        public string CreateTaskNameFromObjectID(string objectID)
        {
            EqlUtil.DebugMessage("CreateTaskNameFromObjectID > Called for " + objectID);
            // Spaces in the object ID become underscores, matching the frequency page, which
            // rejects names that contain spaces.
            string taskName = InternalResources.TASK_PREFIX + objectID.Replace(" ", "_");
            try
            {
                // Make sure that someone hasn't used it already
                int i = 0; 
                int tries = 0;
                // On a match the name is replaced and i is set to -1, so the loop increment
                // restarts the scan at 0 and the new name is checked against every entry. Example:
                // with P+"vol_1" and P+"vol_2" in use, object "vol 1" goes to P+"vol_2", then
                // P+"vol_3", which is returned.
                for (i = 0; i < TaskNames.Count; i++)
                {
                    string tName = ((string)TaskNames[i]);
                    if (tName.Equals(taskName, StringComparison.CurrentCultureIgnoreCase))
                    {
                        taskName = GenerateNewTaskName(taskName);
                        i = -1;
                    }
                    // Counts comparisons across all restarts. Once they exceed ten times the
                    // number of names, the loop stops and the current name is returned.
                    if (++tries > TaskNames.Count * 10)
                    {
                        break;
                    }

                    
                }
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("CreateTaskNameFromObjectID > Exception caught. " + e);
            }

            EqlUtil.DebugMessage("CreateTaskNameFromObjectID > returning " + taskName);
            return taskName;
        }

        /// <summary>
        /// Bumps a short numeric suffix after the last underscore, or appends "_1": "Name_7"
        /// becomes "Name_8" and "Name" becomes "Name_1". "Name_12345" gives Length - pos = 6, which
        /// is not below 6, so the result is "Name_12345_1".
        /// </summary>
        private string GenerateNewTaskName(string taskName)
        {
            try
            {
                // Make sure that the last characters following the the last '_'
                // are numeric
                string s = "";

                int pos = taskName.LastIndexOf('_');
                // An underscore at index 0 counts as no suffix, so such a name gets "_1" appended.
                if (pos > 0)
                {
                    if ((taskName.Length > pos + 1) &&
                        (taskName.Length - pos < 6))
                    {
                        string strNumber = taskName.Substring(pos + 1);
                        string prefix = taskName.Substring(0, pos);
                        // A non-numeric suffix makes Convert throw, and the catch returns the name
                        // with "_0". For example "Name_ab" becomes "Name_ab_0", and a later call
                        // turns that into "Name_ab_1".
                        int inumber = Convert.ToInt32(strNumber);
                        s = prefix + "_" + (inumber + 1);
                    }
                    else
                    {
                        s = taskName + "_1";
                    }
                }
                else
                {
                    s = taskName + "_1";
                }
                return s;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("GenerateNewTaskName > Exception caught. " + e);
                return taskName + "_0";
            }
        }

        /// <summary>
        /// Creates a work item under the given name and points it at the admin program, with the
        /// object ID as its argument. Returns null if NewWorkItem throws, for example when the name
        /// is already taken, since otask is still null then.
        /// </summary>
        public ITask CreateTask(string taskName, string objectID)
        {
            object otask = null;
            try
            {
                m_scheduler.NewWorkItem(taskName, ref m_CTaskGuid, ref m_ITaskGuid,out otask);
                ITask task = (ITask)otask;

                string path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                if (path.StartsWith("file:\\", StringComparison.CurrentCultureIgnoreCase))
                {
                    path = path.Substring(6);
                }

                task.SetApplicationName("eqlvssadmin.exe");
                task.SetWorkingDirectory(path);
                // The object ID is passed in quotes after a leading space. ShowTaskWizard later
                // replaces these parameters through SolbemexTaskInfo.
                task.SetParameters(" \"" + objectID + "\"");
                // With Task Scheduler 1.0, an empty account name and a null password make the task
                // run under the local system account.
                task.SetAccountInformation("", null);

                return task;
            }
            catch (Exception e)
            {
                EqlUtil.DebugMessage("CreateTaskFromObjectID > Exception caught. " + e);
                return (ITask)otask;
            }
        }

        public void RunTask(string taskName)
        {
            ITask task = GetTask(taskName);
            if (task == null)
            {
                EqlUtil.DebugMessage("RunTask > Unable to find scheduled task.");
                m_snapin.ShowErrorMsg(Resources.MSG_ERR_LOAD_TASK +
                                taskName +
                                Resources.MSG_ERR_LOAD_TASK_END);
                return;
            }
            // Starts the task at once, then marks the task list and EqlRequestor's shadow data
            // stale and releases the COM task.
            task.Run();
            TasksStale = true;
            EqlRequestor.ShadowsStale = true;

            if (Marshal.IsComObject(task))
                Marshal.ReleaseComObject(task);
        }

        public DialogResult ShowTaskWizard(string taskName, string scheduleID,
                                string objectID, bool bCreateNewTaskFromObjectID)
        {
            // Passes an empty comment, so the frequency page starts with a blank comment box.
            return ShowTaskWizard(taskName, scheduleID, objectID, bCreateNewTaskFromObjectID, "");
        }

        public DialogResult ShowTaskWizard(string taskName, string scheduleID,
                            string objectID, bool bCreateNewTaskFromObjectID, string userComment)
        {

            // Need to make sure E-Mail settings are set        
            bool bContinue = true;
            string missingParts;
            // In practice the loop runs once, since every branch either clears bContinue or
            // returns. Yes opens the property pages and returns Cancel without showing the wizard;
            // No carries on without e-mail settings.
            while (bContinue)
            {
                missingParts = "";
                if (!EqlSettings.IsEmailNotificationSet(ref missingParts))
                {
                    missingParts += "\n\r\n\r" + Resources.MSG_MISSING_EMAIL_SETTINGS;
                    DialogResult result = ((EqlRootNode)(m_snapin.RootNode)).ShowMessage(missingParts, Resources.TITLE_MISSING_EMAIL_SETTINGS,
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                    if (result == DialogResult.Yes)
                    {
                        EqlRootNode rootNode = (EqlRootNode)(m_snapin.RootNode);
                        rootNode.ShowPropertyPages();
                        return DialogResult.Cancel;
                    }
                    else
                    {
                        EqlUtil.DebugMessage("ModifyTask > User decided not to set e-mail notifications");
                        // Well, go ahead and try anyway.
                        bContinue = false;
                    }
                }
                else
                {
                    bContinue = false;
                }
            }

            EqlUtil.DebugMessage("ShowTaskWizard > called for " + objectID);
            ITask task = null;
            String taskNameFinal = taskName;
            // For a new task, a free name is generated and the task created. If creation fails, an
            // existing task under that name is tried. Otherwise the caller's name is looked up as
            // given.
            if (bCreateNewTaskFromObjectID)
            {
                taskNameFinal = CreateTaskNameFromObjectID(objectID);
                task = CreateTask(taskNameFinal, objectID);
                if (task == null)
                {
                    task = GetTask(taskNameFinal); // Try to get the task
                }
            }
            else
            {
                task = GetTask(taskName);
            }
            if (task == null)
            {
                m_snapin.ShowErrorMsg(Resources.MSG_ERR_FIND_CREATE_TASK + 
                                taskNameFinal); 
                return DialogResult.Abort;
            }
            EqlUtil.DebugMessage("ShowTaskWizard > GetTask Done. " + taskNameFinal);
            SolbemexTaskInfo taskInfo = new SolbemexTaskInfo(task, taskName, m_snapin);
            // The trigger info wraps the task's current trigger. The wizard holds it, and its
            // pages, including the frequency page, read and change it.
            EqlTaskTriggerInfo taskTriggerInfo = new EqlTaskTriggerInfo(taskInfo.m_trigger.taskTrigger);
            EqlUtil.DebugMessage("ShowTaskWizard > TaskInfo Done.");

            EqlCollection missingDependencies = EqlRequestor.BuildCollection(objectID);

            EqlWizardBaseEx wizard = new EqlWizardBaseEx(Resources.TITLE_APPLICATION + ": Schedule Task", taskTriggerInfo, m_snapin);
            SolbemexScheduleTaskMissingDependencyPage pageMissingDependencies = new SolbemexScheduleTaskMissingDependencyPage(missingDependencies);
            bool bMissingDependencyPage = false;
            // The missing-dependency page is added only when dependencies are missing. The flag
            // passed to the frequency page makes its Back button go there.
            if (missingDependencies != null && missingDependencies.AreThereMissingDependencies)
            {
                wizard.AddWizardPage(pageMissingDependencies, EqlWizardBaseEx.PageIndex.MissingDependencyPage);
                bMissingDependencyPage = true;
            }
            EqlScheduleTaskFrequencyPage pageTaskFrequency = new EqlScheduleTaskFrequencyPage(taskNameFinal, bCreateNewTaskFromObjectID, bMissingDependencyPage);
            pageTaskFrequency.Comment = userComment;
            SolbemexScheduleTaskDailyPage pageDaily = new SolbemexScheduleTaskDailyPage();
            EqlScheduleTaskWeeklyPage pageWeekly = new EqlScheduleTaskWeeklyPage();
            SolbemexScheduleTaskMonthlyPage pageMonthly = new SolbemexScheduleTaskMonthlyPage();
            SolbemexScheduleTaskAdvancePage pageAdvance = new SolbemexScheduleTaskAdvancePage();
            EqlScheduleTaskBackupPage pageTaskBackup = new EqlScheduleTaskBackupPage(missingDependencies, bCreateNewTaskFromObjectID);
            // Seeds the backup page with the task's current parameters, so existing options appear
            // when editing.
            pageTaskBackup.BackupArguments = taskInfo.Parameters;
            wizard.AddWizardPage(pageTaskFrequency, EqlWizardBaseEx.PageIndex.FrequencyPage);
            wizard.AddWizardPage(pageDaily, EqlWizardBaseEx.PageIndex.Daily);
            wizard.AddWizardPage(pageWeekly, EqlWizardBaseEx.PageIndex.Weekly);
            wizard.AddWizardPage(pageMonthly, EqlWizardBaseEx.PageIndex.Monthly);
            wizard.AddWizardPage(pageAdvance, EqlWizardBaseEx.PageIndex.Advance);
            wizard.AddWizardPage(pageTaskBackup, EqlWizardBaseEx.PageIndex.ShadowOptions);
            EqlUtil.DebugMessage("ShowTaskWizard > Pages added");

            // Called only after every page has been added.
            wizard.InitPages();

            m_snapin.Console.ShowDialog(wizard);

            if (wizard.CachedDialogResult == DialogResult.OK)
            {
                string strTaskName = pageTaskFrequency.TaskName;

                // A new task, or a blank supplied ID, gets a fresh GUID. Otherwise the supplied ID
                // is kept, so an edited task keeps its schedule ID.
                if (bCreateNewTaskFromObjectID || (scheduleID.Trim().Length <= 0))
                {
                    scheduleID = System.Guid.NewGuid().ToString();
                    EqlUtil.DebugMessage("ShowTaskWizard > Generated new schedule ID = " + scheduleID);
                }
                else
                {
                    EqlUtil.DebugMessage("ShowTaskWizard > Using supplied schedule ID = " + scheduleID);
                }

                EqlUtil.DebugMessage("ShowTaskWizard > Task name after the wizard " + strTaskName);
                ITask ntask;
                SolbemexTaskInfo ntaskInfo;
                // pageTaskFrequency.TaskName always carries the prefix, as does a name from
                // CreateTaskNameFromObjectID. When the names match, ignoring case, the existing
                // task is updated in place.
                if (strTaskName.Equals(taskNameFinal, StringComparison.CurrentCultureIgnoreCase))
                {
                    // Layout: schedule ID in quotes, object ID in quotes, the comment between its
                    // start and end tags, then the backup page's arguments.
                    taskInfo.Parameters = InternalResources.PARAM_SCHEDULE_ID +
                                "\"" + scheduleID + "\" " +
                                InternalResources.PARAM_OBJECT_ID +
                                "\"" + objectID + "\" " +
                                InternalResources.PARAM_COMMENT + pageTaskFrequency.Comment + InternalResources.PARAM_COMMENT_END_TAG + " " +
                                pageTaskBackup.BackupArguments;
                    taskInfo.m_trigger.taskTrigger = wizard.m_taskTriggerInfo.TaskTrigger;
                    taskInfo.SaveTask();
                }
                else
                {
                    // After a rename, a task is created under the new name with the same
                    // parameters and trigger. If that creation fails, the original COM task is
                    // released and Abort is returned.
                    ntask = CreateTask(strTaskName, objectID);
                    if (ntask == null)
                    {
                        m_snapin.ShowErrorMsg(Resources.MSG_ERR_CREATE_TASK + strTaskName);
                        if (Marshal.IsComObject(task))
                            Marshal.ReleaseComObject(task);
                        return DialogResult.Abort;
                    }
                    ntaskInfo = new SolbemexTaskInfo(ntask, strTaskName, m_snapin);
                    ntaskInfo.Parameters = InternalResources.PARAM_SCHEDULE_ID +
                                "\"" + scheduleID + "\" " +
                                InternalResources.PARAM_OBJECT_ID +
                                "\"" + objectID + "\" " + 
                                InternalResources.PARAM_COMMENT + pageTaskFrequency.Comment + InternalResources.PARAM_COMMENT_END_TAG + " " +
                                pageTaskBackup.BackupArguments;
                    ntaskInfo.m_trigger.taskTrigger = wizard.m_taskTriggerInfo.TaskTrigger;
                    ntaskInfo.SaveTask();
                    if (Marshal.IsComObject(ntask))
                        Marshal.ReleaseComObject(ntask);

                    // Only when editing an existing task is the old name deleted; new tasks skip
                    // this.
                    if (!bCreateNewTaskFromObjectID)
                    {
                        // If the user changed the name, delete the original
                        DeleteTask(taskNameFinal);
                    }

                }
                TasksStale = true;
            }
            else
            {
                EqlUtil.DebugMessage("ShowTaskWizard > User cancelled.");
            }

            // Releases the task obtained before the wizard, whether the user chose OK or
            // cancelled.
            if (Marshal.IsComObject(task))
                Marshal.ReleaseComObject(task);
            EqlUtil.DebugMessage("ShowTaskWizard > Done.");
            return wizard.CachedDialogResult;
        }

        /// <summary>
        /// Deletes by name through the scheduler and marks the cache stale. Exceptions from Delete
        /// are not caught here.
        /// </summary>
        public void DeleteTask(string taskName)
        {
            EqlUtil.DebugMessage("DeleteTask > called for " + taskName);
            m_scheduler.Delete(taskName);
            TasksStale = true;
            EqlUtil.DebugMessage("DeleteTask > Done.");
        }
    }
}
