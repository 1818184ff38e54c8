using System;
using System.Runtime.InteropServices;



namespace ValvoRa
{
	#region Constants
	// Location of the insertion point in the console root's context menu
	// Used by the AddPrimaryExtensionItems method of the context menu callback interface
	public enum CCM : uint
	{
		/// <summary>
		/// These are bit flags that may be combined; SPECIAL_SEPARATOR shares the value 1 with
		/// INSERTIONALLOWED_TOP.
		/// </summary>
		INSERTIONALLOWED_TOP = 0x00000001,  
		INSERTIONALLOWED_NEW = 0x00000002,
		INSERTIONALLOWED_TASK = 0x00000004,
		INSERTIONALLOWED_VIEW = 0x00000008,
		/// <summary>
		/// Insertion point IDs are full 32-bit values with high bits set, which is why the enum is
		/// based on uint.
		/// </summary>
		INSERTIONPOINTID_PRIMARY_TOP = 0xA0000000,
		INSERTIONPOINTID_PRIMARY_NEW = 0xA0000001,
		INSERTIONPOINTID_PRIMARY_TASK = 0xA0000002,
		INSERTIONPOINTID_PRIMARY_VIEW = 0xA0000003,
		INSERTIONPOINTID_3RDPARTY_NEW = 0x90000001,
		INSERTIONPOINTID_3RDPARTY_TASK = 0x90000002,
		INSERTIONPOINTID_ROOT_MENU = 0x80000000, 
		SPECIAL_SEPARATOR = 0x00000001
	}

	/// <summary>
	/// These values identify the kind of context a data object belongs to.
	/// </summary>
	public enum CCT
	{
		SCOPE = 0x00008000,
		RESULT = 0x00008001,
		SNAPIN_MANAGER = 0x00008002,
		UNINITIALIZED = 0x0000FFFF
	}

	/// <summary>
	/// These are bit flags for CONTEXTMENUITEM.fSpecialFlags.
	/// </summary>
	public enum CCM_SPECIAL
	{
		SEPARATOR = 0x00000001,
		SUBMENU = 0x00000002,
		DEFAULT_ITEM = 0x00000004,
		INSERTION_POINT = 0x00000008,
		TESTONLY =  0x00000010
	}

	// Determine how to format the column header
	public enum ColumnHeaderFormat	{
	/// <summary>
	/// The low two bits select alignment and JUSTIFYMASK masks them; the higher bits are
	/// independent flags.
	/// </summary>
	LEFT              = 0,
	RIGHT             = 1,
	CENTER            = 2,
	JUSTIFYMASK       = 3,
	IMAGE             = 0x0800, /* Column has image in header */
	BITMAP_ON_RIGHT   = 0x1000,
	COL_HAS_IMAGES    = 0x8000 /* MMCLV will load images for subitems */
	};

	// ColumnHeaderWidth
	public enum ColumnHeaderWidth{
	/// <summary>
	/// Negative widths are sentinel values rather than pixel sizes.
	/// </summary>
	AUTO_WIDTH        = -1,
	HIDE_COLUMN       = -4
	};
	#endregion Constants

	#region COM

	// Predefined icon arrangement in our list view.
	public enum ICONS
	{
		/// <summary>
		/// These values are positions in the image list, so the order must match the order in which
		/// the images are loaded.
		/// </summary>
		add16 = 0,
		album16 = 1,
		application16 = 2,
		broken = 3,
		cabinet16 = 4,
		calendar16 = 5,
		cancel16 = 6,
		cdromdrive16 = 7,
		chart16 = 8,
		closedfolder16 = 9,
		collection16 = 10,
		collection48 = 11,
		component_not_supported = 12,
		component_supported = 13,
		component16 = 14,
		componentproblem16 = 15,
		copy16 = 16,
		datavol32 = 17,
		diamondfolder16 = 18,
		diskdrive16 = 19,
		demote16 = 20,
		drivedsc16 = 21,
		cyleria16 = 22,
		error16 = 23,
		externaldrive16 = 24,
		find16 = 25,
		floppydrive16 = 26,
		help16 = 27,
		import16 = 28,
		information16 = 29,
		lock16 = 30,
		mycomputer16 = 31,
		netdrive16 = 32,
		netdriveoffline16 = 33,
		openfolder16 = 34,
		options16 = 35,
		pleximp16 = 36,
		question16 = 37,
		ramdisk16 = 38,
		refresh16 = 39,
		replicaimp16 = 40,
		run1632 = 41,
		schedule16 = 42,
		scheduledtask48 = 43,
		service16 = 44,
		settings16 = 45,
		snapshot16 = 46,
		snapshot48 = 47,
		stop16 = 48,
		support16 = 49,
		tempsnapshot16 = 50,
		timebackup16 = 51,
		timerestore16 = 52,
		tools16 = 53,
		transportimp16 = 54,
		unknowndrive16 = 55,
		unlock16 = 56,
		users16 = 57,
		warning16 = 58,
		component_replica32 = 59,
		component_snapshot32 = 60,
		drive_not_supported32 = 61,
		drive_supported32 = 62,
		drive_replica32 = 63,
		drive_snapshot32 = 64,
		volume32 = 65,
		snapshot32 = 66,
		replicaset32 = 67,
		/// <summary>
		/// The writer node uses this icon for writers with native support.
		/// </summary>
		SQLapp32 = 68,
		drive_sup_imp32 = 69,
		drive_rep_imp32 = 70,
		drive_snap_imp32 = 71,
		server32 = 72,
		/// <summary>
		/// The writer node uses this icon for writers without native support.
		/// </summary>
		unsupportedapp = 73,
		solbemex_base_vol_disabled = 74,
		solbemex_base_vol = 75,
		solbemex_snap_pending_imported = 76,
	}

	// Image indexes (into ICONS) of the smart copy set actions.
	public enum EqlResourceIndex
	{
		cBreakShadow = (int)ICONS.broken,
		cUnmountNDeleteShadow = (int)ICONS.demote16,
		cImportNMountShadow = (int)ICONS.import16,
		cRestoreBackup = (int)ICONS.timerestore16,
		cRestoreVol = (int)ICONS.timerestore16,
		cDeleteShadow = (int)ICONS.cancel16,
		cViewBackupDoc = (int)ICONS.find16,
	}

	// Image indexes (into ICONS) of collections.
	public enum EqlImage
	{
		Collection = (int)ICONS.collection16,
		FixedCollection = (int)ICONS.collection48,
	}

	// Image indexes (into ICONS) of list folders.
	public enum EqlImageList
	{
		WritersListFolder = (int)ICONS.application16,
	}
		
	// Define menu indexes used by this program
	// The values of this enumeration is the value
	// that we pass to the context menu provider interface
	public enum MENUID
	{
		/// <summary>
		/// These IDs are passed to the context menu provider as command IDs and must stay unique.
		/// </summary>
		MENU_ITEM_SNAP_IN_ROOT = 1,		
		MENU_ITEM_AUTO_SNAP_RUN = 20,
		MENU_ITEM_SNAP_IN_BACKUPALL = 21,
		MENU_ITEM_TASK_BACKUP = 22,		
		MENU_ITEM_SNAP_IN_DRV_ACTIONS = 30,
		MENU_ITEM_DRV_ACT_SUPPORT = 31,
		MENU_ITEM_DRV_ACT_DATAVOLUME = 32,
		MENU_ITEM_TASK_DRV_BACKUP = 33,
		MENU_ITEM_SEPARATOR_DATAVOLUME = 41,
		MENU_ITEM_TASK_FIND_VOLUMES = 42,
		MENU_ITEM_TASK_ENABLE_DATAVOLUME = 43,
		MENU_ITEM_TASK_TRANSPORT_DRIVE = 45,		
		MENU_ITEM_SNAP_IN_COMPONENT_ACTIONS = 80,
		MENU_ITEM_COMPONENT_BACKUP = 81,
		MENU_ITEM_COMPONENT_BACKUP_ALT = 82,
		MENU_ITEM_COMPONENT_REMOVE = 83,
		MENU_ITEM_COMPONENT_WR_BACKUP = 85,
		MENU_ITEM_COMPONENT_WR_BACKUP_ALT = 86,
		MENU_ITEM_COMPONENT_WR_REMOVE = 87,
		MENU_ITEM_SEPARATOR_COMPONENT = 89,
		MENU_ITEM_TASK_FIND_COMPONENTS =  90,
		MENU_ITEM_TASK_ADD_PRIV_REPL = 92,
		MENU_ITEM_TASK_CONFIGURE_MAIL = 93,
		MENU_ITEM_TASK_CONFIGURE_SCHEDULE = 94,
		MENU_ITEM_TASK_CONFIGURE_TRANSPORT = 95,
		MENU_ITEM_TASK_REM_SOLBEMEX_COMPONENTS = 98,
		MENU_ITEM_TASK_REM_MS_COMPONENTS = 99,
		MENU_ITEM_SNAP_IN_COMPONENT_ASSIGN_DRIVE = 200,
		MENU_ITEM_COMPONENT_ASSIGN_DEFAULT_DRV = 201,
		MENU_ITEM_SNAP_IN_ACTIONS = 255,
		MENU_ITEM_HELP = 256,
		MENU_ITEM_WHATSNEW = 257,
		MENU_ITEM_SUPPORT = 258,
		MENU_ITEM_REFRESH = 259
	}; 
	#endregion COM

	#region Dialog Api
	// Define the callback function for the dialog
	// we are opening
	public delegate bool DialogProc(IntPtr hwndDlg, uint uMsg, IntPtr wParam, IntPtr lParam);
	#endregion Dialog API

	#region COM Constants

	// Return codes of interest from the API winerror.h
	public enum COM_ERROR : uint
	{
		/// <summary>
		/// These are HRESULT values with the high bit set, so the enum is based on uint.
		/// </summary>
		E_OUTOFMEMORY = 0x8007000Eu,
		E_NOTIMPL	  = 0x80004001u,
		E_NOINTERFACE = 0x80004002u,
		E_INVALIDARG  = 0x80070057u,
		E_ACCESSDENIED = 0x80070005u
	}

	// Structure to encapsulate the 128 bit guid identifier
	// used for windows ole data.
	[StructLayout(LayoutKind.Sequential)]
		public struct CLSID
	{
		/// <summary>
		/// The comments give byte offsets within the 16-byte GUID. The managed array field is
		/// marshalled as a reference rather than inline bytes.
		/// </summary>
		public uint x;      // 00-03
		public ushort s1;   // 04-05
		public ushort s2;   // 06-07
		public Byte[] c;    // 08-15
	} ;

	// Clipboard format structure
	// used for windows ole data.
	[StructLayout(LayoutKind.Sequential)]
		public struct FORMATETC
	{
		public int cfFormat;
		public int ptd;
		public uint dwAspect;
		public int lindex;
		public uint tymed;
	} ;

	/// <summary>
	/// The strings are marshalled as wide-character pointers to match the native menu item layout.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		public struct CONTEXTMENUITEM 
	{
		[MarshalAs(UnmanagedType.LPWStr)]
		public	 string   strName;
		[MarshalAs(UnmanagedType.LPWStr)]
		public	 string   strStatusBarText;
		/// <summary>
		/// The field order must follow the native structure because the layout is sequential.
		/// </summary>
		public	 int      lCommandID;
		public	 uint     lInsertionPointID;
		public	 int      fFlags;
		public	 int      fSpecialFlags;
		
	};

	public enum DS
	{
		SETFONT             = 0x40,		 /* Use WM_SETFONT/WM_GETFONT for new controls */
		FIXEDSYS	        = 0x0008
	};

	// Constants to define the type of drive
	// returned in GetVolumeInformation
	// Taken from MSDN documentation
	public enum DRIVE_TYPE : uint
	{
		/// <summary>
		/// These values follow the ones returned by GetDriveType.
		/// </summary>
		unknown_drive_type       = 0,
        invalid_drive            = 1,
        removable_disk           = 2,
        fixed_disk               = 3,
        remote_drive             = 4,
        CDROM_drive              = 5,
        RAM_disk                 = 6

	};

	// File system flags returned in GetVolumeInformation
	// Incomplete but we are concerned with file system names for now
	// Taken from MSDN documentation
	public enum FS_FLAGS : uint
	{
		/// <summary>
		/// These are single-bit flags that may be combined in one value.
		/// </summary>
		Case_sensitive               = 0x00000001, // The file system supports case-sensitive file names.
		Case_is_preserved            = 0x00000002, // The file system preserves the case of file names when it places a name on disk.
        Supports_Unicode             = 0x00000004, // The file system supports Unicode in file names as they appear on disk.
        Persistent_ACLs              = 0x00000008, // The file system preserves and enforces access control lists (ACL).
        Supports_file_compression    = 0x00000010, // The file system supports file-based compression.
        Supports_disk_quotas         = 0x00000020, // The file system supports disk quotas.
        Supports_sparse_files        = 0x00000040, // The file system supports sparse files.
        Supports_reparse_points      = 0x00000080, // The file system supports reparse points.
        Supports_remote_storage      = 0x00000100, // The file system supports remote storage.
        Volume_is_compressed         = 0x00008000, // The specified volume is a compressed volume, for example, a DoubleSpace volume.
        Supports_object_IDs          = 0x00010000, // The file system supports object identifiers.
        Supports_encryption          = 0x00020000, // The file system supports the Encrypted File System (EFS).
        Supports_named_streams       = 0x00040000, // The file system supports named streams.
        Read_only_volume             = 0x00080000  // The specified volume is read-only.
	};

	// The lpsi->mask field specifies which members of the SHELLEXECUTEINFO
	// structure contain data, and how to interpret
	// that data when executing the application.
	// See MSDN Documentation.
	public enum	SEE_MASK
	{
	/// <summary>
	/// Use default.
	/// </summary>
	SEE_MASK_DEFAULT = 0x00000000,
	/// <summary>
	/// The hProcess member receives the process handle.
	/// </summary>
	SEE_MASK_NOCLOSEPROCESS = 0x00000040,
	/// <summary>
	/// Use to indicate that the hIcon member is valid. If this flag is not set then the hIcon field of the SHELLEXECUTEINFO structure must be NULL.
	/// </summary>
	SEE_MASK_ICON = 0x00000010,
	/// <summary>
	/// Use to indicate that the hMonitor member is valid. If this flag is not set then the hMonitor field of the SHELLEXECUTEINFO structure must be NULL.
	/// </summary>
	SEE_MASK_HMONITOR = 0x00200000,
	/// <summary>
	/// Use to indicate that the hkeyClass value is valid. Using this option causes the lpClass value to be ignored.
	/// </summary>
	SEE_MASK_CLASSKEY = 0x00000003,
	/// <summary>
	/// Use to indicate that the lpIDList member is valid. The structure can contain either an item identifier list or a name, but not both.
	/// </summary>
	SEE_MASK_IDLIST = 0x00000004,
	/// <summary>
	/// Use the class name given by the lpClass member.
	/// </summary>
	SEE_MASK_CLASSNAME = 0x00000001,
	/// <summary>
	/// Validate the share and connect to a drive letter.
	/// </summary>
	SEE_MASK_CONNECTNETDRV = 0x00000080,
	/// <summary>
	/// Do not perform a zone check.
	/// </summary>
	SEE_MASK_NOZONECHECKS = 0x00800000,
	/// <summary>
	/// Use to create a new console for the process instead of inheriting the parent's console.
	/// </summary>
	SEE_MASK_NO_CONSOLE = 0x00008000,
	/// <summary>
	/// Not used
	/// </summary>
	SEE_MASK_UNICODE = 0x00004000,
	/// <summary>
	/// Use to indicate that the hkeyClass or lpClass parameter is not valid.
	/// </summary>
	SEE_MASK_NOCLASSKEY = 0x00000000,
	/// <summary>
	/// Do not display an error message box if an error occurs.
	/// </summary>
	SEE_MASK_FLAG_NO_UI = 0x00000400,
	/// <summary>
	/// Use to indicate that the dwHotKey member is valid.
	/// </summary>
	SEE_MASK_HOTKEY = 0x00000020,
	/// <summary>
	/// This has the same value as SEE_MASK_CONNECTNETDRV.
	/// </summary>
	SEE_MASK_HWND = 0x00000080,
	/// <summary>
	/// The unchecked cast is needed because the value does not fit in a positive int.
	/// </summary>
	SEE_MASK_INVALID = unchecked((int)0xFDFFFFFF),
	/// <summary>
	/// Wait for the execute operation to complete before returning.
	/// </summary>
	SEE_MASK_NOASYNC = 0x00000100,
	}

	#endregion //COM Constants
}
