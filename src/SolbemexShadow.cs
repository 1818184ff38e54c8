/*
 * Represents one shadow copy set whose details come from an XML backup components document on
 * disk, and shows it as a node in the snap-in tree. The constructor reads the document and hands
 * it to ParseBackupDocument. ParseBackupDocument fills the writer, component, snapshot and
 * device-ID lists, takes extra data from XML comment nodes, and sends each snapshot through
 * AddSnapshot, which drops duplicates and keeps the import and expose counters in step. The parsed
 * source/destination device pairs drive the later checks, deletes and registry updates by index.
 * ImportShadow, the restore methods, DeleteShadow and BreakShadow wrap EqlRequestor calls in wait
 * dialogs and then rewrite, rename or delete the document file.
 */
using ValvoRa.Properties;
using Microsoft.ManagementConsole;
using Microsoft.Win32;
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Xml;

namespace ValvoRa
{
    /// <summary>
    /// Most state is held in public fields that ParseBackupDocument and AddSnapshot fill and that
    /// callers read directly, so re-parsing a document replaces what they see.
    /// </summary>
    public class SolbemexShadow : EqlObject
    {
        // state
        public bool m_loaded = false;
        /// <summary>
        /// The constructor sets this from the document file's last write time, and AddSnapshot then
        /// overwrites it with the timestamp of the last snapshot passed in; Name and Label both
        /// render it.
        /// </summary>
        public DateTime m_timestamp;
        /// <summary>
        /// Read from SNAPSHOT_SET_DESCRIPTION and overwritten by every AddSnapshot call. ObjectId
        /// wraps it, and ImportShadow uses it to name the imported document file.
        /// </summary>
        public Guid m_snapshotSetId;
        /// <summary>
        /// If neither the caller nor the document supplies a value, this falls back to the
        /// unknown-collection label. ImportShadow uses it as the subfolder name under the backup
        /// document folder.
        /// </summary>
        public string m_objectId;
        /// <summary>
        /// Null means there is no file, and every file operation below checks for null first. After
        /// ImportShadow this path ends in ".imported", which ImageIndex uses to choose the imported
        /// icons.
        /// </summary>
        public string m_documentPath;

        // xml
        private ArrayList m_writers = new ArrayList();
        /// <summary>
        /// Taken from the originalCount attribute. IsInvalidSnapshot treats zero or less as a
        /// document without devices.
        /// </summary>
        public int m_volumeCount;
        /// <summary>
        /// AddSnapshot raises this and m_exposedSnaps from each snapshot's flags, and Imported
        /// compares this count with m_snapshots.Count.
        /// </summary>
        public int m_importedSnaps;
        public int m_exposedSnaps;
        /// <summary>
        /// Filled in document order by SetNextVolID and SetNextSnapID. Index n pairs the nth
        /// SOURCE_LUN ID with the nth DESTINATION_LUN ID, and every loop over device indices relies
        /// on that pairing.
        /// </summary>
        public DeviceIDsInBackupDoc m_devices = new DeviceIDsInBackupDoc();

        public bool m_bootableSystemState;
        public bool m_selectComponents;
        public Interop.SolbemexVssApi._VSS_BACKUP_TYPE m_backupType;
        /// <summary>
        /// Stays VSS_CT_COPY until AddSnapshot copies the shadow type of a snapshot into it. A set
        /// with no snapshots therefore keeps the copy type.
        /// </summary>
        public Interop.SolbemexVssApi._VSS_SHADOW_TYPE m_shadowType = Interop.SolbemexVssApi._VSS_SHADOW_TYPE.VSS_CT_COPY;
        /// <summary>
        /// Once a comment node marks the set as a replica, this value is never overwritten:
        /// AddSnapshot pushes the replica type down onto each snapshot instead of copying the
        /// snapshot's type up.
        /// </summary>
        public Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE m_snapshotType;
        public bool m_partialFileSupport;
        public string m_originatingMachine;
        /// <summary>
        /// Like the timestamp and the shadow type, this reflects the last snapshot given to
        /// AddSnapshot.
        /// </summary>
        public bool m_consistent = false;

        // snapshot state
        public bool m_broken = false;
        public bool m_unknown = false;

        /// <summary>
        /// SolbemexSnapshot entries. AddSnapshot keeps them unique by ObjectId.
        /// </summary>
        public ArrayList m_snapshots = new ArrayList();
        /// <summary>
        /// Components the requestor could resolve by name. m_missingComponents holds the names that
        /// could not be resolved.
        /// </summary>
        public ArrayList m_components = new ArrayList();
        public ArrayList m_missingComponents = new ArrayList();
        /// <summary>
        /// WMComponent entries built from a writer metadata comment. After parsing, only those
        /// whose names appear in m_components or m_missingComponents are kept.
        /// </summary>
        public ArrayList m_writerComponents = new ArrayList();
        public ArrayList m_volMappings = new ArrayList();
        public DOCInfo m_docInfo = new DOCInfo();

        /// <summary>
        /// Every comment node of the last parse, each preceded by CRLF and wrapped in the begin and
        /// end tags. ImportShadow puts this text in front of the imported document so the comments
        /// are kept.
        /// </summary>
        public string m_commentNodesString = "";

        //
        // Constructor for existing shadows.
        //
        public SolbemexShadow(string objectId, string documentPath)
        {
            // A null documentPath skips parsing, which leaves every list empty and the timestamp
            // at its default value.
            m_objectId = objectId;
            m_documentPath = documentPath;
            m_importedSnaps = 0;
            m_exposedSnaps = 0;

            if (m_documentPath != null)
            {
                // Reading and parsing sit outside the try, so a missing file or malformed XML
                // propagates out of the constructor. Only the timestamp lookup and the object ID
                // fallback are guarded.
                string documentText = EqlUtil.ReadDocument(documentPath);
                ParseBackupDocument(documentText);

                try
                {
                    m_timestamp = File.GetLastWriteTime(m_documentPath);

                    if (m_objectId == null)
                    {
                        // m_docInfo is filled during the parse above from a doc info comment node,
                        // so this fallback works only after parsing.
                        m_objectId =  m_docInfo.m_objectID;
                    }
                }
                catch (System.Exception e)
                {
                    EqlUtil.DebugMessage("SolbemexShadow > Exception caught. " + e);
                }
            }

            if (m_objectId == null)
            {
                m_objectId = ValvoRa.Properties.Resources.LBL_UNKNOWN_COLL;
            }

        }

        // destructor, needed to free resources used by this class
        ~SolbemexShadow()
        {
            // Runs when the finalizer runs and empties the collections, then drops the device
            // table.
            m_missingComponents.Clear();
            m_writerComponents.Clear();
            m_volMappings.Clear();
            m_writers.Clear();
            m_snapshots.Clear();
            m_components.Clear();
            m_devices = null;
        }

        //
        // Read only variables.
        //
        public override string Name
        {
            get
            {
                // DateTime.ToString uses the current culture, so the text shown for the node
                // depends on the machine's locale.
                return m_timestamp.ToString();
            }
        }

        public override string Label
        {
            get
            {
                return m_timestamp.ToString();
            }
        }

        public override int ImageIndex
        {
            get
            {
                // The snapshot type is checked first, and the shadow type only for sets that are
                // neither clone nor replica. For example, a replica set whose path ImportShadow
                // renamed to end in ".imported" shows replicaimp16. Transportable and plex sets
                // have no imported variant, and any other combination shows question16.
                if (m_snapshotType == Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_SNAPSHOT_TYPE_CLONE)
                {
                    if (m_documentPath != null && m_documentPath.EndsWith(".imported"))
                        return (int)ICONS.pleximp16;
                    else
                        return (int)ICONS.volume32;
                }
                else if (m_snapshotType == Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
                {
                    if (m_documentPath != null && m_documentPath.EndsWith(".imported"))
                        return (int)ICONS.replicaimp16;
                    else
                        return (int)ICONS.replicaset32;
                }
                else if (m_shadowType == Interop.SolbemexVssApi._VSS_SHADOW_TYPE.VSS_CT_TRANSPORTABLE)
                {
                    return (int)ICONS.cabinet16;
                }
                else if (m_shadowType == Interop.SolbemexVssApi._VSS_SHADOW_TYPE.VSS_CT_PLEX)
                {
                    return (int)ICONS.tempsnapshot16;
                }
                else if (m_shadowType == Interop.SolbemexVssApi._VSS_SHADOW_TYPE.VSS_CT_COPY)
                {
                    if (m_documentPath != null && m_documentPath.EndsWith(".imported"))
                        return (int)ICONS.transportimp16;
                    else
                        return (int)ICONS.snapshot32;
                }

                return (int)ICONS.question16;
            }
        }

        public override String ObjectId
        {
            get
            {
                // Built from the set GUID, not from m_objectId. Guid.ToString gives the hyphenated
                // form without braces, so the braces come only from the literals.
                return "SnapshotSet{" + m_snapshotSetId.ToString() + "}";
            }
        }

        public bool Loaded
        {
            get
            {
                // Becomes true only when ParseBackupDocument reaches its end without throwing.
                // IsInvalidSnapshot uses it to parse on demand.
                return m_loaded;
            }
        }

        public bool Imported
        {
            get
            {
                //
                // For temporary snapshots the number of imported snaps will be 0.
                //
                if ((m_shadowType != Interop.SolbemexVssApi._VSS_SHADOW_TYPE.VSS_CT_COPY) ||
                    (m_importedSnaps > 0 && m_importedSnaps == m_snapshots.Count))
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsSQLShadow()
        {
            // Delegates each writer ID to EqlRequestor.IsSQLWriter and stops at the first match.
            // Any exception is logged and reported as false.
            try
            {
                bool isSQLShadow = false;

                if (m_writers != null && m_writers.Count > 0)
                {
                    foreach (Guid writerId in m_writers)
                    {
                        if (EqlRequestor.IsSQLWriter(writerId) == true)
                        {
                            isSQLShadow = true;
                            break;
                        }
                    }
                }

                return isSQLShadow;
            }
            catch (System.Exception e)
            {
                EqlUtil.DebugMessage("IsSQLShadow > Exception caught. " + e);
                return false;
            }
        }

        public bool IsSQL2000Shadow()
        {
            try
            {
                bool isSQL2000Shadow = false;

                if (m_writers != null && m_writers.Count > 0)
                {
                    foreach (Guid writerId in m_writers)
                    {
                        // Compares each non-empty writer ID with the requestor's SQL2000Writer ID,
                        // and stops at the first match.
                        if ((writerId.Equals(Guid.Empty) == false) &&
                            (writerId.Equals(EqlRequestor.SQL2000Writer) == true))
                        {
                            isSQL2000Shadow = true;
                            break;
                        }
                    }
                }

                return isSQL2000Shadow;
            }
            catch (System.Exception e)
            {
                EqlUtil.DebugMessage("IsSQL2000Shadow > Exception caught. " + e);
                return false;
            }
        }

        public bool IsSQL2005Shadow()
        {
            try
            {
                bool isSQL2005Shadow = false;

                if (m_writers != null && m_writers.Count > 0)
                {
                    foreach (Guid writerId in m_writers)
                    {
                        // Same scan as IsSQL2000Shadow, but against SQL2005Writer.
                        // RestoreComponent uses both checks to decide which SQL service must be
                        // running.
                        if ((writerId.Equals(Guid.Empty) == false) &&
                            (writerId.Equals(EqlRequestor.SQL2005Writer) == true))
                        {
                            isSQL2005Shadow = true;
                            break;
                        }
                    }
                }

                return isSQL2005Shadow;
            }
            catch (System.Exception e)
            {
                EqlUtil.DebugMessage("IsSQL2005Shadow > Exception caught. " + e);
                return false;
            }
        }

        private SolbemexSnapshot FindSnapshotInternal(Guid snapshotId)
        {
            // Linear search by snapshot ID that returns null when nothing matches. Because
            // ParseBackupDocument clears m_snapshots first, during a parse it can only find
            // repeats within the same document.
            SolbemexSnapshot snapshot = null;

            foreach (SolbemexSnapshot snap in m_snapshots)
            {
                if (snap.m_properties.m_SnapshotId.Equals(snapshotId) == true)
                {
                    EqlUtil.DebugMessage("FindSnapshotInternal > Found same shadow copy. " +
                                            snap.m_properties.m_SnapshotId.ToString());
                    snapshot = snap;
                    break;
                }
            }
            return snapshot;
        }

        public string GetSnapshotVolumeName(int snapIndex)
        {
            // Walks the list in order and returns the original volume of entry snapIndex. Any
            // index outside 0..Count-1, including negative ones, gives "". A snapshot replaced by
            // AddSnapshot moves to the end of the list, which changes its index.
            int i = 0;
            foreach (SolbemexSnapshot snapshot in m_snapshots)
            {
                if (snapIndex == i)
                {
                    return snapshot.OriginalVolume;
                }
                i++;
            }
            return "";
        }

        public WMComponent FindWriterComponent(string componentName)
        {
            foreach (WMComponent comp in m_writerComponents)
            {
                // This match is exact and case-sensitive, unlike the case-insensitive pruning in
                // ParseBackupDocument.
                if (comp.m_strName.Equals(componentName) == true)
                {
                    return comp;
                }
            }
            return null;
        }

        public SolbemexSnapshot FindVolumeSnapshot(string volumeName)
        {
            foreach (SolbemexSnapshot snap in m_snapshots)
            {
                // Case-sensitive match on the original volume name. RestoreComponent uses it to
                // find which live components sit on volumes of this set.
                if (snap.m_properties.m_pwszOriginalVolumeName.Equals(volumeName) == true)
                {
                    return snap;
                }
            }
            return null;
        }

        public void AddSnapshot(SolbemexSnapshot snapshot)
        {
            Boolean addSnapshot = true;
            // The set-level broken flag is copied onto the snapshot whether or not it ends up
            // stored.
            snapshot.m_broken = m_broken;

            foreach (SolbemexSnapshot snap in m_snapshots)
            {
                // For a duplicate ObjectId the incoming snapshot is dropped, unless the stored one
                // has no device object and the new one does; in that case the new one replaces the
                // old. The counters rise only for a flag the new snapshot has and the old one
                // lacked.
                if (snap.ObjectId.Equals(snapshot.ObjectId))
                {
                    EqlUtil.DebugMessage("AddSnapshot > Duplicate snapshot exists. " + snapshot.ObjectId);
                    addSnapshot = false;
                    if (snap.m_properties.m_pwszSnapshotDeviceObject == null &&
                        snapshot.m_properties.m_pwszSnapshotDeviceObject != null)
                    {
                        EqlUtil.DebugMessage("AddSnapshot > Replacing old snapshot with new one");
                        m_snapshots.Remove(snap);
                        m_snapshots.Add(snapshot);

                        if (snapshot.m_imported == true && snap.m_imported == false)
                        {
                            EqlUtil.DebugMessage("AddSnapshot > Updating import count");
                            m_importedSnaps++;
                        }

                        if (snapshot.m_exposed == true && snap.m_exposed == false)
                        {
                            EqlUtil.DebugMessage("AddSnapshot > Updating expose count.");
                            m_exposedSnaps++;
                        }
                        // The list was changed inside the foreach, so the loop must stop here;
                        // advancing the enumerator after Remove/Add would throw
                        // InvalidOperationException.
                        break;
                    }
                }
            }

            if (addSnapshot == true)
            {
                m_snapshots.Add(snapshot);
                if (snapshot.m_imported == true) m_importedSnaps++;
                if (snapshot.m_exposed == true) m_exposedSnaps++;
            }

            // These set-level fields are taken from the snapshot passed in even when it was a
            // dropped duplicate, so they always mirror the most recent call.
            m_snapshotSetId = snapshot.m_properties.m_SnapshotSetId;
            m_originatingMachine = snapshot.m_properties.m_pwszOriginatingMachine;
            m_timestamp = snapshot.m_timestamp;
            m_shadowType = snapshot.m_shadowType;
            m_consistent = snapshot.m_consistent;

            // The replica type is sticky: when set on the set it is forced onto the snapshot, and
            // otherwise the set adopts the snapshot's type.
            if (m_snapshotType == Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
            {
                snapshot.m_snapshotType = Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA;
            }
            else
            {
                m_snapshotType = snapshot.m_snapshotType;
            }
        }

        public void ParseBackupDocument(string documentText)
        {
            TextReader sr = new StringReader(documentText);
            // Forward-only reader. A null XmlResolver stops the reader from fetching external DTDs
            // or entities named in the document.
            XmlTextReader backupDocument = new XmlTextReader(sr);
            backupDocument.WhitespaceHandling = WhitespaceHandling.None;
            backupDocument.XmlResolver = null;
            // Both buffers are reused for every LUN. ReadContentAsBase64 below asks for up to 240
            // bytes at offset 0, so s_Page83ArraySize must be at least 240 or that call throws
            // ArgumentOutOfRangeException.
            byte[] srcID = new byte[EqlSettings.s_Page83ArraySize];
            byte[] dstID = new byte[EqlSettings.s_Page83ArraySize];
            int bytesRead;

            // Clears accumulated state so a second parse, such as the one after an import, starts
            // over. m_snapshotType and m_snapshotSetId are not reset here, so values from an
            // earlier parse stay until the document sets them again.
            m_components.Clear();
            m_missingComponents.Clear();
            m_writerComponents.Clear();
            m_volMappings.Clear();
            m_snapshots.Clear();
            m_writers.Clear();
            m_devices.SetDeviceIDCnt(0);
            m_importedSnaps = 0;
            m_exposedSnaps = 0;
            m_commentNodesString = "";

            while (backupDocument.Read())
            {
                if (backupDocument.NodeType == XmlNodeType.Element)
                {
                    switch (backupDocument.Name)
                    {
                        case "BACKUP_COMPONENTS":
                            // Both flags default to true when the attribute is absent.
                            m_bootableSystemState = EqlUtil.ReadXmlAttribute(backupDocument,
                                "bootableSystemStateBackup", true);
                            m_selectComponents = EqlUtil.ReadXmlAttribute(backupDocument,
                                "selectComponents", true);
                            {
                                String backupTypeIn = backupDocument.GetAttribute("backupType");
                                // If backupType is absent the configured default is used.
                                // Otherwise the string is mapped by EQL_VSS_BACKUP_TYPE_INFO.
                                if (backupTypeIn == null)
                                {
                                    m_backupType = EqlSettings.s_defaultBackupType;
                                }
                                else
                                {
                                    m_backupType = EQL_VSS_BACKUP_TYPE_INFO.GetVSSBackupType(backupTypeIn);
                                }
                            }
                            m_partialFileSupport = EqlUtil.ReadXmlAttribute(backupDocument,
                                "partialFileSupport", EqlSettings.s_defaultPartialFileSupport);
                            break;
                        case "SNAPSHOT_SET_DESCRIPTION":
                            {
                                // There is no try around the read loop, so a missing or malformed
                                // snapshotSetId or originalCount makes the Guid constructor or
                                // Int32.Parse throw out of the whole parse, and m_loaded stays
                                // false.
                                m_snapshotSetId = new Guid(backupDocument.GetAttribute("snapshotSetId"));
                                m_volumeCount = Int32.Parse(backupDocument.GetAttribute("originalCount"));
                                m_devices.SetDeviceIDCnt(m_volumeCount);
                            }
                            break;

                        case "WRITER_COMPONENTS":
                            {
                                Guid writerId = new Guid(backupDocument.GetAttribute("writerId"));
                                // ArrayList.Contains compares boxed GUIDs by value, so a writer
                                // that appears in several WRITER_COMPONENTS elements is stored
                                // once.
                                if (!m_writers.Contains(writerId))
                                {
                                    m_writers.Add(writerId);
                                }
                            }
                            break;

                        case "COMPONENT":
                            {
                                string componentName = backupDocument.GetAttribute("componentName");
                                // A name the requestor cannot resolve is kept as a string, so the
                                // pruning step after the loop still keeps that component's writer
                                // metadata.
                                EqlComponent comp = EqlRequestor.FindComponent(componentName);
                                if (comp != null)
                                {
                                    m_components.Add(comp);
                                }
                                else
                                {
                                    m_missingComponents.Add(componentName);
                                }
                            }
                            break;
                        case "SNAPSHOT_DESCRIPTION":
                            {
                                Interop.SolbemexVssApi._VSS_SNAPSHOT_PROP snapProperties = new Interop.SolbemexVssApi._VSS_SNAPSHOT_PROP();
                                // The set ID comes from the field, not from this element.
                                // SNAPSHOT_SET_DESCRIPTION must come earlier in the document, or
                                // the snapshot gets whatever ID the field held before.
                                snapProperties.m_SnapshotSetId = m_snapshotSetId;
                                snapProperties.m_SnapshotId =
                                    new Guid(backupDocument.GetAttribute("snapshotId"));
                                snapProperties.m_ProviderId = new Guid(backupDocument.GetAttribute("providerId"));
                                snapProperties.m_pwszOriginatingMachine =
                                    backupDocument.GetAttribute("originatingMachine");
                                snapProperties.m_pwszOriginalVolumeName =
                                    backupDocument.GetAttribute("originalVolumeName");
                                snapProperties.m_pwszServiceMachine =
                                    backupDocument.GetAttribute("serviceMachine");
                                snapProperties.m_pwszExposedName =
                                    backupDocument.GetAttribute("exposedName");
                                snapProperties.m_pwszExposedPath =
                                    backupDocument.GetAttribute("exposedPath");
                                // Int32.Parse and Int64.Parse throw when an attribute is missing
                                // or is not a number, which ends the parse the same way as above.
                                snapProperties.m_lSnapshotAttributes =
                                    Int32.Parse(backupDocument.GetAttribute("snapshotAttributes"));
                                snapProperties.m_tsCreationTimestamp =
                                    Int64.Parse(backupDocument.GetAttribute("timestamp"));

                                // A snapshot ID already seen in this document is skipped. The
                                // replica type is applied only if a replica comment came earlier;
                                // otherwise AddSnapshot decides the type from the set's current
                                // value.
                                if (this.FindSnapshotInternal(snapProperties.m_SnapshotId) == null)
                                {
                                    SolbemexSnapshot snapshot = new SolbemexSnapshot(snapProperties);
                                    if (m_snapshotType == Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
                                    {
                                        snapshot.m_snapshotType = Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA;
                                    }

                                    this.AddSnapshot(snapshot);
                                }

                                // Updated even for a skipped duplicate, so it reflects the last
                                // SNAPSHOT_DESCRIPTION element in the document.
                                m_originatingMachine = snapProperties.m_pwszOriginatingMachine;
                            }

                            break;
                        case "SOURCE_LUN":
                            {
                                // Moves to the next node, positions on its deviceIdentification
                                // attribute and decodes the Base64 value into srcID. Only
                                // bytesRead bytes are meaningful, so that length is passed along
                                // with the buffer.
                                backupDocument.Read();
                                backupDocument.MoveToAttribute("deviceIdentification");
                                bytesRead = backupDocument.ReadContentAsBase64(srcID, 0, 240);
                                m_devices.SetNextVolID(srcID, bytesRead);
                            }
                            break;
                        case "DESTINATION_LUN":
                            {
                                backupDocument.Read();
                                backupDocument.MoveToAttribute("deviceIdentification");
                                // Same decoding as for SOURCE_LUN. The nth destination ID stored
                                // here pairs with the nth source ID at device index n.
                                bytesRead = backupDocument.ReadContentAsBase64(dstID, 0, 240);
                                m_devices.SetNextSnapID(dstID, bytesRead);
                            }
                            break;
                    }
                }
                else if (backupDocument.NodeType == XmlNodeType.Comment)
                {
                    // Every comment is kept, including the ones ignored below, so ImportShadow can
                    // carry all of them into the new document.
                    m_commentNodesString = m_commentNodesString + "\r\n" +
                                ValvoRa.Properties.InternalResources.TAG_COMMENT_BEGIN +
                                backupDocument.Value +
                                ValvoRa.Properties.InternalResources.TAG_COMMENT_END;

                    // The tags are tested in this order, so a comment holding the replica tag and
                    // any other tag only marks the set as a replica.
                    if (backupDocument.Value.Contains(ValvoRa.Properties.InternalResources.TAG_REPLICA))
                    {
                        m_snapshotType = Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA;
                    }
                    else if (backupDocument.Value.Contains(ValvoRa.Properties.InternalResources.TAG_WRITER_METADATA_BEGIN))
                    {
                        try
                        {
                            // Writer metadata is parsed through the COM class. A failure is only
                            // logged, which can leave m_writerComponents holding part of the
                            // components while the document parse continues.
                            Interop.SolbemexVssApi.CSolbemexVssEWMClass ewmClass = new Interop.SolbemexVssApi.CSolbemexVssEWMClass();
                            ewmClass.InitializeXML(backupDocument.Value);
                            uint numComponents = ewmClass.NumComponents;
                            for (uint i = 0; i < numComponents; i++)
                            {
                                WMComponent wmComp = new WMComponent();
                                WMComponent.Create(ref ewmClass, i, ref wmComp);
                                m_writerComponents.Add(wmComp);
                            }
                        }
                        catch (System.Exception e)
                        {
                            EqlUtil.DebugMessage("ParseBackupDoc > Unable to parse writer metadata info. Exception: " + e);
                        }
                    }
                    else if (backupDocument.Value.Contains(ValvoRa.Properties.InternalResources.TAG_VSS_VOL_MAPPING_BEGIN))
                    {
                        // Unlike the writer metadata branch, this has no try, so a mapping comment
                        // that EqlVolMapping rejects ends the parse.
                        EqlVolMapping volMapping = new EqlVolMapping(backupDocument.Value);
                        m_volMappings.Add(volMapping);
                    }
                    else if (backupDocument.Value.Contains(ValvoRa.Properties.InternalResources.TAG_DOC_INFO_BEGIN))
                    {
                        m_docInfo.Initialize(backupDocument.Value);
                    }
                    else
                    {
                        EqlUtil.DebugMessage("ParseBackupDoc > Comment node ignored : " + backupDocument.Value);
                    }
                }
            }

            backupDocument.Close();
            // Reached only when the read loop finishes without an exception, so Loaded means a
            // complete parse.
            this.m_loaded = true;

            //
            // Remove extra components written during writer metadata
            // gathering.
            try
            {
                // Keeps a writer component only if its name matches, ignoring case, a resolved
                // component or a missing component name. For example, metadata listing A, B and C
                // with COMPONENT elements A and c keeps A and C and removes B.
                for (int i = 0; i < m_writerComponents.Count; i++)
                {
                    WMComponent wmComponent = (WMComponent)m_writerComponents[i];
                    bool bComponentValid = false;
                    foreach (EqlComponent comp in m_components)
                    {
                        if (comp.m_name.Equals(wmComponent.m_strName,StringComparison.OrdinalIgnoreCase) == true)
                        {
                            bComponentValid = true;
                            break;
                        }
                    }

                    if (!bComponentValid)
                    {
                        foreach (string comp in m_missingComponents)
                        {
                            if (comp.Equals(wmComponent.m_strName, StringComparison.OrdinalIgnoreCase) == true)
                            {
                                bComponentValid = true;
                                break;
                            }
                        }
                    }

                    if (!bComponentValid)
                    {
                        m_writerComponents.RemoveAt(i);
                        // RemoveAt shifts the next entry into slot i, so i is stepped back to
                        // examine that entry on the next pass.
                        i--;
                    }
                }
            }
            catch (System.Exception e)
            {
                EqlUtil.DebugMessage("ParseBackupDoc > Exception caugh with removing extra components." + e);
            }
        }

        //
        // This function is to find out if the snapshot is invalid.
        //
        public bool IsInvalidSnapshot(ref Interop.SolbemexVssApi.EQL_SNAPSHOT_STATUS snapStatus)
        {
            bool isInvalidSnapshot = false;

            try
            {
                // Parses on demand when the document has not been loaded yet. A read or parse
                // failure falls into the catch below and is reported as NOT_LOADED and invalid.
                if (this.Loaded == false && m_documentPath != null)
                {
                    EqlUtil.DebugMessage("IsValidSnapshot > Parsing backup document");
                    string documentText = EqlUtil.ReadDocument(m_documentPath);
                    this.ParseBackupDocument(documentText);
                }

                // A document without an originalCount greater than zero cannot be checked, so it
                // is reported as NOT_LOADED and invalid without calling the array.
                if (m_devices == null || m_volumeCount <= 0)
                {
                    EqlUtil.DebugMessage("IsValidSnapshot > No devices in the backup document " +
                        ((m_documentPath == null) ? "<path is missing>" : m_documentPath));
                    snapStatus = Interop.SolbemexVssApi.EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_NOT_LOADED;
                    return true;
                }

                Boolean snapshotAvailable = true;

                // Each source/destination pair is checked through s_vssBackup.SnapshotCheck. For
                // example, statuses OK, DELETED, NOT_AVAILABLE leave snapStatus at DELETED and
                // return true. When every device is available, snapStatus holds the last device's
                // status and the method returns false.
                for (int count = 0; count < m_devices.GetDeviceIDCnt(); count++)
                {
                    byte[] volID = m_devices.GetVolID(count);
                    byte[] snapID = m_devices.GetSnapID(count);
                    uint iuVolSize = Convert.ToUInt32(volID.Length);
                    uint iuSnapSize = Convert.ToUInt32(snapID.Length);
                    Interop.SolbemexVssApi.EQL_SNAPSHOT_STATUS status = EqlRequestor.s_vssBackup.SnapshotCheck(volID, iuVolSize, snapID, iuSnapSize);
                    // Once a device is unavailable, its status is the one reported.
                    if (snapshotAvailable == true)
                        snapStatus = status;
                    if ((status == Interop.SolbemexVssApi.EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_NOT_LOADED) ||
                        (status == Interop.SolbemexVssApi.EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_NOT_AVAILABLE) ||
                        (status == Interop.SolbemexVssApi.EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_DELETED))
                    {
                        snapshotAvailable = false;
                    }

                    EqlUtil.DebugMessage("IsValidSnapshot > Status " + status+ " - " +
                        ((m_documentPath == null) ? "<path is missing>" : m_documentPath));
                }

                // When the device table is empty but m_volumeCount is positive, the loop does not
                // run, snapStatus is left unchanged and the set counts as valid.
                if (snapshotAvailable == true)
                {
                    return false;
                }

                EqlUtil.DebugMessage("IsValidSnapshot > Invalid backup document. ");
                return true;
            }
            catch (System.Exception e)
            {
                EqlUtil.DebugMessage("IsValidSnapshot > Exception caught. " + e.ToString());
                snapStatus = Interop.SolbemexVssApi.EQL_SNAPSHOT_STATUS.SOLBEMEX_SNAPSHOT_STATUS_NOT_LOADED;
                isInvalidSnapshot = true;
            }
            return isInvalidSnapshot;
        }

        public void ImportShadow(bool bShowUI)
        {
            EqlUtil.DebugMessage("ImportShadow > Called.");
            // The loop runs once on success and runs again only after the user enters credentials
            // in the CHAP dialog following a login failure.
            while (true)
            {
                SolbemexWaitDialog waitDialog = null;

                if (bShowUI == true)
                {
                    waitDialog = new SolbemexWaitDialog(ValvoRa.Properties.Resources.TITLE_IMPORT_COPY_SET);
                }

                // CreateSubKey opens the key under HKEY_LOCAL_MACHINE or creates it. The
                // last-failed values are cleared before each attempt, so any value found after a
                // failure was written during this attempt.
                RegistryKey rootKey = Registry.LocalMachine.CreateSubKey(EqlSettings.s_chapRegistryKey);
                //
                // Delete the key to avoid the popup from previous failed operation. 
                //
                rootKey.DeleteValue(ValvoRa.Properties.InternalResources.REG_VAL_LAST_FAILD_GRP, false);
                rootKey.DeleteValue(ValvoRa.Properties.InternalResources.REG_VAL_LAST_FAILD_SNAP, false);

                try
                {
                    if (bShowUI == true)
                    {
                        if (m_snapshotType == Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
                        {
                            waitDialog.Operation = ValvoRa.Properties.Resources.MSG_PROMOTE_REPLICA + this.Label + ValvoRa.Properties.Resources.MSG_PROGRS_DOTS_END;
                        }
                        else
                        {
                            waitDialog.Operation = ValvoRa.Properties.Resources.MSG_IMPORTING_COPY_SET + this.Label + ValvoRa.Properties.Resources.MSG_PROGRS_DOTS_END;
                        }
                    }

                    // Captured before parsing, because ParseBackupDocument resets
                    // m_commentNodesString. The saved comments are then prepended to the text the
                    // import returns.
                    string commentNodes = m_commentNodesString;

                    string documentText = EqlRequestor.ImportShadow(this, m_documentPath);
                    documentText = documentText.Insert(0, commentNodes);

                    EqlUtil.DebugMessage("ImportShadow > Parsing backup document text.");
                    ParseBackupDocument(documentText);

                    EqlUtil.DebugMessage("ImportShadow > Deleting backup doc " + m_documentPath);
                    // The old document is deleted before m_documentPath changes, so a failure
                    // after this line leaves no document at either the old or the new path.
                    File.Delete(m_documentPath);

                    string dirName = EqlSettings.s_backupDocumentFolder + @"\" + this.m_objectId;
                    // The new path is <backup document folder>\<object ID>\<set ID>.imported. If a
                    // <set ID>.bcd file already exists in that folder, it is renamed to this path
                    // instead of writing documentText.
                    m_documentPath = dirName + @"\" + m_snapshotSetId.ToString() + ".imported";
                    Directory.CreateDirectory(dirName);
                    if (File.Exists(dirName + @"\" + m_snapshotSetId.ToString() + ".bcd") == true)
                    {
                        File.Move(dirName + @"\" + m_snapshotSetId.ToString() + ".bcd", m_documentPath);
                    }
                    else
                    {
                        EqlUtil.WriteDocument(m_documentPath, documentText);
                    }
                    EqlUtil.DebugMessage("ImportShadow > New imported document saved as " + m_documentPath);

                    if (bShowUI == true)
                    {
                        if (m_snapshotType == Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
                        {
                            waitDialog.Operation = ValvoRa.Properties.Resources.MSG_ATTACH_REPLICA_SUCC;
                        }
                        else
                        {
                            waitDialog.Operation = ValvoRa.Properties.Resources.MSG_IMPORT_COPY_SET_SUCC;
                        }
                        waitDialog.WaitForUser();
                    }
                }
                catch (ExternalException e)
                {
                    if ((bShowUI == true) && (waitDialog != null))
                    {
                        waitDialog.Close();
                    }

                    string lastFailedGrp =
                                (string)rootKey.GetValue(ValvoRa.Properties.InternalResources.REG_VAL_LAST_FAILD_GRP);

                    // With no failed group recorded, the failure is not treated as a login
                    // problem, and it is replaced by a new ExternalException carrying the iSCSI
                    // target message and a fixed HRESULT.
                    if (lastFailedGrp == null || lastFailedGrp.Length <= 0)
                    {
                        EqlUtil.DebugMessage("ImportShadow > Exception " + e.Source + " " + e.ToString());
                        throw new ExternalException(ValvoRa.Properties.Resources.MSG_ERR_ISCSI_TARGET,
                                unchecked((int)0x80042308));
                    }

                    EqlUtil.DebugMessage("ImportShadow > Exception caught. Failed to login." + e.ToString());

                    string failedLoginNode;
                    // The CHAP dialog opens on the snapshots settings key when the failed-snapshot
                    // value exists, and otherwise on the management key.
                    if (rootKey.GetValue(ValvoRa.Properties.InternalResources.REG_VAL_LAST_FAILD_SNAP) != null)
                    {
                        failedLoginNode = EqlSettings.s_snapshotsKey;
                    }
                    else
                    {
                        failedLoginNode = EqlSettings.s_managementKey;
                    }

                    EqlChapDialog chapDialog = new EqlChapDialog(lastFailedGrp, failedLoginNode);

                    DialogResult diaResult = EqlSettings.s_snapIn.Console.ShowDialog(chapDialog);
                    if (diaResult != DialogResult.OK)
                    {
                        EqlUtil.DebugMessage("ImportShadow > Exception caught " + e.ToString());
                        throw e;
                    }

                    EqlUtil.DebugMessage("ImportShadow > Ignoring exception" + e.ToString());

                    // The finally block closes the key and the dialog before the next pass, which
                    // opens them again.
                    continue;
                }
                finally
                {
                    rootKey.Close();
                    if (waitDialog != null)
                    {
                        waitDialog.Close();
                    }
                }
                // Any exception that is not an ExternalException skips this break and propagates
                // after the finally block.
                break;
            }
        }

        public bool RestoreFromShadow(EqlShadowNode parent)
        {
            bool wizardApplyLogs = false;

            bool sqlRestore = false;

            // SQL sets need the SQL VSS writer and a recovery wizard page that decides whether
            // logs are applied. Other sets only need a Yes/No confirmation, and their logs flag
            // stays false.
            if (IsSQLShadow() == true)
            {
                sqlRestore = true;
                if (EqlRequestor.IsSQLWriterPresent() == false)
                {
                    parent.ShowMessage(ValvoRa.Properties.Resources.MSG_SQL_VSS_WRITER_NOT_FOUND,
                                        ValvoRa.Properties.Resources.MSG_ERR_SQL_WRTR);
                    return false;
                }

                Object image = EqlUtil.FindImage(ValvoRa.Properties.InternalResources.LINK_BACKUP_48LOGO);

                SolbemexBackupWizard wizard = new SolbemexBackupWizard(
                    ValvoRa.Properties.Resources.MSG_WIZ_RESTORE_DB_COPY, image);
                // The whole-set restore passes a null component name and a false copy flag to the
                // page.
                SolbemexRestoreRecoveryPage rrPage = new SolbemexRestoreRecoveryPage(m_backupType, null, false);
                wizard.AddWizardPage(rrPage);
                wizard.InitPages();
                wizard.ShowDialog();
                if (wizard.CachedDialogResult != DialogResult.OK)
                {
                    EqlUtil.DebugMessage("RestoreFromShadow > User cancelled.");
                    return false;
                }
                wizardApplyLogs = rrPage.m_bApplyLogs;
            }
            else if (parent.ShowMessage(ValvoRa.Properties.Resources.MSG_RESTORE_DB_COPY_SET +
                m_timestamp.ToString() + "?", ValvoRa.Properties.Resources.MSG_RESTORE_DB_COPY,
                    MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                return false;
            }

            SolbemexWaitDialog waitDialog = new SolbemexWaitDialog(ValvoRa.Properties.Resources.MSG_RESTORING_DB_COPY);

            try
            {
                // Restores from the document at m_documentPath. Only SQL restores keep the dialog
                // open with a refresh message until the user dismisses it; every path closes the
                // dialog in finally, and exceptions still reach the caller.
                EqlRequestor.DoRestore(this, parent, m_documentPath, waitDialog, wizardApplyLogs);
                if (sqlRestore == true)
                {
                    waitDialog.Operation = ValvoRa.Properties.Resources.MSG_REFRESH_DB_MGMT_GUI;
                    waitDialog.WaitForUser();
                }

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                waitDialog.Close();
            }
        }

        public bool RestoreComponent(EqlShadowNode parent, string componentName)
        {
            //
            // Check if the writer is present.
            //
            if (EqlRequestor.IsSQLWriterPresent() == false)
            {
                parent.ShowMessage(ValvoRa.Properties.Resources.MSG_SQL_VSS_WRITER_NOT_FOUND,
                                    ValvoRa.Properties.Resources.MSG_ERR_SQL_WRTR);
                return false;
            }

            //
            // Check if the SQL Server is running.
            //
            SQLInfo sqlInfo = new SQLInfo();
            if (this.IsSQL2005Shadow() == true && !sqlInfo.IsSQL2005Running())
            {
                parent.ShowMessage(ValvoRa.Properties.Resources.MSG_SQL_2005_START_SERVICE,
                                        ValvoRa.Properties.Resources.TITLE_SQL_SERVER_NOT_RUNNING);
                return false;
            }
            if (this.IsSQL2000Shadow() == true && !sqlInfo.IsSQL2000Running())
            {
                parent.ShowMessage(ValvoRa.Properties.Resources.MSG_START_SQL_SERVICE,
                                        ValvoRa.Properties.Resources.TITLE_SQL_SERVER_NOT_RUNNING);
                return false;
            }

            if (m_writerComponents.Count <= 0)
            {
                parent.ShowMessage(ValvoRa.Properties.Resources.MSG_ERR_NO_COMP_IN_BCKP);
                return false;
            }

            if (m_devices.GetDeviceIDCnt() <= 0)
            {
                parent.ShowMessage(ValvoRa.Properties.Resources.MSG_ERR_NO_DEV_IN_BCKP);
                return false;
            }

            // Every snapshot must have a device pair. For example, 2 snapshots against 3 pairs
            // builds the message with 2 and 3 and stops.
            if (m_snapshots.Count != m_devices.GetDeviceIDCnt())
            {
                parent.ShowMessage(ValvoRa.Properties.Resources.MSG_ERR_INCONS_SNAP + m_snapshots.Count + ValvoRa.Properties.Resources.MSG_ERR_INCONS_DEV + m_devices.GetDeviceIDCnt());
                return false;
            }

            //
            // Check whether this set will affect any components currently activated on shadow volumes.
            //
            ArrayList componentsOnSnap = new ArrayList();

            // Each component reported by VSS is counted once, on the first of its volumes that
            // belongs to this set.
            foreach (EqlWriter writer in EqlRequestor.WritersReportedByVSS)
            {
                foreach (EqlComponent component in writer.m_components)
                {
                    foreach (string volumeName in component.m_volumeNameList)
                    {
                        SolbemexSnapshot snapshot = this.FindVolumeSnapshot(volumeName);
                        if (snapshot != null)
                        {
                            EqlUtil.DebugMessage("RestoreComponent > Rollback restore of shadow volumes will affect component " +
                                                    component.Name);
                            componentsOnSnap.Add(component);
                            break;
                        }
                    }
                }
            }

            EqlUtil.DebugMessage("RestoreComponent > Number of components currently residing on shadow volumes: " + componentsOnSnap.Count);

            // A copy restore is used when the set is imported or when more than one live component
            // sits on its volumes. For example, two components on one snapshotted volume give a
            // count of 2 and route to DoCopyRestore.
            bool copyRestore = (this.Imported == true || componentsOnSnap.Count > 1) ? true : false;

            Object image = EqlUtil.FindImage(ValvoRa.Properties.InternalResources.LINK_BACKUP_48LOGO);

            SolbemexBackupWizard wizard = new SolbemexBackupWizard(ValvoRa.Properties.Resources.MSG_WIZ_RESTORE_DB_COPY, image);
            SolbemexRestoreRecoveryPage rrPage = new SolbemexRestoreRecoveryPage(m_backupType, componentName, copyRestore);
            wizard.AddWizardPage(rrPage);
            wizard.InitPages();
            wizard.ShowDialog();
            if (wizard.CachedDialogResult != DialogResult.OK)
            {
                EqlUtil.DebugMessage("RestoreComponent > User cancelled.");
                return false;
            }

            bool applyLogs = rrPage.m_bApplyLogs;

            SolbemexWaitDialog waitDialog = new SolbemexWaitDialog(ValvoRa.Properties.Resources.MSG_RESTORING_DB_COPY);

            try
            {
                if (copyRestore == true)
                {
                    EqlRequestor.DoCopyRestore(this, componentName, waitDialog, applyLogs);
                }
                else
                {
                    EqlRequestor.DoRestore(this, parent, m_documentPath, waitDialog, applyLogs);
                }
                waitDialog.Operation = ValvoRa.Properties.Resources.MSG_REST_COMPL_SUCC;
                waitDialog.WaitForUser();

                return true;
            }
            catch (Exception e)
            {
                // Stores the operation text current at the time of failure in Source for the error
                // message. The failure is reported through the parent and turned into false, where
                // RestoreFromShadow would rethrow.
                e.Source = waitDialog.Operation;
                waitDialog.Close();
                parent.ShowErrorMsg(ValvoRa.Properties.Resources.MSG_ERR_REST_FAILED, e);
                EqlUtil.DebugMessage("RestoreComponent > Exception Caught. " + e);
                return false;
            }
            finally
            {
                waitDialog.Close();
            }
        }

        public bool DeleteShadow()
        {
            string title;
            string message;

            // Replica sets use demote wording. Every other set uses delete wording.
            if (m_snapshotType == Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
            {
                title = ValvoRa.Properties.Resources.TITLE_DEMOTING_REPLICA;
                message = ValvoRa.Properties.Resources.MSG_DEMOTING_REPLICA +
                    Label + ValvoRa.Properties.Resources.MSG_PROGRS_DOTS_END;
            }
            else
            {
                title = ValvoRa.Properties.Resources.TITLE_DELETING_COPY_SET;
                message = ValvoRa.Properties.Resources.MSG_DELETING_COPY_SET +
                    this.Label + ValvoRa.Properties.Resources.MSG_PROGRS_DOTS_END;
            }

            SolbemexWaitDialog waitDialog = new SolbemexWaitDialog(title, message);

            bool deleted = false;

            // Imported sets are deleted through VSS by set ID, and an exception from that call
            // propagates out of this method.
            if (this.Imported == true)
            {
                EqlUtil.DebugMessage("DeleteShadow > Deleting shadow copy using vss, snapID="
                                        + m_snapshotSetId);
                EqlRequestor.DeleteShadow(m_snapshotSetId);
                deleted = true;
            }
            else if (m_snapshotType == Interop.SolbemexVssApi._EQL_VSS_SNAPSHOT_TYPE.VSS_STYPE_SOLBEMEX_REPLICA)
            {
                EqlUtil.DebugMessage("DeleteShadow > nothing to do for the replica, document will be deleted.");
                deleted = true;
            }
            else
            {
                //
                // Emergency last resort in case the snappshot was not imported.
                // 
                EqlUtil.DebugMessage("DeleteShadow > Deleting shadow copy directly.");
                // Calls DeleteSnapshotDirect for each device pair and adds up the return codes,
                // stopping as soon as the sum is positive. The set counts as deleted only when the
                // sum stays 0: results 0 and 0 succeed, while 0 followed by a positive code stops
                // the loop and fails.
                int iuHr = 0;
                for (int devInd = 0; devInd < m_devices.GetDeviceIDCnt(); devInd++)
                {
                    byte[] srcVolID = m_devices.GetVolID(devInd);
                    byte[] dstVolID = m_devices.GetSnapID(devInd);
                    uint iuVolSize = Convert.ToUInt32(srcVolID.Length);
                    uint iuSnapSize = Convert.ToUInt32(dstVolID.Length);
                    iuHr += EqlRequestor.s_vssBackup.DeleteSnapshotDirect(srcVolID, iuVolSize, dstVolID, iuSnapSize);
                    if (iuHr > 0)
                        break;
                }
                if (iuHr == 0)
                {
                    deleted = true;
                }
            }

            // Cleanup happens only after a successful delete, so a failed direct delete leaves the
            // registry entries and the document in place.
            if (deleted == true)
            {
                this.RemoveRegistryKey();
                if (m_documentPath != null && File.Exists(m_documentPath) == true)
                {
                    EqlUtil.DebugMessage("DeleteShadow > Deleting local backup document " + m_documentPath);
                    File.Delete(m_documentPath);
                }
            }

            waitDialog.Close();
            return deleted;
        }

        public void BreakShadow(bool bShowUI)
        {
            SolbemexWaitDialog waitDialog = null;

            if (bShowUI == true)
            {
                waitDialog = new SolbemexWaitDialog(ValvoRa.Properties.Resources.TITLE_BREAKING_COPY_SET);
            }
            try
            {
                if (bShowUI == true)
                {
                    waitDialog.Operation = ValvoRa.Properties.Resources.MSG_BREAKING_COPY_SET +
                        this.Label + ValvoRa.Properties.Resources.MSG_PROGRS_DOTS_END;
                }

                EqlUtil.DebugMessage("BreakShadow > breaking shadow copy set " + this.Label + " ID=" + this.m_snapshotSetId);
                // Breaks the set by its ID, then removes the registry entries for each destination
                // device and deletes the document.
                EqlRequestor.BreakShadow(m_snapshotSetId);
                this.RemoveRegistryKey();

                if (m_documentPath != null && File.Exists(this.m_documentPath) == true)
                {
                    EqlUtil.DebugMessage("BreakShadow > backup document deleted. " + m_documentPath);
                    File.Delete(m_documentPath);
                }
            }
            catch (ExternalException ee)
            {
                if (waitDialog != null)
                {
                    ee.Source = waitDialog.Operation;
                }
                EqlUtil.DebugMessage("BreakShadow > Exception caught " + ee.ToString() );
                // An ExternalException with this HRESULT, the same one ImportShadow raises, is
                // logged and swallowed. Any other code is rethrown, with Source set to the
                // dialog's operation text when a dialog exists.
                if (ee.ErrorCode != unchecked((int)0x80042308))
                {
                    throw ee;
                }
            }
            finally
            {
                if (bShowUI == true && waitDialog != null)
                {
                    waitDialog.Close();
                }                
            }
        }

        public void RemoveRegistryKey()
        {
            // Walks the destination IDs by device index. A failure on one device is logged and the
            // loop goes on to the next, so each remaining device still has its entry removed.
            for (int devInd = 0; devInd < m_devices.GetDeviceIDCnt(); devInd++)
            {
                byte[] dstVolID = m_devices.GetSnapID(devInd);
                uint iuSnapSize = Convert.ToUInt32(dstVolID.Length);
                try
                {
                    EqlRequestor.s_vssBackup.RemoveBackupType(dstVolID, iuSnapSize);
                }
                catch (ExternalException ee)
                {
                    EqlUtil.DebugMessage("RemoveRegistryKey > Exception caught " + ee.ToString());
                }
            }
        }

        public void StoreRegistryKey()
        {
            EqlUtil.DebugMessage("Storing backup type " + m_snapshotType + " in registry");
            // Stores the current m_snapshotType for each destination device ID. There is no catch,
            // so the first failure stops the loop and propagates, and entries stored for earlier
            // devices remain.
            for (int devInd = 0; devInd < m_devices.GetDeviceIDCnt(); devInd++)
            {
                byte[] dstVolID = m_devices.GetSnapID(devInd);
                uint iuSnapSize = Convert.ToUInt32(dstVolID.Length);
                EqlRequestor.s_vssBackup.StoreBackupType(dstVolID, iuSnapSize, m_snapshotType);
            }
        }

    }
}
