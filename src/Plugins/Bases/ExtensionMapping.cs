/*
 * Base for plugins that claim one file extension and turn a file of that type into an object.
 */
using System;

namespace RipSync.Plugins.Bases
{
    public abstract class ExtensionMapping : PluginBase
    {
        private string ext;

        public ExtensionMapping(string _name, string _info, string _ext) : base(_name, _info, typeof(ExtensionMapping))
        {
            // Lowercased so OpenFile can compare it with a lowercased path extension.
            ext = _ext.ToLower();
        }

        public string Ext
        {
            get
            {
                return ext;
            }
        }

        public abstract object CreateObject(string _filename);
    }
}
