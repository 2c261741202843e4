/*
 * Checks the model calls that plugins use: adding units to a Table with and without force, lookup
 * by time, shifting, copying and replacing, TimeLine ordering by ZIndex, and the manager naming
 * rules. Small helpers build units and tables. Spans sorts a table and prints it as
 * symbol:start-end, so a whole layout is compared as one string.
 */
using System.Linq;
using System.Xml;
using RipSync.Draws;
using RipSync.Managers;
using RipSync.RSTimeTable;
using RipSync.TimeLines;
using Xunit;

namespace RipSync.Tests
{
	/// <summary>
	/// プラグインが使う公開の呼び出し: Table, TimeLine と各マネージャの名前の扱い
	/// </summary>
	public class ModelTests
	{
		private static Unit U(double _start, double _end, string _symbol)
		{
			Unit unit = new Unit();
			unit.Start = _start;
			unit.End = _end;
			unit.Symbol = _symbol;
			return unit;
		}

		private static Table T(params Unit[] _units)
		{
			Table table = new Table();
			foreach (Unit u in _units)
			{
				// AddUnit without force must accept every unit given here, so callers pass units
				// that do not overlap.
				Assert.True(table.AddUnit(u));
			}
			return table;
		}

		private static string Spans(Table _table)
		{
			// Sorts first so the string is in time order whatever the insertion order; this
			// reorders the table itself.
			_table.Sort();
			return string.Join(" ", _table.Units.Select(u => u.Symbol + ":" + u.Start + "-" + u.End));
		}

		[Fact]
		public void AddUnitWithoutForceRefusesOverlapsButAllowsTouching()
		{
			Table table = T(U(0, 1, "a"), U(2, 3, "b"));

			// x at 0.5-1.5 or 1.5-2.5 overlaps a or b and is refused, but c at 1-2 only touches
			// both ends and is accepted. IsEmpty(0.9, 1.1) is then false because a and c cover it.
			Assert.False(table.AddUnit(U(0.5, 1.5, "x")));
			Assert.False(table.AddUnit(U(1.5, 2.5, "x")));
			Assert.True(table.AddUnit(U(1, 2, "c")));
			Assert.Equal("a:0-1 c:1-2 b:2-3", Spans(table));
			Assert.False(table.IsEmpty(0.9, 1.1));
			Assert.True(table.IsEmpty(3, 4));
		}

		[Fact]
		public void AddUnitWithForceTrimsSplitsAndRemoves()
		{
			Table trimmed = T(U(0, 2, "a"), U(3, 5, "b"));
			// With force, x at 1-4 trims a from 0-2 to 0-1 and b from 3-5 to 4-5.
			Assert.True(trimmed.AddUnit(U(1, 4, "x"), true));
			Assert.Equal("a:0-1 x:1-4 b:4-5", Spans(trimmed));

			Table split = T(U(0, 10, "a"));
			// x inside a splits it into two pieces, 0-3 and 5-10, with the same symbol.
			Assert.True(split.AddUnit(U(3, 5, "x"), true));
			Assert.Equal("a:0-3 x:3-5 a:5-10", Spans(split));

			Table removed = T(U(0, 1, "a"), U(1, 2, "b"), U(4, 5, "c"));
			// x at 0-3 fully covers a and b, so both are removed; c at 4-5 is untouched.
			Assert.True(removed.AddUnit(U(0, 3, "x"), true));
			Assert.Equal("x:0-3 c:4-5", Spans(removed));
		}

		[Fact]
		public void GetUnitFindsTheSpanAtATimeInEitherDirection()
		{
			Table table = T(U(0, 1, "a"), U(1, 2, "b"), U(3, 4, "c"));

			// Looks up 3.5 and then 0.5 to check both directions. At 1.0 the unit starting there
			// wins over the one ending there, and 4.0, the end of c, finds nothing, so a span
			// includes its start but not its end.
			Assert.Equal("c", table.GetUnit(3.5).Symbol);
			Assert.Equal("a", table.GetUnit(0.5).Symbol);
			Assert.Equal("b", table.GetUnit(1.0).Symbol);
			Assert.Null(table.GetUnit(2.5));
			Assert.Null(table.GetUnit(4.0));
			// b ends at 2 yet is returned for the range starting at 2, unlike GetUnit at an end
			// time.
			Assert.Equal(new[] { "b", "c" }, table.GetUnits(2, 3.5).Select(u => u.Symbol));

			// 進んだ読み取り位置は、中身が置き換わるかずれると最初からになる
			Table moved = T(U(0, 1, "a"), U(1, 2, "b"), U(2, 3, "c"));
			Assert.Equal("c", moved.GetUnit(2.5).Symbol);
			moved.Replace(T(U(0, 2.5, "p"), U(2.5, 3, "q"), U(3, 4, "r")));
			// If lookup resumed from the old third unit, 1.5 would not find p, which starts at 0.
			Assert.Equal("p", moved.GetUnit(1.5).Symbol);
			Assert.Equal("r", moved.GetUnit(3.5).Symbol);
			XmlDocument doc = new XmlDocument();
			XmlElement elm = doc.CreateElement("Table");
			T(U(0, 3, "s"), U(3, 3.5, "t"), U(3.5, 4, "v")).Save(doc, elm);
			// Load is the other way to replace the contents. ShiftTime(1) then moves s from 0-3 to
			// 1-4, so 3.2 falls in s.
			moved.Load(doc, elm);
			Assert.Equal("s", moved.GetUnit(2.7).Symbol);
			Assert.Equal("v", moved.GetUnit(3.7).Symbol);
			moved.ShiftTime(1);
			Assert.Equal("s", moved.GetUnit(3.2).Symbol);
		}

		[Fact]
		public void ShiftSortCopyAndReplace()
		{
			Table table = T(U(2, 3, "b"));
			// Added straight to Units, bypassing AddUnit, so the table is out of order until Sort
			// runs.
			table.Units.Add(U(0, 1, "a"));
			table.Name = "口";
			table.Sort();
			table.ShiftTime(0.5);
			Table copy = table.Copy();
			// Changing the copy's first symbol must not touch the original, which still prints a
			// below.
			copy.Units[0].Symbol = "z";

			Assert.Equal("a:0.5-1.5 b:2.5-3.5", Spans(table));
			Assert.Equal("口", copy.Name);
			Table other = T(U(9, 10, "q"));
			other.Name = "別";
			// Replace takes the other table's units but keeps this table's name, 口.
			table.Replace(other);
			Assert.Equal("口", table.Name);
			Assert.Equal("q:9-10", Spans(table));
		}

		[Fact]
		public void TimeLineGivesTheUnitsAtATimeByZIndex()
		{
			TimeLine line = new TimeLine();
			TimeUnit back = new TimeUnit { Start = 0, End = 2, ZIndex = 20 };
			TimeUnit front = new TimeUnit { Start = 1, ZIndex = 5 };
			TimeUnit later = new TimeUnit { Start = 3, End = 4 };
			line.AddUnit(later);
			line.AddUnit(back);
			line.AddUnit(front);

			Assert.Equal(new[] { back }, line.GetUnits(0.5));
			// At 2.0, front (ZIndex 5) is listed before back (ZIndex 20), and back still counts
			// although its End is 2. TimeLine includes the end time here, unlike Table.GetUnit.
			Assert.Equal(new[] { front, back }, line.GetUnits(2.0));
			Assert.Equal(new[] { front, later }, line.GetUnits(3.5));
			// The line's length is the latest End, 4 from later. Setting later.Length to 2 moves
			// its End from 4 to 5 because Start is 3.
			Assert.Equal(4, line.Length);
			Assert.Equal(1, later.Length);
			later.Length = 2;
			Assert.Equal(5, later.End);
		}

		[Fact]
		public void ManagersGiveFreeNamesAndRefuseTakenOnes()
		{
			ApplicationManager am = TestEnv.Reset();
			DrawObjectManager draws = am.DrawObjectManager;
			TimeTableManager tables = am.TimeTableManager;
			DrawObject first = new DrawObject { Name = draws.GetNewName() };
			draws.AddDrawObject(first);
			DrawObject second = new DrawObject { Name = draws.GetNewName("顔") };
			draws.AddDrawObject(second);
			Table t1 = new Table { Name = tables.GetNewName() };
			tables.AddTable(t1);

			// The default base name gives 新規画像1 and the base 顔 gives 顔1. The next default name
			// takes the next free number, 2.
			Assert.Equal("新規画像1", first.Name);
			Assert.Equal("顔1", second.Name);
			Assert.Equal("新規画像2", draws.GetNewName());
			Assert.False(draws.AddDrawObject(new DrawObject { Name = "顔1" }));
			// Renaming to a name another object holds fails, while renaming to the object's own
			// current name succeeds.
			Assert.False(draws.ChangeDrawObjectName(first, "顔1"));
			Assert.True(draws.ChangeDrawObjectName(first, "新規画像1"));
			Assert.Equal("新規テーブル2", tables.GetNewName());
			// A table whose name is taken is refused, just as for draw objects.
			Assert.False(tables.AddTable(new Table { Name = "新規テーブル1" }));
			Assert.True(tables.ChangeTableName(t1, "口"));
			Assert.Same(t1, tables.GetTable("口"));
		}
	}
}
