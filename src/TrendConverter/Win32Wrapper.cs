using System;
using System.Runtime.InteropServices;

namespace TrendConverter
{
	/// <summary>
	/// The calls into the trend access library (TrendConverterAPI) and into Windows
	/// </summary>
	public static class Win32Wrapper
	{
		const string TrendAPI = "TrendConverterAPI.dll";

		// library start and end: no trend is open at the start, all are closed at the end
		[DllImport(TrendAPI)]
		public static extern void TrendAccessInit();
		[DllImport(TrendAPI)]
		public static extern void TrendAccessShutdown();

		// the Citect INI the library works for, and its log file
		[DllImport(TrendAPI)]
		public static extern void TrendAccessSetIni(string iniPath);
		[DllImport(TrendAPI)]
		public static extern void TrendAccessSetLog(string logFileName, int debugTrace);

		// opens a trend from its properties (Properties.ThePointer), or creates a new empty one
		[DllImport(TrendAPI)]
		public static extern IntPtr TrendAccessLogSetup(IntPtr props, int count, bool create);
		[DllImport(TrendAPI)]
		public static extern IntPtr TrendReturnDataPointer(IntPtr trend);
		[DllImport(TrendAPI)]
		public static extern int TrendGetSampleCount(IntPtr trend);

		// writes the event samples of inTrend into outTrend, returns how many, or an error below 0
		[DllImport(TrendAPI)]
		public static extern int TrendConvert(IntPtr inTrend, IntPtr outTrend);

		// the share of unique samples, below 0 on error; count is the number of samples
		[DllImport(TrendAPI)]
		public static extern double TrendUniqueRatio(IntPtr trend, int options, ref int count);

		// writes a created trend to its files, then frees the trend
		[DllImport(TrendAPI)]
		public static extern void TrendAccessCloseTrend(IntPtr trend);

		[DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
		public static extern int GetPrivateProfileString(string section, string key, string defaultValue, byte[] returnedString, int size, string fileName);
	}
}
