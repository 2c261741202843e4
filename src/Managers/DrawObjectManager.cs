/*
 * Keeps the DrawObjects in a list whose names AddDrawObject and ChangeDrawObjectName keep unique,
 * and saves or loads them as a sequence of Object elements.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using RipSync.Draws;

namespace RipSync.Managers
{
	public class DrawObjectManager
	{
		private List<DrawObject> draws = new List<DrawObject>();

		public DrawObjectManager()
		{
		}

		// 適当な名前を取得
		public string GetNewName()
		{
			return GetNewName("新規画像");
		}

		// ローカル対応版
		public string GetNewName(string _base)
		{
			// Appends 1, 2, 3 and so on to the base until no object has that name; with base1 and
			// base2 taken it returns base3.
			int i = 1;
	
			while(true)
			{
				string s = _base + i.ToString();
	
				if(GetDrawObject(s) == null)
				{
					return s;
				}
	
				i++;
			}
		}

		// Drawを登録
		public bool AddDrawObject(DrawObject _draw)
		{
			// Names are compared with ==, so names that differ only in case count as distinct.
			if (GetDrawObject(_draw.Name) != null)
			{
				return false;
			}

			draws.Add(_draw);

			return true;
		}

		// 指定した名前のDrawを取得
		public DrawObject GetDrawObject(string _name)
		{
			foreach (DrawObject d in draws)
			{
				if(d.Name == _name)
				{
					return d;
				}
			}

			return null;
		}

		// Drawを削除
		public bool RemoveDrawObject(DrawObject _draw)
		{
			return draws.Remove(_draw);
		}

		// Drawを削除[By 名前]
		public bool RemoveDrawObject(string _name)
		{
			DrawObject draw = GetDrawObject(_name);

			if (draw == null)
			{
				return false;
			}

			return RemoveDrawObject(draw);
		}

		// すべてのDrawObjectを削除
		public void Clear()
		{
			draws.Clear();
		}

		//　DrawObjectの名前を変更する
		public bool ChangeDrawObjectName(DrawObject _draw, string _name)
		{
			// Renaming an object to its current name succeeds before the uniqueness check, which
			// would otherwise find the object itself.
			if (_draw.Name == _name)
			{
				return true;
			}

			if (GetDrawObject(_name) != null)
			{
				return false;
			}

			_draw.Name = _name;

			return true;
		}

		public bool Save(XmlDocument _doc, XmlElement _elm)
		{
			foreach (DrawObject d in draws)
			{
				XmlElement newElm = _doc.CreateElement("Object");
				_elm.AppendChild(newElm);
				d.Save(_doc, newElm);
			}

			return true;
		}

		/// <summary>
		/// Replaces the whole list. Only Object children are read, entries whose Load returns false
		/// are dropped, and the names are not checked against each other here.
		/// </summary>
		public bool Load(XmlDocument _doc, XmlElement _elm)
		{
			draws.Clear();

			foreach (XmlNode node in _elm.ChildNodes)
			{
				if (node is XmlComment)
				{
					continue;
				}

				if (node.Name != "Object")
				{
					continue;
				}

				DrawObject draw = new DrawObject();

				if (draw.Load(_doc, (XmlElement)node))
				{
					draws.Add(draw);
				}
			}

			return true;
		}

		public IList<DrawObject> Draws
		{
			get { return draws; }
		}
	}
}
