/*
 * Keeps the timeline's units in one list ordered by Start and then ZIndex, so GetUnits can find
 * those active at a moment by scanning from the front and stopping early. Units are added with a
 * re-sort, removed by reference and cleared in bulk. Save writes each unit as a Unit element of
 * child values, and Load rebuilds the list from such elements, resolving draw objects by name
 * through DrawObjectManager, so the draw objects have to be loaded first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using RipSync.Managers;

namespace RipSync.TimeLines
{
    public class TimeLine
    {
        /// <summary>
        /// Kept sorted by AddUnit; GetUnits() and Units hand out this list itself, so changes made
        /// through them alter the timeline directly and bypass the sort.
        /// </summary>
        private List<TimeUnit> units = new List<TimeUnit>();

        public TimeLine()
        {
        }

        public void Sort()
        {
            // The Start difference is scaled by 100000 and cast to int: Start 1.25 against 1.2
            // gives 5000, so the earlier start comes first. Equal starts fall back to ZIndex, e.g.
            // 2 against 1 gives 100000.
            units.Sort((x, y) => (x.Start != y.Start) ? ((int)((x.Start - y.Start) * 100000.0)) : ((int)((x.ZIndex - y.ZIndex) * 100000.0)));
        }

        public bool AddUnit(TimeUnit _unit)
        {
            units.Add(_unit);
            Sort();
            return true;
        }

        /// <summary>
        /// Returns the units active at _time, ordered by ZIndex ascending.
        /// </summary>
        public IList<TimeUnit> GetUnits(double _time)
        {
            var list = new List<TimeUnit>();
            foreach (var timeUnit in units)
            {
                // Units are sorted by Start, so the first unit starting after _time ends the scan.
                if (_time < timeUnit.Start)
                {
                    break;
                }
                // A unit with a negative Length is kept from its Start onward; otherwise End is
                // inclusive, e.g. a unit from 1.0 to 2.0 is returned at 2.0 but not at 2.01.
                if (timeUnit.Length < 0.0 || _time <= timeUnit.End)
                {
                    list.Add(timeUnit);
                }
            }
            list.Sort((x, y) => (x.ZIndex - y.ZIndex));
            return list;
        }

        public IList<TimeUnit> GetUnits()
        {
            return units;
        }

        public bool RemoveUnit(TimeUnit _unit)
        {
            return units.Remove(_unit);
        }

        public IList<TimeUnit> Units
        {
            get
            {
                return GetUnits();
            }
        }

        /// <summary>
        /// Largest End over all units, starting from 0.0, so an empty timeline, or one whose ends
        /// are all negative, gives 0.0.
        /// </summary>
        public double GetLength()
        {
            var num = 0.0;
            foreach (var timeUnit in units)
            {
                if (timeUnit.End > num)
                {
                    num = timeUnit.End;
                }
            }
            return num;
        }

        public double Length
        {
            get
            {
                return GetLength();
            }
        }

        public void Clear()
        {
            units.Clear();
        }

        /// <summary>
        /// Units whose DrawObject has no GraphicObject are skipped. The draw object is written by
        /// Name, which Load looks up again. This method returns true in every case.
        /// </summary>
        public bool Save(XmlDocument _doc, XmlElement _elm)
        {
            foreach (var timeUnit in units)
            {
                if (timeUnit.DrawObject.GraphicObject != null)
                {
                    var xmlElement = _doc.CreateElement("Unit");
                    _elm.AppendChild(xmlElement);
                    var xmlElement2 = _doc.CreateElement("ZIndex");
                    xmlElement2.AppendChild(_doc.CreateTextNode(timeUnit.ZIndex.ToString()));
                    xmlElement.AppendChild(xmlElement2);
                    xmlElement2 = _doc.CreateElement("Start");
                    xmlElement2.AppendChild(_doc.CreateTextNode(timeUnit.Start.ToString()));
                    xmlElement.AppendChild(xmlElement2);
                    xmlElement2 = _doc.CreateElement("End");
                    xmlElement2.AppendChild(_doc.CreateTextNode(timeUnit.End.ToString()));
                    xmlElement.AppendChild(xmlElement2);
                    xmlElement2 = _doc.CreateElement("PositionX");
                    xmlElement2.AppendChild(_doc.CreateTextNode(timeUnit.Position.X.ToString()));
                    xmlElement.AppendChild(xmlElement2);
                    xmlElement2 = _doc.CreateElement("PositionY");
                    xmlElement2.AppendChild(_doc.CreateTextNode(timeUnit.Position.Y.ToString()));
                    xmlElement.AppendChild(xmlElement2);
                    xmlElement2 = _doc.CreateElement("Scale");
                    xmlElement2.AppendChild(_doc.CreateTextNode(timeUnit.Scale.ToString()));
                    xmlElement.AppendChild(xmlElement2);
                    xmlElement2 = _doc.CreateElement("DrawObject");
                    xmlElement2.AppendChild(_doc.CreateTextNode(timeUnit.DrawObject.Name));
                    xmlElement.AppendChild(xmlElement2);
                    xmlElement2 = _doc.CreateElement("FadeIn");
                    xmlElement2.AppendChild(_doc.CreateTextNode(timeUnit.FadeIn.ToString()));
                    xmlElement.AppendChild(xmlElement2);
                    xmlElement2 = _doc.CreateElement("FadeOut");
                    xmlElement2.AppendChild(_doc.CreateTextNode(timeUnit.FadeOut.ToString()));
                    xmlElement.AppendChild(xmlElement2);
                }
            }
            return true;
        }

        public bool Load(XmlDocument _doc, XmlElement _elm)
        {
            // Existing units are discarded first; units are then appended in document order
            // without a call to Sort.
            units.Clear();
            foreach (XmlNode xmlNode in _elm.ChildNodes)
            {
                // Comments and elements other than Unit are skipped.
                if (!(xmlNode is XmlComment) && !(xmlNode.Name != "Unit"))
                {
                    var timeUnit = new TimeUnit();
                    foreach (XmlNode xmlNode2 in xmlNode.ChildNodes)
                    {
                        // Each value is read from its element's first child node, so each element
                        // needs a text node. Unknown element names fall through and are ignored.
                        var value = xmlNode2.ChildNodes[0].Value;
                        var name = xmlNode2.Name;
                        string a;
                        a = name ?? "";
                        if (a == "ZIndex")
                        {
                            timeUnit.ZIndex = Convert.ToInt32(value);
                        }
                        else if (a == "Start")
                        {
                            timeUnit.Start = Convert.ToDouble(value);
                        }
                        else if (a == "End")
                        {
                            timeUnit.End = Convert.ToDouble(value);
                        }
                        else if (a == "PositionX")
                        {
                            // PositionX and PositionY each rebuild Position while keeping the
                            // other coordinate, so the file may list them in either order.
                            timeUnit.Position = new Point(Convert.ToInt32(value), timeUnit.Position.Y);
                        }
                        else if (a == "PositionY")
                        {
                            timeUnit.Position = new Point(timeUnit.Position.X, Convert.ToInt32(value));
                        }
                        else if (a == "Scale")
                        {
                            timeUnit.Scale = Convert.ToDouble(value);
                        }
                        else if (a == "DrawObject")
                        {
                            var drawObject = ApplicationManager.GetInstance().DrawObjectManager.GetDrawObject(value);
                            if (drawObject == null)
                            {
                                // An unresolved name leaves DrawObject as it was and moves on to
                                // the next value.
                                continue;
                            }
                            timeUnit.DrawObject = drawObject;
                        }
                        else if (a == "FadeIn")
                        {
                            timeUnit.FadeIn = Convert.ToBoolean(value);
                        }
                        else if (a == "FadeOut")
                        {
                            timeUnit.FadeOut = Convert.ToBoolean(value);
                        }
                    }
                    // A unit is kept only if it ends up with a DrawObject.
                    if (timeUnit.DrawObject != null)
                    {
                        units.Add(timeUnit);
                    }
                }
            }
            return true;
        }
    }
}
