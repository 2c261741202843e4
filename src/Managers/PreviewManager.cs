/*
 * Holds the preview's playback position and total length, and drives playback with a WinForms
 * timer read against the high-resolution performance counter. Play records the counter value and
 * the current position as a baseline. Each tick converts the elapsed counter ticks to seconds,
 * adds them to that baseline, and passes the result through SetPosition to the view, sound and
 * timeline managers. Length is either a positive optional length or the largest of the sound,
 * timeline and time-table lengths, and it only changes when RefreshParameter runs. Save and Load
 * persist only the optional length.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

using RipSync.Configs;

namespace RipSync.Managers
{
	/// <summary>
	/// TimeLineの上げ下げとタイマ制御を行う。
	/// PreviewForm向けのマネージャ。
	/// </summary>
	public class PreviewManager
	{
		#region メンバ変数
		/// <summary>プレビュー開始時刻取得用変数</summary>
		private long startTime = 0;
		/// <summary>プレビュー開始時刻取得用変数</summary>
		private double startTimeSec = 0;

		/// <summary>再生中かどうか</summary>
		private bool playing = false;
		/// <summary>現在の時刻</summary>
		private double current = 0.0;

		/// <summary>時間取得用</summary>
		[DllImport("kernel32.dll")]
		private static extern short QueryPerformanceCounter(ref long x);
		[DllImport("kernel32.dll")]
		private static extern short QueryPerformanceFrequency(ref long x);

		/// <summary>全体の長さ</summary>
		private double length = 1.0;
		/// <summary>オプションの長さ</summary>
		private double optionalLength = -1.0;

		/// <summary>再生確認用タイマー</summary>
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		#endregion

		#region コンストラクタ/デストラクタ
		/// <summary>
		/// Clear reads the configuration through ApplicationManager, so the configuration must
		/// exist before this manager is created.
		/// </summary>
		public PreviewManager()
		{
			Clear();
			timer.Tick += new System.EventHandler(this.timer_Tick);
		}
		#endregion

		#region Public
		/// <summary>
		/// Stops only the timer and the playing flag, and leaves SoundManager untouched. Resetting
		/// optionalLength does not recompute length until RefreshParameter is called.
		/// </summary>
		public void Clear()
		{
			// 設定ファイルを取り出す
			Configuration configuration = ApplicationManager.GetInstance().Configuration;

			this.timer.Enabled = false;
			this.playing = false;
			this.timer.Interval = configuration.PreviewInterval;

			this.optionalLength = -1;
		}

		/// <summary>
		/// 指定した時間から再生を開始する
		/// </summary>
		public void Play(double _time)
		{
			SetPosition(_time);
			Play();
		}

		/// <summary>
		/// 現在の場所から再生を開始する
		/// </summary>
		public void Play()
		{
			// The baseline pair (counter value, position) must be set before the timer starts,
			// because every tick measures from it.
			ApplicationManager manager = ApplicationManager.GetInstance();
			long n1 = 0;
			long n2 = 0;

			// プレビュー開始時刻取得
			QueryPerformanceCounter(ref n1);
			QueryPerformanceFrequency(ref n2);

			// プレビュー開始時刻設定
			this.startTime = n1;
			this.startTimeSec = this.current;

			// 再生
			manager.SoundManager.Play(this.current);

			// タイマ開始
			this.timer.Start();

			// 再生中を記憶
			this.playing = true;
		}

		/// <summary>
		/// 再生を中止する
		/// </summary>
		public void Stop()
		{
			ApplicationManager manager = ApplicationManager.GetInstance();
			// 再生を停止する
			manager.SoundManager.Stop();

			// タイマ停止
			this.timer.Stop();

			// 停止中を記憶
			this.playing = false;
		}

		/// <summary>
		/// 再生位置を設定する
		/// </summary>
		/// <param name="_time">再生したい時間</param>
		private void SetPosition(double _time)
		{
			// 時間取得
			this.current = _time;

			// 実際に再生する部品たち
			ApplicationManager.GetInstance().ViewControl.Now = this.current;
			// The view, sound and timeline managers all receive the same position, then the view
			// is redrawn.
			ApplicationManager.GetInstance().SoundManager.SetPosition(_time);
			ApplicationManager.GetInstance().TimeLineManager.Now = _time;

			// 描画
			ApplicationManager.GetInstance().ViewControl.ReDraw();
		}

		/// <summary>
		/// オプションの長さを入れる
		/// </summary>
		/// <param name="_length"></param>
		public void SetOptionalLength(double _length)
		{
			this.optionalLength = _length;

			RefreshParameter();

			RefreshDraw();
		}

		/// <summary>
		/// 画面を更新する
		/// </summary>
		public void RefreshDraw()
		{
			ApplicationManager.GetInstance().ViewControl.ReDraw();
		}

		public void RefreshParameter()
		{
			// Only a strictly positive value counts, so both 0 and -1 mean "use the computed
			// length". For example, sound 120, timeline 95.5 and table 130 give 130, while an
			// optional length of 60 gives 60 whatever the others are.
			if(this.optionalLength > 0)
			{
				this.length = this.optionalLength;
			}
			else
			{
				// 音楽と楽曲の長さを比較する
				double soundLength = ApplicationManager.GetInstance().SoundManager.Length;
				double timeLength = ApplicationManager.GetInstance().TimeLineManager.Length;
				double timeTableLength = ApplicationManager.GetInstance().TimeTableManager.Length;
				this.length = soundLength > timeLength? soundLength: timeLength;
				this.length = this.length > timeTableLength? this.length: timeTableLength;
			}
			ApplicationManager.GetInstance().ViewControl.Length = this.length;
		}

		public bool Save(System.Xml.XmlDocument _doc, System.Xml.XmlElement _elm)
		{
			System.Xml.XmlElement elm;

			elm = _doc.CreateElement("OptionalLength");
			// An unset optional length is written as -1.
			elm.AppendChild(_doc.CreateTextNode(this.optionalLength.ToString()));
			_elm.AppendChild(elm);

			return true;
		}

		public bool Load(System.Xml.XmlDocument _doc, System.Xml.XmlElement _elm)
		{
			// Reset first so that a file without the element leaves the length unset. XML comment
			// nodes are skipped, and if the element appears twice the last one wins.
			this.optionalLength = -1;

			foreach(System.Xml.XmlNode node in _elm.ChildNodes)
			{
				if(!(node is System.Xml.XmlComment))
				{
					if(node.Name == "OptionalLength")
					{
						if(node.HasChildNodes == true)
						{
							this.optionalLength = System.Convert.ToDouble(node.ChildNodes[0].Value);
						}
					}
				}
			}

			// Recomputes length so the loaded value takes effect on the view right away.
			RefreshParameter();

			return true;
		}
		#endregion

		#region プロパティ
		public double Length
		{
			get
			{
				return this.length;
			}
		}
		public double OptionalLength
		{
			get
			{
				return this.optionalLength;
			}
			set
			{
				SetOptionalLength(value);
			}
		}
		public double Now
		{
			get
			{
				return this.current;
			}
			set
			{
				// While playing, the timer owns the position, so outside writes are dropped
				// silently.
				if(!this.playing)
				{
					// 一応、SetPosition(..)は引数に値が設定されていれば普通に現在値を変えてくれるが、
					// 念のため、ここにこの書き方を記載しておく
					SetPosition(value);
				}
			}
		}
		public bool Playing
		{
			get
			{
				return this.playing;
			}
		}
		#endregion

		#region 画面イベントハンドラ
		#region コントロールイベント
		private void timer_Tick(object sender, System.EventArgs e)
		{
			long now = 0;
			long hz = 0;

			// 現在時刻を取得
			QueryPerformanceCounter(ref now);
			QueryPerformanceFrequency(ref hz);

			// 高精度時刻差計算
			double sa = this.startTimeSec + (now - this.startTime) / (double)hz;

			// 終了チェック
			if(sa > this.Length)
			{
				SetPosition(this.Length);

				// 再生終了なので、停止する
				Stop();
			}
			else
			{
				// 設定処理
				SetPosition(sa);
			}
		}
		#endregion
		#endregion
	}
}
