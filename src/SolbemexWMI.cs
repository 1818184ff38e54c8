using System;
using System.Collections;
using System.Management;
using System.Windows.Forms;

using Microsoft.Win32;

//
// This class handles the details of WMI for the VALVORA snap-in

//
// WMI Classes of Interest::
// root/cimv2 Win32_Volume, 

namespace ValvoRa
{
	/// <summary>
	/// This wrapper holds the WMI Win32_Volume properties read once in the constructor.
	/// </summary>
	public class Win32_Volume
{
	public uint	  m_driveType;
	public ulong  m_capacity;
	public ulong  m_freeSpace;
	public string m_deviceID		  	= "";
	private string m_driveLetter	 	= "";
	public string m_fileSystem		 	= "";
	public string m_label			  	= "";
	public string m_systemName		 	= "";
	public string m_relPath			 	= "";
	
	/// <summary>
	/// A null object, or any exception partway through, leaves the remaining fields at their
	/// initial values, so a volume can be only partly filled.
	/// </summary>
	public Win32_Volume(ManagementObject mo)
	{
		try
		{
			if (mo == null)
				return;

			// Ignore the type returned in the docs and 
			// assign as they come out on from WMI
			m_deviceID		  = (string) mo["DeviceID"];
			// This may be null when the volume has no drive letter; the DriveLetter property
			// returns an empty string in that case.
			m_driveLetter	  = (string) mo["DriveLetter"];
			m_fileSystem	  = (string) mo["FileSystem"];
			m_label			  = (string) mo["Label"];
			m_systemName	  = (string) mo["SystemName"];
			m_relPath		  = (string) mo["__RELPATH"];

			// Convert.ToUInt64 turns a null property into 0, so a missing FreeSpace or Capacity
			// reads as zero.
			m_freeSpace		  = Convert.ToUInt64(mo["FreeSpace"]);
			m_driveType		  = Convert.ToUInt32(mo["DriveType"]);
			m_capacity		  = Convert.ToUInt64(mo["Capacity"]);
                    

		}
		catch(Exception e)
		{
			EqlUtil.DebugMessage("SolbemexWMI.Win32_Volume > Exception caught. " + e);
		}
	}



	public string	DriveLetter
	{
		// control the naming convention to follow MSDN docs
		get	{ return (m_driveLetter == null)? "" : m_driveLetter; }
	}

} // end class Win32_Volume

/// <summary>
/// This wrapper holds the Win32_DiskDrive properties; its __RELPATH is used later to re-open the
/// drive so related partitions and media can be queried.
/// </summary>
public class Win32_DiskDrive
{
	public string m_caption	       = "";
	public string m_pnpDeviceID	   = "";
	public string m_deviceID	   = "";
	public string m_name	       = "";
	public string m_model	       = "";
	public string m_relPath        = "";
	public string m_manufacturer   = "";
	public string m_description	   = "";

	public Win32_DiskDrive( ManagementObject mo )
	{
		try
		{
			if (mo == null)
				return;

			// Ignore the type returned in the docs and 
			// assign as they come out on from WMI
			m_caption		  = (string) mo["Caption"];
			m_deviceID		  = (string) mo["DeviceID"];
			m_description	  = (string) mo["Description"];
			m_name			  = (string) mo["Name"];
			m_pnpDeviceID     = (string) mo["PNPDeviceID"];

			m_model			  = (string) mo["Model"];
			m_relPath		  = (string) mo["__RELPATH"];
                    

		}
		catch(Exception e)
		{
			EqlUtil.DebugMessage("SolbemexWMI.Win32_DiskDrive > Exception caught. " + e);
		}
	}
} // end class Win32_DiskDrive


/// <summary>
/// Only the first related Win32_PhysicalMedia instance is wrapped for each drive.
/// </summary>
public class Win32_PhysicalMedia
{
	public string	m_tag		  = "";
	public string	m_relPath	  = "";
	public string	m_srNo		  = "";
	
	

	public Win32_PhysicalMedia( ManagementObject mo )
	{
		try
		{
			if (mo == null)
				return;

			// Ignore the type returned in the docs and 
			// assign as they come out on from WMI
			m_tag				  = (string) mo["Tag"];
			m_srNo				  = (string) mo["SerialNumber"];
			m_relPath			  = (string) mo["__RELPATH"];
                    

		}
		catch(Exception e)
		{
			EqlUtil.DebugMessage("SolbemexWMI.Win32_PhysicalMedia > Exception caught. " + e);

		}
	}
} // end class Win32_PhysicalMedia

/// <summary>
/// The relative path is kept so the partition can be re-opened to find its logical disks.
/// </summary>
public class Win32_DiskPartition
{

	public string	m_deviceID	  = "";
	public string	m_relPath	  = "";
	
		

	public Win32_DiskPartition( ManagementObject mo )
	{
		try
		{
			if (mo == null)
				return;

			// Ignore the type returned in the docs and 
			// assign as they come out on from WMI
			m_deviceID			  = (string) mo["DeviceID"];
			m_relPath			  = (string) mo["__RELPATH"];
                    

		}
		catch(Exception e)
		{
			EqlUtil.DebugMessage("SolbemexWMI.Win32_DiskPartition > Exception caught. " + e);

		}
	}
} // end class Win32_DiskPartition

/// <summary>
/// DeviceID is the drive name that VolumeName exposes and that GetDeviceInfo matches on.
/// </summary>
public class Win32_LogicalDisk
{
	public ulong	m_size;
	public string	m_deviceID		  = "";
	public string	m_description	  = "";
	public string	m_volumeName	  = "";
	public string	m_relPath		  = "";

	public Win32_LogicalDisk( ManagementObject mo )
	{
		try
		{
			if (mo == null)
				return;

			// Ignore the type returned in the docs and 
			// assign as they come out on from WMI
			m_description = (string) mo["Description"];
			m_volumeName  = (string) mo["VolumeName"];
			m_deviceID    = (string) mo["DeviceID"];
			m_relPath	  = (string) mo["__RELPATH"];

			// A missing size converts to 0, and DiskSizeInGB then reports 0.0.
			m_size = Convert.ToUInt64(mo["size"]);
                    

		}
		catch(Exception e)
		{
			EqlUtil.DebugMessage("SolbemexWMI.Win32_LogicalDisk > Exception caught. " + e);

		}
	}
} // end class Win32_LogicalDisk



//++++++++++++++++ SolbemexDeviceInfo ++++++++++++++++
// SolbemexDeviceInfo is the model class that holds the various
// pieces of information defining a physical/logical disk
// so that information presented in the console can
// be easliy accessed and displayed 
public class SolbemexDeviceInfo
{
	/// <summary>
	/// Any of these can be null; every property below returns 0 or an empty string rather than
	/// throwing in that case.
	/// </summary>
	public Win32_DiskDrive		m_win32DiskDrive;
	public Win32_DiskPartition	m_win32DiskPartition;
	public Win32_LogicalDisk	m_win32LogicalDisk;
	public Win32_PhysicalMedia	m_win32PhysicalMedia;
	public Win32_Volume			m_win32Volume;
	
	#region Properties

	// The type of drive. Value can be one or a combination of:
	// MSDN says: {"Unknown", "Removable", "Fixed", "Remote", "CDROM", "RAMDisk"} 
	public uint DriveType
	{
		// This returns 0 both for an unknown drive type and when no volume was matched.
		get { return (m_win32Volume == null )? 0 : m_win32Volume.m_driveType; }
	}

	// The file system that the drive has been formatted with. 
	// This isn't a a string enumeration like in WMI since the allowed file 
	// system names are actually limited only by the operating system. For 
	// example, on NT the file systems can be 'FAT' or 'NTFS', but you 
	// can specify a custom file system if you have a FSD that can recognize it. 
	public string FileSystem
	{
		get   { return (m_win32Volume == null )? "" : m_win32Volume.m_fileSystem; }
	}

	// The system that the volume lives on.
	public string SystemName
	{
		get  { return (m_win32Volume == null)? "" : m_win32Volume.m_systemName; }
	}

	// As documented in MSDN, a unique ID for this volume. Easist to think of this
	// as similar to the output of mountvol.exe.
	public string VolumeID
	{
		// Volumes in other snap-ins don't have a DeviceID in the same
		// sense as windows surfaces it in WMI but we have one
		get  { return (m_win32Volume == null)? "" : m_win32Volume.m_deviceID; }
	}

	// This is the alias/legacy name for a device
	public string LegacyName
	{
		// This is taken from the disk drive, not the volume, so every partition on the same disk
		// reports the same value.
		get  { return (m_win32DiskDrive == null)? "" : m_win32DiskDrive.m_deviceID; }
	} // end LegacyName

	// Return the PNP device string for this object
	public string PNPDeviceID
	{
		get  { return (m_win32DiskDrive == null)? "" : m_win32DiskDrive.m_pnpDeviceID; }
	}
	
	// This is the alias/legacy name for a device... this name should match the 
	// strings returned by GetLogcalDrives()
	// NOTE: There can be multiple DeviceLetters for a volume
	public string VolumeName
	{
		get 
		{
			// GetDeviceInfo compares against this value after removing any trailing backslash.
			return (m_win32LogicalDisk == null)? "" : m_win32LogicalDisk.m_deviceID;
		} 
	} // end VolumeName

	// Return the description of the volume
	public string VolumeDescription
	{
		get  { return (m_win32LogicalDisk == null)? "" : m_win32LogicalDisk.m_description; }
	} // end VolumeDescription

	// Return the model of the physical disk
	public string Model
	{
		get  { return (m_win32DiskDrive == null)? "" : m_win32DiskDrive.m_model; }
	}

	// Return the diskSize of the physical disk
	public double	DiskSizeInGB
	{
		get
		{
			if (m_win32LogicalDisk == null)
				return 0.0;

			// Return the value in GB with upto 1 decimal places
			// Yes, MSDN indicates this is in bytes
			double diskSize = 0.0;
			// The size is in bytes and is rounded to one decimal place in GiB. For example
			// 536870912000 bytes gives 500.0 and 1610612736 bytes gives 1.5.
			if(m_win32LogicalDisk.m_size > 0)
				diskSize = Math.Round(m_win32LogicalDisk.m_size / (1024.0 * 1024.0 * 1024.0), 1);

			// return the value
			return diskSize;
		}
	}
	
	// The physical media serial no
	// Important to note that this is not much different than the media
	// serail no property returned by VDS
	public string SerialNo
	{
		get { return (m_win32PhysicalMedia == null)? "" : m_win32PhysicalMedia.m_srNo; }
	}

	#endregion Properties

	// Dump a nice display string for debugging help
	public override string ToString()
	{
		// The fields are separated by " | " for debug output only; nothing in this code parses the
		// string.
		return VolumeName + " | "	
			   + DriveType			  + " | "
			    + VolumeDescription    + " | "
			   + LegacyName			  + " | "
			   + DiskSizeInGB		  + "GB | "
			   + SerialNo			  + " | "
			   + VolumeID			  + " | "
			   + SystemName			  + " | "
			   + PNPDeviceID;
	}
} // end class SolbemexDeviceInfo

//++++++++++++++++ SolbemexWMI ++++++++++++++++
// This class wraps the WMI activities for ValvoRa. Use this class to find detailed
// information for the SOLBEMEX snap-in. This class maintains a state information
// in a static variable so that it can determine when things are stale and need
// to be refreshed

public static class SolbemexWMI
{
	// ======> MEMBERS <====== 
	public static ArrayList s_deviceInfoArray = null;
	/// <summary>
	/// This list is filled by BuildVolInfo and only read while device entries are matched to
	/// volumes.
	/// </summary>
	public static ArrayList s_volInfoArray	  = null;

	// state of the disk array
	public static bool		s_deviceInfoStale = true;


	// ======> METHODS <======  

	//
	// Get the device info based on the volume
	public static SolbemexDeviceInfo	 GetDeviceInfo( string volumeLabel )
	{
		// A missing match or an exception returns an empty SolbemexDeviceInfo, never null, so
		// callers can read its properties without a null check.
		try
		{

			// See if we we need to re-build
			if( s_deviceInfoStale || s_deviceInfoArray == null || s_deviceInfoArray.Count  == 0)
			{
				// The cache is rebuilt when marked stale or empty; a system with no disks
				// therefore rebuilds on every call.
				// The stale flag is cleared first: BuildDeviceInfo sets it again when it caught an
				// exception and left a partial list.
				s_deviceInfoStale =false;
				BuildDeviceInfo();

				EqlUtil.DebugMessage("SolbemexWMI > reseting state to normal ");
			}

			// Drop the trailing backslash before comparing
			if(volumeLabel.EndsWith(@"\"))
				volumeLabel = volumeLabel.Substring(0, volumeLabel.Length - 1);

			// Try to find the one we need to send back
			foreach(SolbemexDeviceInfo iInfo in s_deviceInfoArray)
				if(iInfo.VolumeName.Equals(volumeLabel, StringComparison.CurrentCultureIgnoreCase))
					return iInfo;

			// no match found!!
			// Let us atleast log this and return a dummy
			EqlUtil.DebugMessage("GetDeviceInfo > Matching device info not found for the volume. '" + volumeLabel + "'");
			// The comparison ignores case and uses the current culture, so "c:" matches "C:".
			return new SolbemexDeviceInfo();
		}
		catch(Exception e)
		{
			EqlUtil.DebugMessage("GetDeviceInfo > Exception caught. " + e);
		}

		// Dummy return
		return new SolbemexDeviceInfo();

	} // end  GetDeviceInfo

	// sets up the specified devices iself
	public static void	BuildDeviceInfo()
	{	
		try
		{
			EqlUtil.DebugMessage("BuildDeviceInfo > Called.");

			// clear the array
			if(s_deviceInfoArray  == null)			
				s_deviceInfoArray = new ArrayList();
			else s_deviceInfoArray.Clear();

			// Build the volume information that we will use in 
			// this process next
			BuildVolInfo();

			// Parse the instances of Win32_DiskDrive
			ManagementClass diskDriveMgmtClass;
				
			// Instantiate the ManagementClass.
			diskDriveMgmtClass = new ManagementClass(new ManagementPath("Win32_DiskDrive"));

			// get the object members
			foreach( ManagementObject obj in diskDriveMgmtClass.GetInstances() )
			{
				// Prepare the drive info
				Win32_DiskDrive win32DiskDrive = new Win32_DiskDrive( obj );
				// The drive is re-opened from its relative path because GetRelated is called on
				// this object.
				ManagementObject drive = new ManagementObject( win32DiskDrive.m_relPath );
				drive.Get();
					
				// Try to find the phyical media instance
				Win32_PhysicalMedia win32PhysicalMedia = null;
				// The loop breaks after the first result, so only one media serial is kept per
				// drive.
				foreach( ManagementObject phy in drive.GetRelated("Win32_PhysicalMedia") )
				{					
					win32PhysicalMedia = new Win32_PhysicalMedia( phy );
					break;
				}
					

				// Get the disk partition associations
				foreach(ManagementObject dpartition in drive.GetRelated("Win32_DiskPartition"))
				{
					// Wrap over it
					Win32_DiskPartition win32DiskPartition = new Win32_DiskPartition(dpartition);
					// The partition is fetched again by its relative path before its logical disks
					// are queried.
					ManagementObject partition = new ManagementObject(win32DiskPartition.m_relPath);
					partition.Get();					

					// Get the logical disk based on the partition
					foreach(ManagementObject dlogicaldisk in partition.GetRelated("Win32_LogicalDisk"))
					{
						// Wrap over it
						Win32_LogicalDisk win32LogicalDisk = new Win32_LogicalDisk(dlogicaldisk);
						
						// Ok, we have everything we need... just setup a right match for drive info
						SolbemexDeviceInfo dInfo = new SolbemexDeviceInfo();

						dInfo.m_win32DiskDrive		= win32DiskDrive;
						dInfo.m_win32DiskPartition  = win32DiskPartition;
						dInfo.m_win32LogicalDisk    = win32LogicalDisk;
						dInfo.m_win32PhysicalMedia  = win32PhysicalMedia ;
						foreach(Win32_Volume iVol in s_volInfoArray)
						{
							// This is a prefix match on the drive letter; volumes without a letter
							// are never matched and leave m_win32Volume null.
							if(iVol.DriveLetter.Length > 0 && dInfo.VolumeName.StartsWith(iVol.DriveLetter,StringComparison.CurrentCultureIgnoreCase))
							{
								dInfo.m_win32Volume = iVol;
								break;
							}
						}						
						
						// Add it to global list, we don't really have to cache this in each
						// individual component, the search is happening in one single place
						// and this keeps it less complicated for us
						s_deviceInfoArray.Add( dInfo );
						EqlUtil.DebugMessage("BuildDeviceInfo > Found " + dInfo);
					}
				}				
			}	
			// We are done
			EqlUtil.DebugMessage("BuildDeviceInfo > Done.");
		}
		catch(Exception e)
		{
			EqlUtil.DebugMessage("BuildDeviceInfo > Exception caught. " + e);
			s_deviceInfoStale = true;
		}
	} // end BuildDevicInfo 

	// Build the volume information it self
	private static void BuildVolInfo()
	{
		try
		{
			// clear the array
			if(s_volInfoArray  == null)			
				s_volInfoArray = new ArrayList();
			else s_volInfoArray.Clear();

			// root\cimv2:Win32_Volume 
			ManagementClass volMgmtClass;
				
			// Instantiate the ManagementClass.
			volMgmtClass = new ManagementClass(new ManagementPath("Win32_Volume"));

			// get the object members
			foreach( ManagementObject volume in volMgmtClass.GetInstances() )
			{
				// Wrap the volume
				Win32_Volume iVol = new Win32_Volume( volume );
				
				// Add it
				s_volInfoArray.Add( iVol );				
			}
			
		}
		catch(Exception e)
		{
			EqlUtil.DebugMessage("BuildVolInfo > Exception caught. " + e);
		}
	} // end BuildVolInfo 
} 
}
