using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ValvoRa
{
	// Types of the native MMC, toolbar, property-sheet and schedule interfaces that the
	// unused declarations in MMCInterfaces.cs, SolbemexMMC.cs (MMCBUTTON),
	// EqlOptionsGeneralPage.cs (PropertySheetDisplay) and PropMNGD_SCHEDB.cs name.

	[StructLayout(LayoutKind.Sequential)]
	public struct RESULTDATAITEM
	{
	}

	public enum MMC_CONTROL_TYPE
	{
		TOOLBAR = 0,
		MENUBUTTON = 1,
		COMBOBOXBAR = 2
	}

	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("49506520-6F40-11D0-A98B-00C04FD8D565")]
	public interface IExtendControlbar
	{
	}

	public enum TBSTATE : byte
	{
		ENABLED = 0x04
	}

	public enum TBSTYLE : byte
	{
		BUTTON = 0x00
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct PropSheetHeader
	{
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct PROPSHEETPAGE
	{
	}

	public enum DAILY_FLAGS : ushort
	{
		FULLDAY = 0x0001
	}

	public struct TLS_SCHEDULE
	{
		public UInt16 usFlags;
	}

	public class TLS_SCHEDO
	{
		public TLS_SCHEDULE Schedule;
	}

	public class HOUR_COLLECTION
	{
		public static Bitmap EnabledBitmap;

		public static void FreeIconBitmaps()
		{
		}
	}
}
