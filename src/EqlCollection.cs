using System;
using System.Collections;
using System.IO;
using System.Xml;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
	/// <summary>
	/// Stores a set of writers selected for backup
	/// </summary>
	public class EqlCollection : EqlObject
	{
		public string m_collectionName;
		public string m_documentPath;
		public string m_documentText;
		public bool m_loaded;
		public bool m_persistentCollection = true;
		public bool m_editableCollection = true;

		public ArrayList m_exceptions = new ArrayList();

		ArrayList m_writers = new ArrayList();
		ArrayList m_components = new ArrayList();
		ArrayList m_volumes = new ArrayList();

		public bool		m_bootableSystemState	 = EqlSettings.s_defaultBootableSystemState;
		public _VSS_BACKUP_TYPE	m_backupType	 = EqlSettings.s_defaultBackupType;
		public _EQL_VSS_SNAPSHOT_TYPE m_eqlSnapshotType = EqlSettings.s_defaultEqlSnapshotType;
		public bool		m_partialFileSupport	 = EqlSettings.s_defaultPartialFileSupport;
		public _VSS_SHADOW_TYPE  m_shadowType	 = EqlSettings.s_defaultShadowType;
		public Guid		m_providerId		 = EqlSettings.s_defaultProviderId;
		public bool		m_selectComponents		 = true;
		public bool		m_bRollbackAutoRecovery = true;
		public string	m_user_comment = "";

		public EqlCollection(string collectionName, bool persistentCollection)
		{
			m_collectionName = collectionName;
			m_persistentCollection = persistentCollection;
			m_editableCollection = true;
		}

		/// <summary>
		/// A collection built from document text is always persistent and starts as not editable.
		/// Loading can change editability through the editableCollection attribute.
		/// </summary>
		public EqlCollection(string collectionName, string documentText)
		{
			m_collectionName = collectionName;
			m_persistentCollection = true;
			m_editableCollection = false;
			m_documentText = documentText;
		}

		/// <summary>
		/// The collection name comes from the file name without its extension, for example "Mail"
		/// from "Mail.xml". A loaded document then replaces it with its name attribute.
		/// </summary>
		public EqlCollection(string documentPath)
		{
			m_collectionName = System.IO.Path.GetFileNameWithoutExtension(documentPath);
			m_persistentCollection = true;
			m_editableCollection = true;
			m_documentPath = documentPath;
		}

		public override string Name
		{
			get{ return m_collectionName; }
		}

		public override string Label
		{
			get{ return m_collectionName; }
		}

		public override int ImageIndex
		{
			get
			{
				if ( m_editableCollection == true ) // <ALL_WRITERS> and <ALL_VOLUMES> are not editable 
				{
					return (int)EqlImage.Collection;
				}
				else
				{
					return (int)EqlImage.FixedCollection;
				}
				
			}
		}

		public override string ObjectId
		{
			get{ return "Collection{" + m_collectionName + "}"; }
		}

		public bool CreatedFromComponent
		{
			get
			{
				// Collections created from a component or a volume are recognised only by the
				// prefix of their name. A null name gives false.
				return 	(m_collectionName != null && m_collectionName.StartsWith("Component{"));
			}
		}
		public bool CreatedFromVolume
		{
			get
			{
				return 	(m_collectionName != null && m_collectionName.StartsWith("Volume{"));
			}
		}




		public void DeleteCollection()
		{
			if ( m_documentPath != null && File.Exists(m_documentPath) )
			{
				File.Delete(m_documentPath);
			}
			// Collections are marked stale even when there is no file to delete.
			EqlRequestor.CollectionsStale = true;
		}

		public string DumpBackupSettings()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			sb.Append(Properties.Resources.PARAM_COPY_TYPE).Append(EqlRequestor.DumpShadowType(m_shadowType)).Append("\n");
			sb.Append(Properties.Resources.PARAM_COPY_MECH).Append(EqlRequestor.DumpSnapshotType(m_eqlSnapshotType)).Append("\n");
			sb.Append(Properties.Resources.PARAM_COPY_PRVD).Append(EqlRequestor.DumpProviderName(m_providerId)).Append("\n");
			
			sb.Append(Properties.InternalResources.PARAM_BACKUP_TYPE).Append(EQL_VSS_BACKUP_TYPE_INFO.GetVSSBackupTypeName(m_backupType)).Append("\n");
			sb.Append(Properties.Resources.PARAM_BOOT_STATE).Append(m_bootableSystemState ? "yes" : "no").Append("\n");
			sb.Append(Properties.Resources.PARAM_PART_FILE_SUP).Append(m_partialFileSupport ? "yes" : "no").Append("\n");
			sb.Append(Properties.Resources.PARAM_SUSPEND_WRTR).Append(this.SuspendWriters ? "yes" : "no").Append("\n");
			sb.Append(Properties.Resources.PARAM_ROLLBACK_AUTO).Append(m_bRollbackAutoRecovery ? "yes" : "no").Append("\n");
			return sb.ToString();
		}


		/// <summary>
		/// Only the name, the editable flag and the writer, component and volume entries are
		/// written. The backup type, provider and other settings fields are not stored in this
		/// file. The XmlTextWriter overwrites any existing file at the path.
		/// </summary>
		public void SaveSettings(string path)
		{
			XmlTextWriter xmlWriter = new XmlTextWriter (path, System.Text.Encoding.UTF8);
			try
			{
			xmlWriter.Formatting = Formatting.Indented;
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement("COLLECTION");
			
			EqlUtil.WriteXmlAttribute(xmlWriter, "name", m_collectionName);
			EqlUtil.WriteXmlAttribute(xmlWriter, "editableCollection", m_editableCollection);

				xmlWriter.WriteStartElement("WRITERS");
			foreach ( EqlWriter writer in m_writers)
			{
					xmlWriter.WriteStartElement("WRITER");
						EqlUtil.WriteXmlAttribute(xmlWriter, "writerName", writer.m_name);
						// Loading looks items up only by writerName, componentName and volumeName.
						// writerId and componentType are written but not read back, and mountPoint
						// is used only in the not-found message.
						EqlUtil.WriteXmlAttribute(xmlWriter, "writerId", writer.m_classId);
					xmlWriter.WriteEndElement();
			}
				xmlWriter.WriteEndElement();




				xmlWriter.WriteStartElement("COMPONENTS");
			foreach ( EqlComponent comp in m_components)
			{
					xmlWriter.WriteStartElement("COMPONENT");
						EqlUtil.WriteXmlAttribute(xmlWriter, "componentName", comp.m_name);
						EqlUtil.WriteXmlAttribute(xmlWriter, "componentType", comp.m_type);
					xmlWriter.WriteEndElement();
			}
				xmlWriter.WriteEndElement();



			xmlWriter.WriteStartElement("VOLUMES");
			foreach ( SolbemexVolume vol in m_volumes)
			{
					xmlWriter.WriteStartElement("VOLUME");
						EqlUtil.WriteXmlAttribute(xmlWriter, "mountPoint", vol.m_mount);
						EqlUtil.WriteXmlAttribute(xmlWriter, "volumeName", vol.m_volumeName);
					xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndDocument();
			xmlWriter.Flush();
			}
			finally
			{
				xmlWriter.Close();
			}

		}


		/// <summary>
		/// Load a collection from an XML document.
		/// </summary>
		public void LoadSettings()
		{
			if ( m_documentPath != null )
			{
				m_documentText = EqlUtil.ReadDocument(m_documentPath);
			}
			if ( m_documentText == null )
			{
				throw new ApplicationException(Properties.Resources.MSG_ERR_COLLECT_LOAD_BEG + m_collectionName + Properties.Resources.MSG_ERR_COLLECT_LOAD_END);
			}

			// Create a reader for the XML document
			TextReader xmlTextReader = new StringReader(m_documentText);
			XmlTextReader xmlReader = new XmlTextReader(xmlTextReader);
			// With no resolver, the reader never fetches external DTDs or entities named in the
			// document; parsing uses only the given text.
			xmlReader.XmlResolver = null;

			bool	uniqueVolume = false;

			// The lists are cleared first so that loading again replaces the contents instead of
			// adding duplicates, and old load messages do not remain.
			m_writers.Clear();
			m_components.Clear();
			m_volumes.Clear();
			m_exceptions.Clear();
			
			// Walk that Doc and find elements "<xxx attribute="value">..."
			while (xmlReader.Read () == true)
			{
				if (xmlReader.NodeType == XmlNodeType.Element)
				{
					switch ( xmlReader.Name )
					{
						case "COLLECTION":
							// The name attribute overrides the name taken from the file name or
							// passed to the constructor. If the attribute is absent, the name
							// becomes null.
							m_collectionName = xmlReader.GetAttribute("name");
							m_editableCollection = EqlUtil.ReadXmlAttribute(xmlReader, "editableCollection", true);
							break;

						case "BACKUP":	// <BACKUP provider=""/>
							string provider = xmlReader.GetAttribute("provider");
							// A BACKUP element with no provider keeps the current provider id. A
							// provider that is not a valid GUID makes the Guid constructor throw,
							// and the load stops there.
							if (provider == null)
								continue;
							m_providerId = new Guid(provider);
							break;
						
						case "WRITER":	// <WRITER writerName="Microsoft Exchange Writer"/>
						{
							string wName = xmlReader.GetAttribute("writerName");
							// Items are matched only by writerName, componentName or volumeName.
							// An item the requestor cannot find is reported in m_exceptions
							// instead of stopping the load.
							EqlWriter writer = EqlRequestor.FindWriter(wName);
							if ( writer != null )
							{
								m_writers.Add(writer);
							}
							else
							{
								m_exceptions.Add(Properties.Resources.MSG_ERR_APP_UNUSABLE + xmlReader.GetAttribute("writerName") + Properties.Resources.MSG_ERR_NOT_FOUND_END);
							}
						}
						break;

						case "COMPONENT":	// <COMPONENT componentName="Microsoft Exchange Writer\ExchangeDatabase"/>
						{
							string cName = xmlReader.GetAttribute("componentName");
							EqlComponent component = EqlRequestor.FindComponent(cName);
							if ( component != null )
							{
								m_components.Add(component);
							}
							else
							{
								m_exceptions.Add(Properties.Resources.MSG_ERR_COMP_UNUSUABLE + xmlReader.GetAttribute("componentName") + Properties.Resources.MSG_ERR_NOT_FOUND_END);
							}
						}
						break;

						case "VOLUME":		// <VOLUME mountPoint="C:\Program Files\Exchsrvr" volumeName="\\?\Volume{f25b3c0b-4110-11d5-b8c8-806d6172696f}\" />  //Note implied trailing slash!
						{
							string vName = xmlReader.GetAttribute("volumeName");
							SolbemexVolume vol = EqlRequestor.FindVolume(vName);
							if ( vol != null )
							{
								m_volumes.Add(vol);
								// This is set only when a volume actually resolved, so a
								// collection made only of writers or components skips the auto-add
								// step below.
								uniqueVolume = true;
							}
							else
							{
								m_exceptions.Add(Properties.Resources.MSG_ERR_VOL_UNUSUABLE + xmlReader.GetAttribute("mountPoint") + Properties.Resources.MSG_ERR_NOT_FOUND_END);
							}
						}
						break;

						case "ALL_WRITERS":
						{
							// Only writers marked selectable for backup are taken. Each other
							// reported writer is listed in m_exceptions.
							foreach(EqlWriter writer in EqlRequestor.WritersReportedByVSS)
							{
								if ( writer.m_selectableForBackup )
									m_writers.Add(writer);
								else
									m_exceptions.Add(Properties.Resources.MSG_ERR_APP_UNUSABLE + writer.Label + Properties.Resources.MSG_ERR_NOT_SELECT_END);
							}
						}
						break;

						case "ALL_VOLUMES":
						{
							foreach(SolbemexVolume vol in EqlRequestor.Volumes)
							{
								// Volumes that support no kind of shadow copy are left out and
								// reported, so a collection loaded with ALL_VOLUMES has only
								// usable volumes.
								if ( vol.SupportsAnyTypeOfShadowCopy )
								{
									m_volumes.Add(vol);
									uniqueVolume = true;
								}
								else
								{
									m_exceptions.Add(Properties.Resources.MSG_ERR_VOL_UNUSUABLE + vol.Label + Properties.Resources.MSG_ERR_NOT_SELECT_END);
								}
							}
						}
						break;
					}
				}
			}
			xmlReader.Close();
			xmlTextReader.Close();
			
			// Components whose volumes all lie in the loaded volume list are added quietly,
			// limited to supported or system writers. AddComponent may also add volumes, so this
			// runs only after the whole document is read.
			if ( uniqueVolume )
			{
				this.AddFullyContainedComponents(true);
			}
			
			m_loaded = true;
		}

		public bool Loaded
		{
			get{ return m_loaded; }
		}

		/// <summary>
		/// Suspend writers if this collection contain any writers or if 'Always suspend writers' setting is on
		/// </summary>
		public bool SuspendWriters
		{
			get
			{
 				// Writers are suspended whenever any writer or component is selected. A collection
 				// with only volumes suspends them only when the global setting is on.
 				return ( this.m_writers.Count > 0 || this.m_components.Count > 0  || EqlSettings.s_alwaysSuspendWriters);
			}
		}

		/// <summary>
		/// Get a path to where shadow copies for this collection are stored
		/// </summary>
		public string ShadowFolder
		{
			get
			{
				// The folder name for a persistent collection matches ObjectId,
				// "Collection{name}". A non-persistent collection uses its bare name.
				if ( m_persistentCollection )
					return "Collection{" + m_collectionName + "}";
				else
					return m_collectionName;
			}
		}

		/// <summary>
		/// Get a list of EqlVolumes specified by this collection
		/// </summary>
		public ArrayList Volumes
		{
			// This returns the live list rather than a copy. Changes made through it affect the
			// collection directly and are not checked for duplicates.
			get
			{
				return m_volumes;
			}
		}

		/// <summary>
		/// Get a list of EqlWriters specified by this collection
		/// </summary>
		public ArrayList Writers
		{
			get
			{
				return m_writers;
			}
		}

		/// <summary>
		/// Get a list of EqlComponents specified by this collection
		/// </summary>
		public ArrayList Components
		{
			get
			{
				return m_components;
			}
		}

		/// <summary>
		/// Add one volume to the list.  Duplicated volumes not stored.
		/// </summary>
		/// <param name="volName">Name of volume</param>
		public void AddVolume(string volName)
		{
			try
			{
				// Exceptions from lookup or logging are logged and swallowed, so callers never see
				// a failure. A volume name that is not found is ignored.
				SolbemexVolume vol = EqlRequestor.FindVolume(volName);
				if( (vol != null) && (!m_volumes.Contains(vol)) )
				{
					EqlUtil.DebugMessage("EqlCollection.AddVolume > adding " + vol.Label);
					m_volumes.Add(vol);
				}
				else
				{
					EqlUtil.DebugMessage("EqlCollection.AddVolume > request to add volume ignored because " + (vol == null ? " it is a null volume." : vol.Label + " already exists."));
				}
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("EqlCollection.AddVolume > Exception caught. " + e);
			}
		}

		/// <summary>
		/// Add one volume to the list.  Duplicated volumes not stored.
		/// </summary>
		/// <param name="vol">Volume to add</param>
		public void AddVolume(SolbemexVolume vol)
		{
			try
			{
				// Duplicates are found with ArrayList.Contains, which uses Equals on SolbemexVolume.
				if(vol != null && !m_volumes.Contains(vol))
				{
					EqlUtil.DebugMessage("EqlCollection.AddVolume > adding " + vol.Label);
					m_volumes.Add(vol);
				}
				else
				{
					EqlUtil.DebugMessage("EqlCollection.AddVolume > request to add volume ignored. " + (vol == null ? "null volume" : vol.Label));
				}
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("EqlCollection.AddVolume > Exception caught. " + e);
			}
		}


		/// <summary>
		/// Add a writer component to this collection - along with all volumes of that component.
		/// </summary>
		/// <param name="comp">Component to add</param>
		public void AddComponent(EqlComponent comp)
		{
			try
			{
				// Adding a component also adds each of its volumes by mount string. Volumes the
				// requestor cannot resolve are skipped silently.
				if(comp != null && !m_components.Contains(comp))
				{
					EqlUtil.DebugMessage("EqlCollection.AddComponent > Adding " + comp.Name);
					m_components.Add(comp);

					// Now add all volumes of this component
					ArrayList compVolumes = comp.VolumeListString;	// get mount point list for the component
					foreach(string str in compVolumes)
					{
						EqlUtil.DebugMessage("EqlCollection.AddComponent > Adding component volume " + str);
						this.AddVolume(str);
					}
				}
				else
				{
					EqlUtil.DebugMessage("EqlCollection.AddComponent > request to add component ignored. " + (comp == null ? "null component" : comp.Name));
				}
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("EqlCollection.AddComponent > Exception caught. " + e);
			}
		}


		/// <summary>
		/// Add one writer to the list.  Duplicated writers not stored.
		/// </summary>
		/// <param name="writer">Writer to add</param>
		public void AddWriter(EqlWriter writer)
		{
			// Unlike AddVolume and AddComponent, this has no try/catch, so exceptions reach the
			// caller.
			if(writer != null && !m_writers.Contains(writer))
			{
				m_writers.Add(writer);
			}
			else
			{
				EqlUtil.DebugMessage("EqlCollection.AddWriter > request to add writer ignored. " + (writer == null ? "null writer" : writer.Name));
			}
		}

		//---------------------------------------------
		// Support for 'showing headers'
		//---------------------------------------------
		public void ResetVolumesList()
		{ m_volumes.Clear(); }
		public void ResetComponentsList()
		{ m_components.Clear(); }
		public void ResetWritersList()
		{ m_writers.Clear(); }


		public void AddFullyContainedComponents(bool bSupportedWritersOnly)
		{
			try
			{ 
				// now quietly add the remaining components that are fully contained in our volume list
				foreach (EqlComponent dependComp in this.DependentComponentsThatAreNotIncludedInCollection) 
				{
					// First ignore components that are not available for backup. (this is done also later for Auto-Include feature, but the implementation in that feature does not
					//    work properly for included-but-unavailable components, like is the case with License Server Service)
					if ( !dependComp.m_selectableForBackup )
					{
						EqlUtil.DebugMessage("AddFullyContainedComponents > component '" + dependComp.Label + "' ignored because it is not selectable for backup.");
					}
					else if ( bSupportedWritersOnly && !EqlRequestor.IsSupportedApplicationWriter(dependComp.m_writer.m_classId) && !EqlRequestor.IsSystemWriter(dependComp.m_writer.m_classId) )
					{
						// make sure unsupported writers are NOT added in "Auto Add" mode
						EqlUtil.DebugMessage("AddFullyContainedComponents > Component from unsupported writer ignored. " + dependComp.Label);
					}
					else
					{
						// Now iterate over all volumes of this component and if *all* of them are in our current collection add also that dependent component
						bool allVolumesFound = true;
						// A component with an empty volume list counts as fully contained and is
						// added.
						foreach (SolbemexVolume vol in dependComp.VolumeList)
						{
							if ( !this.m_volumes.Contains(vol) )
							{
								allVolumesFound = false;
								break;
							}
						}
				
						if ( allVolumesFound )
						{
							EqlUtil.DebugMessage("AddFullyContainedComponents > Adding " + dependComp.Name);
							// Every volume of this component is already in m_volumes here, so
							// AddComponent adds no new volumes. Its duplicate check stops the
							// component from being added twice.
							this.AddComponent(dependComp);	// will add also all volumes for the component
						}
					}

				} // done adding fully contained components

			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("AddFullyContainedComponents > Exception caught. " + e);
			}
		}

		/// <summary>
		/// This applies the same filters as AddFullyContainedComponents but only returns the
		/// matches, and it leaves the collection unchanged. If an exception occurs, it returns
		/// whatever was collected up to that point.
		/// </summary>
		public ArrayList GetContainedComponentsThatAreNotIncluded(bool bSupportedWritersOnly)
		{
			ArrayList containedComponents = new ArrayList();	

			try
			{ 
				// collect the remaining components that are fully contained in our volume list
				foreach (EqlComponent dependComp in this.DependentComponentsThatAreNotIncludedInCollection) 
				{
					// First ignore components that are not available for backup. (this is done also later for Auto-Include feature, but the implementation in that feature does not
					//    work properly for included-but-unavailable components, like is the case with License Server Service)
					if ( !dependComp.m_selectableForBackup )
					{
						EqlUtil.DebugMessage("GetContainedComponentsThatAreNotIncluded > component '" + dependComp.Label + "' ignored because it is not selectable for backup.");
					}
					else if ( bSupportedWritersOnly && !EqlRequestor.IsSupportedApplicationWriter(dependComp.m_writer.m_classId) && !EqlRequestor.IsSystemWriter(dependComp.m_writer.m_classId) )
					{
						// make sure unsupported writers are NOT added in "Auto Add" mode
						EqlUtil.DebugMessage("GetContainedComponentsThatAreNotIncluded > Component from unsupported writer ignored. " + dependComp.Label);
					}
					else
					{
						// Now iterate over all volumes of this component and if *all* of them are in our current collection add also that dependent component
						bool allVolumesFound = true;
						foreach (SolbemexVolume vol in dependComp.VolumeList)
						{
							if ( !this.m_volumes.Contains(vol) )
							{
								allVolumesFound = false;
								break;
							}
						}

						if ( allVolumesFound )
						{
							EqlUtil.DebugMessage("GetContainedComponentsThatAreNotIncluded > Adding " + dependComp.Name);
							containedComponents.Add(dependComp);	
						}
					}

				} // done adding fully contained components
				return containedComponents;
			}
			catch(Exception e)
			{
				EqlUtil.DebugMessage("GetContainedComponentsThatAreNotIncluded > Exception caught. " + e);
				return containedComponents;
			}
		}



		public bool AreThereMissingDependencies
		{
			get
			{ 
				ArrayList allContainedComponents = this.ShadowComponentsWithDependencies;
				ArrayList containedComponentsOfCollection = this.Components;
				// The count checks are a shortcut. Both dependency lists start as copies of the
				// collection's own lists, so they can only be the same length or longer.
				if ( allContainedComponents.Count > containedComponentsOfCollection.Count )
					return true;

				ArrayList allContainedVolumes = this.ShadowVolumesWithDependencies;
				ArrayList containedVolumesOfCollection = this.Volumes;
				if ( allContainedVolumes.Count > containedVolumesOfCollection.Count )
					return true;


				foreach(EqlComponent comp in allContainedComponents)
				{
					if ( !containedComponentsOfCollection.Contains(comp) )
						return true;
				}

				foreach(SolbemexVolume vol in allContainedVolumes)
				{
					if ( !containedVolumesOfCollection.Contains(vol) )
						return true;
				}

				return false;
			}
		}
		
		public ArrayList DependentComponentsThatAreNotIncludedInCollection
		{
			get
			{ 
				ArrayList allContainedComponents = this.ShadowComponentsWithDependencies;
				ArrayList containedComponentsOfCollection = this.Components;

				ArrayList result = new ArrayList();
				foreach(EqlComponent comp in allContainedComponents)
				{
					if ( !containedComponentsOfCollection.Contains(comp) )
					{
						result.Add(comp);
					}
				}

				return result;
			}
		}

		public ArrayList DependentVolumesThatAreNotIncludedInCollection
		{
			get
			{ 
				ArrayList allContainedVolumes = this.ShadowVolumesWithDependencies;
				ArrayList containedVolumesOfCollection = this.Volumes;

				ArrayList result = new ArrayList();
				foreach(SolbemexVolume vol in allContainedVolumes)
				{
					if ( !containedVolumesOfCollection.Contains(vol) )
					{
						result.Add(vol);
					}
				}

				return result;
			}
		}


		/// <summary>
		/// This lists writers without native support that are neither system writers nor used
		/// directly by the collection or by components that share its volumes. Each writer appears
		/// only once. On an exception it returns null rather than an empty list, so callers must
		/// check for null.
		/// </summary>
		public ArrayList DependentUnsupportedWritersThatShareVolumesIncludedInCollection
		{
			get
			{
				try
				{ 
					// Check for components that share volumes included in this collection
					ArrayList dependentComponents = this.ShadowComponentsWithDependencies;
					ArrayList unsupportedWritersFound = new ArrayList();

					foreach(EqlComponent comp in dependentComponents)
					{
						// This dereferences comp.m_writer without a null check. Any exception goes
						// to the catch below and the result becomes null.
						if ( comp != null && (comp.m_writer.m_bNativeSupport == false && !EqlRequestor.IsSystemWriter(comp.m_writer.m_classId)) )
						{
							EqlUtil.DebugMessage("Collection is sharing volume with unsupported writer '" + comp.m_writer.Name + "'");
							if ( !unsupportedWritersFound.Contains(comp.m_writer) )
								unsupportedWritersFound.Add(comp.m_writer);
						}
					}

					foreach(EqlWriter writer in this.Writers)
					{
						// Check for writers that share volumes included in this collection
						if ( writer != null && (writer.m_bNativeSupport == false && !EqlRequestor.IsSystemWriter(writer.m_classId)) )
						{
							EqlUtil.DebugMessage("Collection is using unsupported writer '" + writer.Name + "'");
							if ( !unsupportedWritersFound.Contains(writer) )
								unsupportedWritersFound.Add(writer);
						}
					}

					return unsupportedWritersFound;

				}
				catch(Exception e)
				{
					EqlUtil.DebugMessage("Exception caugh while trying to find unsupported writers. " + e);
					return null;
				}
			}
		}

		/// <summary>
		/// The result is the explicit components plus every selectable reported component that has
		/// at least one volume in m_volumes. For example, with D: selected, a component on D: and
		/// E: is added even though E: is not selected.
		/// </summary>
		public ArrayList ShadowComponentsWithDependencies
		{
			get
			{ 
				// First create a list of included components - then add dependent components
				ArrayList retVal = new ArrayList(this.m_components);

				// Contract: Arraylist of EqlWriter
				foreach(EqlWriter w in EqlRequestor.WritersReportedByVSS) 
				{
					foreach(EqlComponent c in w.m_components)
					{
						// Null components and components that are not selectable are never pulled
						// in as dependencies.
						if ( c == null || c.m_selectableForBackup == false )
						{
							EqlUtil.DebugMessage("ShadowComponentsWithDependencies > ignored component " + (c==null ? "'null'." : "'" + c.Label + "' - not selectable for backup."));
							continue;
						}

						// Add the components volumes
						foreach(string volMount in c.VolumeListString)
						{
							SolbemexVolume v = EqlRequestor.FindVolume(volMount);
							if ( v != null 
								&& this.m_volumes.Contains(v))
							{
								// If even on volume of component is included, add the whole thing... 
								// ... exception: do not add the volume back if it has already been removed by the user (component changes when any volume changes)
								bool isComponentAlreadyInList = EqlUtil.ArrayListContainsEqlComponent(ref retVal, c);
								// A component is added at most once, even when several of its
								// volumes are in the collection.
								if ( !isComponentAlreadyInList )
								{
									EqlUtil.DebugMessage("ShadowComponentsWithDependencies > Added " + c.Name);
									retVal.Add(c);
								}
							}
						}// done iterate volumes of component
					}// done iterate components of writer
				}// done iterate reported writers

				return retVal;
			}
		}

		/// <summary>
		/// The result is the collection's volumes, then every volume of the dependent components,
		/// then every volume of any reported component that shares a volume with the collection.
		/// The last part includes components that are not selectable.
		/// </summary>
		public ArrayList ShadowVolumesWithDependencies
		{
			get
			{ 
				// First create a list of included volumes - then add dependent volumes
				ArrayList retVal = new ArrayList(this.m_volumes);
				
				// Contract: Arraylist of EqlComponent
				ArrayList dependComponents = ShadowComponentsWithDependencies;
				foreach(EqlComponent c in dependComponents)
				{
					// Add the components volumes
					ArrayList compVolumesMount = c.VolumeListString;
					foreach(string volMount in compVolumesMount)
					{
						SolbemexVolume v = EqlRequestor.FindVolume(volMount);
						if ( v != null && !retVal.Contains(v) )
						{
							EqlUtil.DebugMessage("ShadowVolumesWithDependencies > Adding volume " + volMount);
							retVal.Add(v);
						}
					}
				}

				// Event if we have no include and/or dependent components, check if we have include and/or dependent volumes
				// Check for components that share volumes included in this collection
				foreach(EqlWriter w in EqlRequestor.WritersReportedByVSS) 
				{
					foreach(EqlComponent c in w.m_components)
					{
						// One shared volume is enough to pull in all of that component's volumes.
						// For example, with C: selected, a component on C: and F: adds F:.
						bool sharedVolume = false;
						foreach(string volMount in c.VolumeListString)
						{
							SolbemexVolume v = EqlRequestor.FindVolume(volMount);
							if ( v != null && this.m_volumes.Contains(v) )
							{
								sharedVolume = true;
								break;
							}
						}

						if ( sharedVolume == true )
						{
							foreach(string volMount in c.VolumeListString)
							{
								SolbemexVolume v = EqlRequestor.FindVolume(volMount);
								if ( v != null && !retVal.Contains(v) )
								{
									EqlUtil.DebugMessage("ShadowVolumesWithDependencies > Adding " + v.Label);
									retVal.Add(v);
								}
							}
						}
					}
				}

				// Done - return the volume list
				return retVal;
			}
		}

		/// <summary>
		/// All volumes must support a shadow copy, and an empty collection returns false. For
		/// example, with 3 volumes where one lacks support, the result is false.
		/// </summary>
		public bool SupportsAnyTypeOfShadowCopy
		{
			get
			{
				if ( this.Volumes.Count > 0)
				{
					bool supportsAnyTypeOfShadowCopy = true;
					foreach(SolbemexVolume vol in Volumes)
					{
						supportsAnyTypeOfShadowCopy &= vol.SupportsAnyTypeOfShadowCopy;
					}
					return supportsAnyTypeOfShadowCopy;
				}
				else
				{
					return false;
				}
			}
		}

		public bool IsDifferentialShadowCopySupported
		{
			get
			{
				// The same rule applies to each copy type: true only if every volume supports it,
				// and false when there are no volumes.
				if ( this.Volumes.Count > 0)
				{
					bool bDiffSupported = true;
					foreach(SolbemexVolume vol in Volumes)
					{
						bDiffSupported &= vol.SupportsDifferential;
					}
					return bDiffSupported;
				}
				else
				{
					return false;
				}

			}
		}
		
		public bool IsCloneSupported
		{
			get
			{
				if ( this.Volumes.Count > 0)
				{
					bool bCloneSupported = true;
					foreach(SolbemexVolume vol in Volumes)
					{
						bCloneSupported &= vol.SupportsClone;
					}
					return bCloneSupported;
				}
				else
				{
					return false;
				}
			}
		}
		
		public bool IsReplicaSupported
		{
			get
			{
				if ( this.Volumes.Count > 0)
				{
					bool bReplicaSupported = true;
					foreach(SolbemexVolume vol in Volumes)
					{
						bReplicaSupported &= vol.SupportsReplica;
					}
					return bReplicaSupported;
				}
				else
				{
					return false;
				}
			}
		}

		public static string s_systemState = 
			@"<?xml version='1.0' encoding='utf-8'?>
			<COLLECTION name='System State' editableCollection='no'>
				<WRITERS>
					<WRITER writerName='Registry Writer' writerId='afbab4a2-367d-4d15-a586-71dbb18f8485' />
					<WRITER writerName='COM+ REGDB Writer' writerId='542da469-d3e1-473c-9f4f-7847f01fc64f' />
				</WRITERS>
				<BACKUP bootableSystemStateBackup='yes' selectComponents='yes'/>
			</COLLECTION>";

		public static string s_systemServices = 
			@"<?xml version='1.0' encoding='utf-8'?>
			<COLLECTION name='System Services' editableCollection='no'>
				<WRITERS>
					<WRITER writerName='System Writer' writerId='e8132975-6f93-4464-a53e-1050253ae220' />
					<WRITER writerName='WMI Writer' writerId='a6ad56c2-b509-4e6c-bb19-49d8f43532f0' />
					<WRITER writerName='Event Log Writer' writerId='eee8c692-67ed-4250-8d86-390603070d00' />
					<WRITER writerName='Removable Storage Manager' writerId='5D3C3E01-0297-445B-AA81-A48D7151E235' />
				</WRITERS>
				<BACKUP bootableSystemStateBackup='no' selectComponents='yes'/>
			</COLLECTION>";

		public static string s_entireSystem = 
			@"<?xml version='1.0' encoding='utf-8'?>
			<COLLECTION name='Entire System' editableCollection='no'>
				<WRITERS>
					<ALL_WRITERS />
				</WRITERS>
				<VOLUMES>
					<ALL_VOLUMES />
				</VOLUMES>
				<BACKUP bootableSystemStateBackup='yes' selectComponents='yes'/>
			</COLLECTION>";

		public static string s_allSupportedVolumes = 
			@"<?xml version='1.0' encoding='utf-8'?>
			<COLLECTION name='All Supported Volumes' editableCollection='no'>
				<VOLUMES>
					<ALL_VOLUMES />
				</VOLUMES>
				<BACKUP bootableSystemStateBackup='yes' selectComponents='no'/>
			</COLLECTION>";


	}
}
