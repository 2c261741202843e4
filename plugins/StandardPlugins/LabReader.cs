/*
 * Reads a lab file into a Table. Each non-blank line is split into start, end, symbol and optional
 * trailing text, with times in seconds. CreateTable asks the user for a file and calls ReadLab,
 * which LabMapping also calls directly. Any bad line or overlap stops the whole read with a
 * message box and null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using RipSync.Plugins.Bases;
using RipSync.RSTimeTable;

namespace StandardPlugins
{
	/// <summary>
	/// lab ファイル(1行に開始・終了・シンボル、時間は秒)を読み込む
	/// </summary>
	public class LabReader : RipSyncReader
	{
		public LabReader()
			: base("labファイル", "音素セグメンテーションの lab ファイル(開始 終了 シンボル)を読み込みます。")
		{
		}

		public override Table CreateTable()
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "labファイル(*.lab)|*.lab|すべてのファイル(*.*)|*.*";
				if (ofd.ShowDialog() != DialogResult.OK)
				{
					return null;
				}
				return ReadLab(ofd.FileName);
			}
		}

		/// <summary>
		/// lab ファイルを読み込む。読めない行や重なる区間があればメッセージを出して null を返す。
		/// </summary>
		public static Table ReadLab(string _filename)
		{
			Table table = new Table();
			table.Name = Path.GetFileNameWithoutExtension(_filename);
			string[] lines;
			try
			{
				lines = File.ReadAllLines(_filename);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			for (int i = 0; i < lines.Length; i++)
			{
				// Empty entries are dropped, so repeated spaces or tabs are fine, and a blank line
				// gives zero items and is skipped.
				string[] items = lines[i].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (items.Length == 0)
				{
					continue;
				}
				Unit unit = new Unit();
				double start, end;
				// Times parse with the invariant culture, so "0.25" always uses a dot. End before
				// start is rejected, while end equal to start is accepted.
				if (items.Length < 3 ||
					!double.TryParse(items[0], NumberStyles.Float, CultureInfo.InvariantCulture, out start) ||
					!double.TryParse(items[1], NumberStyles.Float, CultureInfo.InvariantCulture, out end) ||
					end < start)
				{
					MessageBox.Show(string.Format("{0}行目が読み込めません。\n{1}", i + 1, lines[i]), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
				unit.Start = start;
				unit.End = end;
				unit.Symbol = items[2];
				if (items.Length > 3)
				{
					// Words after the symbol are joined back with single spaces: "0.1 0.2 a b  c"
					// gives Text "b c".
					unit.Text = string.Join(" ", items, 3, items.Length - 3);
				}
				if (!table.AddUnit(unit))
				{
					MessageBox.Show(string.Format("{0}行目の区間が他の区間と重なっています。\n{1}", i + 1, lines[i]), "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return null;
				}
			}
			return table;
		}
	}
}
