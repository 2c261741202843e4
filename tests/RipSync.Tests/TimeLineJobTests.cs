/*
 * Drives adding, editing, deleting and retiming timeline units through the unit dialog and the
 * edit panel's menu handlers. AddImage opens a generated PNG and returns its draw object. AddUnit
 * puts a unit straight on the timeline and rebuilds the panel list, whose rows carry their unit in
 * Tag. SelectUnits uses those tags to select rows before a handler runs, and the dialog helpers
 * set private controls by field name. An End of -1 means the unit lasts to the end; the list shows
 * it as "-inf.", and a jump to it goes to the preview length.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RipSync.Draws;
using RipSync.Forms;
using RipSync.Managers;
using RipSync.TimeLines;
using Xunit;

namespace RipSync.Tests
{
	/// <summary>
	/// タイムラインユニットの追加・編集とエディットパネルのメニュー
	/// </summary>
	public class TimeLineJobTests
	{
		/// <summary>
		/// Each image gets its own temp folder, and its draw object is found under the file name
		/// plus "1".
		/// </summary>
		internal static DrawObject AddImage(ApplicationManager _am, string _name, Color _color, int _width, int _height)
		{
			string png = PluginTests.WritePng(Path.Combine(TestEnv.NewTempDir(), _name + ".png"), _width, _height, _color);
			Assert.True(CommonOperator.OpenFile(png));
			return _am.DrawObjectManager.GetDrawObject(_name + "1");
		}

		internal static TimeUnit AddUnit(ApplicationManager _am, DrawObject _draw, double _start, double _end)
		{
			TimeUnit unit = new TimeUnit { DrawObject = _draw, Start = _start, End = _end };
			_am.TimeLineManager.TimeLine.AddUnit(unit);
			// The list is rebuilt so it has a row for the new unit, which SelectUnits relies on.
			_am.EditControl.RefreshTimeLineList();
			return unit;
		}

		private static void Check(Form _form, string _radio)
		{
			TestEnv.Field<RadioButton>(_form, _radio).Checked = true;
		}

		private static void PickFirstObject(Form _form)
		{
			TestEnv.Field<ComboBox>(_form, "comboBoxDrawObjects").SelectedIndex = 0;
		}

		private static void Type(Form _form, string _box, string _text)
		{
			TestEnv.Field<TextBox>(_form, _box).Text = _text;
		}

		private static ListView TimeLineList(ApplicationManager _am)
		{
			return TestEnv.Field<ListView>(_am.EditControl, "listViewTimeLine");
		}

		private static void SelectUnits(ApplicationManager _am, params TimeUnit[] _units)
		{
			// The selection is cleared first, then each row is selected exactly when its Tag unit
			// is listed. The count check fails if a unit has no row.
			ListView list = TimeLineList(_am);
			list.SelectedItems.Clear();
			foreach (ListViewItem item in list.Items)
			{
				item.Selected = _units.Contains((TimeUnit)item.Tag);
			}
			Assert.Equal(_units.Length, list.SelectedItems.Count);
		}

		[Fact]
		public void AddWithTypedTimesAndLayout()
		{
			ApplicationManager am = TestEnv.Reset();
			DrawObject face = AddImage(am, "face", Color.Red, 4, 4);

			// One step fills every field of the unit dialog and presses OK.
			using (DialogDriver driver = new DialogDriver(f =>
			{
				TestEnv.Field<ComboBox>(f, "comboBoxDrawObjects").SelectedItem = face;
				Check(f, "radioButtonStartSet");
				Type(f, "textBoxStart", "1.25");
				Check(f, "radioButtonEndSet");
				Type(f, "textBoxEnd", "3.5");
				TestEnv.Field<NumericUpDown>(f, "numericUpDownZ").Value = 7;
				Type(f, "textBoxPosX", "12");
				Type(f, "textBoxPosY", "-3");
				Type(f, "textBoxScale", "2.5");
				TestEnv.Field<CheckBox>(f, "checkBoxFadeIn").Checked = true;
				TestEnv.Field<CheckBox>(f, "checkBoxFadeOut").Checked = true;
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}))
			{
				Assert.True(CommonOperator.AddTimeLineUnit());
				Assert.Equal(0, driver.Remaining);
			}

			TimeUnit unit = am.TimeLineManager.TimeLine.Units.Single();
			Assert.Same(face, unit.DrawObject);
			Assert.Equal(1.25, unit.Start);
			Assert.Equal(3.5, unit.End);
			Assert.Equal(7, unit.ZIndex);
			Assert.Equal(new Point(12, -3), unit.Position);
			Assert.Equal(2.5, unit.Scale);
			Assert.True(unit.FadeIn && unit.FadeOut);
			// The first column of the row shows the start time, and adding a unit marks the
			// project changed.
			Assert.Equal("1.25", TimeLineList(am).Items[0].Text);
			Assert.True(am.IsChanged);
		}

		[Fact]
		public void AddWithFirstLastAndNow()
		{
			ApplicationManager am = TestEnv.Reset();
			AddImage(am, "face", Color.Red, 4, 4);
			am.PreviewManager.SetOptionalLength(10);
			am.PreviewManager.Now = 2.5;

			// The first dialog keeps the default start and end choices. The second picks Now for
			// both, which copies PreviewManager.Now of 2.5.
			using (DialogDriver driver = new DialogDriver(f =>
			{
				PickFirstObject(f);
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}, f =>
			{
				PickFirstObject(f);
				Check(f, "radioButtonStartNow");
				Check(f, "radioButtonEndNow");
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}))
			{
				Assert.True(CommonOperator.AddTimeLineUnit());
				Assert.True(CommonOperator.AddTimeLineUnit());
				Assert.Equal(0, driver.Remaining);
			}

			TimeUnit[] units = am.TimeLineManager.TimeLine.Units.ToArray();
			// The default choices give a start of 0.0 and an end of -1.0.
			Assert.Equal(0.0, units[0].Start);
			Assert.Equal(-1.0, units[0].End);
			Assert.Equal(2.5, units[1].Start);
			Assert.Equal(2.5, units[1].End);
			Assert.Equal("-inf.", TimeLineList(am).Items[0].SubItems[1].Text);
		}

		[Fact]
		public void TypedNumberThatDoesNotParseIsRefused()
		{
			ApplicationManager am = TestEnv.Reset();
			AddImage(am, "face", Color.Red, 4, 4);
			string restored = null;

			using (DialogDriver driver = new DialogDriver(f =>
			{
				PickFirstObject(f);
				TextBox start = TestEnv.Field<TextBox>(f, "textBoxStart");
				// Moving focus away from "abc" raises an error box, answered by the first
				// Answer(OK). Once it closes, the box holds "0" again.
				start.Focus();
				start.Text = "abc";
				TestEnv.Field<TextBox>(f, "textBoxEnd").Focus();
				restored = start.Text;
				Type(f, "textBoxEnd", "2");
				// 倍率は最初の入力が不正でも、開いたときの値に戻る
				TestEnv.Field<TextBox>(f, "textBoxScale").Focus();
				Type(f, "textBoxScale", "abc");
				TestEnv.Field<TextBox>(f, "textBoxPosX").Focus();
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}, DialogDriver.Answer(DialogResult.OK), DialogDriver.Answer(DialogResult.OK)))
			{
				Assert.True(CommonOperator.AddTimeLineUnit());
				Assert.Equal(0, driver.Remaining);
				// Seen[0] is the unit dialog itself, so Seen[1] is the first error box.
				Assert.Equal("MessageBoxForm:エラー", driver.Seen[1]);
			}

			Assert.Equal("0", restored);
			Assert.Equal(0.0, am.TimeLineManager.TimeLine.Units[0].Start);
			// Scale falls back to 1.0, its value when the dialog opened.
			Assert.Equal(1.0, am.TimeLineManager.TimeLine.Units[0].Scale);
		}

		[Fact]
		public void EditKeepsChoicesAndResorts()
		{
			ApplicationManager am = TestEnv.Reset();
			DrawObject face = AddImage(am, "face", Color.Red, 4, 4);
			// An end of -1 opens the edit dialog with EndLast checked, and a set start opens it
			// with StartSet checked.
			TimeUnit first = AddUnit(am, face, 1, -1);
			TimeUnit second = AddUnit(am, face, 2, 3);
			bool startSet = false, endLast = false;

			using (DialogDriver driver = new DialogDriver(f =>
			{
				startSet = TestEnv.Field<RadioButton>(f, "radioButtonStartSet").Checked;
				endLast = TestEnv.Field<RadioButton>(f, "radioButtonEndLast").Checked;
				Type(f, "textBoxStart", "4");
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}))
			{
				Assert.True(CommonOperator.EditTimeLineUnit(first));
				Assert.Equal(0, driver.Remaining);
			}

			Assert.True(startSet);
			Assert.True(endLast);
			// Moving the start from 1 to 4 puts first after second (start 2), so the units are
			// sorted by start again. The end stays -1.
			Assert.Equal(new[] { second, first }, am.TimeLineManager.TimeLine.Units);
			Assert.Equal(-1.0, first.End);
		}

		[Fact]
		public void DeleteAsksFirstAndRemovesTheSelectedRows()
		{
			ApplicationManager am = TestEnv.Reset();
			DrawObject face = AddImage(am, "face", Color.Red, 4, 4);
			TimeUnit a = AddUnit(am, face, 0, 1);
			TimeUnit b = AddUnit(am, face, 1, 2);
			TimeUnit c = AddUnit(am, face, 2, 3);
			SelectUnits(am, a);

			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.No)))
			{
				TestEnv.Invoke(am.EditControl, "削除するDToolStripMenuItem_Click");
				Assert.Equal(0, driver.Remaining);
			}
			// Answering No keeps all three units.
			Assert.Equal(3, am.TimeLineManager.TimeLine.Units.Count);

			SelectUnits(am, a, c);
			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.Yes)))
			{
				TestEnv.Invoke(am.EditControl, "削除するDToolStripMenuItem_Click");
				Assert.Equal(0, driver.Remaining);
			}

			// Yes removes both selected units, and the list is rebuilt with the one left.
			Assert.Equal(new[] { b }, am.TimeLineManager.TimeLine.Units);
			Assert.Single(TimeLineList(am).Items);
		}

		[Fact]
		public void StartAndEndCommandsAndJumps()
		{
			ApplicationManager am = TestEnv.Reset();
			DrawObject face = AddImage(am, "face", Color.Red, 4, 4);
			TimeUnit a = AddUnit(am, face, 1, -1);
			TimeUnit b = AddUnit(am, face, 3, 4);
			am.PreviewManager.SetOptionalLength(10);
			am.PreviewManager.Now = 5;

			SelectUnits(am, a);
			TestEnv.Invoke(am.EditControl, "開始を今の時間に設定するNToolStripMenuItem_Click");
			// a now starts at Now (5), so GetUnits(3.5) finds only b, which runs from 3 to 4.
			Assert.Equal(5, a.Start);
			Assert.Equal(new[] { b }, am.TimeLineManager.GetUnits(3.5));

			SelectUnits(am, b);
			am.PreviewManager.Now = 3.5;
			TestEnv.Invoke(am.EditControl, "終了を今の時間に設定するBToolStripMenuItem_Click");
			Assert.Equal(3.5, b.End);

			SelectUnits(am, a, b);
			// Setting start to first and end to last acts on every selected unit. The selection is
			// made again before the second command.
			TestEnv.Invoke(am.EditControl, "開始を最初からに設定するSToolStripMenuItem_Click");
			SelectUnits(am, a, b);
			TestEnv.Invoke(am.EditControl, "終了を最後までに設定するEToolStripMenuItem_Click");
			Assert.Equal(new[] { 0.0, 0.0 }, new[] { a.Start, b.Start });
			Assert.Equal(new[] { -1.0, -1.0 }, new[] { a.End, b.End });

			// A finite end is restored so the jump goes to 4.
			b.End = 4;
			SelectUnits(am, b);
			TestEnv.Invoke(am.EditControl, "終了時間へ移動するTToolStripMenuItem_Click");
			Assert.Equal(4, am.PreviewManager.Now);
			SelectUnits(am, a);
			TestEnv.Invoke(am.EditControl, "終了時間へ移動するTToolStripMenuItem_Click");
			// For a, whose end is -1, the jump goes to the preview length of 10.
			Assert.Equal(10, am.PreviewManager.Now);
			// The start jump uses the selection still on a, whose start is 0.
			TestEnv.Invoke(am.EditControl, "開始時間へ移動するMToolStripMenuItem_Click");
			Assert.Equal(0, am.PreviewManager.Now);
		}
	}
}
