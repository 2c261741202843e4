/*
 * Plugin base whose subclasses produce a timing Table, registered under RipSyncReader.
 */
namespace RipSync.Plugins.Bases
{
	public abstract class RipSyncReader : PluginBase
	{
		public abstract RSTimeTable.Table CreateTable();

		public RipSyncReader(string _name, string _info)
			: base(_name, _info, typeof(RipSyncReader))
		{
		}
	}
}
