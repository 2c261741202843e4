/*
 * Entry point that refuses to start a second copy. It then opens the log, loads application and
 * plugin settings, opens a file given as the first argument, and runs the application. Afterwards
 * it saves the settings and closes the log.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using RipSync.Plugins;

namespace RipSync
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			//存在チェック
			Process current = Process.GetCurrentProcess();
			// The count includes this process, so anything above one means another copy is
			// running.
			int count = Process.GetProcessesByName(current.ProcessName).Length;
			// Mono では他の Mono プログラムがランタイムの名前で列挙されるので、コマンドラインに同じ exe を持つものも数える
			string runtime = Path.GetFileNameWithoutExtension(current.MainModule.FileName);
			// When the running module's name differs from the process name, processes under the
			// module's name are checked too.
			if (runtime != current.ProcessName)
			{
				foreach (Process process in Process.GetProcessesByName(runtime))
				{
					// The cmdline file holds the arguments separated by NUL characters; a match on
					// this executable's file name counts that process once.
					foreach (string arg in File.ReadAllText("/proc/" + process.Id + "/cmdline").Split('\0'))
					{
						if (Path.GetFileName(arg) == current.MainModule.ModuleName)
						{
							count++;
							break;
						}
					}
				}
			}
			if (count > 1)
			{
				MessageBox.Show("既に起動しています。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Logger logger = Logger.GetInstance();
			// The log is opened first so the later startup steps are recorded; if Open fails,
			// those Write calls are silent.
			logger.Open();
			logger.Write(LogLevel.Info, "AppInitializer", "Start RipSync.");

			// AppManagerを初期化
			Managers.ApplicationManager appManager = Managers.ApplicationManager.GetInstance();
			appManager.LoadConfig();
			logger.Write(LogLevel.Info, "AppInitializer", "AppManager initialized.");

			// プラグインを読み込み
			PluginLoader pluginLoader = PluginLoader.GetInstance();
			if (pluginLoader.LoadPlugins())
			{
				logger.Write(LogLevel.Info, "AppInitializer", string.Format(
					"Plugins are loaded. types:{0} assemblies:{1}", pluginLoader.Types.Count, pluginLoader.Assemblies.Count));
			}
			IList<Plugin<Plugins.Bases.PluginBase>> plugins = pluginLoader.GetPlugins<Plugins.Bases.PluginBase>();
			foreach (Plugin<Plugins.Bases.PluginBase> plugin in plugins)
			{
				pluginLoader.LoadConfig(plugin);
			}

			// AppManagerの起動
			string[] args = Environment.GetCommandLineArgs();
			if (args.Length >= 2)
			{
				// args[0] is the program path, so args[1] is the first user argument, loaded and
				// refreshed before Run.
				appManager.Load(args[1]);
				appManager.Refresh();
			}
			appManager.Run();
			// Settings are saved once Run returns, with plugin settings after the application's.
			appManager.SaveConfig();

			foreach (Plugin<Plugins.Bases.PluginBase> plugin in plugins)
			{
				pluginLoader.SaveConfig(plugin);
			}

			logger.Write(LogLevel.Info, "AppInitializer", "End RipSync.");
			logger.Close();
		}
	}
}
