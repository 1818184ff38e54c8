// Stand-in for the storage vendor's VSS requestor interop: the VSS writers, their components and
// the writer metadata document, as given by the tester in $STANDIN_DIR/vss/writers:
//   writer     TAB name TAB class GUID [TAB usage: BOOTABLESYSTEMSTATE|SYSTEMSERVICE|USERDATA|OTHER] [TAB backup schema flags]
//   component  TAB name [TAB logical path, '\'-separated] [TAB notselectable]
//   file | db | log  TAB full path           (a file of the last component)
//   dependency TAB writer class GUID TAB logical path TAB component name
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Interop.SolbemexVssApi
{
    internal class ComponentDef
    {
        public string Name;
        public string LogicalPath = "";
        public bool Selectable = true;
        public List<string> Files = new List<string>();
        public List<string> Databases = new List<string>();
        public List<string> Logs = new List<string>();
        public List<string[]> Dependencies = new List<string[]>();   // writer id, logical path, name

        public IEnumerable<string> AllFiles
        {
            get
            {
                foreach (string f in Files) yield return f;
                foreach (string f in Databases) yield return f;
                foreach (string f in Logs) yield return f;
            }
        }
    }

    internal class WriterDef
    {
        public string Name;
        public Guid ClassId;
        public Guid InstanceId;
        public VSS_USAGE_TYPE Usage = VSS_USAGE_TYPE.VSS_UT_UNDEFINED;
        public uint Schema;
        public List<ComponentDef> Components = new List<ComponentDef>();

        internal static List<WriterDef> All()
        {
            List<WriterDef> writers = new List<WriterDef>();
            WriterDef writer = null;
            ComponentDef component = null;
            foreach (string[] row in Store.Read(Store.Vss("writers")))
            {
                switch (row[0].ToLowerInvariant())
                {
                    case "writer":
                        writer = new WriterDef();
                        writer.Name = Store.Cell(row, 1);
                        writer.ClassId = new Guid(Store.Cell(row, 2));
                        // The instance ID is a hash of the class ID and name, so it is the same on
                        // every gather in this stub. VSS assigns each running writer its own
                        // instance ID.
                        writer.InstanceId = Derived("instance", writer.ClassId + writer.Name);
                        if (Store.Cell(row, 3).Length > 0)
                        {
                            writer.Usage = (VSS_USAGE_TYPE)Enum.Parse(typeof(VSS_USAGE_TYPE), "VSS_UT_" + Store.Cell(row, 3).ToUpperInvariant());
                        }
                        if (Store.Cell(row, 4).Length > 0)
                        {
                            writer.Schema = UInt32.Parse(Store.Cell(row, 4));
                        }
                        writers.Add(writer);
                        component = null;
                        break;
                    case "component":
                        component = new ComponentDef();
                        component.Name = Store.Cell(row, 1);
                        component.LogicalPath = Store.Cell(row, 2);
                        component.Selectable = !String.Equals(Store.Cell(row, 3), "notselectable", StringComparison.OrdinalIgnoreCase);
                        writer.Components.Add(component);
                        break;
                    case "file":
                        component.Files.Add(Store.Cell(row, 1));
                        break;
                    case "db":
                        component.Databases.Add(Store.Cell(row, 1));
                        break;
                    case "log":
                        component.Logs.Add(Store.Cell(row, 1));
                        break;
                    case "dependency":
                        component.Dependencies.Add(new string[] { Store.Cell(row, 1), Store.Cell(row, 2), Store.Cell(row, 3) });
                        break;
                }
            }
            return writers;
        }

        /// <summary>A GUID that stays the same for the same text.</summary>
        internal static Guid Derived(string kind, string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(kind + ":" + text)));
            }
        }

        /// <summary>The writer metadata document (VSS style; a component with database or log files is a DATABASE).</summary>
        internal string MetadataXml()
        {
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            XmlTextWriter xml = new XmlTextWriter(text);
            xml.WriteStartElement("WRITER_METADATA");
            xml.WriteAttributeString("version", "1.1");
            xml.WriteAttributeString("writerName", Name);
            xml.WriteAttributeString("writerId", ClassId.ToString("B"));
            xml.WriteAttributeString("instanceId", InstanceId.ToString("B"));
            xml.WriteAttributeString("usage", Usage.ToString());
            xml.WriteAttributeString("backupSchema", Schema.ToString());
            foreach (ComponentDef c in Components)
            {
                xml.WriteStartElement((c.Databases.Count + c.Logs.Count > 0) ? "DATABASE" : "FILE_GROUP");
                xml.WriteAttributeString("logicalPath", c.LogicalPath);
                xml.WriteAttributeString("componentName", c.Name);
                xml.WriteAttributeString("selectable", c.Selectable ? "yes" : "no");
                xml.WriteAttributeString("selectableForRestore", "yes");
                WriteFiles(xml, "FILE_LIST", c.Files);
                WriteFiles(xml, "DATABASE_FILES", c.Databases);
                WriteFiles(xml, "DATABASE_LOGFILES", c.Logs);
                foreach (string[] d in c.Dependencies)
                {
                    xml.WriteStartElement("DEPENDENCY");
                    xml.WriteAttributeString("writerId", new Guid(d[0]).ToString("B"));
                    xml.WriteAttributeString("logicalPath", d[1]);
                    xml.WriteAttributeString("componentName", d[2]);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
            xml.WriteEndElement();
            xml.Flush();
            // The document is carried inside an XML comment, which may not hold "--".
            return text.ToString().Replace("--", "-&#45;");
        }

        static void WriteFiles(XmlTextWriter xml, string element, List<string> files)
        {
            foreach (string f in files)
            {
                int cut = Math.Max(f.LastIndexOf('\\'), f.LastIndexOf('/')) + 1;
                xml.WriteStartElement(element);
                xml.WriteAttributeString("path", f.Substring(0, cut));
                xml.WriteAttributeString("filespec", f.Substring(cut));
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>A writer as VSS reports it after GatherWriterMetadata.</summary>
    public class CEqlVssWriterClass : IEqlVssWriter
    {
        readonly WriterDef m_def;

        internal CEqlVssWriterClass(WriterDef def)
        {
            m_def = def;
        }

        public string Name { get { return m_def.Name; } }
        public VSS_USAGE_TYPE UsageType { get { return m_def.Usage; } }
        public uint NumComponents { get { return (uint)m_def.Components.Count; } }
        public Guid WriterClassID { get { return m_def.ClassId; } }
        public Guid WriterInstanceID { get { return m_def.InstanceId; } }
        public uint BackupSchema { get { return m_def.Schema; } }
        public string MetadataXML { get { return m_def.MetadataXml(); } }

        public object GetComponent(uint index)
        {
            return new CEqlVssComponentClass(m_def.Components[(int)index]);
        }
    }

    /// <summary>A component of a writer's metadata.</summary>
    public class CEqlVssComponentClass : IEqlVssComponent
    {
        readonly ComponentDef m_def;

        internal CEqlVssComponentClass(ComponentDef def)
        {
            m_def = def;
        }

        public string ComponentName { get { return m_def.Name; } }
        public uint FileCount { get { return (uint)m_def.Files.Count; } }
        public uint DatabaseCount { get { return (uint)m_def.Databases.Count; } }
        public uint LogFileCount { get { return (uint)m_def.Logs.Count; } }
        public uint DependencyCount { get { return (uint)m_def.Dependencies.Count; } }
        public string LogicalPath { get { return m_def.LogicalPath; } }
        public int SelectableForBackup { get { return m_def.Selectable ? 1 : 0; } }
        /// <summary>
        /// This is always 1 in this stub, whatever the writer defines. VSS takes a component's
        /// selectable-for-restore flag from the writer's metadata.
        /// </summary>
        public int SelectableForRestore { get { return 1; } }
        public string GetFileName(uint index) { return m_def.Files[(int)index]; }
        public string GetDatabaseFileName(uint index) { return m_def.Databases[(int)index]; }
        public string GetLogFileName(uint index) { return m_def.Logs[(int)index]; }

        public string GetDependentComponentInfo(uint index, out Guid writerId, out string logicalPath)
        {
            string[] d = m_def.Dependencies[(int)index];
            writerId = new Guid(d[0]);
            logicalPath = d[1];
            return d[2];
        }
    }

    /// <summary>Reads a writer metadata document (as kept in a backup document's comment).</summary>
    public class CSolbemexVssEWMClass
    {
        List<XmlElement> m_components = new List<XmlElement>();

        public void InitializeXML(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml.Trim());
            m_components.Clear();
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node is XmlElement && (node.Name == "DATABASE" || node.Name == "FILE_GROUP"))
                {
                    m_components.Add((XmlElement)node);
                }
            }
        }

        public uint NumComponents
        {
            get { return (uint)m_components.Count; }
        }

        public string GetComponentInfo(uint component, out uint files, out uint databases, out uint logs, out uint dependencies, out string logicalPath)
        {
            XmlElement c = m_components[(int)component];
            files = (uint)c.GetElementsByTagName("FILE_LIST").Count;
            databases = (uint)c.GetElementsByTagName("DATABASE_FILES").Count;
            logs = (uint)c.GetElementsByTagName("DATABASE_LOGFILES").Count;
            dependencies = (uint)c.GetElementsByTagName("DEPENDENCY").Count;
            logicalPath = c.GetAttribute("logicalPath");
            return c.GetAttribute("componentName");
        }

        public string GetComponentFile(EQL_WM_FILE_TYPE type, uint component, uint file)
        {
            string element = (type == EQL_WM_FILE_TYPE.FILE_TYPE_DB_FILE) ? "DATABASE_FILES"
                : (type == EQL_WM_FILE_TYPE.FILE_TYPE_LOG_FILE) ? "DATABASE_LOGFILES" : "FILE_LIST";
            XmlElement f = (XmlElement)m_components[(int)component].GetElementsByTagName(element)[(int)file];
            return f.GetAttribute("path") + f.GetAttribute("filespec");
        }

        public string GetDependentCompInfo(uint component, uint dependency, out string logicalPath, out Guid writerId)
        {
            XmlElement d = (XmlElement)m_components[(int)component].GetElementsByTagName("DEPENDENCY")[(int)dependency];
            logicalPath = d.GetAttribute("logicalPath");
            writerId = new Guid(d.GetAttribute("writerId"));
            return d.GetAttribute("componentName");
        }
    }
}
