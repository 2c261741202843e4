/*
 * Exercises the object dialogs, drag and drop, and two menu handlers, reaching private members
 * through TestEnv.Field and TestEnv.Invoke. The tests add an image object, then edit it by
 * changing its type and trying a taken name. They also import dropped image, lab and wave files,
 * reject an unparsable plugin setting before saving a valid one, and read the version label and
 * the output menu.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RipSync.Draws;
using RipSync.Managers;
using RipSync.Plugins;
using RipSync.Plugins.Bases;
using Xunit;

namespace RipSync.Tests
{
	/// <summary>
	/// 描画オブジェクトの追加・編集、ファイルのドロップとプラグインのメニュー
	/// </summary>
	public class DrawObjectAndPluginMenuTests
	{
		/// <summary>
		/// Action for the type picker: chooses the image type and confirms with buttonSelect.
		/// </summary>
		private static System.Action<Form> PickImageType()
		{
			return f =>
			{
				TestEnv.Select(TestEnv.Field<ListView>(f, "listViewObjs"), "画像");
				TestEnv.Field<Button>(f, "buttonSelect").PerformClick();
			};
		}

		/// <summary>
		/// プロパティ画面を持たない描画オブジェクト
		/// </summary>
		private class NoPropertyObject : GraphicObject
		{
			/// <summary>
			/// A minimal GraphicObject whose settings dialog succeeds at once and which has no
			/// image. GetPropertyControl is left to GraphicObject.
			/// </summary>
			public NoPropertyObject() : base("なし", "") { }
			public override bool ShowSettingDialog() { return true; }
			public override Size GetImageSize() { return Size.Empty; }
			public override Image GetImage(double _time) { return null; }
			public override string GetFavoriteName() { return "なし"; }
		}

		[Fact]
		public void AddThenEditADrawObject()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			// Two images of different sizes, 6x4 and 9x3, so a change of file shows in
			// GetImageSize.
			string face = PluginTests.WritePng(Path.Combine(dir, "face.png"), 6, 4, Color.Red);
			string wide = PluginTests.WritePng(Path.Combine(dir, "wide.png"), 9, 3, Color.Blue);
			// Adds an object through TimeLineJobTests.AddImage; the later rename to taken1 is
			// expected to clash with it.
			TimeLineJobTests.AddImage(am, "taken", Color.Green, 2, 2);

			using (DialogDriver driver = new DialogDriver(PickImageType(), DialogDriver.ChooseFile(face)))
			{
				Assert.True(CommonOperator.AddDrawObject());
				Assert.Equal(0, driver.Remaining);
			}
			// The new object is named after the file with 1 appended: face.png gives face1.
			DrawObject draw = am.DrawObjectManager.GetDrawObject("face1");
			Assert.Equal(new Size(6, 4), draw.GraphicObject.GetImageSize());

			// Edit steps: change the type, pick image, choose wide.png, type taken1 and press OK,
			// then dismiss the error box, which is expected as the fifth dialog, Seen[4].
			using (DialogDriver driver = new DialogDriver(DialogDriver.Click("buttonTypeChange"), PickImageType(),
				DialogDriver.ChooseFile(wide), f =>
				{
					TestEnv.Field<TextBox>(f, "textBoxName").Text = "taken1";
					TestEnv.Field<Button>(f, "buttonOK").PerformClick();
				}, DialogDriver.Answer(DialogResult.OK)))
			{
				CommonOperator.EditDrawObject(draw);
				Assert.Equal(0, driver.Remaining);
				Assert.Equal("MessageBoxForm:エラー", driver.Seen[4]);
			}
			// The rename fails, yet the new file is kept: the name stays face1 while the size
			// becomes 9x3.
			Assert.Equal("face1", draw.Name);
			Assert.Equal(new Size(9, 3), draw.GraphicObject.GetImageSize());

			using (DialogDriver driver = new DialogDriver(f =>
			{
				TestEnv.Field<TextBox>(f, "textBoxName").Text = "顔";
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}))
			{
				CommonOperator.EditDrawObject(draw);
			}
			Assert.Equal("顔", draw.Name);

			// プロパティ画面のないオブジェクトを選んだ後も、画像のプロパティ画面は枠いっぱいに並ぶ
			am.DrawObjectManager.AddDrawObject(new DrawObject { Name = "なし", GraphicObject = new NoPropertyObject() });
			// Reloads the list so the new object has a row. Selecting that row and then the image
			// row checks that the panel ends up with exactly one control, the image's property
			// control, sized to the panel's client area.
			am.ObjectsControl.RefreshObjectList();
			ListView list = TestEnv.Field<ListView>(am.ObjectsControl, "listViewObjects");
			TestEnv.Select(list, "なし");
			// Cleared so that only the image row is selected next.
			list.SelectedItems.Clear();
			list.Items.Cast<ListViewItem>().Single(i => i.Tag == draw).Selected = true;
			Panel panel = TestEnv.Field<Panel>(am.ObjectsControl, "panelProperty");
			Control shown = panel.Controls.Cast<Control>().Single();
			Assert.Same(draw.GraphicObject.GetPropertyControl(), shown);
			Assert.Equal(panel.ClientSize, shown.Size);
		}

		[Fact]
		public void FilesDroppedOnTheObjectListOrTheViewAreImported()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			string png = PluginTests.WritePng(Path.Combine(dir, "face.png"), 2, 2, Color.Red);
			string lab = PluginTests.WriteLab(Path.Combine(dir, "talk.lab"), "0 1 a");
			string wav = TestEnv.WriteWav(Path.Combine(dir, "talk.wav"), 1);

			// Calls the drop handlers directly with FileDrop data: the image and lab file go to
			// the object list, the wave file goes to the view.
			TestEnv.Invoke(am.ObjectsControl, "listViewObjects_DragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { png, lab }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All));
			TestEnv.Invoke(am.ViewControl, "pictureBoxView_DragDrop", new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { wav }), 0, 0, 0, DragDropEffects.All, DragDropEffects.All));

			Assert.NotNull(am.DrawObjectManager.GetDrawObject("face1"));
			Assert.NotNull(am.TimeTableManager.GetTable("talk"));
			Assert.Equal(wav, am.SoundManager.SoundFileName);
			Assert.Equal(3, TestEnv.Field<ListView>(am.ObjectsControl, "listViewObjects").Items.Count);
		}

		[Fact]
		public void PluginSettingIsRefusedWhenItDoesNotParseAndIsSaved()
		{
			ApplicationManager am = TestEnv.Reset();
			int infoRows = 0;
			string restored = null;
			string dir = TestEnv.NewTempDir();
			Plugin<PluginBase> plugin = PluginLoader.GetInstance().GetPlugin<PluginBase>("StandardPlugins.ShiftEffecter");
			// Stores and loads 0.75 as the time-shift effecter's setting, so its dialog opens with
			// that value.
			File.WriteAllText(Path.Combine(dir, "StandardPlugins.ShiftEffecter.config"), "0.75");
			Assert.True(PluginLoader.GetInstance().LoadConfig(plugin, dir));

			using (DialogDriver driver = new DialogDriver(f =>
			{
				infoRows = TestEnv.Field<ListView>(f, "listViewInfo").Items.Count;
				TestEnv.Select(TestEnv.Field<ListView>(f, "listViewSetting"), "時間をずらす");
				TestEnv.Field<Button>(f, "buttonSetting").PerformClick();
			}, f =>
			{
				// Types an invalid value and then moves focus to Cancel so the box is checked on
				// leaving. The test expects an error box as Seen[2] and the text set back to the
				// loaded 0.75, and only then enters 1.5 and confirms.
				TextBox box = TestEnv.Field<TextBox>(f, "textBoxShift");
				box.Focus();
				box.Text = "abc";
				TestEnv.Field<Button>(f, "buttonCancel").Focus();
				restored = box.Text;
				box.Text = "1.5";
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}, DialogDriver.Answer(DialogResult.OK), DialogDriver.Answer(DialogResult.OK)))
			{
				TestEnv.Invoke(am.MainForm, "プラグイン設定PToolStripMenuItem_Click");
				Assert.Equal(0, driver.Remaining);
				Assert.Equal("MessageBoxForm:エラー", driver.Seen[2]);
			}

			Assert.Equal(8, infoRows);
			// Compared through ToString, so the decimal separator follows the current culture.
			Assert.Equal(0.75.ToString(), restored);
			Assert.True(PluginLoader.GetInstance().SaveConfig(plugin, dir));
			// Saving writes just the number as text.
			Assert.Equal("1.5", File.ReadAllText(Path.Combine(dir, "StandardPlugins.ShiftEffecter.config")));
		}

		[Fact]
		public void VersionAndOutputMenus()
		{
			ApplicationManager am = TestEnv.Reset();
			string version = null;

			using (DialogDriver driver = new DialogDriver(f =>
			{
				version = TestEnv.Field<Label>(f, "labelVersion").Text;
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}))
			{
				TestEnv.Invoke(am.MainForm, "バージョン情報AToolStripMenuItem_Click");
			}
			ToolStripMenuItem output = TestEnv.Field<ToolStripMenuItem>(am.MainForm, "出力EToolStripMenuItem");
			// The handler is invoked before the items are read, so the menu is filled the way it
			// is when the drop-down opens.
			TestEnv.Invoke(am.MainForm, "出力EToolStripMenuItem_DropDownOpening");

			Assert.Contains(typeof(ApplicationManager).Assembly.GetName().Version.ToString(), version);
			// Exactly one output entry, 連番PNG, with an Output object in its Tag.
			Assert.Equal("連番PNG", output.DropDownItems.Cast<ToolStripItem>().Single().Text);
			Assert.IsAssignableFrom<Output>(output.DropDownItems[0].Tag);
		}
	}
}
