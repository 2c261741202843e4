/*
 * Process-wide loader that scans a directory of DLLs, records each public concrete PluginBase
 * subclass with its assembly, and hands out Plugin<T> wrappers by base type, Type or full name.
 * LoadPlugins creates the shared collections, so the lookups need it to have run first, and Clear
 * drops them so that a later LoadPlugins scans again. It also resolves the Plugins and
 * Configurations folders beside the executable and saves or loads per-plugin config files.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using RipSync.Plugins.Bases;

namespace RipSync.Plugins
{
	// PluginをLoadしたりするクラス
	// シングルトン
	sealed class PluginLoader
	{
		private static PluginLoader instance;
		/// <summary>
		/// Maps each plugin type to its assembly; a non-null value also marks that plugins are
		/// loaded.
		/// </summary>
		private Dictionary<Type, Assembly> assemblies;
		private List<Type> types;
		/// <summary>
		/// Assemblies that contributed at least one plugin.
		/// </summary>
		private List<Assembly> asms;

		// プラグインローダの取得
		public static PluginLoader GetInstance()
		{
			// Created on the first call; the constructor is private, so this is the only way to
			// get an instance.
			if (instance == null)
			{
				instance = new PluginLoader();
			}

			return instance;
		}

		private PluginLoader()
		{
		}

		/// <summary>
		/// Must follow LoadPlugins, since the collections exist only after it; nulling them lets
		/// LoadPlugins scan again.
		/// </summary>
		public void Clear()
		{
			assemblies.Clear();
			assemblies = null;
			types.Clear();
			types = null;
			asms.Clear();
			asms = null;
		}

		private const string logName = "PluginLoader";

		// アプリケーションのディレクトリを取得
		public static string GetDefaultPluginsDirectory()
		{
			string applicationDir = Application.StartupPath;
			string directory = System.IO.Path.Combine(applicationDir, "Plugins");

			// ディレクトリがない場合は作成する
			if (System.IO.Directory.Exists(directory) == false)
			{
				System.IO.Directory.CreateDirectory(directory);
			}

			return directory;
		}

		// アプリケーションのディレクトリを取得
		public static string GetDefaultConfigureDirectory()
		{
			string applicationDir = Application.StartupPath;
			string directory = System.IO.Path.Combine(applicationDir, "Configurations");

			// ディレクトリがない場合は作成する
			if (System.IO.Directory.Exists(directory) == false)
			{
				System.IO.Directory.CreateDirectory(directory);
			}

			return directory;
		}

		// プラグインをロードする
		public bool LoadPlugins()
		{
			return LoadPlugins(GetDefaultPluginsDirectory());
		}

		// プラグインをロードする
		public bool LoadPlugins(string _directory)
		{
			// Returns false without scanning when plugins are already loaded or the directory is
			// missing; otherwise it returns true, even if no DLL yields a plugin.
			Logger log = Logger.GetInstance();

			// すでに読み込んでいた場合、処理しない
			if (assemblies != null)
			{
				return false;
			}

			// ディレクトリがなかったら処理しない
			if (System.IO.Directory.Exists(_directory) == false)
			{
				return false;
			}

			// 初期化もしとく
			assemblies = new Dictionary<Type, Assembly>();
			types = new List<Type>();
			asms = new List<Assembly>();

			// ディレクトリからファイルを取得
			string[] files = System.IO.Directory.GetFiles(_directory, "*.dll");

			Assembly assembly;
			bool hasPlugin;

			foreach (string file in files)
			{
				// 読み込み
				try
				{
					// A file that cannot be loaded, or whose types cannot be listed, is logged and
					// skipped, and the scan goes on with the next file.
					assembly = Assembly.LoadFile(file);
					hasPlugin = false;

					foreach (Type type in assembly.GetTypes())
					{
						if (type.IsClass == false)
						{
							continue;
						}

						if (type.IsAbstract == true)
						{
							continue;
						}

						// 可視じゃなかったら処理しないよ
						if (type.IsVisible == false)
						{
							continue;
						}

						// プラグインの要件を満たしていれば
						if (type.IsSubclassOf(typeof(PluginBase)) == true)
						{
							// The first assembly to supply a given Type is kept; later sightings
							// only log a warning.
							if (assemblies.ContainsKey(type) == false)
							{
								types.Add(type);
								hasPlugin = true;

								// リストに住所を保存する
								assemblies.Add(type, assembly);

								// log
								log.Write(LogLevel.Info, logName, type.Name + " is loaded.");
							}
							else
							{
								log.Write(LogLevel.Warn, logName, type.Name + " already exists.");
							}
						}
					}

					if (hasPlugin == true)
					{
						asms.Add(assembly);
					}
				}
				catch (Exception ex)
				{
					log.ErrorWrite(logName, ex);
				}
			}

			return true;
		}

		/// <summary>
		/// The name is the type's full name plus .config; for example, type Sample.Effect gives
		/// Sample.Effect.config.
		/// </summary>
		public static string DecideFileName(Plugin<PluginBase> _plugin)
		{
			string name = _plugin.Type.FullName;

			return string.Format("{0}.config", name);
		}

		public bool SaveConfig(Plugin<PluginBase> _plugin)
		{
			return SaveConfig(_plugin, GetDefaultConfigureDirectory());
		}

		public bool SaveConfig(Plugin<PluginBase> _plugin, string _directory)
		{
			string file = System.IO.Path.Combine(_directory, DecideFileName(_plugin));
			// A new instance is created just to do the save; a plugin without config succeeds with
			// nothing written.
			PluginBase pb = _plugin.CreateInstance();

			if (pb.HasPluginConfig() == false)
			{
				return true;
			}

			return pb.SavePluginConfig(file);
		}

		public bool LoadConfig(Plugin<PluginBase> _plugin)
		{
			return LoadConfig(_plugin, GetDefaultConfigureDirectory());
		}

		public bool LoadConfig(Plugin<PluginBase> _plugin, string _directory)
		{
			string file = System.IO.Path.Combine(_directory, DecideFileName(_plugin));
			PluginBase pb = _plugin.CreateInstance();

			if (pb.HasPluginConfig() == false)
			{
				return true;
			}

			// A missing config file counts as success, and nothing is loaded.
			if (System.IO.File.Exists(file) == false)
			{
				return true;
			}

			return pb.LoadPluginConfig(file);
		}

		public IList<Plugin<T>> GetPlugins<T>() where T:PluginBase
		{
			List<Plugin<T>> list = new List<Plugin<T>>();

			foreach (KeyValuePair<Type, Assembly> kv in assemblies)
			{
				// 指定したクラスだったらリストに登録する
				if (typeof(T).IsAssignableFrom(kv.Key) == true)
				{
					list.Add(new Plugin<T>(kv.Key, kv.Value));
				}
			}

			return list;
		}

		public Plugin<T> GetPlugin<T>(Type _type) where T:PluginBase
		{
			if (types.Contains(_type) == false)
			{
				return null;
			}

			if (assemblies.ContainsKey(_type) == false)
			{
				return null;
			}

			return new Plugin<T>(_type, assemblies[_type]);
		}

		public Plugin<T> GetPlugin<T>(string _typeName) where T:PluginBase
		{
			Type hit = null;

			// Takes the first match on FullName, the form DrawObject saves, then defers to the
			// Type overload.
			foreach(Type t in types)
			{
				if(t.FullName == _typeName)
				{
					hit = t;
					break;
				}
			}

			if(hit == null)
			{
				return null;
			}
			return GetPlugin<T>(hit);
		}

		public IList<Type> Types
		{
			get { return types; }
		}

		public IList<Assembly> Assemblies
		{
			get { return asms; }
		}
	}
}
