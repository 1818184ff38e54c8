using System;
using System.Runtime;

namespace ValvoRa
{
	/// <summary>
	/// Summary description for MMC_NODE.
	/// </summary>
	#region Structs
	public class MMC_NODE
	{
		/// <summary>
		/// This value is the cookie of the data object.
		/// </summary>
		public	UIntPtr   lCookie;  // data object created with CCF_DISPLAY_NODE
		public	int	dwFlags;       // currently unused
	};
	#endregion Structs
}
