/*
 * Base type for plugins, holding a display name, an info text and the plugin category type passed
 * in by the subclass. Its virtual members give defaults for a plugin with no config dialog and no
 * user config, with save and load reported as succeeding. Output fixes the category to Output and
 * requires each subclass to implement Practice.
 */
using System;

namespace RipSync.Plugins.Bases
{
    /// <summary>
    /// プラグインの基本クラス
    /// </summary>
    public abstract class PluginBase
    {
        private string name;
        private string info;
        /// <summary>
        /// The category given by the subclass, not the concrete class: Output passes
        /// typeof(Output), so PluginTypeName reads "Output".
        /// </summary>
        private Type pluginType;

        public PluginBase(string _name, string _info, Type _type)
        {
            name = _name;
            info = _info;
            pluginType = _type;
        }

        public string Name
        {
            get { return name; }
        }

        public string Info
        {
            get { return info; }
        }

        public Type PluginType
        {
            get { return pluginType; }
        }

        public string PluginTypeName
        {
            // Requires a non-null type from the constructor.
            get { return pluginType.Name; }
        }

        /// <summary>
        /// プラグインのコンフィグダイアログを持つかどうか
        /// </summary>
        /// <returns>持っている場合はtrue</returns>
        public virtual bool HasPluginConfigDialog()
        {
            // Default: no dialog; ShowPluginConfigDialog returns false to match.
            return false;
        }

        /// <summary>
        /// プラグインのコンフィグダイアログを表示する
        /// </summary>
        /// <returns></returns>
        public virtual bool ShowPluginConfigDialog()
        {
            return false;
        }

        /// <summary>
        /// プラグインユーザーコンフィグを持つかどうか
        /// </summary>
        /// <returns>持っている場合はtrue</returns>
        public virtual bool HasPluginConfig()
        {
            return false;
        }

        /// <summary>
        /// プラグインユーザーコンフィグを保存する
        /// 継承先でオーバーライドする
        /// </summary>
        /// <param name="_filename">コンフィグファイル名</param>
        /// <returns>成功の場合はtrue</returns>
        public virtual bool SavePluginConfig(string _filename)
        {
            // With no user config, save and load do nothing and report success, so callers can
            // call them on every plugin.
            return true;
        }

        /// <summary>
        /// プラグインユーザーコンフィグを読み込む
        /// 継承先でオーバーライドする
        /// </summary>
        /// <param name="_filename">コンフィグファイル名</param>
        /// <returns>成功の場合はtrue</returns>
        public virtual bool LoadPluginConfig(string _filename)
        {
            return true;
        }

        public override string ToString()
        {
            // Controls that display items through ToString show the plugin name.
            return name;
        }
    }

    public abstract class Output : PluginBase
    {
        public abstract bool Practice();

        public Output(string _name, string _info)
            : base(_name, _info, typeof(Output))
        {
        }
    }
}
