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

		// The scheduler's trigger union holds the scheduler library's own struct of this shape.
		public static implicit operator Daily(MTaskScheduler.Daily daily)
		{
			Daily d;
			d.DaysInterval = daily.DaysInterval;
			return d;
		}

		public static implicit operator MTaskScheduler.Daily(Daily daily)
		{
			MTaskScheduler.Daily d;
			d.DaysInterval = daily.DaysInterval;
			return d;
		}
	};

	/// <summary>
	/// Pack=1 gives two two-byte fields with no padding. DaysOfTheWeek has one bit per day,
	/// Sunday = 1 to Saturday = 64.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Auto, Pack=1)] 
	public struct Weekly
	{
		public UInt16 WeeksInterval;
		public UInt16 DaysOfTheWeek;

		public static implicit operator Weekly(MTaskScheduler.Weekly weekly)
		{
			Weekly w;
			w.WeeksInterval = weekly.WeeksInterval;
			w.DaysOfTheWeek = weekly.DaysOfTheWeek;
			return w;
		}

		public static implicit operator MTaskScheduler.Weekly(Weekly weekly)
		{
			MTaskScheduler.Weekly w;
			w.WeeksInterval = weekly.WeeksInterval;
			w.DaysOfTheWeek = weekly.DaysOfTheWeek;
			return w;
		}
	};
}
