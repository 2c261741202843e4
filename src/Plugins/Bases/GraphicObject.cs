/*
 * Base for plugins that supply drawable images: a subclass reports its size, renders an image for
 * a given time and offers a default name used to name new draw objects, while saving, loading, a
 * property control and an icon have do-nothing defaults.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace RipSync.Plugins.Bases
{
    public abstract class GraphicObject : PluginBase
    {
        public GraphicObject(string _name, string _info) : base(_name, _info, typeof(GraphicObject))
        {
        }

        public abstract bool ShowSettingDialog();

        public virtual bool Save(XmlDocument _doc, XmlElement _elm)
        {
            return true;
        }

        public virtual bool Load(XmlDocument _doc, XmlElement _elm)
        {
            return true;
        }

        public abstract Size GetImageSize();

        public abstract Image GetImage(double _time);

        public abstract string GetFavoriteName();

        public virtual Control GetPropertyControl()
        {
            return null;
        }

        public virtual Image GetTypeIcon()
        {
            return null;
        }
    }
}
