/*
 * Wraps one TimeLine together with a current time. The parameterless GetUnits queries the timeline
 * at Now, and Save, Load, Clear, TableSort and Length pass straight through to the wrapped
 * instance. ApplicationManager uses it to write and read the TimeLine section of a project file.
 */
using System;
using System.Collections.Generic;
using RipSync.TimeLines;
using System.Xml;

namespace RipSync.Managers
{
    public class TimeLineManager
    {
        /// <summary>
        /// Starts as a new empty TimeLine and is replaced only by SetTimeLine.
        /// </summary>
        private TimeLine timeLine;
        /// <summary>
        /// Starts at 0 and is stored without any range check. Only the parameterless GetUnits reads
        /// it.
        /// </summary>
        private double now;

        public TimeLineManager()
        {
            timeLine = new TimeLine();
        }

        public void TableSort()
        {
            timeLine.Sort();
        }

        /// <summary>
        /// シートの設定
        /// </summary>
        /// <param name="_timeline"></param>
        public void SetTimeLine(TimeLine _timeline)
        {
            // Code that fetched TimeLine earlier keeps a reference to the previous instance.
            timeLine = _timeline;
        }

        //現在
        /// <summary>
        /// 現在の時刻に存在するすべてのタイムユニットを取得します。
        /// </summary>
        /// <returns></returns>
        public IList<TimeUnit> GetUnits()
        {
            // For example, with Now set to 2.5 this returns the same as GetUnits(2.5).
            return GetUnits(now);
        }

        /// <summary>
        /// 指定した時刻に存在するすべてのタイムユニットを取得します。
        /// </summary>
        /// <param name="_tm"></param>
        /// <returns></returns>
        public IList<TimeUnit> GetUnits(double _tm)
        {
            return timeLine.GetUnits(_tm);

        }

        /// <summary>
        /// タイムテーブルの状況をXML形式のドキュメントに保存する
        /// </summary>
        /// <param name="_doc"></param>
        /// <param name="_elm"></param>
        /// <returns></returns>
        public bool Save(XmlDocument _doc, XmlElement _elm)
        {
            return timeLine.Save(_doc, _elm);
        }

        /// <summary>
        /// XML形式のドキュメントからタイムテーブルの状況を読み込みます。
        /// </summary>
        /// <param name="_doc"></param>
        /// <param name="_elm"></param>
        /// <returns></returns>
        public bool Load(XmlDocument _doc, XmlElement _elm)
        {
            return timeLine.Load(_doc, _elm);
        }        

        /// <summary>
        /// タイムシートを取得します。
        /// </summary>
        public TimeLine TimeLine
        {
            get
            {
                return timeLine;
            }
        }

        /// <summary>
        /// TimeLineを初期化します。
        /// </summary>
        public void Clear()
        {
            // Empties the existing instance in place, so references obtained through TimeLine
            // remain the current timeline.
            this.timeLine.Clear();
        }
        /// <summary>
        /// 現在の時刻
        /// </summary>
        public double Now
        {
            get
            {
                return now;
            }
            set
            {
                now = value;
            }
        }

        /// <summary>
        /// 全体の時間の長さを示す。
        /// </summary>
        public double Length
        {
            get
            {
                return timeLine.Length;
            }
        }

    }
}
