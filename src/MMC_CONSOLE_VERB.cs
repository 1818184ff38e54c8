/*
 * Lists the console's verb identifiers as int values, which the console verb interface's state and
 * default-verb calls take.
 */
using System.Runtime;

namespace ValvoRa
{
	/// <summary>
	/// Summary description for MMC_CONSOLE_VERB.
	/// </summary>
	//+++++ MMC_CONSOLE_VERB +++++
	public enum MMC_CONSOLE_VERB
	{
		/// <summary>
		/// FIRST and CUT share 0x8000, so both names map to one value and ToString or Enum.Parse
		/// may give either name.
		/// </summary>
		FIRST		= unchecked((int)0x8000),
		CUT			= unchecked((int)0x8000),
		DLETE		= unchecked((int)0x8001),
		PASTE		= unchecked((int)0x8002),
		COMPLETE_SAVE = unchecked((int)0x8004),
		REFRESH		 = unchecked((int)0x8005),
		PRINT		 = unchecked((int)0x8006),
		PROPERTIES	 = unchecked((int)0x8009),
		RENAME		 = unchecked((int)0x800A),
		PROPERTIES_SCOPE = 0x800B,
		COLSETTINGS		= 0x800C,
		////+++++ Not MSDN used above
		NONE	= unchecked((int)0x800d),
		OPEN = unchecked((int)0x800e),

		COPY			= unchecked((int)0xE000),
		PROPERTIES_RESULT = 0xF000
	};

	
}
