/*
 * Exports the preview as numbered PNG files. Practice asks for a folder, then Write steps the
 * timeline's Now through the whole preview length at 30 frames per second and draws the canvas for
 * each frame. Afterward it puts the timeline back at the time it started from.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using RipSync;
using RipSync.Managers;
using RipSync.Plugins.Bases;

namespace StandardPlugins
{
	/// <summary>
	/// プレビューを 30 fps の連番 PNG (00000.png, 00001.png, ...) で書き出す
	/// </summary>
	public class FrameOutput : Output
	{
		public const double FramesPerSecond = 30.0;

		public FrameOutput()
			: base("連番PNG", "プレビューを30fpsの連番PNGファイルでフォルダに書き出します。")
		{
		}

		public override bool Practice()
		{
			using (FolderBrowserDialog fbd = new FolderBrowserDialog())
			{
				fbd.Description = "書き出し先のフォルダ";
				if (fbd.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				return Write(fbd.SelectedPath);
			}
		}

		/// <summary>
		/// 0 秒から再生時間までの各フレームを書き出し、現在の時刻を元に戻す
		/// </summary>
		public static bool Write(string _directory)
		{
			ApplicationManager am = ApplicationManager.GetInstance();
			double length = am.PreviewManager.Length;
			double now = am.TimeLineManager.Now;
			int count = 0;
			try
			{
				// The end is inclusive: with a length of 1.0 seconds, frames 0 through 30 are
				// written, which is 31 files.
				for (int i = 0; i / FramesPerSecond <= length; i++)
				{
					am.TimeLineManager.Now = i / FramesPerSecond;
					Image image = am.CanvasManager.Draw();
					image.Save(Path.Combine(_directory, i.ToString("00000") + ".png"), ImageFormat.Png);
					count++;
				}
			}
			finally
			{
				// Restored in finally so that a failed draw or save still leaves the timeline
				// where the user had it.
				am.TimeLineManager.Now = now;
			}
			Logger.GetInstance().Write(LogLevel.Info, "FrameOutput", string.Format("{0}枚のフレームを書き出しました。 ({1})", count, _directory));
			return true;
		}
	}
}
