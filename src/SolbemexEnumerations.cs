/*
 * Constant groups that mirror Win32 and MMC values: edit-control notification codes,
 * property-sheet notification codes, a few HRESULTs, image types, MMC verb identifiers and
 * activation-context flags.
 */
namespace ValvoRa
{
	// Declare some enumerations 

	public class EN
	{
		public const uint SETFOCUS    =0x0100;
		public const uint KILLFOCUS   =0x0200;
		public const uint CHANGE      =0x0300;
		public const uint UPDATE      =0x0400;
		public const uint ERRSPACE    =0x0500;
		public const uint MAXTEXT     =0x0501;
		public const uint HSCROLL     =0x0601;
		public const uint VSCROLL     =0x0602;
	}

	// Declare some enumerations 

	public class PSN
	{
			public const uint FIRST        =0xFFFFFF38;
			public const uint LAST         =0xFFFFFED5;
			/// <summary>
			/// Property-sheet notifications count down from FIRST, which is 0 - 200 as a uint. So
			/// APPLY is 0xFFFFFF36, and LAST (0 - 299) is numerically below FIRST. FIRST-4 has no
			/// entry here.
			/// </summary>
			public const uint SETACTIVE     = FIRST-0;
			public const uint KILLACTIVE    = FIRST-1;
			public const uint APPLY         = FIRST-2;
			public const uint RESET         = FIRST-3;
			public const uint HELP          = FIRST-5;
			public const uint WIZBACK       = FIRST-6;
			public const uint WIZNEXT       = FIRST-7;
			public const uint WIZFINISH     = FIRST-8;
			public const uint QUERYCANCEL   = FIRST-9;
			public const uint GETOBJECT     = FIRST-10;
		}

	public class HRESULT 
	{
		/// <summary>
		/// The unchecked casts below are needed because values such as 0x80004001 exceed
		/// int.MaxValue; the bits are reinterpreted as a negative int.
		/// </summary>
		public const int S_OK				= 0x00000000;
		public const int S_FALSE    = 0x00000001;
		public const int E_NOTIMPL = unchecked ((int) 0x80004001);
		public const int STG_E_MEDIUMFULL = unchecked((int)0x80030070);
	}

	public class IMAGE
	{
		public const int BITMAP				= 0;
		public const int CURSOR				= 2;
		public const int ICON				= 1;
	}

	public class MMC_VERB
	{
		/// <summary>
		/// FIRST equals OPEN and LAST equals CUT, while MAX is one past LAST.
		/// </summary>
		public const int NONE		        = 0x00000000;
		public const int OPEN		        = 0x00008000;
		public const int COPY				= 0x00008001;
		public const int PASTE				= 0x00008002;
		public const int DELETE				= 0x00008003;
		public const int PROPERTIES			= 0x00008004;
		public const int RENAME				= 0x00008005;
		public const int REFRESH			= 0x00008006;
		public const int PRINT				= 0x00008007;
		public const int CUT				= 0x00008008;
		public const int MAX				= 0x00008009;
		public const int FIRST				= 0x00008000;
		public const int LAST				= 0x00008008;
	}

	public class ACTCTX_FLAG
	{
		/// <summary>
		/// These are bit flags meant to be combined with |. The value 0x40 is not defined here.
		/// </summary>
		public const uint PROCESSOR_ARCHITECTURE_VALID   = 0x00000001;
		public const uint LANGID_VALID                   = 0x00000002;
		public const uint ASSEMBLY_DIRECTORY_VALID       = 0x00000004;
		public const uint RESOURCE_NAME_VALID            = 0x00000008;
		public const uint SET_PROCESS_DEFAULT            = 0x00000010;
		public const uint APPLICATION_NAME_VALID         = 0x00000020;
		public const uint HMODULE_VALID                 =  0x00000080;
	}

} // end of namespace
