/*
 * Runs the standard plugins from the built Plugins folder through the application's own entry
 * points. CommonOperator.OpenFile hands each file to the plugin for its extension, an effecter is
 * picked in its dialog, and an Output plugin writes frames. Each test starts with TestEnv.Reset,
 * so the shared ApplicationManager and PluginLoader singletons begin empty, and it builds its
 * inputs in a fresh temp folder. WritePng and WriteLab return the path they wrote so the call can
 * be passed straight on; ProjectTests and TimeLineJobTests reuse both.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RipSync.Draws;
using RipSync.Managers;
using RipSync.Plugins;
using RipSync.Plugins.Bases;
using RipSync.RSTimeTable;
using RipSync.TimeLines;
using Xunit;

namespace RipSync.Tests
{
	/// <summary>
	/// Plugins フォルダの標準プラグインを本体から使う
	/// </summary>
	public class PluginTests
	{
		/// <summary>
		/// Fills a bitmap of the given size with one colour and saves it as PNG. Tests later read
		/// the size back through GetImageSize to see that the file went through the image plugin.
		/// </summary>
		internal static string WritePng(string _path, int _width, int _height, Color _color)
		{
			using (Bitmap bmp = new Bitmap(_width, _height))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(_color);
				}
				bmp.Save(_path, ImageFormat.Png);
			}
			return _path;
		}

		/// <summary>
		/// Each string becomes one line. The lines the tests use are start, end and symbol
		/// separated by spaces, such as "0.5 1.25 i".
		/// </summary>
		internal static string WriteLab(string _path, params string[] _lines)
		{
			File.WriteAllLines(_path, _lines);
			return _path;
		}

		[Fact]
		public void LoaderFindsTheStandardPlugins()
		{
			TestEnv.Reset();
			PluginLoader loader = PluginLoader.GetInstance();

			IList<Plugin<ExtensionMapping>> mappings = loader.GetPlugins<ExtensionMapping>();
			Plugin<GraphicObject> image = loader.GetPlugin<GraphicObject>("StandardPlugins.ImageObject");

			// These counts hold only for the plugins built into the Plugins folder: four extension
			// mappings and one reader, effecter and output. An unknown type name gives null, not
			// an exception.
			Assert.Equal(4, mappings.Count);
			Assert.Single(loader.GetPlugins<RipSyncReader>());
			Assert.Single(loader.GetPlugins<RSTableEffecter>());
			Assert.Single(loader.GetPlugins<Output>());
			Assert.Equal("画像", image.CreateInstance().Name);
			Assert.Null(loader.GetPlugin<GraphicObject>("StandardPlugins.Nothing"));
		}

		[Fact]
		public void OpenFileRoutesEachKind()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			string png = WritePng(Path.Combine(dir, "face.png"), 20, 10, Color.Red);
			string lab = WriteLab(Path.Combine(dir, "talk.lab"), "0.0 0.5 a", "0.5 1.25 i");
			string wav = TestEnv.WriteWav(Path.Combine(dir, "talk.wav"), 2.0);

			Assert.True(CommonOperator.OpenFile(png));
			Assert.True(CommonOperator.OpenFile(lab));
			Assert.True(CommonOperator.OpenFile(wav));
			Assert.False(CommonOperator.OpenFile(Path.Combine(dir, "memo.txt")));

			// A draw object is named after the file without its extension plus "1" (face.png gives
			// face1). A table takes the file name alone (talk.lab gives talk).
			Assert.Equal(new Size(20, 10), am.DrawObjectManager.GetDrawObject("face1").GraphicObject.GetImageSize());
			Assert.Equal(2, am.TimeTableManager.GetTable("talk").Units.Count);
			Assert.Equal(wav, am.SoundManager.SoundFileName);
			Assert.Equal(2.0, am.PreviewManager.Length, 3);

			string rsp = Path.Combine(dir, "talk.rsp");
			Assert.True(am.Save(rsp));
			// IsChanged is cleared so New does not raise the unsaved-changes question, which
			// nothing here would answer.
			am.IsChanged = false;
			am.New();
			Assert.True(CommonOperator.OpenFile(rsp));
			Assert.Equal(rsp, am.FileName);
			Assert.NotNull(am.TimeTableManager.GetTable("talk"));
		}

		[Fact]
		public void ProjectKeepsAnImageObjectAndItsUnit()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			// The image sits in a subfolder of the project folder whose name contains '+'. The
			// saved path must therefore be relative, use '/', and keep the '+' as written.
			Directory.CreateDirectory(Path.Combine(dir, "img+1"));
			string png = WritePng(Path.Combine(dir, "img+1", "face.png"), 8, 6, Color.Blue);
			CommonOperator.OpenFile(png);
			TimeUnit unit = new TimeUnit();
			unit.DrawObject = am.DrawObjectManager.GetDrawObject("face1");
			unit.Start = 1.5;
			unit.Position = new Point(30, 40);
			am.TimeLineManager.TimeLine.AddUnit(unit);
			string rsp = Path.Combine(dir, "project.rsp");

			Assert.True(am.Save(rsp));
			string saved = File.ReadAllText(rsp);
			am.New();
			Assert.True(am.Load(rsp));

			Assert.Contains("<FileName>img+1/face.png</FileName>", saved);
			TimeUnit loaded = am.TimeLineManager.TimeLine.Units[0];
			Assert.Equal("face1", loaded.DrawObject.Name);
			Assert.Equal(new Size(8, 6), loaded.DrawObject.GraphicObject.GetImageSize());
			Assert.Equal(new Point(30, 40), loaded.Position);
			Assert.Equal(1.5, loaded.Start);

			// 名前が空で、画像の見つからないオブジェクトも開ける
			File.Delete(png);
			File.WriteAllText(rsp, saved.Replace("<Name>face1</Name>", "<Name />"));
			// A driver with no steps closes any dialog raised while loading with Cancel, so no
			// dialog can block the test.
			using (DialogDriver driver = new DialogDriver())
			{
				Assert.True(CommonOperator.OpenFile(rsp));
			}
			Assert.Equal("", am.DrawObjectManager.Draws[0].Name);
			Assert.Null(am.DrawObjectManager.Draws[0].GraphicObject);
			Assert.Equal("", TestEnv.Field<ListView>(am.ObjectsControl, "listViewObjects").Items[0].Text);
		}

		[Fact]
		public void ShiftEffectMovesTheTableBySetting()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			Plugin<PluginBase> plugin = PluginLoader.GetInstance().GetPlugin<PluginBase>("StandardPlugins.ShiftEffecter");
			// The config file, named by DecideFileName, holds a shift of 0.25 s. LoadConfig reads
			// it from dir before the effect runs.
			File.WriteAllText(Path.Combine(dir, PluginLoader.DecideFileName(plugin)), "0.25");
			Assert.True(PluginLoader.GetInstance().LoadConfig(plugin, dir));
			CommonOperator.OpenFile(WriteLab(Path.Combine(dir, "talk.lab"), "0.0 0.5 a", "0.5 1.0 o"));
			Table table = am.TimeTableManager.GetTable("talk");

			bool result;
			// The only step selects the effecter in the list and presses OK; Remaining 0 proves
			// the dialog appeared.
			using (DialogDriver driver = new DialogDriver(f =>
			{
				TestEnv.Select(TestEnv.Field<ListView>(f, "listViewEffecters"), "時間をずらす");
				TestEnv.Field<Button>(f, "buttonOK").PerformClick();
			}))
			{
				result = CommonOperator.ApplyEffectToRipSyncData(table);
				Assert.Equal(0, driver.Remaining);
			}

			Assert.True(result);
			// A 0.25 s shift moves the first start from 0.0 to 0.25 and the second end from 1.0 to
			// 1.25.
			Assert.Equal(0.25, table.Units[0].Start);
			Assert.Equal(1.25, table.Units[1].End);
		}

		[Fact]
		public void LabWithABadLineOrAnOverlapIsRefused()
		{
			TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			// bad has a non-numeric end time. In overlap, the second line starts at 0.4, before
			// the first ends at 0.5.
			string bad = WriteLab(Path.Combine(dir, "bad.lab"), "0.0 0.5 a", "0.5 x i");
			string overlap = WriteLab(Path.Combine(dir, "overlap.lab"), "0.0 0.5 a", "0.4 0.9 i");

			bool badResult, overlapResult;
			// Each refused file raises one error dialog, which is answered OK; neither file leaves
			// a table behind.
			using (DialogDriver driver = new DialogDriver(DialogDriver.Answer(DialogResult.OK), DialogDriver.Answer(DialogResult.OK)))
			{
				badResult = CommonOperator.OpenFile(bad);
				overlapResult = CommonOperator.OpenFile(overlap);
				Assert.Equal(0, driver.Remaining);
			}

			Assert.False(badResult);
			Assert.False(overlapResult);
			Assert.Empty(ApplicationManager.GetInstance().TimeTableManager.Tables);
		}

		[Fact]
		public void OutputWritesAFrameForEachThirtiethOfASecond()
		{
			ApplicationManager am = TestEnv.Reset();
			string dir = TestEnv.NewTempDir();
			CommonOperator.OpenFile(WritePng(Path.Combine(dir, "dot.png"), 4, 4, Color.Red));
			TimeUnit unit = new TimeUnit();
			unit.DrawObject = am.DrawObjectManager.GetDrawObject("dot1");
			// Frames fall on each thirtieth of a second up to the 0.12 s length: 0, 0.033, 0.067
			// and 0.1, which gives four files. The unit starts at 0.05, so frame 00001 (0.033 s)
			// is still white and frame 00002 (0.067 s) already shows the red image.
			unit.Start = 0.05;
			am.TimeLineManager.TimeLine.AddUnit(unit);
			am.PreviewManager.SetOptionalLength(0.12);
			Plugin<Output> output = PluginLoader.GetInstance().GetPlugins<Output>()[0];
			string outDir = Path.Combine(dir, "frames");
			Directory.CreateDirectory(outDir);
			// Now is moved off zero before writing so the last assertion can show that Write puts
			// it back. Write is called by reflection as a static method taking the output folder,
			// so no folder dialog opens.
			am.TimeLineManager.Now = 0.05;

			// 出力先フォルダを選んだ後の処理 (Practice の後半)
			Assert.Equal(true, output.Type.GetMethod("Write").Invoke(null, new object[] { outDir }));

			Assert.Equal(new[] { "00000.png", "00001.png", "00002.png", "00003.png" },
				Directory.GetFiles(outDir).Select(Path.GetFileName).OrderBy(n => n).ToArray());
			using (Bitmap first = new Bitmap(Path.Combine(outDir, "00001.png")))
			using (Bitmap last = new Bitmap(Path.Combine(outDir, "00002.png")))
			{
				Assert.Equal(Color.White.ToArgb(), first.GetPixel(0, 0).ToArgb());
				Assert.Equal(Color.Red.ToArgb(), last.GetPixel(0, 0).ToArgb());
			}
			Assert.Equal(0.05, am.TimeLineManager.Now);
		}
	}
}
