/*
 * Wraps one VSS writer from the COM layer: its properties are copied in, and each of its
 * components is wrapped. Only supported application writers can be shown. The SQL 2000 writer is
 * shown only when SQL 2000 is present and running and neither SQL 2005 nor the SQL writer is
 * found. Components are then linked to the components they belong to, and their volumes are merged
 * upward. The finalizer releases the COM reference.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.ManagementConsole;
using Microsoft.Win32;
using System.Collections;
using Interop.SolbemexVssApi;

namespace ValvoRa
{
	/// <summary>
	/// Wraps a VSS writer interface and its components.
	/// </summary>
	public class EqlWriter : EqlObject
	{
		private Interop.SolbemexVssApi.IEqlVssWriter m_writerIntf;
		
		public string				 m_name;
		/// <summary>
		/// Hides the base class's m_usageType, so EqlObject code reading that field does not see
		/// this value.
		/// </summary>
		public VSS_USAGE_TYPE		 m_usageType;
		public uint					 m_numComps;
		public System.Guid			 m_classId;
		public System.Guid			 m_instanceId;
		public string				 m_displayName;
		public bool					 m_hideWriter;
		public bool					 m_selectableForBackup;
		public string				 m_metadataXML;
		public bool					 m_bNativeSupport;
		public System.UInt32		 m_backupSchema;
		public System.Collections.ArrayList			 m_components;
		
		public EqlWriter(Interop.SolbemexVssApi.IEqlVssWriter writerIntf) : base()
		{
			try
			{
				m_writerIntf = writerIntf;
				m_name = writerIntf.Name;
				m_usageType = writerIntf.UsageType;
				m_numComps = writerIntf.NumComponents;
				m_classId = writerIntf.WriterClassID;
				m_instanceId = writerIntf.WriterInstanceID;
				// A writer with no components cannot be selected for backup.
				m_selectableForBackup = (m_numComps) > 0;
				m_backupSchema = writerIntf.BackupSchema;
				if (m_backupSchema != 0)
				EqlUtil.DebugMessage("EqlWriter > Backup Schema for " + m_name + " - " + m_backupSchema);
				SQLInfo sqlInfo;
				m_displayName = m_name;
				// Hidden by default: only writers that IsSupportedApplicationWriter accepts can
				// become visible.
				m_hideWriter = true;
				// The call also fills m_bNativeSupport. When it stays false, the experimental
				// suffix is added to the display name and so also to ObjectId.
				if (EqlRequestor.IsSupportedApplicationWriter(m_classId, ref m_bNativeSupport))
				{
					if (EqlRequestor.IsSQLWriter(m_classId))
					{
						if (EqlRequestor.SQL2000Writer.Equals(m_classId))
						{
							sqlInfo = new SQLInfo();
							if (sqlInfo.IsSQL2005Present() || sqlInfo.IsSQLWriterPresent())
							{
								m_hideWriter = true;
							}
							else if (sqlInfo.IsSQL2000Present() && sqlInfo.IsSQL2000Running())
							{
								m_hideWriter = false;
							}
							else
								m_hideWriter = true;
						}
						else
							m_hideWriter = false;
					}
					else
						m_hideWriter = false;

					if (!(m_bNativeSupport))
					{
						EqlUtil.DebugMessage("EqlWriter > this writer is not supported natively.");
						m_displayName += ValvoRa.Properties.Resources.LBL_EXPERIMENTAL_WRITER;
					}
				}
				if (!m_hideWriter)
					m_metadataXML = writerIntf.MetadataXML;
				m_components = new ArrayList((int)m_numComps);
				for (uint ic=0; ic<m_numComps; ic++)
				{
					Interop.SolbemexVssApi.IEqlVssComponent compProp = (Interop.SolbemexVssApi.IEqlVssComponent) writerIntf.GetComponent(ic);
					EqlComponent component = new EqlComponent(this,compProp);
					m_components.Add(component);
				}

				// Every ordered pair of distinct components is compared, n times (n-1) checks;
				// three components give six. A subcomponent's volumes are added to the master's
				// name list and volume list, and only the ones the master does not already have.
				for(uint iMaster = 0; iMaster<m_numComps; iMaster++)
				{
					EqlComponent master = (EqlComponent)m_components[System.Convert.ToInt32(iMaster)];
					for(uint iSub = 0; iSub<m_numComps; iSub++)
					{
						if (iMaster!=iSub)
						{
							EqlComponent sub = (EqlComponent)m_components[System.Convert.ToInt32(iSub)];
							if (sub.IsSubcomponentOf(master))
							{
								EqlUtil.DebugMessage(sub.Label + " is sub component of " + master.Label);
								master.m_subComponents.Add(sub);
								foreach(string volume in sub.m_volumeNameList)
								{
									if (!(master.m_volumeNameList.Contains(volume)))
									{
										EqlUtil.DebugMessage("Adding sub component volume " + sub.Label + " - " + volume);
										master.m_volumeNameList.Add(volume);
										master.m_volumeList.Add(volume);
									}
								}
							}
						}
					}
				}
			}
			catch(Exception ex)
			{
				// A partly built writer is not handed out: the failure goes on to the caller. A
				// message box is shown as well, even though this is a constructor.
				EqlUtil.DebugMessage("EqlWriter.CTOR > Exception caught. " + ex);
				System.Windows.Forms.MessageBox.Show(global::ValvoRa.Properties.Resources.MSG_ERR_EXCEPTION + ex);
				throw;
			}
		}

		/// <summary>
		/// Runs only when the garbage collector collects the object. The reference is released only
		/// if it really is a COM wrapper.
		/// </summary>
		~EqlWriter()
		{
			if(null!=m_writerIntf)
			{
				if (System.Runtime.InteropServices.Marshal.IsComObject(m_writerIntf))
					System.Runtime.InteropServices.Marshal.ReleaseComObject(m_writerIntf);
				m_writerIntf = null;
			}
		}

		public override string Name
		{
			get
			{
				return m_name;
			}
		}
		
		public override string Label
		{
			get
			{
				return m_displayName;
			}
		}

		public override int ImageIndex
		{
			get
			{
				return (int) EqlSettings.ICONS.vss_icon_16;
			}
		}
		
		public override string ObjectId
		{
			get
			{
				// For example, a display name of X gives "Application{X}".
				return "Application" + "{" + m_displayName + "}";
			}
		}
	}
}
