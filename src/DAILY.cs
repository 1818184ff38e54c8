using System;
using System.Runtime.InteropServices;

namespace ValvoRa
{
	/// <summary>
	/// Pack=1 gives a single two-byte field with no padding.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto, Pack=1)] 
	public struct Daily
	{
		public UInt16 DaysInterval;
	};
}
