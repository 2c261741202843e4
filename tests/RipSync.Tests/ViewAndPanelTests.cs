/*
 * Exercises the view, object list, canvas and length dialogs, window layout and Help menu through
 * the running ApplicationManager, with no mouse or user involved. Each test starts from
 * TestEnv.Reset, builds images and units with TimeLineJobTests helpers, and drives private event
 * handlers by name through TestEnv.Invoke. Modal dialogs are answered by a DialogDriver, whose
 * handlers meet the dialogs in the order they open and which records each one in Seen.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RipSync.Draws;
using RipSync.Forms;
using RipSync.Managers;
using RipSync.RSTimeTable;
using RipSync.TimeLines;
using Xunit;

namespace RipSync.Tests
{
	/// <summary>
	/// ビュー・オブジェクトリスト・設定とウインドウのメニュー
	/// </summary>
	public class ViewAndPanelTests
	{
		/// <summary>
		/// Fetches the form's private picture box by its field name, so tests can use its size and
		/// coordinates.
		/// </summary>
		private static PictureBox View(ApplicationManager _am)
		{
			return TestEnv.Field<PictureBox>(_am.ViewControl, "pictureBoxView");
		}

		private static ListView ObjectList(ApplicationManager _am)
		{
			return TestEnv.Field<ListView>(_am.ObjectsControl, "listViewObjects");
		}

		/// <summary>
		/// A single left click at the point, with no wheel delta, which is all the handlers here
		/// read.
		/// </summary>
		private static MouseEventArgs Mouse(Point _p)
		{
			return new MouseEventArgs(MouseButtons.Left, 1, _p.X, _p.Y, 0);
		}

		[Fact]
		public void DroppedObjectBecomesAUnitAtTheDropPoint()
		{
			ApplicationManager am = TestEnv.Reset();
			DrawObject face = TimeLineJobTests.AddImage(am, "face", Color.Red, 20, 10);
			PictureBox view = View(am);
			Point at = new Point(view.Width / 2, view.Height / 2);
			Point screen = view.PointToScreen(at);
			DragEventArgs drop = new DragEventArgs(new DataObject(face), 0, screen.X, screen.Y, DragDropEffects.Copy, DragDropEffects.Copy);

			// The drop opens one dialog that is accepted with OK; Remaining of 0 shows that it was
			// really shown and consumed.
			using (DialogDriver driver = new DialogDriver(DialogDriver.Click("buttonOK")))
			{
				TestEnv.Invoke(am.ViewControl, "pictureBoxView_DragDrop", drop);
				Assert.Equal(0, driver.Remaining);
			}

			TimeUnit unit = am.TimeLineManager.TimeLine.Units.Single();
			Size canvas = am.CanvasManager.Size;
			Assert.Same(face, unit.DrawObject);
			// The image is centred on the drop point (20x10, so 10 and 5 back) and shifted by the
			// margin that centres the canvas in the view; e.g. a view 300 wide, a canvas 200 wide
			// and a drop at X 150 give 150 - 10 - 50 = 90.
			Assert.Equal(new Point(at.X - 10 - (view.Width - canvas.Width) / 2, at.Y - 5 - (view.Height - canvas.Height) / 2), unit.Position);

			// 項目を押して離した後、空いた所から動かしても、その項目はつかまない
			CommonOperator.OpenFile(PluginTests.WriteLab(Path.Combine(TestEnv.NewTempDir(), "t.lab"), "0 1 a"));
			ListView list = ObjectList(am);
			// Bounds of the row whose Tag is the Table from the lab file, so the first press lands
			// on a real item.
			Rectangle row = list.Items.Cast<ListViewItem>().Single(i => i.Tag is Table).Bounds;
			TestEnv.Invoke(am.ObjectsControl, "listViewObjects_MouseDown", Mouse(new Point(row.X + 5, row.Y + 5)));
			// Clearing the selection stands for releasing the item before a new press starts in
			// empty space.
			list.SelectedItems.Clear();
			TestEnv.Invoke(am.ObjectsControl, "listViewObjects_MouseDown", Mouse(new Point(5, list.ClientSize.Height - 5)));
			TestEnv.Invoke(am.ObjectsControl, "listViewObjects_MouseMove", Mouse(new Point(20, list.ClientSize.Height - 5)));
			// The move from empty space must not revive the earlier press as a drag of that row.
			Assert.Empty(list.SelectedItems);
		}

		[Fact]
		public void ClickSelectsAUnitInBothListsAndDragMovesIt()
		{
			ApplicationManager am = TestEnv.Reset();
			DrawObject face = TimeLineJobTests.AddImage(am, "face", Color.Red, 20, 10);
			// A second unit stays at its default position, so the drag can be shown to move only
			// the hit unit.
			TimeUnit other = TimeLineJobTests.AddUnit(am, TimeLineJobTests.AddImage(am, "back", Color.Blue, 20, 10), 0, -1);
			TimeUnit unit = TimeLineJobTests.AddUnit(am, face, 0, -1);
			unit.Position = new Point(100, 100);
			am.ObjectsControl.RefreshObjectList();
			// Cleared so the assertion at the end proves the drag itself marks the project as
			// changed.
			am.IsChanged = false;
			PictureBox view = View(am);
			// Round-tripping the client origin through screen coordinates must give Point.Empty,
			// checked below.
			Point origin = view.PointToClient(view.PointToScreen(Point.Empty));
			int dx = (view.Width - am.CanvasManager.Size.Width) / 2;
			int dy = (view.Height - am.CanvasManager.Size.Height) / 2;
			// Canvas point (105, 105) lies inside the 20x10 face placed at (100, 100), offset by
			// the canvas margin in the view.
			Point press = new Point(105 + dx, 105 + dy);

			TestEnv.Invoke(am.ViewControl, "pictureBoxView_MouseDown", Mouse(press));
			TestEnv.Invoke(am.ViewControl, "pictureBoxView_MouseMove", Mouse(new Point(press.X + 30, press.Y + 7)));
			TestEnv.Invoke(am.ViewControl, "pictureBoxView_MouseUp", Mouse(new Point(press.X + 30, press.Y + 7)));

			Assert.Equal(Point.Empty, origin);
			Assert.Same(unit, am.ViewControl.SelectedUnit);
			Assert.Same(unit, TestEnv.Field<ListView>(am.EditControl, "listViewTimeLine").SelectedItems.Cast<ListViewItem>().Single().Tag);
			Assert.Same(face, ObjectList(am).SelectedItems[0].Tag);
			// The drag delta of (30, 7) is added to the unit: (100, 100) becomes (130, 107).
			Assert.Equal(new Point(130, 107), unit.Position);
			Assert.Equal(new Point(0, 0), other.Position);
			Assert.True(am.IsChanged);
		}

		[Fact]
		public void CanvasDrawsTheUnitsOfNowByZIndexWithScaleAndFade()
		{
			ApplicationManager am = TestEnv.Reset();
			am.CanvasManager.Size = new Size(40, 30);
			TimeUnit red = TimeLineJobTests.AddUnit(am, TimeLineJobTests.AddImage(am, "red", Color.Red, 10, 10), 0, -1);
			// The red unit at (0, 0) overlaps the blue one at (5, 5); its higher ZIndex must put
			// it on top at (7, 7).
			red.ZIndex = 20;
			TimeLineJobTests.AddUnit(am, TimeLineJobTests.AddImage(am, "blue", Color.Blue, 10, 10), 0, -1).Position = new Point(5, 5);
			TimeUnit green = TimeLineJobTests.AddUnit(am, TimeLineJobTests.AddImage(am, "green", Color.Lime, 5, 5), 0, 2);
			green.Position = new Point(20, 10);
			// Scale 2 turns the 5x5 green image at (20, 10) into 10x10, so (25, 15) is inside it.
			green.Scale = 2;
			// Starts at 0.65 with FadeIn, so at time 1.0 it is only partly drawn over the white
			// background.
			TimeUnit fading = TimeLineJobTests.AddUnit(am, TimeLineJobTests.AddImage(am, "black", Color.Black, 4, 4), 0.65, 5);
			fading.Position = new Point(34, 0);
			fading.FadeIn = true;
			// A length of 5 covers both times drawn below.
			am.PreviewManager.SetOptionalLength(5);

			am.PreviewManager.Now = 1.0;
			// Copied so the second Draw call cannot change the first result.
			Bitmap at1 = new Bitmap(am.CanvasManager.Draw());
			am.PreviewManager.Now = 3.0;
			Bitmap at3 = new Bitmap(am.CanvasManager.Draw());

			Assert.Equal(Color.Red.ToArgb(), at1.GetPixel(7, 7).ToArgb());
			Assert.Equal(Color.Blue.ToArgb(), at1.GetPixel(12, 12).ToArgb());
			Assert.Equal(Color.Lime.ToArgb(), at1.GetPixel(25, 15).ToArgb());
			Assert.Equal(Color.White.ToArgb(), at1.GetPixel(31, 21).ToArgb());
			// A red channel between 100 and 155 means the black square is about half blended with
			// white.
			Assert.InRange(at1.GetPixel(35, 1).R, 100, 155);
			// The green unit's range has ended by time 3, leaving the white background.
			Assert.Equal(Color.White.ToArgb(), at3.GetPixel(25, 15).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), at3.GetPixel(35, 1).ToArgb());

			// 大きさのないキャンバスは描かず、ビューもそのまま描ける
			am.CanvasManager.Size = Size.Empty;
			// An empty canvas gives no image, and refreshing the view must still not throw.
			Assert.Null(am.CanvasManager.Draw());
			View(am).Refresh();
		}

		[Fact]
		public void TrackBarMovesTheTime()
		{
			ApplicationManager am = TestEnv.Reset();
			am.PreviewManager.SetOptionalLength(3);

			// The track bar counts hundredths of a second: 150 becomes 1.5 s in the preview, the
			// timeline and the text box.
			TestEnv.Field<TrackBar>(am.ViewControl, "trackBarView").Value = 150;

			Assert.Equal(1.5, am.PreviewManager.Now);
			Assert.Equal(1.5, am.TimeLineManager.Now);
			Assert.Equal(1.5.ToString("00.00") + " sec.", TestEnv.Field<TextBox>(am.ViewControl, "textBoxSec").Text);
		}

		[Fact]
		public void CanvasSettingRefusesZeroAndTakesSizeAndTransparency()
		{
			ApplicationManager am = TestEnv.Reset();

			// The first handler fills the canvas form; the error box that opens when focus leaves
			// the width of 0 is the second dialog and is answered OK by the second handler.
			using (DialogDriver driver = new DialogDriver(f =>
			{
				TextBox width = TestEnv.Field<TextBox>(f, "textBoxWidth");
				width.Focus();
				width.Text = "0";
				TestEnv.Field<TextBox>(f, "textBoxHeight").Focus();
				width.Text = "64";
				TestEnv.Field<TextBox>(f, "textBoxHeight").Text = "48";
				TestEnv.Field<RadioButton>(f, "radioButtonSetTrans").Checked = true;
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}, DialogDriver.Answer(DialogResult.OK)))
			{
				Assert.True(CommonOperator.SetCanvasSetting());
				Assert.Equal("MessageBoxForm:エラー", driver.Seen[1]);
			}

			Assert.Equal(new Size(64, 48), am.CanvasManager.Size);
			// The transparent option gives a background with alpha 0.
			Assert.Equal(0, am.CanvasManager.BackColor.A);
			Assert.True(am.IsChanged);
		}

		[Fact]
		public void PlayLengthTypedOrAutomatic()
		{
			ApplicationManager am = TestEnv.Reset();
			TimeLineJobTests.AddUnit(am, TimeLineJobTests.AddImage(am, "face", Color.Red, 2, 2), 0, 2);
			// Lets the automatic length be worked out from the only unit, which lasts 2 s (checked
			// at the end).
			am.PreviewManager.RefreshParameter();

			using (DialogDriver driver = new DialogDriver(f =>
			{
				TextBox length = TestEnv.Field<TextBox>(f, "textBoxLength");
				TestEnv.Field<RadioButton>(f, "radioButtonOptional").Checked = true;
				length.Focus();
				// Moving focus away from a length of 0 must raise the error box seen as the second
				// dialog.
				length.Text = "0";
				TestEnv.Field<Button>(f, "buttonOK").Focus();
				length.Text = "7.5";
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}, DialogDriver.Answer(DialogResult.OK)))
			{
				Assert.True(CommonOperator.SetLength());
				Assert.Equal("MessageBoxForm:エラー", driver.Seen[1]);
			}
			Assert.Equal(7.5, am.PreviewManager.Length);

			// 0 の入った欄からキャンセルや自動設定へは、エラーなしで移れる
			using (DialogDriver driver = new DialogDriver(f =>
			{
				TestEnv.Field<TextBox>(f, "textBoxLength").Focus();
				TestEnv.Field<TextBox>(f, "textBoxLength").Text = "0";
				TestEnv.Field<Button>(f, "buttonCancel").Focus();
				TestEnv.Field<Button>(f, "buttonCancel").PerformClick();
			}))
			{
				// Cancel from a field holding 0 returns false and opens only the length dialog
				// itself.
				Assert.False(CommonOperator.SetLength());
				Assert.Single(driver.Seen);
			}
			using (DialogDriver driver = new DialogDriver(f =>
			{
				TestEnv.Field<TextBox>(f, "textBoxLength").Focus();
				TestEnv.Field<TextBox>(f, "textBoxLength").Text = "0";
				TestEnv.Field<RadioButton>(f, "radioButtonAuto").Focus();
				TestEnv.Field<RadioButton>(f, "radioButtonAuto").Checked = true;
				TestEnv.Field<Button>(f, "buttonOK").Focus();
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}))
			{
				// Switching to automatic from a field holding 0 is accepted with no error box, and
				// the length falls back to 2.
				Assert.True(CommonOperator.SetLength());
				Assert.Single(driver.Seen);
			}
			Assert.Equal(2, am.PreviewManager.Length);
		}

		[Fact]
		public void ObjectListDeleteAsksAndRemovesEachKind()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			// The sound, the lab table and the image become the three list items.
			CommonOperator.OpenFile(TestEnv.WriteWav(Path.Combine(dir, "s.wav"), 1));
			CommonOperator.OpenFile(PluginTests.WriteLab(Path.Combine(dir, "t.lab"), "0 1 a"));
			DrawObject face = TimeLineJobTests.AddImage(am, "face", Color.Red, 2, 2);
			ListView list = ObjectList(am);

			foreach (ListViewItem item in list.Items)
			{
				item.Selected = true;
			}
			// Answering No to the confirmation must leave all three items.
			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.No)))
			{
				TestEnv.Invoke(am.ObjectsControl, "削除するDToolStripMenuItem_Click");
				Assert.Equal(0, driver.Remaining);
			}
			Assert.Equal(3, list.Items.Count);

			foreach (ListViewItem item in list.Items)
			{
				item.Selected = true;
			}
			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.Yes)))
			{
				TestEnv.Invoke(am.ObjectsControl, "削除するDToolStripMenuItem_Click");
				Assert.Equal(0, driver.Remaining);
			}

			Assert.Null(am.SoundManager.SoundFileName);
			Assert.Empty(am.TimeTableManager.Tables);
			Assert.Empty(am.DrawObjectManager.Draws);
			Assert.Empty(list.Items);
			// Deleting the image also releases its graphic.
			Assert.Null(face.GraphicObject);
		}

		[Fact]
		public void WindowLayoutIsKeptForTheNextStart()
		{
			ApplicationManager am = TestEnv.Reset();

			CommonOperator.SetObjectsControlStatus(ControlStatus.Flow);
			CommonOperator.SetEditControlStatus(ControlStatus.Hidden);
			Assert.Equal(ControlStatus.Flow, CommonOperator.GetObjectsControlStatus());
			// Flow puts the list in its own floating form; Hidden below leaves the edit control
			// with no form.
			Assert.Same(am.ObjectsControlForm, am.ObjectsControl.Parent);
			Assert.Equal(ControlStatus.Hidden, CommonOperator.GetEditControlStatus());
			Assert.Null(am.EditControl.FindForm());
			am.Configuration.MainFormSize = new Size(700, 600);
			am.Configuration.MainFormPosition = new Point(30, 40);
			string file = Path.Combine(TestEnv.NewTempDir(), "global.config");
			am.SaveConfig(file);

			am.MainForm.Close();
			// Set to another value so the Flow read after loading can only come from the file.
			am.Configuration.ObjectFormStatus = ControlStatus.InMain;
			am.LoadConfig(file);
			// LoadConfig builds a new main form, so the closed one is no longer used.
			MainForm next = am.MainForm;
			next.Show();
			Application.DoEvents();

			Assert.Equal(new Size(700, 600), next.Size);
			Assert.Equal(new Point(30, 40), next.Location);
			Assert.Equal(ControlStatus.Flow, CommonOperator.GetObjectsControlStatus());
			Assert.Equal(ControlStatus.Hidden, CommonOperator.GetEditControlStatus());
			CommonOperator.SetObjectsControlStatus(ControlStatus.InMain);
			CommonOperator.SetEditControlStatus(ControlStatus.Flow);
			// The edit control goes back into the main form by way of Flow, and the configuration
			// records InMain.
			CommonOperator.SetEditControlStatus(ControlStatus.InMain);
			Assert.Same(am.MainForm, am.EditControl.FindForm());
			Assert.Same(am.MainForm, am.ObjectsControl.FindForm());
			Assert.Equal(ControlStatus.InMain, am.Configuration.EditFormStatus);
		}

		[Fact]
		public void LogManualAndHomePageFromTheHelpMenu()
		{
			ApplicationManager am = TestEnv.Reset();
			Logger logger = Logger.GetInstance();
			logger.Open(Path.Combine(TestEnv.NewTempDir(), "log.txt"));
			logger.Write(LogLevel.Notice, "Test", "ログ画面の確認");
			// Closing the log first lets the log form read the written line from the file.
			logger.Close();
			string shown = null;

			using (DialogDriver driver = new DialogDriver(f =>
			{
				shown = TestEnv.Field<RichTextBox>(f, "richTextBoxLog").Text;
				// Setting the result ends the modal log form once its text has been captured.
				f.DialogResult = DialogResult.OK;
			}))
			{
				TestEnv.Invoke(am.MainForm, "ログを表示するLToolStripMenuItem_Click");
			}
			Assert.Contains("[Notice][Test] ログ画面の確認", shown);

			am.Configuration.ShowManualAtStartup = true;
			TestEnv.Invoke(am.MainForm, "クイックマニュアルを表示するSToolStripMenuItem_Click");
			// The manual opens without blocking, so it is found among the open forms, the newest
			// being taken.
			Form manual = Application.OpenForms.Cast<Form>().Last(f => f is QuickManualForm);
			TestEnv.Field<CheckBox>(manual, "checkBoxRunFirst").Checked = false;
			manual.Close();
			Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(TestEnv.PluginsDirectory), am.Configuration.ManualHome)));
			// Unchecking the box and closing the manual clears the start-up option.
			Assert.False(am.Configuration.ShowManualAtStartup);

			// An empty home page address gives an error box instead of opening anything.
			am.Configuration.HomePage = "";
			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.OK)))
			{
				TestEnv.Invoke(am.MainForm, "公式ホームページHToolStripMenuItem_Click");
				Assert.Equal("MessageBoxForm:エラー", driver.Seen[0]);
			}

			// 設定したアドレスは xdg-open に渡る (ここでは引数を書き出すだけの xdg-open)
			string bin = TestEnv.NewTempDir();
			string opened = Path.Combine(bin, "opened.txt");
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
			System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
			am.Configuration.HomePage = "http://localhost:8123/home page";
			try
			{
				TestEnv.Invoke(am.MainForm, "公式ホームページHToolStripMenuItem_Click");
				// Opening runs apart from the test, so it polls for at most 50 x 100 ms = 5 s.
				for (int i = 0; i < 50 && !File.Exists(opened); i++)
				{
					System.Threading.Thread.Sleep(100);
				}
			}
			finally
			{
				// PATH is restored even if the menu handler throws.
				Environment.SetEnvironmentVariable("PATH", path);
			}
			// The address with a space must arrive as one whole argument.
			Assert.Equal("http://localhost:8123/home page", File.ReadAllText(opened).Trim());
		}
	}
}
