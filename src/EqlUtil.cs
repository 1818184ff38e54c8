using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace ValvoRa
{
    /// <summary>
    /// Helpers shared by the nodes, the requestor and the pages: debug trace, documents,
    /// XML attributes, error texts and the event log.
    /// </summary>
    public class EqlUtil
    {
        /// <summary>
        /// Writes a trace line when debugging is turned on in the options.
        /// </summary>
        public static void DebugMessage(object message)
        {
            if (EqlSettings.s_enableDebugging)
            {
                Trace.WriteLine(DateTime.Now + " " + message);
            }
        }

        public static void DebugMessage(string message, Exception e)
        {
            DebugMessage(message + e);
        }

        /// <summary>
        /// True if a file can be created and deleted in the folder.
        /// </summary>
        public static bool CheckWritePermisions(DirectoryInfo dirInfo)
        {
            try
            {
                string path = Path.Combine(dirInfo.FullName, Guid.NewGuid().ToString() + ".tmp");
                File.WriteAllText(path, "");
                File.Delete(path);
                return true;
            }
            catch (Exception e)
            {
                DebugMessage("CheckWritePermisions > " + dirInfo.FullName + " is not writable. " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Returns the text of a document, or null if it cannot be read.
        /// </summary>
        public static string ReadDocument(string path)
        {
            try
            {
                return File.ReadAllText(path);
            }
            catch (Exception e)
            {
                DebugMessage("ReadDocument > Could not read " + path + ". " + e.Message);
                return null;
            }
        }

        public static void WriteDocument(string path, string text)
        {
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Reads a 'yes'/'no' attribute; the default stands when the attribute is absent.
        /// </summary>
        public static bool ReadXmlAttribute(XmlTextReader reader, string name, bool defaultValue)
        {
            string value = reader.GetAttribute(name);
            if (value == null)
            {
                return defaultValue;
            }
            return value.Equals("yes", StringComparison.OrdinalIgnoreCase);
        }

        public static void WriteXmlAttribute(XmlTextWriter writer, string name, string value)
        {
            writer.WriteAttributeString(name, value);
        }

        public static void WriteXmlAttribute(XmlTextWriter writer, string name, bool value)
        {
            writer.WriteAttributeString(name, value ? "yes" : "no");
        }

        public static void WriteXmlAttribute(XmlTextWriter writer, string name, object value)
        {
            writer.WriteAttributeString(name, Convert.ToString(value));
        }

        /// <summary>
        /// Returns an image of the internal resources by name.
        /// </summary>
        public static object FindImage(string name)
        {
            return Properties.InternalResources.ResourceManager.GetObject(name, Properties.InternalResources.Culture);
        }

        /// <summary>
        /// The system text of an error code, appended after the code.
        /// </summary>
        public static string GetErrorMsg(long errorCode)
        {
            return " " + new Win32Exception(unchecked((int)errorCode)).Message;
        }

        /// <summary>
        /// True if the output of sqlcmd / osql reports an error.
        /// </summary>
        public static bool IsTSQLError(string output)
        {
            return output.Contains("Msg") || output.Contains("Error");
        }

        public static bool ArrayListContainsEqlComponent(ref ArrayList list, EqlComponent component)
        {
            foreach (object item in list)
            {
                EqlComponent c = item as EqlComponent;
                if (c != null && c.ObjectId == component.ObjectId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Documents written before the current document version are not used.
        /// </summary>
        public static bool IsSnapshotCompatible(SolbemexShadow shadow)
        {
            return shadow.m_docInfo.m_docVersion >= Convert.ToInt32(DOCInfo.DOCVersion.HIT_3_0);
        }

        public static string LPWStrToString(IntPtr ptr)
        {
            return Marshal.PtrToStringUni(ptr);
        }

        public static void LogEvent(string text, EventLogEntryType type, int eventId)
        {
            EventLog.WriteEntry(Properties.Resources.LBL_EVENT_LOG_SOURCE, text, type, eventId);
        }
    }
}
