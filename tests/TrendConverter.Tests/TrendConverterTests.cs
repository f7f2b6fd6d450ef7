/*
 * Each test copies the sample installation into its own temporary directory, writes an INI
 * pointing at it, and drives a Form1 through its private controls by reflection. It then checks
 * what Program prints into the Output box and writes under Data. xUnit builds a new instance for
 * each test, so the constructor sets up and Dispose tears down. Program.myForm, Program.settings
 * and Console.Out are static and shared between tests.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Citect.TrendProperties;
using Xunit;

namespace TrendConverter.Tests
{
	/// <summary>
	/// TrendConverter's jobs on a copy of the sample CitectSCADA installation, through the window as a user runs them
	/// </summary>
	public class TrendConverterTests : IDisposable
	{
		/// <summary>
		/// the GUID in "N" format has no hyphens, and it gives each test a directory of its own.
		/// </summary>
		private string citect = Path.Combine(Path.GetTempPath(), "TrendConverterTests-" + Guid.NewGuid().ToString("N"));
		private string data;
		private string ini;
		private Form1 form;
		/// <summary>
		/// captured before the form is made, so Dispose can hand the console back to later tests
		/// and the runner.
		/// </summary>
		private TextWriter console = Console.Out;	// the window takes the console's output into its Output box

		public TrendConverterTests()
		{
			// the sample installation, without what the program wrote into it
			string sample = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(TrendConverterTests).Assembly.Location), "../../../../../stubs/citect"));
			data = Path.Combine(citect, "Data");
			ini = Path.Combine(citect, "Citect.INI");
			// creates User and User/Demo in one call.
			Directory.CreateDirectory(Path.Combine(citect, "User/Demo"));
			Directory.CreateDirectory(data);
			File.Copy(Path.Combine(sample, "User/Demo/_trend.rdb"), Path.Combine(citect, "User/Demo/_trend.rdb"));
			// the log and XML files start with TrendConvert; left here, they and the CSV files
			// would let stale output pass the asserts below.
			foreach (string file in Directory.GetFiles(Path.Combine(sample, "Data")).Where(f => !Path.GetFileName(f).StartsWith("TrendConvert") && !f.EndsWith(".csv")))
				File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
			// the mixed case of the keys and the spaces around the DATA "=" are kept on purpose;
			// IniShowsTheProjectAndIsRemembered reads them back through Program.
			File.WriteAllText(ini, "[CtEdit]\nRun=" + citect + "/User/Demo\nuser=" + citect + "/User\nDATA = " + data + "\n");

			form = new Form1();
			// static, so each test points it at its own form.
			Program.myForm = form;
			Field<TextBox>("iniPath").Text = ini;	// typed in
		}

		public void Dispose()
		{
			form.Dispose();
			Console.SetOut(console);
			// recursive, taking all the program wrote with it.
			Directory.Delete(citect, true);
		}

		private T Field<T>(string name)
		{
			// GetField returns null for a wrong name, so GetValue then throws; a control of
			// another type fails the cast.
			return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		// Process clicked; what the program printed into the Output box
		private string ClickProcess()
		{
			// cleared so only this click's output is returned.
			Field<RichTextBox>("Output").Clear();
			form.GoButton_Click(null, null);
			return Field<RichTextBox>("Output").Text;
		}

		// the trends that Program chooses from _trend.rdb for the form's scope
		private string[] Chosen()
		{
			form.AdjustSettings();
			Program.Go(null, null);		// not in progress: the trends are chosen, no more
			// a private static ArrayList of Properties, read by reflection.
			ArrayList read = (ArrayList)typeof(Program).GetField("RdbListRead", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			// GetTrendName gives the NAME value, empty where a record has none.
			return read.Cast<Properties>().Select(props => props.GetTrendName()).ToArray();
		}

		// an event trend written under Data/Convert: its HST, its samples over all its files
		private string[] EventHst(string trend)
		{
			return File.ReadAllLines(Path.Combine(data, "Convert", trend + ".HST"));
		}

		private string[] EventSamples(string trend)
		{
			// sorted by path, so each file's lines join in the order of its number.
			return Directory.GetFiles(Path.Combine(data, "Convert"), trend + ".0*").OrderBy(file => file).SelectMany(File.ReadAllLines).ToArray();
		}

		[Fact]
		public void IniShowsTheProjectAndIsRemembered()
		{
			// sections and keys without regard to case; the default where the key or the INI is missing
			Assert.Equal(citect + "/User/Demo", Program.GetProject(ini));
			Assert.Equal(citect + "/User", Program.GetUserDir(ini));
			Assert.Equal(data, Program.GetDataDir(ini));
			// a lower case section and a missing key both reach the default.
			Assert.Equal("none", Program.GetINIString(ini, "ctedit", "backup", "none"));
			// a missing INI gives an empty project.
			Assert.Equal("", Program.GetProject(ini + ".missing"));
			Assert.Equal("Demo", Field<TextBox>("project").Text);

			form.Dispose();
			// a fresh form shows the INI path typed into the last one.
			form = new Form1();
			Assert.Equal(ini, Field<TextBox>("iniPath").Text);
			Assert.Equal("Demo", Field<TextBox>("project").Text);
		}

		[Fact]
		public void FormSettingsReachProgram()
		{
			Field<RadioButton>("scopeTrendList").Checked = true;
			Field<TextBox>("TrendFileHST").Text = Path.Combine(data, "TrendList.txt");
			Field<CheckBox>("actionReport").Checked = true;
			Field<RadioButton>("radioButtonDump").Checked = true;
			form.AdjustSettings();
			Assert.Equal(Program.Scope.eFromFile, Program.settings.scope);
			Assert.Equal(Path.Combine(data, "TrendList.txt"), Program.settings.trendListFile);
			Assert.Equal(Program.Options.eReport | Program.Options.eCSV, Program.settings.options);
			// the user directory and the project joined with a backslash.
			Assert.Equal(citect + "/User\\Demo", Program.settings.projectDir);

			Field<RadioButton>("scopeSingle").Checked = true;
			Field<TextBox>("TrendFileHST").Text = data + "\\Tank_Level.HST";
			Field<CheckBox>("actionCreate").Checked = true;
			Field<RadioButton>("create2Byte").Checked = true;
			Field<RadioButton>("createAdjustSizes").Checked = true;
			Field<NumericUpDown>("PeriodMultiplier").Value = 3;
			form.AdjustSettings();
			Assert.Equal(Program.Scope.eSingle, Program.settings.scope);
			// the trend name is the HST file name without its extension.
			Assert.Equal("Tank_Level", Program.settings.trendName);
			Assert.Equal(Program.Options.eCreate, Program.settings.options);
			// the adjust-sizes choice shows here as eManualSettings.
			Assert.Equal(Program.CreateFlags.e2Byte | Program.CreateFlags.eManualSettings | Program.CreateFlags.eEvent, Program.settings.createFlags);
			Assert.Equal(3, Program.settings.periodMultiplier);
		}

		[Fact]
		public void EachScopeChoosesItsTrendsFromTheProject()
		{
			// all but the event trends
			Assert.Equal(new[] { "Pump_Speed", "Tank_Level", "Flow_Rate" }, Chosen());

			// those of the list file, past its comment and blank lines
			Field<RadioButton>("scopeTrendList").Checked = true;
			Field<TextBox>("TrendFileHST").Text = Path.Combine(data, "TrendList.txt");
			Assert.Equal(new[] { "Pump_Speed", "Tank_Level" }, Chosen());

			// one, by its name or by its HST file
			Field<RadioButton>("scopeSingle").Checked = true;
			Field<TextBox>("TrendFileHST").Text = data + "\\Tank_Level.HST";
			Assert.Equal(new[] { "Tank_Level" }, Chosen());
			// FlowRate differs from the trend's name Flow_Rate, so this is the match by HST file.
			Field<TextBox>("TrendFileHST").Text = data + "\\FlowRate.HST";
			Assert.Equal(new[] { "Flow_Rate" }, Chosen());

			// one that the project does not hold
			Field<TextBox>("TrendFileHST").Text = data + "\\Nothing.HST";
			Assert.Empty(Chosen());
			// nothing is chosen, and the reason is printed.
			Assert.Contains("Trend not found in DBF, wrong project?", Field<RichTextBox>("Output").Text);
		}

		[Fact]
		public void ReportPrintsEachTrendsShareOfUniqueValues()
		{
			Field<CheckBox>("actionReport").Checked = true;
			string output = ClickProcess();
			// 7 unique of 20 samples is 35%, and 9 of 12 below is 75%.
			Assert.Contains("In Trend: Pump_Speed Type TRN_PERIODIC Scaled (2-byte samples) period 10s- has 35% unique values, 7 unique values from 20 samples", output);
			Assert.Contains("In Trend: Tank_Level Type TRN_PERIODIC Floating Point (8-byte samples) period 5s- has 75% unique values, 9 unique values from 12 samples", output);
			// Flow_Rate has no HST file, as TrendWithoutHstIsAnErrorWithItsReasonLogged shows.
			Assert.Contains("In Trend: Flow_Rate Type TRN_PERIODIC Floating Point (8-byte samples) period 1s- Error, see log file", output);
			Assert.Contains("*** Report complete - 3 trends processed ***", output);
			// Report without the dump choice writes no CSV.
			Assert.False(File.Exists(Path.Combine(data, "Pump_Speed.csv")));
		}

		[Fact]
		public void CsvDumpHoldsEachSampleThatDiffersFromTheOneBefore()
		{
			Field<CheckBox>("actionReport").Checked = true;
			Field<RadioButton>("radioButtonDump").Checked = true;
			ClickProcess();
			// 7 lines, one per unique value counted by the report.
			Assert.Equal(new[] { "2026-07-01 08:00:00,1500", "2026-07-01 08:00:30,1600", "2026-07-01 08:00:40,1500", "2026-07-01 08:00:50,1520",
				"2026-07-01 08:01:20,1480", "2026-07-01 08:02:00,1500", "2026-07-01 08:02:50,1510" }, File.ReadAllLines(Path.Combine(data, "Pump_Speed.csv")));
		}

		[Fact]
		public void CreateEventTrendsWritesOnlyTheChanges()
		{
			// with the form's defaults, Process creates event trends for the whole project.
			string output = ClickProcess();
			Assert.Contains("In  Trend: Pump_Speed Type TRN_PERIODIC Scaled (2-byte samples) period 10s- 7 new event trends written", output);
			Assert.Contains("Out Trend: Pump_Speed Type EVENT Scaled (2-byte samples) period 10s", output);
			Assert.Contains("TYPE=2", EventHst("Pump_Speed"));
			Assert.Equal(7, EventSamples("Pump_Speed").Length);
			// the XML named after Pump_Speed also holds the later trend Tank_Level.
			Assert.Contains("<NAME>Tank_Level</NAME>", File.ReadAllText(Path.Combine(data, "TrendConvert_Pump_Speed.xml")));

			// an event trend keeps at least two files
			Assert.Contains("FILES=2", EventHst("Tank_Level"));
			Assert.Equal(2, Directory.GetFiles(Path.Combine(data, "Convert"), "Tank_Level.0*").Length);

			// Process again overwrites the earlier output
			ClickProcess();
			// still 7, not 14: the second run replaced the files instead of adding to them.
			Assert.Equal(7, EventSamples("Pump_Speed").Length);
		}

		[Theory]
		[InlineData("create2Byte", 1, "Tank_Level", "STORMETHOD=Scaled (2-byte samples)", "12,13,14")]
		[InlineData("createAdjustSizes", 2, "Pump_Speed", "SAMPLEPER=20", "1500,1520,1480,1500,1510")]
		public void RecordFormatAndSamplePeriodShapeTheEvents(string choice, int multiplier, string trend, string setting, string values)
		{
			// create2Byte with multiplier 1 stores Tank_Level scaled; createAdjustSizes with
			// multiplier 2 turns Pump_Speed's 10s period into 20s.
			Field<RadioButton>(choice).Checked = true;
			Field<NumericUpDown>("PeriodMultiplier").Value = multiplier;
			ClickProcess();
			Assert.Contains(setting, EventHst(trend));
			// field 1 of each line is the value after the timestamp; at 20s Pump_Speed keeps 5
			// changes against 7 at 10s.
			Assert.Equal(values, string.Join(",", EventSamples(trend).Select(line => line.Split(',')[1])));
		}

		[Fact]
		public void TrendWithoutHstIsAnErrorWithItsReasonLogged()
		{
			Field<RadioButton>("scopeSingle").Checked = true;
			Field<TextBox>("TrendFileHST").Text = data + "\\FlowRate.HST";
			Assert.Contains("In  Trend: Flow_Rate Type TRN_PERIODIC Floating Point (8-byte samples) period 1s- ### Error FFFFFFFF see log file", ClickProcess());
			// the log gives the missing HST path with a forward slash.
			Assert.Contains("Trend Flow_Rate not opened: no HST file " + data + "/FlowRate.HST", File.ReadAllText(Path.Combine(data, "TrendConvert.log")));
		}

		[Fact]
		public void CommandLinePrintsItsBannerAndFinishes()
		{
			// the built assembly runs under mono in a process of its own, with the INI path as its
			// one argument.
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(Program).Assembly.Location + "\" \"" + ini + "\"");
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			using (System.Diagnostics.Process run = System.Diagnostics.Process.Start(start))
			{
				string output = run.StandardOutput.ReadToEnd();
				// the output is read to its end first, so a full pipe cannot stall the child while
				// this waits.
				run.WaitForExit();
				Assert.Contains("TrendConverter v1.4", output);
				Assert.Contains("Pass arguments to processor", output);
				Assert.Contains("TrendConverter has finished", output);
				// an exit code of 0 marks a finished run.
				Assert.Equal(0, run.ExitCode);
			}
		}
	}
}
