/*
 * Builds the settings for a trend report or convert run from the window's controls, then runs it
 * through Program. Nearly every control change ends in AdjustSettings, which rebuilds the whole
 * static settings object and publishes it with Program.SetSettings. The constructor sends Console
 * output into the Output box and restores the last INI path from the current user's registry.
 * GoButton_Click calls Program.Go on the UI thread and waits for it to return. Stop and closing
 * only clear bInProgress and publish it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Citect.TrendProperties;
using System.Diagnostics;

namespace TrendConverter
{
	public class Form1 : Form
	{
		/// <summary>
		/// Set at the end of the constructor and cleared in Dispose, so it refers to the form only
		/// while the form is open.
		/// </summary>
		public static Form1 thisForm;
		static private Program.MySettings settings;
		StringRedir RedirConsole;
		TextWriter TraceWriter;
		Hashtable trends = new Hashtable();
		/// <summary>
		/// Holds the Go button's own colour while it shows green during a run.
		/// </summary>
		Color restore;
		/// <summary>
		/// HKCU\SOFTWARE\TrendConvert, created if it is missing; its INIPath value keeps the last
		/// INI path between sessions.
		/// </summary>
		RegistryKey RegINI;

		private Button GoButton;
		private TextBox TrendFileHST;
		private OpenFileDialog openFileDialog1;
		private Button trendBrowse;
		private ProgressBar progressBar;
		private GroupBox groupBox1;
		private Label label1;
		private TextBox project;
		private TextBox iniPath;
		private Label label2;
		private Button iniBrowse;
		private GroupBox groupBox3;
		private RadioButton scopeSingle;
		private RadioButton scopeTrendList;
		private RadioButton scopeAll;
		private Label label3;
		private TextBox tempSubDir;
		private GroupBox groupBox4;
		private CheckBox actionCreate;
		private CheckBox actionReport;
		private RadioButton create8Byte;
		private RadioButton create2Byte;
		private Label label6;
		private RadioButton createAdjustSizes;
		private RadioButton createExistingSizes;
		private ToolTip toolTip1;
		private Button buttonViewLog;
		private GroupBox groupBox5;
		private Button buttonDelLog;
		private RichTextBox Output;
		private CheckBox OutputVerbose;
		private Panel panelTrendFile;
		private GroupBox groupBox2;
		private Button StopButton;
		private Panel panelTrendSettings;
		private RadioButton createSame;
		private Panel panel1;
		private Button buttonProject;
		private Label label4;
		private NumericUpDown PeriodMultiplier;
		private Panel panel2;
		private RadioButton radioButtonDump;
		private RadioButton radioButtonSummary;
		private IContainer components = null;

		public Form1()
		{
			InitializeComponent();
			// Keeps the original console writer before the redirect below replaces it.
			TraceWriter = System.Console.Out;
			//Console.Setout setup to replace all outputs with Richt Text Box writes
			RedirConsole = new StringRedir(ref Output);
			// After this, every Console.WriteLine, including the abort message in
			// StopButton_Click, writes through StringRedir into Output.
			Console.SetOut(RedirConsole);
			RegistryKey key1 = Registry.CurrentUser.CreateSubKey("SOFTWARE");
			RegINI = key1.CreateSubKey("TrendConvert");
			//Retrieve last INI DB
			string prevRegistryPath = (string)RegINI.GetValue("INIPath", "");
			// The value is empty on first use, so iniPath keeps the designer's prompt text.
			if (prevRegistryPath.Length > 0)
			{
				// A changed Text raises iniPath_TextChanged, which also sets the INI for
				// Win32Wrapper, saves it again and fills in the project.
				iniPath.Text = prevRegistryPath;
				try
				{
					// The project name is the project path with the user directory and one
					// separator removed, e.g. "C:\U\Plant" under "C:\U" gives "Plant"; any
					// exception shows "<error>".
					project.Text = Program.GetProject(iniPath.Text).Substring(Program.GetUserDir(iniPath.Text).Length + 1);
				} catch
				{
					project.Text = "<error>";
				}
			}
			// Publishes settings once so Program sees the designer defaults even if no control
			// changes.
			AdjustSettings();
			thisForm = this;
		}

		/// <summary>
		/// Called from Dispose; clearing bInProgress is the same signal StopButton_Click sends.
		/// </summary>
		private void Form1_Closing()
		{
			settings.bInProgress = false;
			Program.SetSettings(settings);
		}

		/// <summary>
		/// Rebuilds every settings field from the controls on each call, so the order of field
		/// writes matters only where a later line overwrites an earlier one.
		/// </summary>
		public void AdjustSettings()
		{
			settings.dataDir = Program.GetDataDir(iniPath.Text);
			settings.iniPath = iniPath.Text;
			// The single text box holds an HST path in single scope and a trend list path
			// otherwise; the unused field is emptied.
			if (scopeSingle.Checked)
			{
				settings.sourceTrendHST = TrendFileHST.Text;
				settings.trendListFile = "";
			} else
			{
				settings.trendListFile = TrendFileHST.Text;
				settings.sourceTrendHST = "";
			}
			settings.tempDir = tempSubDir.Text;
			settings.projectDir = Program.GetUserDir(iniPath.Text) + "\\" + project.Text;
			settings.logFileName = settings.dataDir + "\\" + "TrendConvert.log";
			settings.xmlFileName = settings.dataDir + "\\" + "TrendConvert_xxx.xml";
			try
			{
				// Drops a four-character extension, then the data directory and separator, e.g.
				// "D:\Data\TR1.HST" with dataDir "D:\Data" gives "TR1"; an empty or short path
				// throws and gives "<error>".
				settings.trendName = settings.sourceTrendHST.Remove(settings.sourceTrendHST.Length - 4);
				settings.trendName = settings.trendName.Substring(settings.dataDir.Length + 1);
			} catch { settings.trendName = "<error>"; }
			// If no scope radio is checked, eAll is used.
			settings.scope = scopeAll.Checked ? Program.Scope.eAll : scopeTrendList.Checked ? Program.Scope.eFromFile : scopeSingle.Checked ? Program.Scope.eSingle : Program.Scope.eAll;
			settings.options = actionReport.Checked ? Program.Options.eReport : 0;
			settings.options |= radioButtonDump.Checked ? Program.Options.eCSV : 0;
			// A checked Create replaces the whole value with eCreate, dropping eReport and eCSV;
			// with Create unchecked, Report plus CSV Dump gives eReport|eCSV.
			settings.options = actionCreate.Checked ? Program.Options.eCreate : settings.options;
			// Sets one flag for each checked record-format and sample-period radio, plus eEvent
			// when Create is checked.
			settings.createFlags = (createSame.Checked ? Program.CreateFlags.eSameByte : 0);
			settings.createFlags |= (create2Byte.Checked ? Program.CreateFlags.e2Byte : 0);
			settings.createFlags |= (create8Byte.Checked ? Program.CreateFlags.e8Byte : 0);
			settings.createFlags |= (createAdjustSizes.Checked ? Program.CreateFlags.eManualSettings : 0);
			settings.createFlags |= (createExistingSizes.Checked ? Program.CreateFlags.eExistingSettings : 0);
			settings.createFlags |= (actionCreate.Checked ? Program.CreateFlags.eEvent : 0);
			// The control's minimum is 1, so the multiplier is at least 1.
			settings.periodMultiplier = (int)PeriodMultiplier.Value;
			settings.debugOutput = Output_Verbose();
			Program.SetSettings(settings);
		}


		public void GoButton_Click(object sender, EventArgs e)
		{
			// Blocks a second run while bInProgress is set.
			if (settings.bInProgress) { return; }
			settings.bInProgress = true;
			StopButton.Visible = true;
			// Must come after bInProgress is set so the published settings carry the flag into
			// Program.Go.
			AdjustSettings();

			restore = GoButton.BackColor;
			GoButton.BackColor = Color.Green;
			// Lets the green colour and Stop button paint before the long call below.
			Application.DoEvents();
			Program.Go(Output, progressBar);
			GoButton.BackColor = restore;
			StopButton.Visible = false;
			Program.SetSettings(settings);
			settings.bInProgress = false;
		}

		private void StopButton_Click(object sender, EventArgs e)
		{
			settings.bInProgress = false;
			Program.SetSettings(settings);
			Console.WriteLine(" *** ABORTing operations, cleanup to follow ***");
		}

		/// <summary>
		/// A negative count or total hides the bar. Maximum is set before Value, and Value is
		/// clamped, e.g. (12, 10) gives Maximum 10 and Value 10.
		/// </summary>
		public void SetProgressBar(int count, int totalCount)
		{
			if ((count >= 0) && (totalCount >= 0))
			{
				progressBar.Maximum = totalCount;
				progressBar.Value = Math.Min(count, totalCount);
				progressBar.Visible = true;
			} else
			{
				progressBar.Visible = false;
			}
		}

		public bool Output_Verbose()
		{
			return OutputVerbose.Checked;
		}

		private void ToOutput( string sOut)
		{
			Output.Text += sOut + System.Environment.NewLine;
		}

		private void TrendFile_TextChanged(object sender, EventArgs e)
		{
			// Writing the trimmed text raises this handler once more; then the text is unchanged
			// and no further event fires.
			TrendFileHST.Text = TrendFileHST.Text.TrimEnd();
			AdjustSettings();
		}


		/// <summary>
		/// Checks only the first dropped file. Single scope needs .HST, the other scopes need .TXT,
		/// compared without case; an invalid path gives "xxx" and the error message.
		/// </summary>
		private void TrendFile_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{  // determine if the data includes the filedrop format
				string[] dropFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

				string extension;
				try
				{
					extension = System.IO.Path.GetExtension(dropFiles[0]);
				} catch
				{
					extension = "xxx";
				}
				if (scopeSingle.Checked)
				{
					if (String.Compare(extension, ".HST", true) == 0)
					{
						TrendFileHST.Text = dropFiles[0];
						AdjustSettings();
					} else { MessageBox.Show("File must have a HST extension"); }
				} else
				{
					if (String.Compare(extension, ".TXT", true) == 0)
						
					{
						TrendFileHST.Text = dropFiles[0];
						AdjustSettings();
					} else { MessageBox.Show("File must have a TXT extension"); }
				}
			}
		}

		/// <summary>
		/// Accepts any file drop; the extension is checked only on drop.
		/// </summary>
		private void TrendFile_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))  // determine if the data includes the filedrop format
				e.Effect = DragDropEffects.Move; else e.Effect = DragDropEffects.None;
		}



		/// <summary>
		/// Runs on every text change, each keystroke included, and each time sets the INI, saves it
		/// to the registry and works out the project again.
		/// </summary>
		private void iniPath_TextChanged(object sender, EventArgs e)
		{
			Win32Wrapper.TrendAccessSetIni(iniPath.Text);
			RegINI.SetValue("INIPath", iniPath.Text);

			try
			{
				project.Text = Program.GetProject(iniPath.Text).Substring(Program.GetUserDir(iniPath.Text).Length + 1);
			} catch { project.Text = "<error>"; }
			
			AdjustSettings();
		}



		private void iniPath_DragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{  // determine if the data includes the filedrop format
				string[] dropFiles = (string[])e.Data.GetData(DataFormats.FileDrop);

				string extension;
				try
				{
					extension = System.IO.Path.GetExtension(dropFiles[0]);
				} catch
				{
					extension = "xxx";
				}
				if (String.Compare(extension, ".INI", true) == 0)
				{
					// Assigning the text raises iniPath_TextChanged, which does the rest.
					iniPath.Text = dropFiles[0];

				} else { MessageBox.Show("File must have a INI extension"); }
			}
		}

		private void iniPath_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))  // determine if the data includes the filedrop format
				e.Effect = DragDropEffects.Move; else e.Effect = DragDropEffects.None;
		}

		private void iniBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = "INI Files|*.ini";
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				iniPath.Text = openFileDialog1.FileName;
				Win32Wrapper.TrendAccessSetIni(iniPath.Text);
			}
		}

		private void trendBrowse_Click(object sender, EventArgs e)
		{
			OpenFileDialog openFileDialog1 = new OpenFileDialog();
			openFileDialog1.Filter = "Trend Files - HST or TXT|*.hst;*.txt";
			// Opens the dialog in the data directory of the current INI.
			openFileDialog1.InitialDirectory = Program.GetDataDir(iniPath.Text);
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				TrendFileHST.Text = openFileDialog1.FileName;
				AdjustSettings();
			}
		}

		private void createAdjustSizes_CheckedChanged(object sender, EventArgs e)
		{
			// The two sample-period radios share a panel; each handler keeps the other opposite
			// and enables the multiplier only for Manual.
			createExistingSizes.Checked = !createAdjustSizes.Checked;
			PeriodMultiplier.Enabled = createAdjustSizes.Checked;
		}

		private void createExistingSizes_CheckedChanged(object sender, EventArgs e)
		{
			createAdjustSizes.Checked = !createExistingSizes.Checked;
			if (createExistingSizes.Checked)
			{
				// Returning to Same resets the multiplier to 1.
				PeriodMultiplier.Value = 1;
			}
			PeriodMultiplier.Enabled = !createExistingSizes.Checked;
		}

		private void scopeSingle_CheckedChanged(object sender, EventArgs e)
		{
			// Restores the last published path for this scope; the text change then calls
			// AdjustSettings. The handler also runs when this radio is unchecked.
			TrendFileHST.Text = Program.settings.sourceTrendHST;
		}

		private void scopeTrendList_CheckedChanged(object sender, EventArgs e)
		{
			TrendFileHST.Text = Program.settings.trendListFile;

		}

		private void scopeAll_CheckedChanged(object sender, EventArgs e)
		{
			// The trend file panel starts disabled because All is checked in the designer.
			panelTrendFile.Enabled = !scopeAll.Checked;
		}

		private void buttonDelLog_Click(object sender, EventArgs e)
		{
			// File.Delete does not throw when the log is missing.
			System.IO.File.Delete(settings.logFileName);
		}

		private void buttonViewLog_Click(object sender, EventArgs e)
		{
			Process.Start("NotePad.exe", "\"" + settings.logFileName + "\"");
		}

		private void actionCreate_CheckedChanged(object sender, EventArgs e)
		{
			panelTrendSettings.Enabled = actionCreate.Checked;
			// Report and Create are kept opposite; unchecking Create also resets the record format
			// and sample period to Same.
			actionReport.Checked = !actionCreate.Checked;
			if (!actionCreate.Checked)
			{
				createExistingSizes.Checked = true;
				createSame.Checked = true;
			}
		}

		private void actionReport_CheckedChanged(object sender, EventArgs e)
		{
			actionCreate.Checked = !actionReport.Checked;
		}

		private void project_TextChanged(object sender, EventArgs e)
		{
			project.Text = project.Text.TrimEnd();
		}

		private void buttonProject_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
			folderBrowserDialog.Description = "Select the project directory that you want to use";
			folderBrowserDialog.ShowNewFolderButton = false;
			folderBrowserDialog.SelectedPath = Program.GetUserDir(iniPath.Text);
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				// The selection must lie under the user directory and be longer than it plus a
				// separator, so the substring below is the project's relative name.
				if (folderBrowserDialog.SelectedPath.Contains(Program.GetUserDir(iniPath.Text))
					&& folderBrowserDialog.SelectedPath.Length > Program.GetUserDir(iniPath.Text).Length + 1)
				{
					project.Text = folderBrowserDialog.SelectedPath.Substring(Program.GetUserDir(iniPath.Text).Length + 1);
					string check = folderBrowserDialog.SelectedPath + "\\" + "_trend.rdb";
					// This is only a warning; the project is kept even without _trend.rdb.
					if (System.IO.File.Exists(check) == false)
					{
						MessageBox.Show("_trend.rdb does not exist, compile project OR project NOT top level project");
					}

				} else
				{
					MessageBox.Show("Selection made outside the User Project Area");
				}
			}
		}

		private void tempSubDir_TextChanged(object sender, EventArgs e)
		{
			tempSubDir.Text = tempSubDir.Text.TrimEnd();
		}

		private void Output_TextChanged(object sender, EventArgs e)
		{

		}

		private void PeriodMultiplier_ValueChanged(object sender, EventArgs e)
		{

		}

		private void radioButtonSummary_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void radioButtonDump_CheckedChanged(object sender, EventArgs e)
		{

		}

		private void OutputVerbose_CheckedChanged(object sender, EventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			// Clears and publishes bInProgress before the form is torn down.
			thisForm.Form1_Closing();
			thisForm = null;
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			this.openFileDialog1 = new OpenFileDialog();
			this.progressBar = new ProgressBar();
			this.groupBox1 = new GroupBox();
			this.buttonProject = new Button();
			this.label1 = new Label();
			this.project = new TextBox();
			this.iniPath = new TextBox();
			this.iniBrowse = new Button();
			this.toolTip1 = new ToolTip(this.components);
			this.TrendFileHST = new TextBox();
			this.OutputVerbose = new CheckBox();
			this.radioButtonDump = new RadioButton();
			this.buttonViewLog = new Button();
			this.groupBox5 = new GroupBox();
			this.Output = new RichTextBox();
			this.buttonDelLog = new Button();
			this.groupBox2 = new GroupBox();
			this.panelTrendFile = new Panel();
			this.trendBrowse = new Button();
			this.label2 = new Label();
			this.groupBox3 = new GroupBox();
			this.StopButton = new Button();
			this.tempSubDir = new TextBox();
			this.scopeSingle = new RadioButton();
			this.scopeTrendList = new RadioButton();
			this.GoButton = new Button();
			this.scopeAll = new RadioButton();
			this.label3 = new Label();
			this.groupBox4 = new GroupBox();
			this.panel2 = new Panel();
			this.radioButtonSummary = new RadioButton();
			this.actionCreate = new CheckBox();
			this.actionReport = new CheckBox();
			this.panelTrendSettings = new Panel();
			this.label4 = new Label();
			this.panel1 = new Panel();
			this.PeriodMultiplier = new NumericUpDown();
			this.label6 = new Label();
			this.createAdjustSizes = new RadioButton();
			this.createExistingSizes = new RadioButton();
			this.createSame = new RadioButton();
			this.create8Byte = new RadioButton();
			this.create2Byte = new RadioButton();
			this.groupBox1.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.panelTrendFile.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panelTrendSettings.SuspendLayout();
			this.panel1.SuspendLayout();
			((ISupportInitialize)(this.PeriodMultiplier)).BeginInit();
			this.SuspendLayout();
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// progressBar
			// 
			this.progressBar.Location = new Point(9, 148);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(513, 15);
			this.progressBar.TabIndex = 4;
			this.progressBar.Visible = false;
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = SystemColors.ButtonFace;
			this.groupBox1.Controls.Add(this.buttonProject);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.project);
			this.groupBox1.Controls.Add(this.iniPath);
			this.groupBox1.Controls.Add(this.iniBrowse);
			this.groupBox1.Location = new Point(13, 6);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new Size(615, 74);
			this.groupBox1.TabIndex = 6;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "CitectSCADA INI";
			// 
			// buttonProject
			// 
			this.buttonProject.Location = new Point(530, 43);
			this.buttonProject.Name = "buttonProject";
			this.buttonProject.Size = new Size(79, 21);
			this.buttonProject.TabIndex = 5;
			this.buttonProject.Text = "Select Other";
			this.buttonProject.UseVisualStyleBackColor = true;
			this.buttonProject.Click += new EventHandler(this.buttonProject_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(18, 48);
			this.label1.Name = "label1";
			this.label1.Size = new Size(85, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Selected Project";
			// 
			// project
			// 
			this.project.BackColor = SystemColors.Info;
			this.project.Enabled = false;
			this.project.Location = new Point(138, 44);
			this.project.Name = "project";
			this.project.Size = new Size(378, 20);
			this.project.TabIndex = 3;
			this.toolTip1.SetToolTip(this.project, "CitectSCADA project to convert");
			this.project.TextChanged += new EventHandler(this.project_TextChanged);
			// 
			// iniPath
			// 
			this.iniPath.AllowDrop = true;
			this.iniPath.BackColor = Color.FromArgb(224, 224, 224);
			this.iniPath.Location = new Point(21, 18);
			this.iniPath.Name = "iniPath";
			this.iniPath.Size = new Size(495, 20);
			this.iniPath.TabIndex = 0;
			this.iniPath.Text = "Select path to Citect.INI";
			this.toolTip1.SetToolTip(this.iniPath, "Drag and drop supported");
			this.iniPath.TextChanged += new EventHandler(this.iniPath_TextChanged);
			this.iniPath.DragDrop += new DragEventHandler(this.iniPath_DragDrop);
			this.iniPath.DragEnter += new DragEventHandler(this.iniPath_DragEnter);
			// 
			// iniBrowse
			// 
			this.iniBrowse.Location = new Point(529, 18);
			this.iniBrowse.Name = "iniBrowse";
			this.iniBrowse.Size = new Size(80, 21);
			this.iniBrowse.TabIndex = 2;
			this.iniBrowse.Text = "Browse";
			this.iniBrowse.UseVisualStyleBackColor = true;
			this.iniBrowse.Click += new EventHandler(this.iniBrowse_Click);
			// 
			// TrendFileHST
			// 
			this.TrendFileHST.AllowDrop = true;
			this.TrendFileHST.BackColor = Color.FromArgb(224, 224, 224);
			this.TrendFileHST.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.TrendFileHST.Location = new Point(92, 8);
			this.TrendFileHST.Name = "TrendFileHST";
			this.TrendFileHST.Size = new Size(418, 20);
			this.TrendFileHST.TabIndex = 1;
			this.toolTip1.SetToolTip(this.TrendFileHST, "HST/TXT file - Drag and drop supported");
			this.TrendFileHST.TextChanged += new EventHandler(this.TrendFile_TextChanged);
			this.TrendFileHST.DragDrop += new DragEventHandler(this.TrendFile_DragDrop);
			this.TrendFileHST.DragEnter += new DragEventHandler(this.TrendFile_DragEnter);
			// 
			// OutputVerbose
			// 
			this.OutputVerbose.AutoSize = true;
			this.OutputVerbose.ForeColor = SystemColors.ControlText;
			this.OutputVerbose.Location = new Point(530, 15);
			this.OutputVerbose.Name = "OutputVerbose";
			this.OutputVerbose.Size = new Size(86, 17);
			this.OutputVerbose.TabIndex = 13;
			this.OutputVerbose.Text = "DebugTrace";
			this.toolTip1.SetToolTip(this.OutputVerbose, "DbgView needed to see");
			this.OutputVerbose.UseVisualStyleBackColor = true;
			this.OutputVerbose.CheckedChanged += new EventHandler(this.OutputVerbose_CheckedChanged);
			// 
			// radioButtonDump
			// 
			this.radioButtonDump.AutoSize = true;
			this.radioButtonDump.Location = new Point(127, 7);
			this.radioButtonDump.Name = "radioButtonDump";
			this.radioButtonDump.Size = new Size(77, 17);
			this.radioButtonDump.TabIndex = 1;
			this.radioButtonDump.TabStop = true;
			this.radioButtonDump.Text = "CSV Dump";
			this.toolTip1.SetToolTip(this.radioButtonDump, "CSV with event data created next to trend");
			this.radioButtonDump.UseVisualStyleBackColor = true;
			this.radioButtonDump.CheckedChanged += new EventHandler(this.radioButtonDump_CheckedChanged);
			// 
			// buttonViewLog
			// 
			this.buttonViewLog.Location = new Point(530, 88);
			this.buttonViewLog.Name = "buttonViewLog";
			this.buttonViewLog.Size = new Size(79, 23);
			this.buttonViewLog.TabIndex = 10;
			this.buttonViewLog.Text = "View Log";
			this.buttonViewLog.UseVisualStyleBackColor = true;
			this.buttonViewLog.Click += new EventHandler(this.buttonViewLog_Click);
			// 
			// groupBox5
			// 
			this.groupBox5.BackColor = SystemColors.Control;
			this.groupBox5.Controls.Add(this.OutputVerbose);
			this.groupBox5.Controls.Add(this.Output);
			this.groupBox5.Controls.Add(this.buttonDelLog);
			this.groupBox5.Controls.Add(this.buttonViewLog);
			this.groupBox5.Controls.Add(this.progressBar);
			this.groupBox5.Location = new Point(13, 277);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new Size(615, 167);
			this.groupBox5.TabIndex = 10;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Output";
			// 
			// Output
			// 
			this.Output.Font = new Font("Courier New", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.Output.Location = new Point(9, 15);
			this.Output.Name = "Output";
			this.Output.ReadOnly = true;
			this.Output.Size = new Size(513, 130);
			this.Output.TabIndex = 12;
			this.Output.Text = "";
			this.Output.TextChanged += new EventHandler(this.Output_TextChanged);
			// 
			// buttonDelLog
			// 
			this.buttonDelLog.Location = new Point(529, 117);
			this.buttonDelLog.Name = "buttonDelLog";
			this.buttonDelLog.Size = new Size(80, 23);
			this.buttonDelLog.TabIndex = 11;
			this.buttonDelLog.Text = "Delete Log";
			this.buttonDelLog.UseVisualStyleBackColor = true;
			this.buttonDelLog.Click += new EventHandler(this.buttonDelLog_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.panelTrendFile);
			this.groupBox2.Controls.Add(this.groupBox3);
			this.groupBox2.Controls.Add(this.groupBox4);
			this.groupBox2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.groupBox2.Location = new Point(13, 86);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new Size(615, 190);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Report / Convert Controls";
			// 
			// panelTrendFile
			// 
			this.panelTrendFile.BackColor = SystemColors.Control;
			this.panelTrendFile.Controls.Add(this.TrendFileHST);
			this.panelTrendFile.Controls.Add(this.trendBrowse);
			this.panelTrendFile.Controls.Add(this.label2);
			this.panelTrendFile.Enabled = false;
			this.panelTrendFile.Location = new Point(6, 144);
			this.panelTrendFile.Name = "panelTrendFile";
			this.panelTrendFile.Size = new Size(603, 40);
			this.panelTrendFile.TabIndex = 14;
			// 
			// trendBrowse
			// 
			this.trendBrowse.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.trendBrowse.Location = new Point(523, 6);
			this.trendBrowse.Name = "trendBrowse";
			this.trendBrowse.Size = new Size(80, 23);
			this.trendBrowse.TabIndex = 2;
			this.trendBrowse.Text = "Browse";
			this.trendBrowse.UseVisualStyleBackColor = true;
			this.trendBrowse.Click += new EventHandler(this.trendBrowse_Click);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new Point(7, 11);
			this.label2.Name = "label2";
			this.label2.Size = new Size(87, 13);
			this.label2.TabIndex = 3;
			this.label2.Text = "Trend Name/File";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.StopButton);
			this.groupBox3.Controls.Add(this.tempSubDir);
			this.groupBox3.Controls.Add(this.scopeSingle);
			this.groupBox3.Controls.Add(this.scopeTrendList);
			this.groupBox3.Controls.Add(this.GoButton);
			this.groupBox3.Controls.Add(this.scopeAll);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.groupBox3.Location = new Point(7, 19);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new Size(291, 118);
			this.groupBox3.TabIndex = 4;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Trend Scope";
			// 
			// StopButton
			// 
			this.StopButton.BackColor = Color.Tomato;
			this.StopButton.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.StopButton.ForeColor = Color.Black;
			this.StopButton.Location = new Point(129, 14);
			this.StopButton.Name = "StopButton";
			this.StopButton.Size = new Size(75, 23);
			this.StopButton.TabIndex = 10;
			this.StopButton.Text = "Stop >> ";
			this.StopButton.UseVisualStyleBackColor = false;
			this.StopButton.Visible = false;
			this.StopButton.Click += new EventHandler(this.StopButton_Click);
			// 
			// tempSubDir
			// 
			this.tempSubDir.Location = new Point(131, 91);
			this.tempSubDir.Name = "tempSubDir";
			this.tempSubDir.Size = new Size(140, 20);
			this.tempSubDir.TabIndex = 5;
			this.tempSubDir.Text = "Convert";
			this.tempSubDir.TextChanged += new EventHandler(this.tempSubDir_TextChanged);
			// 
			// scopeSingle
			// 
			this.scopeSingle.AutoSize = true;
			this.scopeSingle.Location = new Point(14, 68);
			this.scopeSingle.Name = "scopeSingle";
			this.scopeSingle.Size = new Size(126, 17);
			this.scopeSingle.TabIndex = 2;
			this.scopeSingle.Text = "Single Periodic Trend";
			this.scopeSingle.UseVisualStyleBackColor = true;
			this.scopeSingle.CheckedChanged += new EventHandler(this.scopeSingle_CheckedChanged);
			// 
			// scopeTrendList
			// 
			this.scopeTrendList.AutoSize = true;
			this.scopeTrendList.Location = new Point(14, 44);
			this.scopeTrendList.Name = "scopeTrendList";
			this.scopeTrendList.Size = new Size(113, 17);
			this.scopeTrendList.TabIndex = 1;
			this.scopeTrendList.Text = "Use Trend List File";
			this.scopeTrendList.UseVisualStyleBackColor = true;
			this.scopeTrendList.CheckedChanged += new EventHandler(this.scopeTrendList_CheckedChanged);
			// 
			// GoButton
			// 
			this.GoButton.BackColor = Color.FromArgb(192, 255, 255);
			this.GoButton.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.GoButton.Location = new Point(210, 10);
			this.GoButton.Name = "GoButton";
			this.GoButton.Size = new Size(75, 30);
			this.GoButton.TabIndex = 0;
			this.GoButton.Text = "Process";
			this.GoButton.UseVisualStyleBackColor = false;
			this.GoButton.Click += new EventHandler(this.GoButton_Click);
			// 
			// scopeAll
			// 
			this.scopeAll.AutoSize = true;
			this.scopeAll.Checked = true;
			this.scopeAll.Location = new Point(14, 20);
			this.scopeAll.Name = "scopeAll";
			this.scopeAll.Size = new Size(113, 17);
			this.scopeAll.TabIndex = 0;
			this.scopeAll.TabStop = true;
			this.scopeAll.Text = "All Periodic Trends";
			this.scopeAll.UseVisualStyleBackColor = true;
			this.scopeAll.CheckedChanged += new EventHandler(this.scopeAll_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(30, 95);
			this.label3.Name = "label3";
			this.label3.Size = new Size(90, 13);
			this.label3.TabIndex = 3;
			this.label3.Text = "File Sub Directory";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.panel2);
			this.groupBox4.Controls.Add(this.actionCreate);
			this.groupBox4.Controls.Add(this.actionReport);
			this.groupBox4.Controls.Add(this.panelTrendSettings);
			this.groupBox4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.groupBox4.Location = new Point(304, 19);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new Size(305, 119);
			this.groupBox4.TabIndex = 6;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Action";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.radioButtonDump);
			this.panel2.Controls.Add(this.radioButtonSummary);
			this.panel2.Location = new Point(72, 10);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(227, 28);
			this.panel2.TabIndex = 10;
			// 
			// radioButtonSummary
			// 
			this.radioButtonSummary.AutoSize = true;
			this.radioButtonSummary.Checked = true;
			this.radioButtonSummary.Location = new Point(25, 7);
			this.radioButtonSummary.Name = "radioButtonSummary";
			this.radioButtonSummary.Size = new Size(92, 17);
			this.radioButtonSummary.TabIndex = 0;
			this.radioButtonSummary.TabStop = true;
			this.radioButtonSummary.Text = "Summary Only";
			this.radioButtonSummary.UseVisualStyleBackColor = true;
			this.radioButtonSummary.CheckedChanged += new EventHandler(this.radioButtonSummary_CheckedChanged);
			// 
			// actionCreate
			// 
			this.actionCreate.AutoSize = true;
			this.actionCreate.Checked = true;
			this.actionCreate.CheckState = CheckState.Checked;
			this.actionCreate.Location = new Point(16, 44);
			this.actionCreate.Name = "actionCreate";
			this.actionCreate.Size = new Size(124, 17);
			this.actionCreate.TabIndex = 2;
			this.actionCreate.Text = "Create Event Trends";
			this.actionCreate.UseVisualStyleBackColor = true;
			this.actionCreate.CheckedChanged += new EventHandler(this.actionCreate_CheckedChanged);
			// 
			// actionReport
			// 
			this.actionReport.AutoSize = true;
			this.actionReport.ForeColor = SystemColors.ControlText;
			this.actionReport.Location = new Point(16, 19);
			this.actionReport.Name = "actionReport";
			this.actionReport.Size = new Size(58, 17);
			this.actionReport.TabIndex = 0;
			this.actionReport.Text = "Report";
			this.actionReport.UseVisualStyleBackColor = true;
			this.actionReport.CheckedChanged += new EventHandler(this.actionReport_CheckedChanged);
			// 
			// panelTrendSettings
			// 
			this.panelTrendSettings.Controls.Add(this.label4);
			this.panelTrendSettings.Controls.Add(this.panel1);
			this.panelTrendSettings.Controls.Add(this.createSame);
			this.panelTrendSettings.Controls.Add(this.create8Byte);
			this.panelTrendSettings.Controls.Add(this.create2Byte);
			this.panelTrendSettings.Location = new Point(16, 62);
			this.panelTrendSettings.Name = "panelTrendSettings";
			this.panelTrendSettings.Size = new Size(283, 47);
			this.panelTrendSettings.TabIndex = 9;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(14, 4);
			this.label4.Name = "label4";
			this.label4.Size = new Size(77, 13);
			this.label4.TabIndex = 16;
			this.label4.Text = "Record Format";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.PeriodMultiplier);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.createAdjustSizes);
			this.panel1.Controls.Add(this.createExistingSizes);
			this.panel1.Location = new Point(13, 23);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(267, 21);
			this.panel1.TabIndex = 15;
			// 
			// PeriodMultiplier
			// 
			this.PeriodMultiplier.Enabled = false;
			this.PeriodMultiplier.Location = new Point(212, 1);
			this.PeriodMultiplier.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.PeriodMultiplier.Name = "PeriodMultiplier";
			this.PeriodMultiplier.Size = new Size(52, 20);
			this.PeriodMultiplier.TabIndex = 9;
			this.PeriodMultiplier.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.PeriodMultiplier.ValueChanged += new EventHandler(this.PeriodMultiplier_ValueChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new Point(1, 1);
			this.label6.Name = "label6";
			this.label6.Size = new Size(75, 13);
			this.label6.TabIndex = 8;
			this.label6.Text = "Sample Period";
			// 
			// createAdjustSizes
			// 
			this.createAdjustSizes.AutoSize = true;
			this.createAdjustSizes.Location = new Point(146, 1);
			this.createAdjustSizes.Name = "createAdjustSizes";
			this.createAdjustSizes.Size = new Size(68, 17);
			this.createAdjustSizes.TabIndex = 7;
			this.createAdjustSizes.Text = "Manual x";
			this.createAdjustSizes.UseVisualStyleBackColor = true;
			this.createAdjustSizes.CheckedChanged += new EventHandler(this.createAdjustSizes_CheckedChanged);
			// 
			// createExistingSizes
			// 
			this.createExistingSizes.AutoSize = true;
			this.createExistingSizes.Checked = true;
			this.createExistingSizes.ForeColor = SystemColors.ControlText;
			this.createExistingSizes.Location = new Point(84, 1);
			this.createExistingSizes.Name = "createExistingSizes";
			this.createExistingSizes.Size = new Size(52, 17);
			this.createExistingSizes.TabIndex = 6;
			this.createExistingSizes.TabStop = true;
			this.createExistingSizes.Text = "Same";
			this.createExistingSizes.UseVisualStyleBackColor = true;
			this.createExistingSizes.CheckedChanged += new EventHandler(this.createExistingSizes_CheckedChanged);
			// 
			// createSame
			// 
			this.createSame.AutoSize = true;
			this.createSame.Checked = true;
			this.createSame.Location = new Point(97, 1);
			this.createSame.Name = "createSame";
			this.createSame.Size = new Size(52, 17);
			this.createSame.TabIndex = 9;
			this.createSame.TabStop = true;
			this.createSame.Text = "Same";
			this.createSame.UseVisualStyleBackColor = true;
			// 
			// create8Byte
			// 
			this.create8Byte.AutoSize = true;
			this.create8Byte.Location = new Point(212, 1);
			this.create8Byte.Name = "create8Byte";
			this.create8Byte.Size = new Size(55, 17);
			this.create8Byte.TabIndex = 5;
			this.create8Byte.Text = "8 Byte";
			this.create8Byte.UseVisualStyleBackColor = true;
			// 
			// create2Byte
			// 
			this.create2Byte.AutoSize = true;
			this.create2Byte.Location = new Point(159, 1);
			this.create2Byte.Name = "create2Byte";
			this.create2Byte.Size = new Size(55, 17);
			this.create2Byte.TabIndex = 4;
			this.create2Byte.Text = "2 Byte";
			this.create2Byte.UseVisualStyleBackColor = true;
			// 
			// Form1
			// 
			this.AutoScaleMode = AutoScaleMode.Inherit;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new Size(640, 456);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox5);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "Form1";
			this.Text = "CitectSCADA Trend Reporter and Converter - v1.42";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.panelTrendFile.ResumeLayout(false);
			this.panelTrendFile.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panelTrendSettings.ResumeLayout(false);
			this.panelTrendSettings.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((ISupportInitialize)(this.PeriodMultiplier)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
