using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace ValvoRa
{
	// Types of the native MMC, toolbar, property-sheet and schedule interfaces that the
	// unused declarations in MMCInterfaces.cs, SolbemexMMC.cs (MMCBUTTON),
	// EqlOptionsGeneralPage.cs (PropertySheetDisplay) and BackupScheduleControl.cs name.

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

	public enum DailyFlags : ushort
	{
		FullDay = 0x0001
	}

	public struct BackupScheduleData
	{
		public UInt16 usFlags;
	}

	public class BackupSchedule
	{
		public BackupScheduleData Schedule;
	}

	public class HourCollection
	{
		public static Bitmap EnabledBitmap;

		public static void FreeIconBitmaps()
		{
		}
	}
}
