/*
 * Gathers the application's editing commands as static methods. Each one opens a modal dialog or
 * acts on its argument, writes the outcome into a manager reached through the ApplicationManager
 * singleton, refreshes the affected views and sets IsChanged once something was altered. Most
 * dialog commands return false when the dialog is not confirmed and true after applying it. Two
 * methods move the edit and objects panels between hidden, floating and docked in the main form,
 * and each reads the other panel's state so that panel is kept. File import builds its filter and
 * picks a handler from ExtensionMapping plugins loaded once into a shared list, then dispatches
 * the created object by its type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RipSync;
using RipSync.Draws;
using RipSync.Forms;
using RipSync.Managers;
using RipSync.Others;
using RipSync.Plugins;
using RipSync.Plugins.Bases;
using RipSync.RSTimeTable;
using RipSync.TimeLines;

namespace RipSync
{
    public static class CommonOperator
    {
        /// <summary>
        /// Filter text for file dialogs, built on the first GetExtFilter call and returned
        /// unchanged by every later call, so the mappings are read into it only once.
        /// </summary>
        private static string extFilter;

        /// <summary>
        /// One instance per ExtensionMapping plugin, filled lazily by InitializeExtMapps;
        /// GetExtFilter and OpenFile both check for null before using it.
        /// </summary>
        private static List<ExtensionMapping> extmapps;

        /// <summary>
        /// Returns false when the dialog is cancelled, yields no table, or TimeTableManager refuses
        /// the table; IsChanged is set only after the table was added.
        /// </summary>
        public static bool AddRipSyncData()
        {
            using (var addRipSyncTableForm = new AddRipSyncTableForm())
            {
                if (addRipSyncTableForm.ShowDialog() != DialogResult.OK || addRipSyncTableForm.Table == null)
                {
                    return false;
                }
                if (!ApplicationManager.GetInstance().TimeTableManager.AddTable(addRipSyncTableForm.Table))
                {
                    MessageBox.Show("データを追加出来ませんでした。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return false;
                }
                ApplicationManager.GetInstance().ObjectsControl.Refresh();
                ApplicationManager.GetInstance().PreviewManager.RefreshParameter();
                GC.Collect();
            }
            ApplicationManager.GetInstance().IsChanged = true;
            return true;
        }

        /// <summary>
        /// The dialog result is not checked: views are refreshed, IsChanged is set and true is
        /// returned whether or not the dialog was confirmed.
        /// </summary>
        public static bool EditRipSyncData(Table _table)
        {
            using (var editTimeTableForm = new EditTimeTableForm(_table))
            {
                editTimeTableForm.ShowDialog();
            }
            ApplicationManager.GetInstance().ObjectsControl.Refresh();
            ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
            ApplicationManager.GetInstance().PreviewManager.RefreshParameter();
            GC.Collect();
            ApplicationManager.GetInstance().IsChanged = true;
            return true;
        }

        /// <summary>
        /// The new content comes from a table built in the add dialog but is written into the given
        /// Table instance, so every holder of that instance sees the replacement; the name is
        /// assigned explicitly, then Replace is given the new table.
        /// </summary>
        public static bool ReplaceRipSyncData(Table _table)
        {
            using (var addRipSyncTableForm = new AddRipSyncTableForm())
            {
                if (addRipSyncTableForm.ShowDialog() != DialogResult.OK || addRipSyncTableForm.Table == null)
                {
                    return false;
                }
                _table.Name = addRipSyncTableForm.Table.Name;
                _table.Replace(addRipSyncTableForm.Table);
                ApplicationManager.GetInstance().ObjectsControl.Refresh();
                ApplicationManager.GetInstance().PreviewManager.RefreshParameter();
                GC.Collect();
            }
            ApplicationManager.GetInstance().IsChanged = true;
            return true;
        }

        /// <summary>
        /// The table is emptied and renamed before removal, so anything still holding it sees an
        /// empty entry with the removed label; this happens even when RemoveTable returns false.
        /// Views are refreshed in both cases, IsChanged only on success.
        /// </summary>
        public static bool RemoveRipSyncData(Table _table)
        {
            _table.Clear();
            _table.Name = "削除されました";
            var flag = ApplicationManager.GetInstance().TimeTableManager.RemoveTable(_table);
            ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
            ApplicationManager.GetInstance().ObjectsControl.RefreshObjectList();
            if (flag)
            {
                ApplicationManager.GetInstance().IsChanged = true;
            }
            return flag;
        }

        /// <summary>
        /// A null table returns false without showing a dialog. Otherwise the result is whether the
        /// dialog was confirmed; this method neither refreshes views nor sets IsChanged.
        /// </summary>
        public static bool ApplyEffectToRipSyncData(Table _table)
        {
            bool result;
            if (_table == null)
            {
                result = false;
            }
            else
            {
                using (var applyRSTableEffectForm = new ApplyRSTableEffectForm(_table))
                {
                    result = applyRSTableEffectForm.ShowDialog() == DialogResult.OK;
                }
            }
            return result;
        }

        /// <summary>
        /// Wraps the GraphicObject picked in the dialog in a new DrawObject whose name comes from
        /// DrawObjectManager.GetNewName, seeded with the object's GetFavoriteName.
        /// </summary>
        public static bool AddDrawObject()
        {
            using (var temporaryShowForm = new SelectGraphicObjectForm())
            {
                if (temporaryShowForm.ShowDialog() != DialogResult.OK || temporaryShowForm.GraphicObject == null)
                {
                    return false;
                }
                var drawObject = new DrawObject();
                drawObject.GraphicObject = temporaryShowForm.GraphicObject;
                drawObject.Name = ApplicationManager.GetInstance().DrawObjectManager.GetNewName(temporaryShowForm.GraphicObject.GetFavoriteName());
                if (!ApplicationManager.GetInstance().DrawObjectManager.AddDrawObject(drawObject))
                {
                    MessageBox.Show("イメージを追加出来ませんでした。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                ApplicationManager.GetInstance().ObjectsControl.Refresh();
                GC.Collect();
            }
            ApplicationManager.GetInstance().IsChanged = true;
            return true;
        }

        /// <summary>
        /// As in EditRipSyncData, the dialog result is ignored. The timeline list is refreshed as
        /// well, since timeline units hold DrawObject references.
        /// </summary>
        public static bool EditDrawObject(DrawObject _draw)
        {
            using (var editDrawObjectForm = new EditDrawObjectForm(_draw))
            {
                editDrawObjectForm.ShowDialog();
            }
            ApplicationManager.GetInstance().ObjectsControl.Refresh();
            ApplicationManager.GetInstance().EditControl.RefreshTimeLineList();
            ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
            GC.Collect();
            ApplicationManager.GetInstance().IsChanged = true;
            return true;
        }

        /// <summary>
        /// The GraphicObject is cleared before removal, and TimeLine.Save skips units whose
        /// DrawObject has no GraphicObject, so timeline units still pointing at this object are
        /// left out of the next save. The object is cleared and renamed even when removal fails.
        /// </summary>
        public static bool RemoveDrawObject(DrawObject _draw)
        {
            _draw.GraphicObject = null;
            _draw.Name = "削除されました";
            var flag = ApplicationManager.GetInstance().DrawObjectManager.RemoveDrawObject(_draw);
            ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
            ApplicationManager.GetInstance().EditControl.RefreshTimeLineList();
            ApplicationManager.GetInstance().ObjectsControl.RefreshObjectList();
            if (flag)
            {
                ApplicationManager.GetInstance().IsChanged = true;
            }
            return flag;
        }

        /// <summary>
        /// Prefills the dialog with the current sound file when one is set. A null or empty file
        /// name from the dialog counts the same as a cancel.
        /// </summary>
        public static bool SetSoundData()
        {
            using (var setSoundForm = new SetSoundForm())
            {
                var soundManager = ApplicationManager.GetInstance().SoundManager;
                if (soundManager.SoundFileName != null)
                {
                    setSoundForm.FileName = soundManager.SoundFileName;
                }
                if (setSoundForm.ShowDialog() != DialogResult.OK || setSoundForm.FileName == null || setSoundForm.FileName == "")
                {
                    return false;
                }
                soundManager.SetSoundFile(setSoundForm.FileName);
                ApplicationManager.GetInstance().ObjectsControl.Refresh();
                ApplicationManager.GetInstance().PreviewManager.RefreshParameter();
                GC.Collect();
            }
            ApplicationManager.GetInstance().IsChanged = true;
            return true;
        }

        public static bool RemoveSoundData()
        {
            var soundManager = ApplicationManager.GetInstance().SoundManager;
            // Playback is stopped before the sound file is cleared with null. This method returns
            // true and sets IsChanged on every call.
            soundManager.Stop();
            soundManager.SetSoundFile(null);
            ApplicationManager.GetInstance().ObjectsControl.RefreshObjectList();
            ApplicationManager.GetInstance().IsChanged = true;
            return true;
        }

        public static bool AddTimeLineUnit()
        {
            return AddTimeLineUnit(null);
        }

        /// <summary>
        /// With a null argument a fresh TimeUnit is created; otherwise the given unit object itself
        /// is filled from the dialog and added, not a copy of it.
        /// </summary>
        public static bool AddTimeLineUnit(TimeUnit _base)
        {
            var timeUnit = _base;
            if (timeUnit == null)
            {
                timeUnit = new TimeUnit();
            }
            using (var addEditTimeUnitForm = new AddEditTimeUnitForm())
            {
                // Both time fields start at the preview's current time while StartFirst and
                // EndLast are checked, so confirming the dialog unchanged gives a unit spanning
                // the whole timeline.
                addEditTimeUnitForm.StartTime = (addEditTimeUnitForm.EndTime = ApplicationManager.GetInstance().PreviewManager.Now);
                addEditTimeUnitForm.StartFirst = true;
                addEditTimeUnitForm.EndLast = true;
                // The remaining fields come from the base unit, or from a new TimeUnit's defaults
                // when no base was given.
                addEditTimeUnitForm.ZIndex = timeUnit.ZIndex;
                addEditTimeUnitForm.ScaleValue = timeUnit.Scale;
                addEditTimeUnitForm.Position = timeUnit.Position;
                addEditTimeUnitForm.DrawObject = timeUnit.DrawObject;
                addEditTimeUnitForm.FadeIn = timeUnit.FadeIn;
                addEditTimeUnitForm.FadeOut = timeUnit.FadeOut;
                if (addEditTimeUnitForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                // Start resolves as StartNow first, then StartFirst (0.0), then the typed time;
                // End as EndNow, then EndLast (-1.0, which EditTimeLineUnit reads back as
                // EndLast), then the typed time. Example: with Now at 3.2 and the defaults kept,
                // Start is 0.0 and End -1.0; with StartNow checked, Start becomes 3.2.
                timeUnit.Start = addEditTimeUnitForm.StartNow ? ApplicationManager.GetInstance().PreviewManager.Now : (addEditTimeUnitForm.StartFirst ? 0.0 : addEditTimeUnitForm.StartTime);
                timeUnit.End = addEditTimeUnitForm.EndNow ? ApplicationManager.GetInstance().PreviewManager.Now : (addEditTimeUnitForm.EndLast ? -1.0 : addEditTimeUnitForm.EndTime);
                timeUnit.Scale = addEditTimeUnitForm.ScaleValue;
                timeUnit.Position = addEditTimeUnitForm.Position;
                timeUnit.DrawObject = addEditTimeUnitForm.DrawObject;
                timeUnit.ZIndex = addEditTimeUnitForm.ZIndex;
                timeUnit.FadeIn = addEditTimeUnitForm.FadeIn;
                timeUnit.FadeOut = addEditTimeUnitForm.FadeOut;
                // TimeLine.AddUnit re-sorts by Start and then ZIndex; if it reports failure, the
                // method returns false before any refresh or change flag.
                if (!ApplicationManager.GetInstance().TimeLineManager.TimeLine.AddUnit(timeUnit))
                {
                    return false;
                }
                ApplicationManager.GetInstance().ObjectsControl.Refresh();
                ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
                ApplicationManager.GetInstance().EditControl.RefreshTimeLineList();
                ApplicationManager.GetInstance().PreviewManager.RefreshParameter();
                GC.Collect();
            }
            ApplicationManager.GetInstance().IsChanged = true;
            return true;
        }

        public static bool EditTimeLineUnit(TimeUnit _target)
        {
            using (var addEditTimeUnitForm = new AddEditTimeUnitForm())
            {
                // Maps the unit onto the dialog as the inverse of the write-back below: Start 0.0
                // checks StartFirst and any negative End checks EndLast, while other values are
                // shown as exact times.
                if (_target.Start == 0.0)
                {
                    addEditTimeUnitForm.StartFirst = true;
                }
                else
                {
                    addEditTimeUnitForm.StartTime = _target.Start;
                }
                if (_target.End < 0.0)
                {
                    addEditTimeUnitForm.EndLast = true;
                }
                else
                {
                    addEditTimeUnitForm.EndTime = _target.End;
                }
                addEditTimeUnitForm.ZIndex = _target.ZIndex;
                addEditTimeUnitForm.ScaleValue = _target.Scale;
                addEditTimeUnitForm.Position = _target.Position;
                addEditTimeUnitForm.DrawObject = _target.DrawObject;
                addEditTimeUnitForm.FadeIn = _target.FadeIn;
                addEditTimeUnitForm.FadeOut = _target.FadeOut;
                if (addEditTimeUnitForm.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                // Same resolution as in AddTimeLineUnit, but the existing unit is changed in
                // place.
                _target.Start = (addEditTimeUnitForm.StartNow ? ApplicationManager.GetInstance().PreviewManager.Now : (addEditTimeUnitForm.StartFirst ? 0.0 : addEditTimeUnitForm.StartTime));
                _target.End = (addEditTimeUnitForm.EndNow ? ApplicationManager.GetInstance().PreviewManager.Now : (addEditTimeUnitForm.EndLast ? -1.0 : addEditTimeUnitForm.EndTime));
                _target.Scale = addEditTimeUnitForm.ScaleValue;
                _target.Position = addEditTimeUnitForm.Position;
                _target.DrawObject = addEditTimeUnitForm.DrawObject;
                _target.ZIndex = addEditTimeUnitForm.ZIndex;
                _target.FadeIn = addEditTimeUnitForm.FadeIn;
                _target.FadeOut = addEditTimeUnitForm.FadeOut;
                // Start and ZIndex may have changed in place, and TimeLine.GetUnits(double) stops
                // at the first unit starting after the requested time, so TableSort runs before
                // the views redraw.
                ApplicationManager.GetInstance().TimeLineManager.TableSort();
                ApplicationManager.GetInstance().ObjectsControl.Refresh();
                ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
                ApplicationManager.GetInstance().EditControl.RefreshTimeLineList();
                ApplicationManager.GetInstance().PreviewManager.RefreshParameter();
                GC.Collect();
            }
            ApplicationManager.GetInstance().IsChanged = true;
            return true;
        }

        public static bool RemoveTimeLineUnit(TimeUnit _target)
        {
            // Views are refreshed and IsChanged set only when the unit was found and removed.
            var flag = ApplicationManager.GetInstance().TimeLineManager.TimeLine.RemoveUnit(_target);
            if (flag)
            {
                ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
                ApplicationManager.GetInstance().EditControl.RefreshTimeLineList();
                ApplicationManager.GetInstance().EditControl.RefreshTimeLineList();
                ApplicationManager.GetInstance().IsChanged = true;
            }
            return flag;
        }

        /// <summary>
        /// Does nothing when the edit panel is already in the requested state. The objects panel's
        /// current docking is passed to SetControlVisible each time, so changing one panel leaves
        /// the other as it was; SetControlVisible takes the objects flag first and the edit flag
        /// second.
        /// </summary>
        public static void SetEditControlStatus(ControlStatus _status)
        {
            var applicationManager = ApplicationManager.GetInstance();
            var editControlStatus = GetEditControlStatus();
            var objectsControlStatus = GetObjectsControlStatus();
            var flag = editControlStatus == _status;
            if (!flag)
            {
                switch (_status)
                {
                    // For Hidden and Flow the docked copy is removed first; for InMain the
                    // floating form is hidden before the panel is docked.
                    case ControlStatus.Hidden:
                        applicationManager.MainForm.SetControlVisible(objectsControlStatus == ControlStatus.InMain, false);
                        applicationManager.EditControlForm.Hide();
                        break;
                    case ControlStatus.Flow:
                        applicationManager.MainForm.SetControlVisible(objectsControlStatus == ControlStatus.InMain, false);
                        applicationManager.EditControlForm.Show(applicationManager.MainForm);
                        break;
                    case ControlStatus.InMain:
                        applicationManager.EditControlForm.Hide();
                        applicationManager.MainForm.SetControlVisible(objectsControlStatus == ControlStatus.InMain, true);
                        break;
                }
                // The new state is stored in Configuration only when a change was actually made.
                applicationManager.Configuration.EditFormStatus = _status;
            }
        }

        /// <summary>
        /// Mirror of SetEditControlStatus with the roles swapped: the edit panel's docking is
        /// preserved and the result is stored as ObjectFormStatus.
        /// </summary>
        public static void SetObjectsControlStatus(ControlStatus _status)
        {
            var applicationManager = ApplicationManager.GetInstance();
            var editControlStatus = GetEditControlStatus();
            var objectsControlStatus = GetObjectsControlStatus();
            var flag = objectsControlStatus == _status;
            if (!flag)
            {
                switch (_status)
                {
                    case ControlStatus.Hidden:
                        applicationManager.MainForm.SetControlVisible(false, editControlStatus == ControlStatus.InMain);
                        applicationManager.ObjectsControlForm.Hide();
                        break;
                    case ControlStatus.Flow:
                        applicationManager.MainForm.SetControlVisible(false, editControlStatus == ControlStatus.InMain);
                        applicationManager.ObjectsControlForm.Show(applicationManager.MainForm);
                        break;
                    case ControlStatus.InMain:
                        applicationManager.ObjectsControlForm.Hide();
                        applicationManager.MainForm.SetControlVisible(true, editControlStatus == ControlStatus.InMain);
                        break;
                }
                applicationManager.Configuration.ObjectFormStatus = _status;
            }
        }

        /// <summary>
        /// Docked wins over floating: ShowEditControl being true gives InMain even if the floating
        /// form is visible; otherwise a visible floating form gives Flow, and anything else gives
        /// Hidden.
        /// </summary>
        public static ControlStatus GetEditControlStatus()
        {
            var applicationManager = ApplicationManager.GetInstance();
            var result = applicationManager.MainForm.ShowEditControl ? ControlStatus.InMain : (applicationManager.EditControlForm.Visible ? ControlStatus.Flow : ControlStatus.Hidden);
            return result;
        }

        /// <summary>
        /// Same precedence as GetEditControlStatus, applied to the objects panel.
        /// </summary>
        public static ControlStatus GetObjectsControlStatus()
        {
            var applicationManager = ApplicationManager.GetInstance();
            var result = applicationManager.MainForm.ShowObjectsControl ? ControlStatus.InMain : (applicationManager.ObjectsControlForm.Visible ? ControlStatus.Flow : ControlStatus.Hidden);
            return result;
        }

        /// <summary>
        /// Loads the current size and background color into the dialog and writes both back only
        /// when it is confirmed, followed by a redraw and IsChanged.
        /// </summary>
        public static bool SetCanvasSetting()
        {
            bool result;
            using (var canvasSettingForm = new CanvasSettingForm())
            {
                var canvasManager = ApplicationManager.GetInstance().CanvasManager;
                canvasSettingForm.CanvasSize = canvasManager.Size;
                canvasSettingForm.CanvasBackColor = canvasManager.BackColor;
                if (canvasSettingForm.ShowDialog() == DialogResult.OK)
                {
                    canvasManager.Size = canvasSettingForm.CanvasSize;
                    canvasManager.BackColor = canvasSettingForm.CanvasBackColor;
                    ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
                    ApplicationManager.GetInstance().IsChanged = true;
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        public static bool SetLength()
        {
            bool result;
            using (var setLengthForm = new SetLengthForm())
            {
                var previewManager = ApplicationManager.GetInstance().PreviewManager;
                // An OptionalLength of zero or below means automatic length: 0.0 checks Auto,
                // while 12.5 checks Optional. On confirm, Auto is sent back as -1.0 and otherwise
                // the entered Length is used.
                setLengthForm.Auto = (previewManager.OptionalLength <= 0.0);
                setLengthForm.Optional = (previewManager.OptionalLength > 0.0);
                setLengthForm.Length = previewManager.Length;
                if (setLengthForm.ShowDialog() == DialogResult.OK)
                {
                    previewManager.SetOptionalLength(setLengthForm.Auto ? -1.0 : setLengthForm.Length);
                    previewManager.RefreshParameter();
                    ApplicationManager.GetInstance().IsChanged = true;
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Several files may be picked at once. The result is true when at least one of them
        /// opened.
        /// </summary>
        public static bool ImportFile()
        {
            var openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = GetExtFilter();
            openFileDialog.Multiselect = true;
            var result = openFileDialog.ShowDialog();
            bool flag;
            bool result2;
            if (result != DialogResult.OK)
            {
                result2 = false;
            }
            else
            {
                flag = false;
                string[] fileNames = openFileDialog.FileNames;
                foreach (var openFile in fileNames)
                {
                    // The |= operator does not short-circuit, so every file is still opened after
                    // one succeeds; OpenFile also sets IsChanged on its own success.
                    flag |= OpenFile(openFile);
                }
                if (flag)
                {
                    ApplicationManager.GetInstance().IsChanged = true;
                }
                result2 = flag;
            }
            openFileDialog.Dispose();
            return result2;
        }

        /// <summary>
        /// Builds the filter once and caches it in extFilter. It starts with one combined entry
        /// listing every mapped extension, then one entry per extension, then an all-files entry;
        /// for extensions png and wav the patterns are *.png;*.wav, then *.png, then *.wav, then
        /// *.*.
        /// </summary>
        public static string GetExtFilter()
        {
            if (extFilter == null)
            {
                if (extmapps == null)
                {
                    InitializeExtMapps();
                }
                var array = new string[extmapps.Count];
                for (var i = 0; i < extmapps.Count; i++)
                {
                    array[i] = "*." + extmapps[i].Ext;
                }
                extFilter = string.Format("対応ファイル({0})|{1}|", string.Join(", ", array), string.Join(";", array));
                foreach (var extensionMapping in extmapps)
                {
                    // The label shows the extension in upper case, e.g. PNG for png.
                    extFilter += string.Format("{0}ファイル(*.{1})|*.{1}|", extensionMapping.Ext.ToUpper(), extensionMapping.Ext);
                }
                extFilter += "すべてのファイル(*.*)|*.*";
            }
            return extFilter;
        }

        private static void InitializeExtMapps()
        {
            // One instance is created per plugin found by PluginLoader, in the order the loader
            // returns them.
            var plugins = PluginLoader.GetInstance().GetPlugins<ExtensionMapping>();
            extmapps = new List<ExtensionMapping>();
            foreach (var plugin in plugins)
            {
                extmapps.Add(plugin.CreateInstance());
            }
        }

        /// <summary>
        /// Returns false for a null name, an extension no mapping claims, or a null result from
        /// CreateObject. Otherwise the created object's type picks the handler: a GraphicObject
        /// becomes a new DrawObject, a Table is added to TimeTableManager, an ExtMapSound sets the
        /// sound file and an ExtMapRSP loads a whole project; any other type leaves the result
        /// false.
        /// </summary>
        public static bool OpenFile(string _fileName)
        {
            if (extmapps == null)
            {
                InitializeExtMapps();
            }
            if (_fileName == null)
            {
                return false;
            }
            ExtensionMapping extensionMapping = null;
            // GetExtension returns the dot and keeps the case; it is lowered here while Ext was
            // lowered in the ExtensionMapping constructor, so photo.PNG matches Ext png. A name
            // without an extension gives an empty string and matches nothing.
            var extension = Path.GetExtension(_fileName);
            // The loop does not stop at a match, so when two mappings share an extension the last
            // one in extmapps is used.
            foreach (var mapping in extmapps)
            {
                if (extension.ToLower() == "." + mapping.Ext)
                {
                    extensionMapping = mapping;
                }
            }
            if (extensionMapping == null)
            {
                return false;
            }
            var applicationManager = ApplicationManager.GetInstance();
            var createdObject = extensionMapping.CreateObject(_fileName);
            var flag = false;
            if (createdObject == null)
            {
                return false;
            }
            if (createdObject is GraphicObject)
            {
                var graphicObject = (GraphicObject)createdObject;
                var drawObject = new DrawObject();
                drawObject.Name = applicationManager.DrawObjectManager.GetNewName(graphicObject.GetFavoriteName());
                drawObject.GraphicObject = graphicObject;
                flag = applicationManager.DrawObjectManager.AddDrawObject(drawObject);
                if (flag)
                {
                    applicationManager.ObjectsControl.RefreshObjectList();
                }
            }
            else if (createdObject is Table)
            {
                var table = (Table)createdObject;
                flag = applicationManager.TimeTableManager.AddTable(table);
                if (flag)
                {
                    applicationManager.ObjectsControl.RefreshObjectList();
                    applicationManager.PreviewManager.RefreshParameter();
                }
            }
            else if (createdObject is ExtMapSound)
            {
                var sound = (ExtMapSound)createdObject;
                flag = applicationManager.SoundManager.SetSoundFile(sound.Filename);
                if (flag)
                {
                    applicationManager.ObjectsControl.RefreshObjectList();
                    applicationManager.PreviewManager.RefreshParameter();
                }
            }
            else if (createdObject is ExtMapRSP)
            {
                var project = (ExtMapRSP)createdObject;
                // For a project the result comes from Load, and the whole application is refreshed
                // whether or not loading succeeded.
                flag = applicationManager.Load(project.Filename);
                applicationManager.Refresh();
            }
            // IsChanged is set for every successful kind, including a loaded project.
            if (flag)
            {
                ApplicationManager.GetInstance().IsChanged = true;
            }
            return flag;
        }

        /// <summary>
        /// Opens each name in turn and returns true when at least one opened; setting IsChanged is
        /// left to the single-file OpenFile.
        /// </summary>
        public static bool OpenFile(string[] _fileNames)
        {
            var result = false;
            foreach (var temporary in _fileNames)
            {
                if (OpenFile(temporary))
                {
                    result = true;
                }
            }
            return result;
        }
    }
}
