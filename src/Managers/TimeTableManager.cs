/*
 * Keeps the ordered list of timetables, looks them up by name, and keeps names unique when tables
 * are added or renamed through its methods. It derives the overall length from the last unit of
 * each table. Save writes one Table element per table and leaves the contents to Table.Save; Load
 * rebuilds the list from those elements through Table.Load.
 */
using System.Collections.Generic;
using System.Xml;

namespace RipSync.Managers
{
    public class TimeTableManager
    {
        /// <summary>
        /// Insertion order is kept and is the order in which Save writes the tables.
        /// </summary>
        List<RipSync.RSTimeTable.Table> tables = new List<RipSync.RSTimeTable.Table>();

        /// <summary>
        /// 新規テーブル名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetNewName()
        {
            return GetNewName("新規テーブル");
        }

        /// <summary>
        /// 新規テーブル名を取得する
        /// </summary>
        /// <returns></returns>
        public string GetNewName( string _base )
        {
            // Numbering starts at 1 and each candidate is checked with a linear search: with base1
            // and base2 taken, base3 is returned.
            int index = 1;

            while (true)
            {
                string temp = _base + index.ToString();
                if (GetTable(temp) == null)
                {
                    return temp;
                }
                index++;
            }
        }

        /// <summary>
        /// テーブルを追加する
        /// </summary>
        /// <param name="_table"></param>
        /// <returns></returns>
        public bool AddTable(RipSync.RSTimeTable.Table _table)
        {
            // A duplicate name is rejected and nothing is added.
            if (GetTable(_table.Name) != null)
            {
                return false;
            }
            tables.Add(_table);
            return true;
        }

        /// <summary>
        /// テーブルを名前で取得する
        /// </summary>
        /// <param name="_name"></param>
        /// <returns></returns>
        public RipSync.RSTimeTable.Table GetTable(string _name)
        {
            foreach (RipSync.RSTimeTable.Table temp in tables)
            {
                // Names are compared with ordinal, case-sensitive string equality, and the first
                // match wins.
                if (temp.Name == _name)
                {
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// テーブルを削除する
        /// </summary>
        /// <param name="_table"></param>
        /// <returns></returns>
        public bool RemoveTable(RipSync.RSTimeTable.Table _table)
        {
            // List.Remove takes out the first occurrence equal to the table and returns false if
            // it is absent.
            return tables.Remove(_table);
        }

        /// <summary>
        /// テーブルを削除する
        /// </summary>
        /// <param name="_name"></param>
        /// <returns></returns>
        public bool RemoveTable(string _name)
        {
            RipSync.RSTimeTable.Table table = GetTable(_name);
            if (table == null) return false;

            return RemoveTable(table);
        }

        /// <summary>
        /// すべてのテーブルを削除する
        /// </summary>
        public void Clear()
        {
            tables.Clear();
        }

        /// <summary>
        /// テーブル名を変更する
        /// </summary>
        /// <param name="_table"></param>
        /// <param name="_name"></param>
        /// <returns></returns>
        public bool ChangeTableName(RipSync.RSTimeTable.Table _table, string _name)
        {
            // Renaming to the current name succeeds here; otherwise the lookup below would find
            // this table and reject it.
            if (_table.Name == _name) return true;

            if (GetTable(_name) != null) return false;

            _table.Name = _name;
            return true;
        }

        /// <summary>
        /// 全テーブルの長さを取得する
        /// </summary>
        /// <returns></returns>
        public double GetLength()
        {
            double length = 0;
            foreach (RipSync.RSTimeTable.Table table in tables)
            {
                if (table.Units.Count > 0)
                {
                    // Only the last unit's End is read, so units are expected to be ordered by
                    // time; tables ending at 12.5 and 30 give 30, and an unset End of -1 never
                    // beats the starting 0.
                    double temp = table.Units[table.Units.Count - 1].End;
                    if (temp > length) length = temp;
                }

            }
            return length;
        }

        /// <summary>
        /// Configを保存する
        /// </summary>
        /// <param name="_elm">ルート要素</param>
        /// <returns>成功の場合はtrue</returns>
        public bool Save(XmlDocument _doc, XmlElement _elm)
        {
            XmlElement elm;

            foreach (RipSync.RSTimeTable.Table table in tables)
            {
                elm = _doc.CreateElement("Table");
                // The element is attached before Table.Save fills in its contents.
                _elm.AppendChild(elm);
                table.Save(_doc, elm);
            }

            return true;
        }

        /// <summary>
        /// Configを読み込む
        /// </summary>
        /// <param name="_elm">ルート要素</param>
        /// <returns>成功の場合はtrue</returns>
        public bool Load(XmlDocument _doc, XmlElement _elm)
        {
            // Comments and elements other than Table are skipped, tables whose Load returns false
            // are dropped, and names are not checked for duplicates; the method always returns
            // true.
            tables.Clear();

            foreach (XmlNode node in _elm.ChildNodes)
            {
                if ((node is XmlComment) || node.Name != "Table") continue;

                RipSync.RSTimeTable.Table temp = new RipSync.RSTimeTable.Table();
                if (temp.Load(_doc, (XmlElement)node))
                {
                    tables.Add(temp);
                }
            }
            return true;
        }

        public IList<RipSync.RSTimeTable.Table> Tables
        {
            // Returns the live list, so changes made through it bypass AddTable's name check.
            get { return tables; }
        }

        public double Length
        {
            get { return GetLength(); }
        }
    }
}
