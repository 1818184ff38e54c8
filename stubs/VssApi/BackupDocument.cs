// Stand-in for the storage vendor's VSS requestor interop: the backup components document that
// SaveAsXML writes and InitializeForRestore / InitializeForImport read (VSS style):
//   BACKUP_COMPONENTS (bootableSystemStateBackup, selectComponents, backupType, partialFileSupport)
//     WRITER_COMPONENTS (instanceId, writerId) / COMPONENT (logicalPath, componentName, componentType, backupSucceeded)
//     SNAPSHOT_SET_DESCRIPTION (snapshotSetId, originalCount)
//       SNAPSHOT_DESCRIPTION (snapshotId, providerId, snapshotAttributes, originatingMachine, serviceMachine,
//                             originalVolumeName, [exposedName], [exposedPath], timestamp)
//         LUN_MAPPING / SOURCE_LUN / LUN_INFORMATION (deviceIdentification = base64 of the volume's id)
//                     / DESTINATION_LUN / LUN_INFORMATION (deviceIdentification = base64 of the snapshot's id)
// No XML declaration: the snap-in puts comments in front of the document.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace Interop.SolbemexVssApi
{
    internal class DocComponent
    {
        public string LogicalPath = "";
        public string Name;
        public uint Type;
        public bool Succeeded;
    }

    internal class DocWriter
    {
        public Guid InstanceId;
        public Guid ClassId;
        public List<DocComponent> Components = new List<DocComponent>();
    }

    internal class DocSnapshot
    {
        public Guid Id;
        public Guid Provider;
        public int Attributes;
        public string Machine;
        public string ServiceMachine;
        public string OriginalVolume;
        public string ExposedName;
        public string ExposedPath;
        public long Timestamp;
        public string SourceId;
        public string DestinationId;
    }

    internal class BackupDocument
    {
        public bool Bootable;
        public bool SelectComponents;
        public bool PartialFileSupport;
        public string BackupType = "undefined";
        public List<DocWriter> Writers = new List<DocWriter>();
        public Guid SetId = Guid.Empty;
        public List<DocSnapshot> Snapshots = new List<DocSnapshot>();

        /// <summary>The backup type as the document spells it ("full", "copy", ...).</summary>
        internal static string TypeName(_VSS_BACKUP_TYPE type)
        {
            return type.ToString().Substring("VSS_BT_".Length).ToLowerInvariant();
        }

        /// <summary>Takes the current state of each snapshot from the array records.</summary>
        internal void Refresh()
        {
            List<SnapRecord> records = SnapRecord.All();
            foreach (DocSnapshot d in Snapshots)
            {
                SnapRecord r = SnapRecord.ById(records, d.Id);
                if (r != null)
                {
                    d.Attributes = r.CurrentAttributes;
                    d.ExposedName = (r.ExposedName.Length > 0) ? r.ExposedName : null;
                    d.ExposedPath = (r.ExposedName.Length > 0 && r.ExposedRemotely) ? r.ExposedName : null;
                    d.DestinationId = r.DeviceId;
                }
            }
        }

        internal string ToXml()
        {
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            XmlTextWriter xml = new XmlTextWriter(text);
            xml.Formatting = Formatting.Indented;
            xml.WriteStartElement("BACKUP_COMPONENTS");
            xml.WriteAttributeString("version", "1.2");
            xml.WriteAttributeString("bootableSystemStateBackup", Bootable ? "yes" : "no");
            xml.WriteAttributeString("selectComponents", SelectComponents ? "yes" : "no");
            xml.WriteAttributeString("backupType", BackupType);
            xml.WriteAttributeString("partialFileSupport", PartialFileSupport ? "yes" : "no");
            foreach (DocWriter w in Writers)
            {
                xml.WriteStartElement("WRITER_COMPONENTS");
                xml.WriteAttributeString("instanceId", w.InstanceId.ToString("B"));
                xml.WriteAttributeString("writerId", w.ClassId.ToString("B"));
                foreach (DocComponent c in w.Components)
                {
                    xml.WriteStartElement("COMPONENT");
                    xml.WriteAttributeString("logicalPath", c.LogicalPath ?? "");
                    xml.WriteAttributeString("componentName", c.Name);
                    xml.WriteAttributeString("componentType", (c.Type == 1) ? "database" : (c.Type == 2) ? "filegroup" : c.Type.ToString());
                    xml.WriteAttributeString("backupSucceeded", c.Succeeded ? "yes" : "no");
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
            if (SetId != Guid.Empty)
            {
                xml.WriteStartElement("SNAPSHOT_SET_DESCRIPTION");
                xml.WriteAttributeString("snapshotSetId", SetId.ToString("B"));
                xml.WriteAttributeString("originalCount", Snapshots.Count.ToString());
                foreach (DocSnapshot s in Snapshots)
                {
                    xml.WriteStartElement("SNAPSHOT_DESCRIPTION");
                    xml.WriteAttributeString("snapshotId", s.Id.ToString("B"));
                    xml.WriteAttributeString("providerId", s.Provider.ToString("B"));
                    xml.WriteAttributeString("snapshotAttributes", s.Attributes.ToString());
                    xml.WriteAttributeString("originatingMachine", s.Machine);
                    xml.WriteAttributeString("serviceMachine", s.ServiceMachine);
                    xml.WriteAttributeString("originalVolumeName", s.OriginalVolume);
                    if (s.ExposedName != null) xml.WriteAttributeString("exposedName", s.ExposedName);
                    if (s.ExposedPath != null) xml.WriteAttributeString("exposedPath", s.ExposedPath);
                    xml.WriteAttributeString("timestamp", s.Timestamp.ToString());
                    xml.WriteStartElement("LUN_MAPPING");
                    WriteLun(xml, "SOURCE_LUN", s.SourceId);
                    WriteLun(xml, "DESTINATION_LUN", s.DestinationId);
                    xml.WriteEndElement();
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
            xml.WriteEndElement();
            xml.Flush();
            return text.ToString();
        }

        static void WriteLun(XmlTextWriter xml, string element, string deviceId)
        {
            xml.WriteStartElement(element);
            xml.WriteStartElement("LUN_INFORMATION");
            xml.WriteAttributeString("deviceIdentification", Convert.ToBase64String(Encoding.ASCII.GetBytes(deviceId ?? "")));
            xml.WriteEndElement();
            xml.WriteEndElement();
        }

        internal static BackupDocument Parse(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // A malformed document throws XmlException here, or FormatException for a missing or
            // bad id or number, whereas VSS rejects it in InitializeForRestore with
            // VSS_E_INVALID_XML_DOCUMENT.
            doc.LoadXml(text);
            XmlElement root = doc.DocumentElement;
            BackupDocument b = new BackupDocument();
            b.Bootable = root.GetAttribute("bootableSystemStateBackup") == "yes";
            b.SelectComponents = root.GetAttribute("selectComponents") == "yes";
            b.PartialFileSupport = root.GetAttribute("partialFileSupport") == "yes";
            b.BackupType = root.GetAttribute("backupType");
            foreach (XmlElement w in root.GetElementsByTagName("WRITER_COMPONENTS"))
            {
                DocWriter writer = new DocWriter { InstanceId = new Guid(w.GetAttribute("instanceId")), ClassId = new Guid(w.GetAttribute("writerId")) };
                foreach (XmlElement c in w.GetElementsByTagName("COMPONENT"))
                {
                    string type = c.GetAttribute("componentType");
                    writer.Components.Add(new DocComponent
                    {
                        LogicalPath = c.GetAttribute("logicalPath"),
                        Name = c.GetAttribute("componentName"),
                        Type = (type == "database") ? 1u : (type == "filegroup") ? 2u : UInt32.Parse(type),
                        Succeeded = c.GetAttribute("backupSucceeded") == "yes"
                    });
                }
                b.Writers.Add(writer);
            }
            foreach (XmlElement set in root.GetElementsByTagName("SNAPSHOT_SET_DESCRIPTION"))
            {
                b.SetId = new Guid(set.GetAttribute("snapshotSetId"));
                foreach (XmlElement s in set.GetElementsByTagName("SNAPSHOT_DESCRIPTION"))
                {
                    DocSnapshot snap = new DocSnapshot();
                    snap.Id = new Guid(s.GetAttribute("snapshotId"));
                    snap.Provider = new Guid(s.GetAttribute("providerId"));
                    snap.Attributes = Int32.Parse(s.GetAttribute("snapshotAttributes"));
                    snap.Machine = s.GetAttribute("originatingMachine");
                    snap.ServiceMachine = s.GetAttribute("serviceMachine");
                    snap.OriginalVolume = s.GetAttribute("originalVolumeName");
                    snap.ExposedName = s.HasAttribute("exposedName") ? s.GetAttribute("exposedName") : null;
                    snap.ExposedPath = s.HasAttribute("exposedPath") ? s.GetAttribute("exposedPath") : null;
                    snap.Timestamp = Int64.Parse(s.GetAttribute("timestamp"));
                    snap.SourceId = LunId(s, "SOURCE_LUN");
                    snap.DestinationId = LunId(s, "DESTINATION_LUN");
                    b.Snapshots.Add(snap);
                }
            }
            return b;
        }

        static string LunId(XmlElement snapshot, string element)
        {
            foreach (XmlElement lun in snapshot.GetElementsByTagName(element))
            {
                foreach (XmlElement info in lun.GetElementsByTagName("LUN_INFORMATION"))
                {
                    return Encoding.ASCII.GetString(Convert.FromBase64String(info.GetAttribute("deviceIdentification")));
                }
            }
            return null;
        }
    }
}
