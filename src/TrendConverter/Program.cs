using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Citect.TrendProperties;

namespace TrendConverter
{
	/// <summary>
	/// This class holds all the info for performing the conversion between TREND types
	/// </summary>
	public class TrendActionInfo
	{
		// This class contains all the information about a Trend that is stored during conversion
		private Properties inTrendProps;
		private Properties outTrendProps;
		private IntPtr	inTrendHandle;
		private IntPtr	outTrendHandle;
		private IntPtr	inTrendDataPointer;
		private IntPtr	outTrendDataPointer;
		private int		inTrendCount;
		private int		outTrendCount;
		private double	inPeriod;
		private double	outPeriod;

		public TrendActionInfo(	)
		{
			inTrendProps = null;
			outTrendProps = null;
			inTrendHandle	= IntPtr.Zero;
			outTrendHandle	= IntPtr.Zero;
			inPeriod = 0;
			outPeriod = 0;
		}
		public TrendActionInfo(Properties InTrend, Properties OutTrend)
		{
			inTrendProps = InTrend;
			outTrendProps = OutTrend;
			inTrendHandle	= IntPtr.Zero;
			outTrendHandle	= IntPtr.Zero;
			inTrendDataPointer = IntPtr.Zero;
			outTrendDataPointer = IntPtr.Zero;
			inPeriod = 0;
			outPeriod = 0;
		}

		public Properties InTrendProps
		{
			get { return inTrendProps; }
			set { inTrendProps = value; }
		}

		public Properties OutTrendProps
		{
			get { return outTrendProps; }
			set { outTrendProps = value; }
		}

		public IntPtr InTrendHandle
		{
			get { return inTrendHandle; }
			set { inTrendHandle = value; }
		}

		public IntPtr OutTrendHandle
		{
			get { return outTrendHandle; }
			set { outTrendHandle = value; }
		}

		public IntPtr InTrendDataPointer
		{
			get { return inTrendDataPointer; }
			set { inTrendDataPointer = value; }
		}

		public IntPtr OutTrendDataPointer
		{
			get { return outTrendDataPointer; }
			set { outTrendDataPointer = value; }
		}

		public int InTrendCount
		{
			get { return inTrendCount; }
			set { inTrendCount = value; }
		}

		public int OutTrendCount
		{
			get { return outTrendCount; }
			set { outTrendCount = value; }
		}

		public double InPeriod
		{
			get { return inPeriod; }
			set { inPeriod = value; }
		}

		public double OutPeriod
		{
			get { return outPeriod; }
			set { outPeriod = value; }
		}
	}

	/// <summary>
	/// Main program for TrendConvertGUI
	/// </summary>
	static class Program
	{
        const int EventMultiplier = 2;

		[Flags]
		public enum CreateFlags
		{
			eSameByte = 0x01,					// sample sizes are...
			e2Byte = 0x02,						// ...either all 2 bytes...
			e8Byte = 0x04,						// ...or all 8 bytes
			eEvent = 0x08,						// event sample required, else conversion only from TT to TF{single|double}
			eExistingSettings = 0x10,			// use project TREND settings for STORMETHOD, SAMPLEPER, FILES...
			eManualSettings = 0x20,				// use manually specified settings for STORMETHOD, SAMPLEPER, FILES...
		}

		public enum Scope
		{
			eAll = 0,
			eFromFile = eAll + 1,
			eSingle = eFromFile + 1,
		}

		public enum Options
		{
			eReport = 0x01,
			eCSV = 0x02,
			eCreate = 0x04,
		}

		public struct MySettings
		{
			public string sourceTrendHST;
			public string trendListFile;	// user file with a list of trend names
			public string tempDir;
			public string iniPath;
			public string dataDir;
			public string logFileName;
			public string xmlFileName;
			public string projectDir;
			public string trendName;
			public Scope scope;
			public Options options;
			public CreateFlags createFlags;
			public bool bInProgress;
            public int periodMultiplier;
			public bool debugOutput;
		}
		private static ArrayList RdbListRead = new ArrayList();		// reads trend settings
		private static ArrayList RdbListWrite = new ArrayList();	// write trend settings
		private static ArrayList TrendActions = new ArrayList();	// list of conversions to be made
		private static ArrayList TrendsFromFile = new ArrayList();	// trend names read from the user file
		public static MySettings settings;
		public static bool bGui;
		public static Form1 myForm;

		[DllImport("kernel32.dll")]
		static extern bool AttachConsole(int ProcId);
		
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if(args.Length>0)
			{
				// we're going non-gui
				// get console output up as well...
				AttachConsole(-1);	// this attaches any output to the parent Console App instance
				System.Console.WriteLine("\nTrendConverter v1.4\n");

				FileInfo myFile = new FileInfo(args[0]);
				// bGui is set false only when the first argument names an existing file.
				if(myFile.Exists)
				{
					// it is an ini file, use console view progress data
					bGui = false;
					System.Console.WriteLine("Pass arguments to processor\n");
				}

                // run on the first processor core only
                Process myproc = Process.GetCurrentProcess();
                // Affinity mask 1 selects only the first logical processor.
                myproc.ProcessorAffinity = new IntPtr(1);

                // Initialisation must precede any other trend access call and is paired with
                // TrendAccessShutdown.
                Win32Wrapper.TrendAccessInit();

                Win32Wrapper.TrendAccessShutdown();
				System.Console.WriteLine("\nTrendConverter has finished\n");
			}
			else
			{
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

                // run on the first processor core only
                Process myproc = Process.GetCurrentProcess();
                myproc.ProcessorAffinity = new IntPtr(1);

                Win32Wrapper.TrendAccessInit();

                myForm = new Form1();
				Application.Run(myForm);
				Win32Wrapper.TrendAccessShutdown();
			}
		}

		public static string GetINIString(string iniPath, string section, string parameter, string defaultValue)
		{
			string returnString = "";
			// An empty path or a missing file returns "" rather than the default value.
			if (iniPath.Length > 0)
			{
				if (File.Exists(iniPath))
				{
					int result = 0;
					int maxsize = 512;
					byte[] bytes = new byte[maxsize];

					// The result is the number of characters copied, without the terminator, which
					// bounds the decode below. Values longer than the 512-byte buffer are cut
					// short.
					result = Win32Wrapper.GetPrivateProfileString(section, parameter, defaultValue, bytes, maxsize, iniPath);

					/* Translate the byte array into a string */
					returnString = System.Text.Encoding.ASCII.GetString(bytes, 0, result);
				}
			}
			return returnString;
		}

		/// <summary>
		/// All three values come from the [ctedit] section of the ini file.
		/// </summary>
		public static string GetProject(string iniPath) { return GetINIString(iniPath, "ctedit", "run", ""); }
		public static string GetDataDir(string iniPath) { return GetINIString(iniPath, "ctedit", "data", ""); }
		public static string GetUserDir(string iniPath) { return GetINIString(iniPath, "ctedit", "user", ""); }
		public static void SetSettings(MySettings guisettings) { settings = guisettings; }

		// Note: that Go() is only called when using the GUI
		public static void Go(System.Windows.Forms.RichTextBox Output, System.Windows.Forms.ProgressBar progressBar)
		{
			System.Console.WriteLine("");
			System.Console.WriteLine("Determining Trend conversion list...");

			bool bRes = false;
			// Create mode needs options to equal eCreate exactly. Any combination with eReport or
			// eCSV runs the report instead.
			bool bCreateMode = settings.options == Options.eCreate;

			// set the log file
			Win32Wrapper.TrendAccessSetLog(settings.logFileName, (settings.debugOutput ? 1 : 0));

			// initialize the list of trends
			if (settings.scope == Scope.eSingle)
			{
				// want to read properties of just the one, as per file name
				bRes = CreateTrendRdbData(new DoTasks.IWantThisRecord(SingleTrend), !bCreateMode);
			}
			else if (settings.scope == Scope.eFromFile)
			{
				// read selected files from settings information
				ReadUserFileTrends();
				// TrendsFromFile must be filled before the callback runs, since UserFileTrend
				// checks names against it.
				bRes = CreateTrendRdbData(new DoTasks.IWantThisRecord(UserFileTrend), !bCreateMode);
			}
			else
			{
				// want to read all trends except event trends
				bRes = CreateTrendRdbData(new DoTasks.IWantThisRecord(AllNonEventTrends), !bCreateMode);
			}
			
			if(!bRes)
			{
				return;		// nothing happens
			}
			else if (settings.bInProgress)
			{
				// open all the data files
				if (InitTrendDataSets())
				{
					if (!bCreateMode)
						ReportTrends();
					else
						TransformTrends();

					// close all files
					CloseTrendDataSets();
				}
			}
		}

		public static bool CreateTrendRdbData(DoTasks.IWantThisRecord WhichTrend, bool bReportOnlyMode)
		{
			int nFiles = 0;
			int nPeriod = 0;
			int propIndex;
			int nIndex;
			float fPeriod;
			string sNewFileName="";

			RdbListRead.Clear();
			RdbListWrite.Clear();

			// creates the Properties of the trends that meet the criteria in the callback function.
			RdbListRead = DoTasks.GetTrendRdb(settings, WhichTrend); 
			// No matching records means nothing to convert, and Go returns without opening any
			// data files.
			if(RdbListRead.Count == 0)
			{
				System.Console.WriteLine("CreateTrendRdbData: Trend not found in DBF, wrong project?");
				return false;
			}

			Properties myProps;

			foreach (Properties old in RdbListRead)
			{
				// Edits go to the clone, so RdbListRead keeps the trend's existing settings for
				// reading while RdbListWrite holds the settings for the trend to be created.
				myProps = DoTasks.CloneTrendRdb(old); // this is the new one that is properly constructed from SCRATCH
				for (propIndex = 0; propIndex < myProps.ItemCount(); propIndex++)
				{
					string sTag = myProps.ReadName(propIndex);

					switch (sTag)
					{
						case "FILES" :
							// event trends keep at least two files
							if ((settings.createFlags & CreateFlags.eEvent) != 0)
							{
								nFiles = 0;
								int.TryParse(myProps.ReadValue(propIndex), out nFiles);
								// Event trends keep at least two files. An unparsable value leaves
								// nFiles at 0, which also becomes 2.
								nFiles = Math.Max(2, nFiles);
								myProps.SetProp(propIndex, sTag, nFiles.ToString(), myProps.ReadRequired(propIndex));
							}
                            break;
						case "TYPE" :
							if(!bReportOnlyMode)
								myProps.SetProp(propIndex, sTag, "2", myProps.ReadRequired(propIndex));
							break;
						case "STORMETHOD" :
							// The use of either "2byte" or "8byte" flags will override command line args to use same as existing...
							if ((settings.createFlags & CreateFlags.e2Byte) != 0)
								// changed to 2-byte to STORMETHOD
								myProps.SetProp(propIndex, sTag, "Scaled (2-byte samples)", myProps.ReadRequired(propIndex));
							else if ((settings.createFlags & CreateFlags.e8Byte) != 0)
								// change to 8-byte STORMETHOD
								myProps.SetProp(propIndex, sTag, "Floating Point (8-byte samples)", myProps.ReadRequired(propIndex));
							else
							{
								// by default - make no changes to stormethod settings
								string sVal = myProps.ReadValue(propIndex);
								// Only an empty STORMETHOD is changed. Any value that can be read
								// is kept as it is.
								if(sVal.Length == 0)
									// by default take new default of 2-byte sample size if none can be read
									myProps.SetProp(propIndex, sTag, "Scaled (2-byte samples)", myProps.ReadRequired(propIndex));
							}
							break;
						case "FILENAME" :	// used for a single trend conversion
							if(bReportOnlyMode && settings.sourceTrendHST.Length>0)
							{
								// based on the trends full pathname - i.e. the HST file
								string sName = Path.GetFileNameWithoutExtension(settings.sourceTrendHST);	// no hst
								sName = Path.GetDirectoryName(settings.sourceTrendHST) + "\\" + sName;
								// This writes to the read-side record (old), not the clone. The
								// outgoing name below is derived from the clone's value.
								old.SetProp(propIndex, sTag, sName, myProps.ReadRequired(propIndex));
							}
							// monitor the change to filename -as this is where trend data actually resides
							string sTempName = myProps.ReadValue(propIndex);
							try
							{
								// Strips the data directory plus the following backslash, so with
								// dataDir "C:\Data" a FILENAME of "C:\Data\Area\T1" leaves
								// "Area\T1", and the new name becomes "C:\Data\<tempDir>\Area\T1".
								// A FILENAME shorter than that prefix makes Substring throw, and
								// the catch stores "<error>" instead.
								int iMaxlen = settings.dataDir.Length + 1;	// cut off the data dir, plus the "\"
								string sSubname = sTempName.Substring(iMaxlen);
								sNewFileName = settings.dataDir + "\\" + settings.tempDir + "\\" + sSubname;
							}
							catch
							{
								sNewFileName = "<error>";
							}
							// set the outgoing new FILENAME 
							myProps.SetProp(propIndex, sTag, sNewFileName, myProps.ReadRequired(propIndex));
							break;
						case "SYNC_TYPE" :
						case "SYNC_SECONDS" :
							break;
						case "SYNC_PERIOD" :
							nPeriod = 0;
							int.TryParse(myProps.ReadValue(propIndex), out nPeriod);
							// The multiplier applies only with manual settings. For example, 5
							// with periodMultiplier 60 is written as 300. An unparsable value is
							// written as 0.
							if ((settings.createFlags & CreateFlags.eManualSettings) != 0)
								nPeriod *= settings.periodMultiplier;	// return the actual in seconds
							// convert to an integer
							myProps.SetProp(propIndex, sTag, nPeriod.ToString(), myProps.ReadRequired(propIndex));
							break;
						case "SAMPLEPER" :
							fPeriod = 0;
							float.TryParse(myProps.ReadValue(propIndex), out fPeriod);
							if ((settings.createFlags & CreateFlags.eManualSettings) != 0)
								fPeriod *= settings.periodMultiplier;	// return the actual period
							myProps.SetProp(propIndex, sTag, fPeriod.ToString(), myProps.ReadRequired(propIndex));
							break;
					}
				}
				
				// RdbListWrite is filled in the same order as RdbListRead, and InitTrendDataSets
				// pairs the two lists by index, so both lists must stay aligned.
				RdbListWrite.Add(myProps);
				if(!bReportOnlyMode)
				{
					// before creation, delete any existing hst or *.### files
					try
					{
						// Numbered files are deleted only when the .hst exists. Any failure is
						// swallowed so one locked file does not stop the run, but the remaining
						// deletions for that record are then skipped.
						if (File.Exists(sNewFileName + ".hst"))
						{
							File.Delete(sNewFileName + ".hst");
							// The D3 format pads the index, so with 3 files this deletes name.000,
							// name.001 and name.002.
							for (nIndex = 0; nIndex < nFiles; nIndex++)
							{
								File.Delete(string.Format("{0}.{1:D3}", sNewFileName, nIndex));
							}
						}
					}
					catch
					{
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Handles the criterion of only a single trend to convert 
		/// </summary>
		/// <returns></returns>
		public static bool SingleTrend(ref RDBRecord record, ref RDBFieldInfo[] fields, ref Properties props)
		{
			bool result = false;
			string stmp;

			// check for full trendame first
			foreach (RDBFieldInfo field in fields)
			{
				if (field.Tag.Equals("NAME"))
				{
					// taking the name from DBF version (full trend name) and comparing with requested single trend
					stmp = record[field.Tag].ToString();
					// The tag match is case-sensitive. The trend name match ignores case.
					if(stmp.Equals(settings.trendName, StringComparison.InvariantCultureIgnoreCase))
					{
						result = true;
						break;
					}
				}
			}
			if(!result)
			{
				// check trend file name - as the sample is either added or not
				int count = props.ItemCount();
				for (int index = 0; index < count; index++)
				{
					if (props.ReadName(index).Equals("FILENAME"))
					{
						// FILENAME has no extension, so ".HST" is appended. The comparison ignores
						// case, so a ".hst" path matches too.
						stmp = props.ReadValue(index) + ".HST";	// current HST file settings (name is correct but not the extension)
						// taking the name from HST version (file within the DBF) and comparing with requested single trend
						if(stmp.Equals(settings.sourceTrendHST, StringComparison.InvariantCultureIgnoreCase))
						{
							result = true;
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Handles the criterion of a list of trends to convert from a file
		/// </summary>
		/// <returns></returns>
		public static bool UserFileTrend(ref RDBRecord record, ref RDBFieldInfo[] fields, ref Properties props)
		{
			bool result = false;
			string stmp;

			// check for full trendame first
			foreach (RDBFieldInfo field in fields)
			{
				if (field.Tag.Equals("NAME"))
				{
					// taking the name from DBF version (full trend name) and comparing with requested trend file
					stmp = record[field.Tag].ToString();
					if(CheckFileInList(stmp))
					{
						result = true;
						break;
					}
				}
			}
			if(!result)
			{
				// check trend file name - as the sample is either added or not
				stmp = props.ReadValue("FILENAME") + ".HST";	// current HST file settings (name is correct but not the extension)
				// taking the name from HST version (file within the DBF) and comparing with requested trend file
				if(CheckFileInList(stmp))
				{
					result = true;
				}
			}
			return result;
		}

		/// <summary>
		/// Handles the criterion of a every trend, except event trends
		/// </summary>
		/// <returns></returns>
		public static bool AllNonEventTrends(ref RDBRecord record, ref RDBFieldInfo[] fields, ref Properties props)
		{
			bool result = false;
			string stmp;

			foreach (RDBFieldInfo field in fields)
			{
				if (field.Tag.Equals("TYPE"))
				{
					// anything other than an event trend (type 2) is selected
					stmp = record[field.Tag].ToString();
					// Only type "2" is skipped. Any other type string, including empty, is
					// selected.
					if(!stmp.Equals("2"))
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Creates a list of trend names to compare against....
		/// </summary>
		private static void ReadUserFileTrends()
		{
			TrendsFromFile.Clear();
			try 
			{
				using (StreamReader sr = new StreamReader(settings.trendListFile))
				{
					// while there are lines to read from the text file
					while (sr.ReadLine() is string line)
					{
						// skip comment lines, and blank lines
						if (line.StartsWith("#") || line.Length == 0)
							continue;
						else
							TrendsFromFile.Add(line);
					}
				}
			}
			catch{	/* if this fails nothing we can do about it.., other than exit, and we don't want that */ }
		}

		private static bool CheckFileInList(string sName)
		{
			foreach(string item in TrendsFromFile)
			{
				// Names match regardless of case.
				if(sName.Equals(item, StringComparison.InvariantCultureIgnoreCase))
					return true;
			}
			return false;
		}

		/// <summary>
		/// This function opens the files and determines for each trend if a TF write is also required
		/// </summary>
		/// <returns></returns>
		public static bool InitTrendDataSets()
		{
			if (RdbListRead.Count == 0)
			{
				System.Console.WriteLine("InitTrendDataSets: Trend not found in DBF, wrong project?");
				return false;
			}

            Properties myFirstProp = (Properties)RdbListRead[0];
			// The "xxx" placeholder becomes the first trend's name with backslashes changed to
			// underscores, so "Area\T1" gives "Area_T1". After this call no placeholder is left
			// for later runs to replace.
			settings.xmlFileName = settings.xmlFileName.Replace("xxx", myFirstProp.GetTrendName().Replace("\\", "_"));
			StreamWriter log;
			// Creating the writer overwrites any earlier file. The per-trend records and the
			// closing tag are appended later.
			using (log = new StreamWriter(settings.xmlFileName))
			{
				log.WriteLine("<?xml version=\"1.0\" ?>");
				log.WriteLine("<!-- TrendConverter Changed Trend Settings -->");
				log.WriteLine("<rows>");
			}

			IntPtr theTrend;
			double dtemp;

			TrendActions.Clear();
			// If bInProgress is cleared, the loop stops early. The trends opened so far are still
			// in TrendActions, so CloseTrendDataSets closes them.
			for (int nIndex = 0; nIndex < RdbListRead.Count && settings.bInProgress; nIndex++)
			{
				myFirstProp = (Properties)RdbListRead[nIndex];
				System.Console.WriteLine("Trend {0} being initialized", myFirstProp.GetTrendName());

				theTrend = Win32Wrapper.TrendAccessLogSetup(myFirstProp.ThePointer(), myFirstProp.ItemCount(), false);
				TrendActionInfo ActionInfo = new TrendActionInfo();
				ActionInfo.InTrendHandle = theTrend;
				ActionInfo.InTrendProps = myFirstProp;
				ActionInfo.InTrendDataPointer = Win32Wrapper.TrendReturnDataPointer(theTrend);
				ActionInfo.InTrendCount = Win32Wrapper.TrendGetSampleCount(theTrend);
				double.TryParse(myFirstProp.ReadValue("SAMPLEPER"), out dtemp);
				ActionInfo.InPeriod = dtemp;

				// Lets the form process pending events, including anything that clears
				// bInProgress, between trends.
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);

				if ((settings.createFlags & CreateFlags.eEvent) != 0)
				{
					// add the 2nd TREND record to be created
					Properties mySecondProp = (Properties)RdbListWrite[nIndex];

                    // add the record to the XML file of changed settings
                    using (log = System.IO.File.AppendText(settings.xmlFileName))
					{
						log.WriteLine("<Trend>");
						log.WriteLine("<NAME>{0}</NAME>", mySecondProp.GetTrendName());
						log.WriteLine("<SAMPLEPER>{0}</SAMPLEPER>", mySecondProp.ReadValue("SAMPLEPER"));
						log.WriteLine("<TYPE>{0}</TYPE>", "TRN_EVENT");
						log.WriteLine("<STORMETHOD>{0}</STORMETHOD>", mySecondProp.ReadValue("STORMETHOD"));
						log.WriteLine("<FILES>{0}</FILES>", mySecondProp.ReadValue("FILES"));
						log.WriteLine("</Trend>");
                    }

					// and a new HST Output File
					theTrend = Win32Wrapper.TrendAccessLogSetup(mySecondProp.ThePointer(), mySecondProp.ItemCount(), true);
					ActionInfo.OutTrendHandle = theTrend;

					ActionInfo.OutTrendProps = mySecondProp;
					ActionInfo.OutTrendDataPointer = Win32Wrapper.TrendReturnDataPointer(theTrend);
					// The output trend starts empty. Only TrendConvert fills it.
					ActionInfo.OutTrendCount = 0;	// target is empty so far...
					double.TryParse(mySecondProp.ReadValue("SAMPLEPER"), out dtemp);
					ActionInfo.OutPeriod = dtemp;
				}

				// add the action info to the list
				TrendActions.Add(ActionInfo);
				myForm.SetProgressBar(nIndex+1, RdbListRead.Count);
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
			}
				
			using (log = System.IO.File.AppendText(settings.xmlFileName))
			{
				log.WriteLine("</rows>");
			}
			return true;
		}

		// Converts the data of each trend into its event trend
		public static void TransformTrends()
		{
			int result = 0;
			int nIndex = 0;
			string stmp;

			myForm.SetProgressBar(-1, -1);
			if (!settings.bInProgress)
				return;

			System.Console.WriteLine("Converting trends to event trends...");

			myForm.SetProgressBar(0, TrendActions.Count);
			for (nIndex = 0; nIndex < TrendActions.Count && settings.bInProgress; nIndex++)
			{
				TrendActionInfo action = (TrendActionInfo)TrendActions[nIndex];

				stmp = String.Format("In  Trend: {0} Type {1} {2} period {3}s", action.InTrendProps.GetTrendName(),
					action.InTrendProps.ReadValue("TYPESTR"), action.InTrendProps.ReadValue("STORMETHOD"), action.InPeriod);
				System.Console.Write(stmp);

				result = Win32Wrapper.TrendConvert(action.InTrendHandle, action.OutTrendHandle);
				// A negative result is an error code, printed in hex. Zero or more is the number
				// of event samples written.
				if (result >= 0)
				{
					System.Console.WriteLine("- {0} new event trends written", result);
					stmp = String.Format("Out Trend: {0} Type {1} {2} period {3}s", action.InTrendProps.GetTrendName(),
						"EVENT", action.OutTrendProps.ReadValue("STORMETHOD"), action.OutPeriod);
					System.Console.WriteLine(stmp);
				}
				else
					System.Console.WriteLine("- ### Error {0:X} see log file", result);

				myForm.SetProgressBar(nIndex + 1, TrendActions.Count);
				Application.DoEvents();
				System.Threading.Thread.Sleep(200);
			}
			// nIndex is the count actually processed, which is below the total when the run was
			// stopped.
			System.Console.WriteLine(" *** Conversion complete - {0} trends processed ***", nIndex);
			System.Console.WriteLine("Trend record changes in {0}", settings.xmlFileName);
			myForm.SetProgressBar(-1, -1);
		}

		//
		// Reports for each trend the share of unique sample values
		//
		public static void ReportTrends()
		{
			int nIndex = 0;
			int sampcount = 0;
			string stmp;
			double ratio;

			myForm.SetProgressBar(-1, -1);
			if (!settings.bInProgress)
				return;

			System.Console.WriteLine("Reporting on trends sample uniqueness...");

			myForm.SetProgressBar(0, TrendActions.Count);
			for (nIndex = 0; nIndex < TrendActions.Count && settings.bInProgress; nIndex++)
			{
				TrendActionInfo action = (TrendActionInfo)TrendActions[nIndex];

				stmp = String.Format("In Trend: {0} Type {1} {2} period {3}s", action.InTrendProps.GetTrendName(),
					action.InTrendProps.ReadValue("TYPESTR"), action.InTrendProps.ReadValue("STORMETHOD"), action.InPeriod);
				System.Console.Write(stmp);

				ratio = Win32Wrapper.TrendUniqueRatio(action.InTrendHandle, (int)settings.options, ref sampcount);
				if (ratio >= 0)
				{
					// Adding 0.001 before truncating absorbs floating point error just below a
					// whole number. For example, ratio 0.3333333 with 3 samples gives 0.9999999 +
					// 0.001, which truncates to 1.
					int unique = (int)(ratio * sampcount + 0.001);	// round up decimal places
					System.Console.WriteLine("- has {0:###.##}% unique values, {1} unique values from {2} samples", ratio * 100, unique, sampcount);
				}
				else
					System.Console.WriteLine("- Error, see log file");

				myForm.SetProgressBar(nIndex + 1, TrendActions.Count);
				Application.DoEvents();
				System.Threading.Thread.Sleep(200);
			}
			System.Console.WriteLine(" *** Report complete - {0} trends processed ***", nIndex);
			myForm.SetProgressBar(-1, -1);
		}

		public static void CloseTrendDataSets()
		{
			System.Console.WriteLine("Purging any cached trend data to disk and closing trends");
			for (int nIndex = 0; nIndex < TrendActions.Count; nIndex++)
			{
				TrendActionInfo action = (TrendActionInfo)TrendActions[nIndex];

				if (action.InTrendHandle != IntPtr.Zero)
					Win32Wrapper.TrendAccessCloseTrend(action.InTrendHandle);
				// Output handles are opened only when eEvent is set, so they are closed only then.
				if ((settings.createFlags & CreateFlags.eEvent)!=0)
				{
					if (action.OutTrendHandle != IntPtr.Zero)
						Win32Wrapper.TrendAccessCloseTrend(action.OutTrendHandle);
				}
			}
			System.Console.WriteLine("Done");
			// Clearing the list prevents a later run from closing the same handles again.
			TrendActions.Clear();
		}
	}
}
