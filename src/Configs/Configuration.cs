/*
 * Plain settings holder with a default for every field. XmlSerializer reads and writes the public
 * get/set properties, so a value absent from the file keeps the default set here. The edit and
 * object forms each have a size, a position and a ControlStatus. The main form has only a size and
 * a position.
 */
using System.Drawing;

namespace RipSync.Configs
{
	/// <summary>
	/// アプリケーションの設定。ApplicationManager が Configurations/global.config に
	/// XmlSerializer で保存・読み込みする。
	/// </summary>
	public class Configuration
	{
		private Size mainFormSize = new Size(765, 697);
		private Point mainFormPosition = new Point(0, 0);
		private Size editFormSize = new Size(546, 149);
		private Point editFormPosition = new Point(0, 0);
		/// <summary>
		/// InMain by default, so the edit panel starts inside the main window rather than floating
		/// or hidden.
		/// </summary>
		private ControlStatus editFormStatus = ControlStatus.InMain;
		private Size objectFormSize = new Size(231, 521);
		private Point objectFormPosition = new Point(0, 0);
		private ControlStatus objectFormStatus = ControlStatus.InMain;
		/// <summary>
		/// True by default, so deletion asks first unless this is turned off.
		/// </summary>
		private bool confirmBeforeDelete = true;
		/// <summary>
		/// At 33 ms per tick, 1000 / 33 gives about 30 ticks per second, the same rate FrameOutput
		/// exports at.
		/// </summary>
		private int previewInterval = 33;
		private string rspPath = "";
		private string homePage = "";
		private string manualHome = "Manual/index.html";
		private bool showManualAtStartup = true;

		public Size MainFormSize
		{
			get { return mainFormSize; }
			set { mainFormSize = value; }
		}

		public Point MainFormPosition
		{
			get { return mainFormPosition; }
			set { mainFormPosition = value; }
		}

		public Size EditFormSize
		{
			get { return editFormSize; }
			set { editFormSize = value; }
		}

		public Point EditFormPosition
		{
			get { return editFormPosition; }
			set { editFormPosition = value; }
		}

		public ControlStatus EditFormStatus
		{
			get { return editFormStatus; }
			set { editFormStatus = value; }
		}

		public Size ObjectFormSize
		{
			get { return objectFormSize; }
			set { objectFormSize = value; }
		}

		public Point ObjectFormPosition
		{
			get { return objectFormPosition; }
			set { objectFormPosition = value; }
		}

		public ControlStatus ObjectFormStatus
		{
			get { return objectFormStatus; }
			set { objectFormStatus = value; }
		}

		/// <summary>削除の前に確認するかどうか</summary>
		public bool ConfirmBeforeDelete
		{
			get { return confirmBeforeDelete; }
			set { confirmBeforeDelete = value; }
		}

		/// <summary>プレビューのタイマ間隔(ミリ秒)</summary>
		public int PreviewInterval
		{
			get { return previewInterval; }
			set { previewInterval = value; }
		}

		/// <summary>最後にプロジェクトを保存したフォルダ</summary>
		public string RSPPath
		{
			get { return rspPath; }
			set { rspPath = value; }
		}

		/// <summary>ホームページのアドレス</summary>
		public string HomePage
		{
			get { return homePage; }
			set { homePage = value; }
		}

		/// <summary>クイックマニュアルのページ(実行ファイルのフォルダからの相対パス)</summary>
		public string ManualHome
		{
			get { return manualHome; }
			set { manualHome = value; }
		}

		/// <summary>起動時にクイックマニュアルを表示するかどうか</summary>
		public bool ShowManualAtStartup
		{
			get { return showManualAtStartup; }
			set { showManualAtStartup = value; }
		}
	}
}
