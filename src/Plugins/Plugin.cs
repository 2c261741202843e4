/*
 * Pairs a plugin type with the assembly it came from. CreateInstance builds a new object on each
 * call by looking up the type's full name in that assembly and casting the result to T.
 */
using System;
using System.Reflection;
using RipSync.Plugins.Bases;

namespace RipSync.Plugins
{
	/// <summary>
	/// PluginLoader が読み込んだプラグインの型とそのアセンブリ
	/// </summary>
	public class Plugin<T> where T : PluginBase
	{
		private Type type;
		private Assembly assembly;

		public Plugin(Type _type, Assembly _assembly)
		{
			type = _type;
			assembly = _assembly;
		}

		public Type Type
		{
			get { return type; }
		}

		/// <summary>
		/// プラグインの新しいインスタンスを作成する
		/// </summary>
		public T CreateInstance()
		{
			return (T)assembly.CreateInstance(type.FullName);
		}
	}
}
