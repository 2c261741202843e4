/*
 * Base for plugins that alter a given Table, with Apply returning a bool.
 */
using RipSync.RSTimeTable;

namespace RipSync.Plugins.Bases
{
    public abstract class RSTableEffecter : PluginBase
    {
        public RSTableEffecter(string _name, string _info) : base(_name, _info, typeof(RSTableEffecter))
        {
        }

        public abstract bool Apply(Table _table);
    }
}
