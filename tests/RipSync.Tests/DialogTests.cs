/*
 * Drives CommonOperator's dialogs without a user. Each DialogDriver gets one action per dialog,
 * listed in the order the dialogs open, and each action fills private fields found by name and
 * clicks a button. After the call, Remaining is checked to be zero, and where it matters Seen
 * shows which dialog opened at a given step. The tests then check the result on the
 * ApplicationManager returned by TestEnv.Reset.
 */
using System.IO;
using System.Windows.Forms;
using RipSync.Managers;
using RipSync.RSTimeTable;
using Xunit;

namespace RipSync.Tests
{
	/// <summary>
	/// CommonOperator から開くダイアログ
	/// </summary>
	public class DialogTests
	{
		/// <summary>
		/// Builds a one-unit table (0.5 to 1.0, symbol a) and registers it, so the given name is
		/// taken in TimeTableManager.
		/// </summary>
		private static Table NewTable(ApplicationManager _am, string _name)
		{
			Table table = new Table();
			table.Name = _name;
			Unit unit = new Unit();
			unit.Start = 0.5;
			unit.End = 1.0;
			unit.Symbol = "a";
			table.AddUnit(unit);
			_am.TimeTableManager.AddTable(table);
			return table;
		}

		[Fact]
		public void SetSoundDataSetsTheTypedWaveFile()
		{
			ApplicationManager am = TestEnv.Reset();
			// A 1.5 second wave file, so the preview length after setting it can be checked
			// against 1.5.
			string wav = TestEnv.WriteWav(Path.Combine(TestEnv.NewTempDir(), "song.wav"), 1.5);

			bool result;
			using (DialogDriver driver = new DialogDriver(f =>
			{
				TestEnv.Field<TextBox>(f, "textBoxFileName").Text = wav;
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}))
			{
				result = CommonOperator.SetSoundData();
				Assert.Equal(0, driver.Remaining);
			}

			Assert.True(result);
			Assert.Equal(wav, am.SoundManager.SoundFileName);
			// The precision argument 3 allows for rounding in the length taken from the file.
			Assert.Equal(1.5, am.PreviewManager.Length, 3);
			Assert.True(am.IsChanged);
		}

		[Fact]
		public void EditRipSyncDataRenamesTheTable()
		{
			ApplicationManager am = TestEnv.Reset();
			Table table = NewTable(am, "口1");

			int listed = 0;
			using (DialogDriver driver = new DialogDriver(f =>
			{
				// Read while the dialog is open: the one unit from NewTable should be listed as
				// one row.
				listed = TestEnv.Field<ListView>(f, "listViewUnits").Items.Count;
				TestEnv.Field<TextBox>(f, "textBoxName").Text = "口パク";
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}))
			{
				CommonOperator.EditRipSyncData(table);
				Assert.Equal(0, driver.Remaining);
			}

			Assert.Equal(1, listed);
			Assert.Equal("口パク", table.Name);
			Assert.Same(table, am.TimeTableManager.GetTable("口パク"));
		}

		[Fact]
		public void NameTypedBeforeAnEffectIsKept()
		{
			ApplicationManager am = TestEnv.Reset();
			Table table = NewTable(am, "口1");

			using (DialogDriver driver = new DialogDriver(f =>
			{
				TestEnv.Field<TextBox>(f, "textBoxName").Text = "口パク";
				// The effect button is clicked before OK, so the second action handles the effect
				// picker and the third closes the edit dialog. The typed name survives because
				// only the replace button reloads the name box.
				TestEnv.Field<Button>(f, "buttonEffect").PerformClick();
			}, f =>
			{
				TestEnv.Select(TestEnv.Field<ListView>(f, "listViewEffecters"), "時間をずらす");
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}, DialogDriver.Click("buttonOK")))
			{
				CommonOperator.EditRipSyncData(table);
				Assert.Equal(0, driver.Remaining);
				Assert.StartsWith("ApplyRSTableEffectForm:", driver.Seen[1]);
			}

			Assert.Equal("口パク", table.Name);
		}

		[Fact]
		public void RenameToAnExistingNameIsRefused()
		{
			ApplicationManager am = TestEnv.Reset();
			NewTable(am, "口1");
			Table table = NewTable(am, "口2");

			using (DialogDriver driver = new DialogDriver(f =>
			{
				// The first table already holds 口1, so the rename is refused and an error box
				// opens as the second dialog, which the Answer action dismisses.
				TestEnv.Field<TextBox>(f, "textBoxName").Text = "口1";
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}, DialogDriver.Answer(DialogResult.OK)))
			{
				CommonOperator.EditRipSyncData(table);
				Assert.Equal(0, driver.Remaining);
				Assert.Equal("MessageBoxForm:エラー", driver.Seen[1]);
			}

			// The refused rename leaves the table's old name in place.
			Assert.Equal("口2", table.Name);
		}

		/// <summary>
		/// Shared action for the reader picker: chooses the lab file reader and confirms.
		/// </summary>
		private static System.Action<Form> PickReader()
		{
			return f =>
			{
				TestEnv.Select(TestEnv.Field<ListView>(f, "listViewReaders"), "labファイル");
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			};
		}

		[Fact]
		public void AddRipSyncDataReadsTheChosenFile()
		{
			ApplicationManager am = TestEnv.Reset();
			// Each lab line is start, end, symbol and an optional text. The last unit ends at 3.5,
			// which the preview length must match, and the table is named after the file, hello.
			string lab = PluginTests.WriteLab(Path.Combine(TestEnv.NewTempDir(), "hello.lab"), "0.0 0.4 h", "0.4 3.5 e hello");

			bool result;
			using (DialogDriver driver = new DialogDriver(PickReader(), DialogDriver.ChooseFile(lab)))
			{
				result = CommonOperator.AddRipSyncData();
				Assert.Equal(0, driver.Remaining);
			}

			Assert.True(result);
			Table table = am.TimeTableManager.GetTable("hello");
			Assert.Equal("hello", table.Units[1].Text);
			Assert.Equal(3.5, am.PreviewManager.Length);
		}

		[Fact]
		public void ReplaceRipSyncDataKeepsTheTableAndTakesTheNewData()
		{
			ApplicationManager am = TestEnv.Reset();
			Table table = NewTable(am, "口1");
			string lab = PluginTests.WriteLab(Path.Combine(TestEnv.NewTempDir(), "new.lab"), "1.0 2.0 u");

			// In order: press replace in the edit dialog, pick the lab reader, choose the file,
			// then close the edit dialog with OK.
			using (DialogDriver driver = new DialogDriver(DialogDriver.Click("buttonReplace"), PickReader(),
				DialogDriver.ChooseFile(lab), DialogDriver.Click("buttonOK")))
			{
				CommonOperator.EditRipSyncData(table);
				Assert.Equal(0, driver.Remaining);
			}

			// The same Table object stays first in the manager while its name and units come from
			// new.lab. The old 0.5-1.0 unit is gone.
			Assert.Same(table, am.TimeTableManager.Tables[0]);
			Assert.Equal("new", table.Name);
			Assert.Equal("u", table.Units[0].Symbol);
			Assert.Single(table.Units);
		}
	}
}
