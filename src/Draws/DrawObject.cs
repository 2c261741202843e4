/*
 * Pairs a name with an optional GraphicObject supplied by a plugin, and writes or reads both as
 * XML. Save emits Name, then TypeName and a Parameter element that the graphic fills itself. Load
 * rebuilds the graphic by looking up the saved type name through PluginLoader, so plugins must
 * already be loaded.
 */
using System.Xml;
using RipSync.Plugins;
using RipSync.Plugins.Bases;

namespace RipSync.Draws
{
	public class DrawObject
	{
		private GraphicObject graphicObject;

		private string name;

		public DrawObject()
		{
			graphicObject = null;
			name = "";
		}

		/// <summary>
		/// The graphic's full type name is stored so that Load can match it against PluginLoader's
		/// FullName lookup; without a graphic only Name is written.
		/// </summary>
		public bool Save(XmlDocument _doc, XmlElement _elm)
		{
			// 名前
			XmlElement newElm = _doc.CreateElement("Name");
			newElm.AppendChild(_doc.CreateTextNode(name));
			_elm.AppendChild(newElm);

			// クラス名
			if (graphicObject != null)
			{
				newElm = _doc.CreateElement("TypeName");
				newElm.AppendChild(_doc.CreateTextNode(graphicObject.GetType().FullName));
				_elm.AppendChild(newElm);

				newElm = _doc.CreateElement("Parameter");
				_elm.AppendChild(newElm);
				graphicObject.Save(_doc, newElm);
			}

			return true;
		}

		/// <summary>
		/// Children may come in any order: the graphic is loaded once both TypeName and Parameter
		/// have been seen, and only the first successful load is kept. Returns false only when
		/// there is no Name element.
		/// </summary>
		public bool Load(XmlDocument _doc, XmlElement _elm)
		{
			GraphicObject graphicObject = null;
			XmlElement param = null;
			name = null;
			this.graphicObject = null;

			foreach (XmlNode node in _elm.ChildNodes)
			{
				if (node is XmlComment)
				{
					continue;
				}

				if (node.Name == "TypeName")
				{
					Plugin<GraphicObject> plugin = PluginLoader.GetInstance().GetPlugin<GraphicObject>(node.ChildNodes[0].Value);

					if (plugin != null)
					{
						graphicObject = plugin.CreateInstance();
					}
				}
				else if (node.Name == "Parameter")
				{
					param = (XmlElement)node;
				}
				else if (node.Name == "Name")
				{
					name = node.InnerText;
				}

				if (graphicObject != null && param != null && this.GraphicObject == null)
				{
					if (graphicObject.Load(_doc, param))
					{
						GraphicObject = graphicObject;
					}
				}
			}

			if (name == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>名前</summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>GraphicObject</summary>
		public GraphicObject GraphicObject
		{
			get { return graphicObject; }
			set { graphicObject = value; }
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
