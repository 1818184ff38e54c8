/*
 * Holds a component's name, logical path, file lists and dependencies in plain managed form. One
 * of two static Create overloads fills it: one reads a component by index from a
 * CSolbemexVssEWMClass, and the other copies from an IEqlVssComponent. The four counts are read
 * first and then bound the loops that fetch each file name or dependency, so lists and counts
 * agree after Create. The remaining methods only read this state, to build display text, a volume
 * or file list, or rows in a SolbemexFormView.
 */
using System;
using ValvoRa.Properties;
using Interop.SolbemexVssApi;
using System.Collections;
using System.IO;

namespace ValvoRa
{
    public class WMComponent
    {
        // The count fields below are just a summary of the corresponding fields in properties.
        // We cache these so we don't need to query regularly.
        public uint m_nFileCount;
        public uint m_nDBCount;
        public uint m_nLogFileCount;
        public uint m_nDependencyCount;

        public string m_strName = "";
        public string m_strLogicalPath = "";
        /// <summary>
        /// Both default to true; only the IEqlVssComponent overload of Create sets them from the
        /// source.
        /// </summary>
        public bool m_selectableForBackup = true;
        public bool m_selectableForRestore = true;

        /// <summary>
        /// These lists hold strings, except m_DepCompsInOtherWriter, which holds
        /// EqlDependentComponent objects.
        /// </summary>
        public ArrayList m_FileNames = new ArrayList(); //vector of string
        public ArrayList m_DBNames = new ArrayList();
        public ArrayList m_LogFileNames = new ArrayList();
        public ArrayList m_DepCompsInOtherWriter = new ArrayList();


        ~WMComponent()
        {
            m_FileNames.Clear();
            m_DBNames.Clear();
            m_LogFileNames.Clear();
            m_DepCompsInOtherWriter.Clear();
        }

        public string GetDisplayText()
        {
            string tmpStr = "";

            tmpStr += Resources.LBL_DISP_TEXT_ORIG_COMP;
            tmpStr += m_strName;
            tmpStr += Resources.LBL_LOGICAL_PATH;
            tmpStr += m_strLogicalPath;
            // Each section appears only when its count is positive, with one entry per line after
            // the count, so the text relies on count and list agreeing.
            if (m_nFileCount > 0)
            {
                tmpStr += Resources.LBL_NUM_FILES + m_nFileCount;

                foreach (string s in m_FileNames)
                    tmpStr = tmpStr + "\r\n" + s;
            }
            if (m_nDBCount > 0)
            {
                tmpStr += Resources.LBL_NUM_DB + m_nDBCount;

                foreach (string s in m_DBNames)
                    tmpStr = tmpStr + "\r\n" + s;
            }
            if (m_nLogFileCount > 0)
            {
                tmpStr += Resources.LBL_NUM_LOG + m_nLogFileCount;

                foreach (string s in m_LogFileNames)
                    tmpStr = tmpStr + "\r\n" + s;
            }
            if (m_nDependencyCount > 0)
            {
                tmpStr += Resources.LBL_NUM_DEP_COMP + m_nDependencyCount;

                // Each dependent component shows as its name followed by its logical path in
                // brackets, such as Comp (Path).
                foreach (EqlDependentComponent c in m_DepCompsInOtherWriter)
                    tmpStr = tmpStr + "\r\n" + c.m_strCompName +
                           " (" + c.m_strLogicalPath + ")";
            }
            return tmpStr;
        }


        public ArrayList GetUniqueVolList()
        {
            ArrayList volList = new ArrayList();

            // Get unique volumes
            string volString;
            foreach (string s in m_FileNames)
            {
                // Path.GetPathRoot reduces a full path to its root, so C:\Data\a.mdf gives C:\; a
                // relative path gives an empty string, which is then listed once like any other
                // root.
                volString = Path.GetPathRoot(s);
                // Contains keeps only the first occurrence, so roots appear in the order they are
                // first seen across regular, database and log files.
                if (!volList.Contains(volString))
                    volList.Add(volString);
            }

            foreach (string s in m_DBNames)
            {
                volString = Path.GetPathRoot(s);
                if (!volList.Contains(volString))
                    volList.Add(volString);
            }

            foreach (string s in m_LogFileNames)
            {
                volString = Path.GetPathRoot(s);
                if (!volList.Contains(volString))
                    volList.Add(volString);
            }

            return volList;
        }

        public ArrayList GetUniqueFileList()
        {
            ArrayList uniqueFileList = new ArrayList();

            // Collect all files
            foreach (string s in m_FileNames)
            {
                // Entries are added as they are, with no check for repeats, in the order regular
                // files, database files, log files.
                uniqueFileList.Add(s);
            }

            foreach (string s in m_DBNames)
            {
                uniqueFileList.Add(s);
            }

            foreach (string s in m_LogFileNames)
            {
                uniqueFileList.Add(s);
            }

            return uniqueFileList;
        }

        /// <summary>
        /// Create adds to wmc's lists without clearing them, so it expects a freshly built
        /// WMComponent.
        /// </summary>
        public static void Create(ref CSolbemexVssEWMClass vssMD, uint index, ref WMComponent wmc)
        {
            string logPath = "";

            // GetComponentInfo returns the name and fills all four counts in one call, and the
            // loops below depend on those counts.
            wmc.m_strName = vssMD.GetComponentInfo(index,
                out wmc.m_nFileCount,
                out wmc.m_nDBCount,
                out wmc.m_nLogFileCount,
                out wmc.m_nDependencyCount,
                out logPath);

            wmc.m_strLogicalPath = logPath;

            for (uint i = 0; i < wmc.m_nFileCount; i++)
            {
               	// Each file is fetched by its type, the component index and its position within
               	// that type.
               	wmc.m_FileNames.Add(vssMD.GetComponentFile(EQL_WM_FILE_TYPE.FILE_TYPE_REGULAR_FILE, index, i));
            }

            for (uint i = 0; i < wmc.m_nDBCount; i++)
            {
               	wmc.m_DBNames.Add(vssMD.GetComponentFile(EQL_WM_FILE_TYPE.FILE_TYPE_DB_FILE, index, i));
            }

            for (uint i = 0; i < wmc.m_nLogFileCount; i++)
            {
               	wmc.m_LogFileNames.Add(vssMD.GetComponentFile(EQL_WM_FILE_TYPE.FILE_TYPE_LOG_FILE, index, i));
            }

            // dep comp
            for (uint i = 0; i < wmc.m_nDependencyCount; i++)
            {
                // This logs on every iteration, so n dependencies log the count n times.
                EqlUtil.DebugMessage("WMComponent.Create > Found dependent components " + wmc.m_nDependencyCount);

                string logPath2 = "";

                Guid tmpGuid = new Guid();

                // Each dependency's name, logical path and writer GUID are stored together in an
                // EqlDependentComponent.
                string tmpStr = vssMD.GetDependentCompInfo(index, i, out logPath2, out tmpGuid);
                EqlDependentComponent comp = new EqlDependentComponent();

                comp.m_strCompName = tmpStr;
                comp.m_strLogicalPath = logPath2;
                comp.m_writerGuid = tmpGuid;
                EqlUtil.DebugMessage("WMComponent.Create > Adding dependent components '"
                    + comp.m_strCompName + "' " + comp.m_strLogicalPath + " - " + comp.m_writerGuid);
                wmc.m_DepCompsInOtherWriter.Add(comp);
            }
        }

        public static void Create(ref IEqlVssComponent iComp, ref WMComponent wmc)
        {
            // All this pretty much does is copy from the original COM
            // into the local structure.
            wmc.m_strName = iComp.ComponentName;
            wmc.m_nFileCount = iComp.FileCount;
            wmc.m_nDBCount = iComp.DatabaseCount;
            wmc.m_nLogFileCount = iComp.LogFileCount;
            wmc.m_nDependencyCount = iComp.DependencyCount;
            wmc.m_strLogicalPath = iComp.LogicalPath;
            // The source reports selectability as a number, and any non-zero value counts as true.
            wmc.m_selectableForBackup = (iComp.SelectableForBackup != 0) ? true : false;
            wmc.m_selectableForRestore = (iComp.SelectableForRestore != 0) ? true : false;
            
            for (uint i = 0; i < wmc.m_nFileCount; i++)
            {
               	wmc.m_FileNames.Add(iComp.GetFileName(i));
            }

            for (uint i = 0; i < wmc.m_nDBCount; i++)
            {
               	wmc.m_DBNames.Add(iComp.GetDatabaseFileName(i));
            }

            for (uint i = 0; i < wmc.m_nLogFileCount; i++)
            {
               	wmc.m_LogFileNames.Add(iComp.GetLogFileName(i));
            }

            // dep comp
            if (wmc.m_nDependencyCount > 0)
            {
                EqlUtil.DebugMessage("WMComponent.Create > Found "+wmc.m_nDependencyCount
                    +" dependent components for '"+wmc.m_strName+"'");
            }
            for (uint i = 0; i < wmc.m_nDependencyCount; i++)
            {

                string logPath2 = "";

                Guid tmpGuid = new Guid();

                // The out parameters here come as GUID then path, the reverse of
                // GetDependentCompInfo in the other overload.
                string tmpStr = iComp.GetDependentComponentInfo(i, out tmpGuid, out logPath2);
                EqlDependentComponent comp = new EqlDependentComponent();

                comp.m_strCompName = tmpStr;
                comp.m_strLogicalPath = logPath2;
                comp.m_writerGuid = tmpGuid;
                EqlUtil.DebugMessage("WMComponent.Create > Adding dependent components '"
                    + comp.m_strCompName + "' " + comp.m_strLogicalPath + " - " + comp.m_writerGuid);
                wmc.m_DepCompsInOtherWriter.Add(comp);
            }

        }

        public static void ShowProps(SolbemexFormView listView, WMComponent wmc, string strPrefix)
        {
            // A null component only logs and adds no rows.
            if (wmc == null)
            {
                EqlUtil.DebugMessage("WMComponent.ShowProps > wmc is null.");
                return;
            }

            // Logical path
            listView.AddProperty(strPrefix + Resources.LBL_VIEW_LOGICAL_PATH, wmc.m_strLogicalPath);
            // These counts come from the cached fields, not from the list lengths.
            listView.AddProperty(strPrefix + Resources.LBL_VIEW_FILES, wmc.m_nFileCount);
            listView.AddProperty(strPrefix + Resources.LBL_VIEW_DBS, wmc.m_nDBCount);
            listView.AddProperty(strPrefix + Resources.LBL_VIEW_LOGS, wmc.m_nLogFileCount);

            // Individual file names
            int cnt = 1;
            // Each list is numbered from 1 on its own, so labels end in 1, 2 and so on; database
            // files come first, then log files, then regular files.
            foreach (string s in wmc.m_DBNames)
                listView.AddProperty(strPrefix + Resources.LBL_VIEW_DB_FILE + cnt++, s);

            cnt = 1;
            foreach( string s in wmc.m_LogFileNames)
                listView.AddProperty(strPrefix + Resources.LBL_VIEW_DB_LOG + cnt++, s);

            cnt = 1;
            foreach (string s in wmc.m_FileNames)
                listView.AddProperty(strPrefix + Resources.LBL_VIEW_FILE + cnt++, s);

            cnt = 1;
            foreach (EqlDependentComponent s in wmc.m_DepCompsInOtherWriter)
            {
                // Each dependency yields three rows sharing one number: the writer name looked up
                // from its GUID, the logical path and the component name.
                listView.AddProperty(strPrefix + Resources.LBL_VIEW_EXT_DEP_WRITER 
                    + cnt, EqlRequestor.GetWriterName(s.m_writerGuid));
                listView.AddProperty(strPrefix + Resources.LBL_VIEW_EXT_DEP_PATH 
                    + cnt, s.m_strLogicalPath);
                listView.AddProperty(strPrefix + Resources.LBL_VIEW_EXT_DEP_COMP 
                    + cnt, s.m_strCompName);
                cnt++;
            }
        }
    }
}
