/*
 * Effecter that moves every time in a table by a fixed number of seconds. The amount lives in a
 * static field, so the config dialog, the config file and Apply share it across instances. It is
 * written as round-trip invariant text and read back the same way.
 */
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using RipSync.Plugins.Bases;
using RipSync.RSTimeTable;

namespace StandardPlugins
{
	/// <summary>
	/// テーブル全体を設定した秒数だけずらす
	/// </summary>
	public class ShiftEffecter : RSTableEffecter
	{
		/// <summary>
		/// ずらす秒数。PluginLoader は設定の読み書きのたびに新しいインスタンスを作るので static に持つ。
		/// </summary>
		private static double shift = 0.0;

		public ShiftEffecter()
			: base("時間をずらす", "テーブル全体をプラグイン設定の秒数だけずらします。")
		{
		}

		public static double Shift
		{
			get { return shift; }
			set { shift = value; }
		}

		public override bool Apply(Table _table)
		{
			_table.ShiftTime(shift);
			return true;
		}

		public override bool HasPluginConfigDialog()
		{
			return true;
		}

		public override bool ShowPluginConfigDialog()
		{
			using (ShiftSettingForm f = new ShiftSettingForm())
			{
				f.Shift = shift;
				if (f.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				shift = f.Shift;
				return true;
			}
		}

		public override bool HasPluginConfig()
		{
			return true;
		}

		public override bool SavePluginConfig(string _filename)
		{
			// The "R" format keeps full double precision, so loading returns the exact value that
			// was saved.
			File.WriteAllText(_filename, shift.ToString("R", CultureInfo.InvariantCulture));
			return true;
		}

		public override bool LoadPluginConfig(string _filename)
		{
			double d;
			// Text that does not parse leaves the current shift unchanged and returns false.
			if (!double.TryParse(File.ReadAllText(_filename).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
			{
				return false;
			}
			shift = d;
			return true;
		}
	}
}
