/*
 * Holds the shared test helpers. Parallel runs are turned off for the assembly because every test
 * uses the same singletons and main form. TestEnv finds the built plugins, resets state, makes
 * temp folders and silent WAVE files, and reaches private controls and handlers by reflection.
 * DialogDriver answers modal dialogs that a blocking call opens, using a Windows Forms timer that
 * keeps ticking inside the dialog's message loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using RipSync.Managers;
using RipSync.Plugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RipSync.Tests
{
	/// <summary>
	/// テストの共通処理。ApplicationManager と PluginLoader はシングルトンなので、各テストは
	/// Reset で空のプロジェクトから始める。
	/// </summary>
	internal static class TestEnv
	{
		/// <summary>
		/// ビルドされた Plugins フォルダ (src/bin/構成/net48/Plugins)
		/// </summary>
		public static string PluginsDirectory
		{
			get
			{
				// If the assembly lies in <root>/tests/RipSync.Tests/bin/Debug/<framework>, the
				// parent folder names Debug and five steps up reach <root>. The result is then
				// <root>/src/bin/Debug/net48/Plugins.
				string dir = Path.GetDirectoryName(typeof(TestEnv).Assembly.Location);
				string configuration = new DirectoryInfo(dir).Parent.Name;
				return Path.GetFullPath(Path.Combine(dir, "..", "..", "..", "..", "..", "src", "bin", configuration, "net48", "Plugins"));
			}
		}

		/// <summary>
		/// プラグインを読み込みなおし、プロジェクトを空にする
		/// </summary>
		public static ApplicationManager Reset()
		{
			PluginLoader loader = PluginLoader.GetInstance();
			// Types is null until plugins have been loaded once, so the first Reset skips Clear.
			if (loader.Types != null)
			{
				loader.Clear();
			}
			loader.LoadPlugins(PluginsDirectory);
			ApplicationManager am = ApplicationManager.GetInstance();
			am.Configuration.ConfirmBeforeDelete = true;
			// IsChanged is cleared first so New does not ask about unsaved changes.
			am.IsChanged = false;
			am.New();
			// パネルの一覧などが実際に作られるように、メインウインドウを表示しておく
			if (!am.MainForm.Visible)
			{
				am.Configuration.ShowManualAtStartup = false;
				am.MainForm.Show();
			}
			return am;
		}

		public static string NewTempDir()
		{
			// A GUID in "N" format, 32 hex digits, gives every call its own folder.
			string dir = Path.Combine(Path.GetTempPath(), "rstest-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		/// <summary>
		/// 無音の 16bit モノラル WAVE ファイルを書く
		/// </summary>
		public static string WriteWav(string _path, double _seconds)
		{
			int rate = 8000;
			// Each 16-bit mono sample at 8000 Hz takes two bytes, so 2.5 s gives 20000 samples and
			// 40000 bytes. The RIFF size, 36 + dataSize, counts everything after the first 8
			// bytes.
			int dataSize = (int)(rate * _seconds) * 2;
			using (BinaryWriter w = new BinaryWriter(File.Create(_path)))
			{
				w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF"));
				w.Write(36 + dataSize);
				w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
				w.Write(16);
				// Format 1 is PCM with one channel. The byte rate is rate*2 and the block align is
				// 2, to match one 2-byte sample per frame.
				w.Write((short)1);
				w.Write((short)1);
				w.Write(rate);
				w.Write(rate * 2);
				w.Write((short)2);
				w.Write((short)16);
				w.Write(System.Text.Encoding.ASCII.GetBytes("data"));
				w.Write(dataSize);
				w.Write(new byte[dataSize]);
			}
			return _path;
		}

		/// <summary>
		/// フォームの private なコントロールを名前で取り出す
		/// </summary>
		public static T Field<T>(object _form, string _name)
		{
			// Looks up instance fields, public or not, on the runtime type. An unknown name leaves
			// fi null, and GetValue then throws.
			FieldInfo fi = _form.GetType().GetField(_name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			return (T)fi.GetValue(_form);
		}

		/// <summary>
		/// メニューやボタンのイベントハンドラを、クリックされたときのように呼ぶ
		/// </summary>
		public static void Invoke(object _target, string _handler, EventArgs _args = null)
		{
			// Passes the target itself as sender. A TargetInvocationException is unwrapped so the
			// test sees the handler's own exception.
			MethodInfo mi = _target.GetType().GetMethod(_handler, BindingFlags.Instance | BindingFlags.NonPublic);
			try
			{
				mi.Invoke(_target, new object[] { _target, _args ?? EventArgs.Empty });
			}
			catch (TargetInvocationException ex)
			{
				throw ex.InnerException;
			}
		}

		/// <summary>
		/// リストの項目をテキストで選ぶ
		/// </summary>
		public static void Select(ListView _list, string _text)
		{
			// Selects the first item whose text matches, without clearing other selections, and
			// throws if none match.
			foreach (ListViewItem item in _list.Items)
			{
				if (item.Text == _text)
				{
					item.Selected = true;
					return;
				}
			}
			throw new InvalidOperationException(_text + " がありません。");
		}
	}

	/// <summary>
	/// 呼び出しの中で開くモーダルダイアログを、人が操作するように順番に操作する。
	/// 各手順はダイアログを閉じるか、次のダイアログを開く。
	/// </summary>
	internal sealed class DialogDriver : IDisposable
	{
		/// <summary>
		/// steps are used in order, one per dialog. last is the dialog already handled, and
		/// candidate is the one seen on top at the previous tick.
		/// </summary>
		private readonly Queue<Action<Form>> steps;
		private readonly Timer timer = new Timer();
		private readonly List<string> seen = new List<string>();
		private Form last;
		private Form candidate;

		public DialogDriver(params Action<Form>[] _steps)
		{
			steps = new Queue<Action<Form>>(_steps);
			// A dialog is handled on the second tick it is on top, about 50 to 100 ms after it
			// appears.
			timer.Interval = 50;
			timer.Tick += Tick;
			timer.Start();
		}

		private void Tick(object sender, EventArgs e)
		{
			Form top = null;
			// The last visible modal form in OpenForms is taken as the topmost.
			foreach (Form f in Application.OpenForms)
			{
				if (f.Modal && f.Visible)
				{
					top = f;
				}
			}
			// 開いたばかりのダイアログは初期化が終わるまで待つ (二回続けて一番上にあること)
			bool settled = top == candidate;
			candidate = top;
			if (top == null || top == last || !settled)
			{
				return;
			}
			last = top;
			seen.Add(top.GetType().Name + ":" + top.Text);
			// 手順にないダイアログは、テストが止まらないようにキャンセルで閉じる
			Action<Form> step = steps.Count > 0 ? steps.Dequeue() : Answer(DialogResult.Cancel);
			// BeginInvoke runs the step after Tick returns. A step that opens another dialog then
			// runs inside that dialog's loop, where later ticks find it.
			top.BeginInvoke(step, top);
		}

		/// <summary>操作したダイアログ (型名:タイトル)</summary>
		public IList<string> Seen
		{
			get { return seen; }
		}

		/// <summary>
		/// Tests assert 0 here to prove that every expected dialog appeared.
		/// </summary>
		public int Remaining
		{
			get { return steps.Count; }
		}

		public void Dispose()
		{
			timer.Stop();
			timer.Dispose();
		}

		/// <summary>ダイアログを結果を与えて閉じる手順</summary>
		public static Action<Form> Answer(DialogResult _result)
		{
			// Setting DialogResult on a modal form closes it with that result.
			return f => f.DialogResult = _result;
		}

		/// <summary>ファイルダイアログでファイル名を入力して決定する手順</summary>
		public static Action<Form> ChooseFile(string _path)
		{
			// Works on dialogs whose file name field is a drop-down ComboBox and whose
			// AcceptButton is a Button.
			return f =>
			{
				FindFileNameBox(f).Text = _path;
				((Button)f.AcceptButton).PerformClick();
			};
		}

		private static ComboBox FindFileNameBox(Control _parent)
		{
			// Searches the control tree depth first and returns the first DropDown-style ComboBox,
			// or null if there is none.
			foreach (Control c in _parent.Controls)
			{
				ComboBox box = c as ComboBox;
				if (box != null && box.DropDownStyle == ComboBoxStyle.DropDown)
				{
					return box;
				}
				box = FindFileNameBox(c);
				if (box != null)
				{
					return box;
				}
			}
			return null;
		}

		/// <summary>ボタンを押す手順</summary>
		public static Action<Form> Click(string _button)
		{
			return f => TestEnv.Field<Button>(f, _button).PerformClick();
		}
	}
}
