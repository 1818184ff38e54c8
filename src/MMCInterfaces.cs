using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace ValvoRa
{
	#region COM Interfaces

	// Result pane component called by the console
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("43136EB2-D36C-11CF-ADBC-00AA00A80033")]
	public interface IComponent
	{
		/// <summary>
		/// Method order must match the native vtable order; reordering breaks COM calls.
		/// </summary>
		void Initialize([MarshalAs(UnmanagedType.Interface)] object lpConsole);
		/// <summary>
		/// With PreserveSig the HRESULT comes back as an int instead of being thrown as an
		/// exception.
		/// </summary>
		[PreserveSig]
		int Notify(IntPtr lpDataObject, uint aevent, IntPtr arg, IntPtr param);
		void Destroy(int cookie);
		void QueryDataObject(int cookie, uint type, out IDataObject ppDataObject);
		[PreserveSig]
		int GetResultViewType(int cookie, out IntPtr ppViewType, out int pViewOptions);
		void GetDisplayInfo(ref RESULTDATAITEM ResultDataItem);
		[PreserveSig]
		int CompareObjects(IDataObject lpDataObjectA, IDataObject lpDataObjectB);
	}

	// Enables and queries the standard console verbs
	[ComImport]
	[Guid("E49F7A60-74AF-11D0-A286-00C04FD8FE93")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IConsoleVerb
	{
		/// <summary>
		/// Methods are declared in vtable order, as COM interop requires.
		/// </summary>
		void GetVerbState(MMC_CONSOLE_VERB eCmdID, MMC_BUTTON_STATE nState, ref int pState);
		void SetVerbState(MMC_CONSOLE_VERB eCmdID, MMC_BUTTON_STATE nState, int bState);
		void SetDefaultVerb(MMC_CONSOLE_VERB eCmdID);
		void GetDefaultVerb(ref MMC_CONSOLE_VERB peCmdID);
	}

	// Adds items to a context menu
	[ComImport]
	[Guid("43136EB7-D36C-11CF-ADBC-00AA00A80033")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IContextMenuCallback
	{
		void AddItem(ref CONTEXTMENUITEM pItem);
	}

	// Builds and shows a context menu
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("43136EB6-D36C-11CF-ADBC-00AA00A80033")]
	internal interface IContextMenuProvider : IContextMenuCallback
	{
		/// <summary>
		/// COM interop leaves the base interface's methods out of the slot layout, so AddItem is
		/// declared again here, first, as in the native vtable.
		/// </summary>
		new void AddItem(ref CONTEXTMENUITEM pItem);
		HRESULT EmptyMenuList();
		HRESULT AddPrimaryExtensionItems([MarshalAs(UnmanagedType.Interface)] object lpUnknown, IDataObject lpDataObject);
		HRESULT AddThirdPartyExtensionItems(IDataObject lpDataObject);
		HRESULT ShowContextMenu(IntPtr hwndParent, int xPos, int yPos, ref long plSelected);
	}

	// Creates and attaches toolbars and menu buttons
	[ComImport]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	[Guid("69FB811E-6C1C-11D0-A2CB-00C04FD909DD")]
	public interface IControlbar
	{
		/// <summary>
		/// The created control comes back as an untyped interface pointer.
		/// </summary>
		void Create(MMC_CONTROL_TYPE nType, IExtendControlbar pExtendControlbar, [MarshalAs(UnmanagedType.Interface)] out object ppUnknown);
		void Attach(MMC_CONTROL_TYPE nType, [MarshalAs(UnmanagedType.Interface)] object lpUnknown);
		void Detach([MarshalAs(UnmanagedType.Interface)] object lpUnknown);
	}

	#endregion COM Interfaces
}
