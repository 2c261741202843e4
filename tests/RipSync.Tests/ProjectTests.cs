/*
 * Drives the File menu by calling the main form's private click handlers through TestEnv.Invoke,
 * with DialogDriver filling in file dialogs and answering save prompts. The tests save a project
 * built by MakeProject, clear it, reopen it and compare. They also check that unsaved changes are
 * asked about before New, Load and closing the window, and that a file which is not a project is
 * refused and logged. The last test starts RipSync.exe with a project path and checks that it
 * loads that project.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RipSync.Managers;
using RipSync.RSTimeTable;
using RipSync.TimeLines;
using Xunit;

namespace RipSync.Tests
{
	/// <summary>
	/// ファイルメニュー: 新規作成・開く・保存と終了
	/// </summary>
	public class ProjectTests
	{
		/// <summary>
		/// サウンド・テーブル・描画オブジェクト2つ・ユニットを持つプロジェクトを作る
		/// </summary>
		private static void MakeProject(ApplicationManager _am, string _dir, string _outside)
		{
			// The sound, table and face image go in a media subfolder, so their saved paths are
			// relative to the project. _outside lies elsewhere and is saved as written. The unit's
			// ZIndex of 3 is checked after reopening.
			Directory.CreateDirectory(Path.Combine(_dir, "media"));
			CommonOperator.OpenFile(TestEnv.WriteWav(Path.Combine(_dir, "media", "voice.wav"), 1.0));
			CommonOperator.OpenFile(PluginTests.WriteLab(Path.Combine(_dir, "media", "voice.lab"), "0 0.5 a"));
			CommonOperator.OpenFile(PluginTests.WritePng(Path.Combine(_dir, "media", "face.png"), 4, 4, Color.Red));
			CommonOperator.OpenFile(PluginTests.WritePng(_outside, 2, 2, Color.Blue));
			TimeUnit unit = new TimeUnit { DrawObject = _am.DrawObjectManager.GetDrawObject("face1"), Start = 0.25, End = 0.75, ZIndex = 3 };
			_am.TimeLineManager.TimeLine.AddUnit(unit);
		}

		[Fact]
		public void SaveAsNewAndOpenKeepTheProject()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			string outside = PluginTests.WritePng(Path.Combine(TestEnv.NewTempDir(), "other.png"), 2, 2, Color.Blue);
			MakeProject(am, dir, outside);
			string rsp = Path.Combine(dir, "scene.rsp");

			// ChooseFile types rsp into the save dialog and presses its accept button.
			using (DialogDriver driver = new DialogDriver(DialogDriver.ChooseFile(rsp)))
			{
				TestEnv.Invoke(am.MainForm, "名前をつけて保存AToolStripMenuItem_Click");
				Assert.Equal(0, driver.Remaining);
			}
			string saved = File.ReadAllText(rsp);
			// No driver is active here, so New must run without asking anything; the empty lists
			// below show that it ran.
			TestEnv.Invoke(am.MainForm, "新規作成NToolStripMenuItem_Click");
			Assert.Empty(am.DrawObjectManager.Draws);
			Assert.Null(am.SoundManager.SoundFileName);
			using (DialogDriver driver = new DialogDriver(DialogDriver.ChooseFile(rsp)))
			{
				TestEnv.Invoke(am.MainForm, "開くOToolStripMenuItem_Click");
				Assert.Equal(0, driver.Remaining);
			}

			Assert.Contains("<FileName>media/voice.wav</FileName>", saved);
			Assert.Contains("<FileName>media/face.png</FileName>", saved);
			Assert.Contains("<FileName>" + outside + "</FileName>", saved);
			// RSPPath becomes the folder of the opened project, and the relative media path is
			// joined onto it, as the next assertion shows.
			Assert.Equal(dir, am.Configuration.RSPPath);
			Assert.Equal(Path.Combine(dir, "media", "voice.wav"), am.SoundManager.SoundFileName);
			Assert.Equal(1.0, am.SoundManager.Length, 3);
			Assert.Equal("a", am.TimeTableManager.GetTable("voice").Units[0].Symbol);
			Assert.Equal(new Size(2, 2), am.DrawObjectManager.GetDrawObject("other1").GraphicObject.GetImageSize());
			Assert.Equal(3, am.TimeLineManager.TimeLine.Units[0].ZIndex);
			Assert.False(am.IsChanged);

			am.TimeTableManager.GetTable("voice").Name = "口";
			// Overwrite save uses the current FileName with no dialog, and the renamed table
			// appears in the file.
			TestEnv.Invoke(am.MainForm, "上書き保存SToolStripMenuItem_Click");
			Assert.Contains("<Name>口</Name>", File.ReadAllText(rsp));
		}

		[Fact]
		public void UnsavedChangesAreAskedAbout()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			string rsp = Path.Combine(dir, "a.rsp");
			Table table = new Table { Name = "口" };
			am.TimeTableManager.AddTable(table);
			// This gives the project a file name; the Yes answer below saves to that file before
			// clearing.
			am.Save(rsp);
			am.TimeTableManager.AddTable(new Table { Name = "追加" });
			am.IsChanged = true;

			// Cancel leaves the project as it was, with both tables kept.
			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.Cancel)))
			{
				am.New();
				Assert.Equal(0, driver.Remaining);
			}
			Assert.Equal(2, am.TimeTableManager.Tables.Count);

			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.Yes)))
			{
				am.New();
				Assert.Equal(0, driver.Remaining);
			}
			Assert.Empty(am.TimeTableManager.Tables);
			Assert.Contains("<Name>追加</Name>", File.ReadAllText(rsp));

			am.TimeTableManager.AddTable(new Table { Name = "捨てる" });
			am.IsChanged = true;
			// No drops the unsaved table and lets Load go on.
			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.No)))
			{
				Assert.True(am.Load(rsp));
				Assert.Equal(0, driver.Remaining);
			}
			Assert.Null(am.TimeTableManager.GetTable("捨てる"));
			Assert.NotNull(am.TimeTableManager.GetTable("追加"));
		}

		[Fact]
		public void ExitAsksAndCancelKeepsTheWindow()
		{
			// Both calls see IsChanged true and ask. Cancel sets Cancel on the event args to keep
			// the window open; No leaves it false, so closing goes on.
			ApplicationManager am = TestEnv.Reset();
			am.IsChanged = true;
			FormClosingEventArgs cancelled = new FormClosingEventArgs(CloseReason.UserClosing, false);
			FormClosingEventArgs goesOn = new FormClosingEventArgs(CloseReason.UserClosing, false);

			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.Cancel), DialogDriver.Answer(DialogResult.No)))
			{
				TestEnv.Invoke(am.MainForm, "MainForm_FormClosing", cancelled);
				TestEnv.Invoke(am.MainForm, "MainForm_FormClosing", goesOn);
				Assert.Equal(0, driver.Remaining);
			}

			Assert.True(cancelled.Cancel);
			Assert.False(goesOn.Cancel);
		}

		[Fact]
		public void FileThatIsNotAProjectIsRefusedAndLogged()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			string notProject = Path.Combine(dir, "memo.rsp");
			File.WriteAllText(notProject, "ただのテキスト");
			Logger logger = Logger.GetInstance();
			logger.Open(Path.Combine(dir, "log.txt"));

			bool result;
			// The error box is answered OK, and Seen records its type and title.
			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.OK)))
			{
				result = am.Load(notProject);
				Assert.Equal("MessageBoxForm:エラー", driver.Seen[0]);
			}
			// The logger is closed before its file is read.
			logger.Close();

			Assert.False(result);
			Assert.Contains("[Error][AppManager] エラーが発生しました。", File.ReadAllText(Path.Combine(dir, "log.txt")));
		}

		[Fact]
		public void ProjectNamedOnTheCommandLineOpensAtStart()
		{
			// RipSync.exe lies in the folder above Plugins and, as the assertions show, writes
			// log.txt there. The project names a sound that does not exist, and the log must show
			// that name joined to the project folder.
			string exeDir = Path.GetDirectoryName(TestEnv.PluginsDirectory);
			string dir = TestEnv.NewTempDir();
			string rsp = Path.Combine(dir, "start.rsp");
			File.WriteAllText(rsp, "<Settings><Sound><FileName>missing.wav</FileName></Sound></Settings>");
			string log = Path.Combine(exeDir, "log.txt");
			// The log may already hold earlier runs, so only the bytes past its current length are
			// searched.
			long before = File.Exists(log) ? new FileInfo(log).Length : 0;

			using (Process p = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(exeDir, "RipSync.exe") + "\" \"" + rsp + "\"") { UseShellExecute = false }))
			{
				string added = "";
				Stopwatch sw = Stopwatch.StartNew();
				// Polls every 200 ms for up to 30 s until the missing file's name appears, then
				// ends the process.
				while (!added.Contains("missing.wav") && sw.Elapsed.TotalSeconds < 30)
				{
					System.Threading.Thread.Sleep(200);
					added = ReadFrom(log, before);
				}
				p.Kill();
				Assert.Contains("設定を読み込みます。", added);
				Assert.Contains("(" + Path.Combine(dir, "missing.wav") + ")", added);
			}
		}

		/// <summary>
		/// Returns the text after _offset, or "" while the file does not exist yet.
		/// FileShare.ReadWrite lets it read while the running program still holds the log open.
		/// </summary>
		private static string ReadFrom(string _file, long _offset)
		{
			if (!File.Exists(_file))
			{
				return "";
			}
			using (FileStream fs = new FileStream(_file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				fs.Position = _offset;
				return new StreamReader(fs).ReadToEnd();
			}
		}
	}
}
