/*
 * Holds a named list of timed Units, each covering Start up to but not including End, and finds
 * the unit that covers a given time. Lookups stop at the first unit that starts at or after the
 * asked end, so they rely on the list being ordered by Start; AddUnit appends, and Sort restores
 * the order. A cursor speeds up repeated GetUnit calls, and every method that reorders, shifts or
 * replaces the units resets it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace RipSync.RSTimeTable
{
	public class Table
	{

		/// <summary>
		/// Index and start time of the last unit GetUnit passed over; a later query earlier than
		/// tempTime rewinds to the start.
		/// </summary>
		private int tempi;
		private double tempTime;

		private string name = "";
		private List<Unit> units = new List<Unit>();

		public Table()
		{
		}

		public Table Copy()
		{
			Table newTable = new Table();

			foreach(Unit unit in units)
			{
				newTable.units.Add(unit.Copy());
			}

			newTable.name = name;

			return newTable;
		}

		/// <summary>
		/// Copies the source's units but keeps this table's own name.
		/// </summary>
		public void Replace(Table _src)
		{
			units.Clear();
			units = new List<Unit>();
			foreach(Unit unit in _src.units)
			{
				units.Add(unit.Copy());
			}

			// 現在の取得位置をリセット
			tempi = 0;
			tempTime = 0;
		}


		public bool AddUnit(Unit _unit)
		{
			return AddUnit(_unit, false);
		}

		public bool AddUnit(Unit _unit, bool _force)
		{
			if(_force == true)
			{
				List<Unit> removeUnits = new List<Unit>();
				List<Unit> addUnits = new List<Unit>();
				Unit addUnit;

				// Changes are collected and applied after the loop, because altering the list
				// during foreach throws.
				foreach(Unit unit in units)
				{
					if(_unit.End <= unit.Start)
					{
						break;
					}

					if((unit.End < _unit.Start))
					{
						continue;
					}

					if((_unit.Start <= unit.Start) && (unit.End <= _unit.End))
					{
						// 今回の区間にすっぽり収まる場合
						removeUnits.Add(unit);
					}
					else if((_unit.Start <= unit.Start) && (_unit.End <= _unit.End))
					{
						// 左側に重なっている場合
						unit.Start = _unit.End;
					}
					else if((unit.Start <= _unit.Start) && (unit.End <= _unit.End))
					{
						// 右側に重なっている場合
						unit.End = _unit.Start;
					}
					else if((unit.Start < _unit.Start) && (_unit.End < unit.End))
					{
						// 今回の区間をまたぐ場合
						addUnit = unit.Copy();
						// Example: an existing unit 0 to 10 with 3 to 5 forced in leaves 0 to 3
						// plus a copy 5 to 10.
						unit.End = _unit.Start;
						addUnit.Start = _unit.End;
						addUnits.Add(addUnit);
					}
				}

				while(removeUnits.Count > 0)
				{
					units.Remove(removeUnits[0]);
					removeUnits.RemoveAt(0);
				}

				while(addUnits.Count > 0)
				{
					units.Add(addUnits[0]);
					addUnits.RemoveAt(0);
				}
			}
			else
			{
				// Without force, any overlap rejects the unit; spans that only touch, such as 1 to
				// 2 beside 2 to 3, are allowed.
				if(IsEmpty(_unit.Start, _unit.End) == false)
				{
					return false;
				}
			}

			// 要素追加
			units.Add(_unit);

			// 現在の取得位置をリセット
			tempi = 0;
			tempTime = 0;

			return true;
		}

		/// <summary>
		/// With units 0-1, 1-2 and 2-3, GetUnit(1.5) passes unit 0 and returns 1-2. GetUnit(2.5)
		/// then resumes at index 0, because the cursor stores the passed unit, and returns 2-3.
		/// </summary>
		public Unit GetUnit(double _time)
		{
			if(tempTime > _time)
			{
				tempi = 0;
				tempTime = 0.0;
			}

			for(int i = units.Count, ix = tempi;ix < i; ix++)
			{
				if(units[ix].Start > _time)
				{
					break;
				}
				if(_time < units[ix].End)
				{
					return units[ix];
				}

				tempi = ix;
				tempTime = units[ix].Start;
			}

			return null;
		}

		public Unit[] GetUnits(double _start, double _end)
		{
			tempi = 0;
			tempTime = 0.0;

			List<Unit> us = new List<Unit>();

			foreach(Unit unit in units)
			{
				if(_end <= unit.Start)
				{
					break;
				}
				// Uses <, so a unit ending exactly at _start is included, whereas IsEmpty treats
				// touching spans as separate.
				if(unit.End < _start)
				{
					continue;
				}
				us.Add(unit);
			}

			return us.ToArray();
		}

		public bool RemoveUnit(Unit _unit)
		{
			return units.Remove(_unit);
		}

		/// <summary>
		/// Every unit moves by the same amount, so their order is kept; the cursor is reset because
		/// tempTime holds an old start.
		/// </summary>
		public void ShiftTime(double _time)
		{
			foreach (Unit unit in units)
			{
				unit.Start += _time;
				unit.End += _time;
			}

			// 現在の取得位置をリセット
			tempi = 0;
			tempTime = 0;
		}

		public bool IsEmpty(double _start, double _end)
		{
			foreach(Unit unit in units)
			{
				if (unit.End <= _start)
				{
					continue;
				}

				if (_end <= unit.Start)
				{
					break;
				}

				return false;
			}

			return true;
		}

		public void Clear()
		{
			units.Clear();
		}

		private class UnitComparer : IComparer<Unit>
		{
			public int Compare(Unit x, Unit y)
			{
				// The difference is scaled and truncated, so starts closer than 0.00001 compare
				// equal: 0.000004 * 100000 = 0.4 becomes 0.
				return (int)((x.Start - y.Start) * 100000);
			}
		}

		public void Sort()
		{
			units.Sort(new UnitComparer());

			tempi = 0;
			tempTime = 0;
		}

		public bool Save(XmlDocument _doc, XmlElement _elm)
		{
			// 名前
			XmlElement newElm = _doc.CreateElement("Name");
			newElm.AppendChild(_doc.CreateTextNode(name));
			_elm.AppendChild(newElm);

			// 各単位
			foreach (Unit unit in units)
			{
				newElm = _doc.CreateElement("Unit");
				_elm.AppendChild(newElm);

				// 開始時間
				XmlElement minielm = _doc.CreateElement("Start");
				minielm.AppendChild(_doc.CreateTextNode(unit.Start.ToString()));
				newElm.AppendChild(minielm);

				// 終了時間
				minielm = _doc.CreateElement("End");
				minielm.AppendChild(_doc.CreateTextNode(unit.End.ToString()));
				newElm.AppendChild(minielm);

				// テキスト
				minielm = _doc.CreateElement("Text");
				minielm.AppendChild(_doc.CreateTextNode(unit.Text));
				newElm.AppendChild(minielm);

				// シンボル
				minielm = _doc.CreateElement("Symbol");
				minielm.AppendChild(_doc.CreateTextNode(unit.Symbol));
				newElm.AppendChild(minielm);
			}

			return true;
		}

		public bool Load(XmlDocument _doc, XmlElement _elm)
		{
			units.Clear();

			foreach (XmlNode node in _elm.ChildNodes)
			{
				if (node is XmlComment)
				{
					continue;
				}

				if (node.Name == "Name")
				{
					if (node.HasChildNodes == true)
					{
						name = node.ChildNodes[0].Value;
					}
				}
				else if (node.Name == "Unit")
				{
					Unit unit = new Unit();

					foreach (XmlNode child in node.ChildNodes)
					{
						if (child is XmlComment)
						{
							continue;
						}

						// A field with no text is skipped and keeps the value a new Unit holds.
						if (child.HasChildNodes == false)
						{
							continue;
						}

						string value = child.ChildNodes[0].Value;

						switch (child.Name)
						{
							case "Start":
								unit.Start = Convert.ToDouble(value);
								break;

							case "End":
								unit.End = Convert.ToDouble(value);
								break;

							case "Text":
								unit.Text = value;
								break;

							case "Symbol":
								unit.Symbol = value;
								break;
						}
					}

					// Units are appended in file order, with no sorting or overlap check.
					units.Add(unit);
				}
			}

			// 現在の取得位置をリセット
			tempi = 0;
			tempTime = 0;

			return true;
		}

		public IList<Unit> Units
		{
			get { return units; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
