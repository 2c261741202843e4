/*
 * Holds the application-wide state: the project file path, the unsaved-changes flag, the global
 * Configuration, and lazily created forms and managers that other code reaches through
 * GetInstance(). A project file is an XML document with a Settings root. Each manager writes its
 * own section in a fixed order, and on reading the sections are dispatched by element name. New
 * and Load both pass through ClearCheck first, which may prompt to save unsaved work. Save and
 * Load record the project path, which ToRelativePath and ToFullPath use as the base for converting
 * stored file paths. The global configuration is stored separately as XmlSerializer output in a
 * Configurations folder beside the executable.
 */
using System;
using System.Windows.Forms;
using RipSync.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Web;
using System.Web.Util;
using RipSync.Configs;

namespace RipSync.Managers
{
    /// <summary>
    /// アプリケーション全体を管理する周辺操作
    /// </summary>
    public class ApplicationManager
    {

        /// <summary>
        /// Created on the first GetInstance call; the private constructor prevents other instances.
        /// </summary>
        private static ApplicationManager instance;

        /// <summary>
        /// Project file path, null until a Save, a Load or the save dialog in ClearCheck sets it,
        /// and cleared again by New. Path conversion resolves against it.
        /// </summary>
        private string filename;
        /// <summary>
        /// Cleared by New, Save and Load; set through IsChanged by other code.
        /// </summary>
        private bool isChanged;

        /// <summary>
        /// Defaults until LoadConfig assigns a deserialized object.
        /// </summary>
        private Configuration config = new Configuration();

        //フォーム
        private MainForm mainForm;
        /// <summary>
        /// Form fields are recreated by their properties whenever the current one is missing or
        /// disposed.
        /// </summary>
        private EditControl editControl;
        private EditControlForm editControlForm;
        private ObjectsControl objectsControl;
        private ObjectsControlForm objectsControlForm;
        private ViewControl viewControl;
        
        //マネージャ
        private TimeTableManager timeTableManager;
        /// <summary>
        /// Manager fields are created on first access and kept for the singleton's lifetime; New
        /// empties their contents instead of replacing them.
        /// </summary>
        private DrawObjectManager drawObjectManager;
        private SoundManager soundManager;
        private TimeLineManager timeLineManager;
        private CanvasManager canvasManager;
        private PreviewManager previewManager;

        /// <summary>
        /// アプリケーションマネージャを取得します。
        /// </summary>
        /// <returns></returns>
        public static ApplicationManager GetInstance()
        {
            if (instance == null)
            {
                instance = new ApplicationManager();
            }
            return instance;
        }

        private ApplicationManager()
        {
        }

        public void Run()
        {
            // Blocks in the message loop until the main form closes; reading MainForm creates the
            // form if needed.
            Application.Run(MainForm);
        }
        
        public void Refresh()
        {
            // Reading these properties creates the controls or manager if they do not exist yet.
            // The preview parameters are refreshed before the preview is redrawn.
            this.ObjectsControl.Refresh();
            this.EditControl.Refresh();
            this.PreviewManager.RefreshParameter();
            this.PreviewManager.RefreshDraw();
        }

        public static string GetDefaultConfigFileName()
        {
            // Gives for example <startup folder>\Configurations\global.config. The folder is
            // created on demand so that SaveConfig's StreamWriter has a directory to write into.
            string basePath = Application.StartupPath;
            string configPath = Path.Combine(basePath, "Configurations");
            if (!Directory.Exists(configPath))
            {
                Directory.CreateDirectory(configPath);
            }

            return Path.Combine(configPath, "global.config");
        }

        public bool SaveConfig()
        {
            return SaveConfig(GetDefaultConfigFileName());
        }

        public bool SaveConfig(string _filename)
        {
            // Overwrites the file. Errors from writing or serializing are not caught here, so true
            // is returned only after a successful write.
            using (TextWriter writer = new StreamWriter(_filename))
            {
                XmlSerializer xmls = new XmlSerializer(typeof(Configuration));
                xmls.Serialize(writer, config);
            }
            return true;
        }

        public bool LoadConfig()
        {
            string file = GetDefaultConfigFileName();
            // With no file yet, defaults replace the current configuration and the call counts as
            // a success.
            if (File.Exists(file))
            {
                return LoadConfig(file);
            }
            else
            {
                config = new Configuration();
                return true;
            }
        }

        public bool LoadConfig(string _filename)
        {
            using (TextReader reader = new StreamReader(_filename))
            {
                XmlSerializer xmls = new XmlSerializer(typeof(Configuration));
                // config is replaced only after deserialization succeeds. Read or parse errors
                // propagate to the caller and leave the old configuration.
                config = (Configuration)xmls.Deserialize(reader);
            }
            return true;
        }

        public Configuration Configuration
        {
            get { return this.config; }
        }

        /// <summary>
        /// 編集中の設定で変更がされているかどうかを確認し、変更されていれば
        /// ダイアログで保存するかどうかを確認する。
        /// 保存する場合は保存ダイアログを表示し、保存ファイルを決定する。
        /// </summary>
        /// <returns>保存したかキャンセルでないならtrue</returns>
        public bool ClearCheck()
        {
            // With no unsaved changes the user is not asked anything, and the result is true.
            if (isChanged)
            {
                DialogResult dr = MessageBox.Show("設定が変更されています\n" +
                    "設定を保存しますか？", "質問", MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);
                //キャンセルならfalse
                if (dr == DialogResult.Cancel)
                {
                    return false;
                }
                else if (dr == DialogResult.No)
                {
                    //保存しないならtrue
                    return true;
                }
                //キャンセルでないなら、保存ファイル名が設定されていないなら、
                if (filename == null || filename == "")
                {
                    //保存ダイアログを表示して決定
                    SaveFileDialog sfd = new SaveFileDialog();
                    sfd.Filter = "RSPファイル(*rsp)|*.rsp|すべてのファイル(*.*)|*.*";
                    // Dismissing the save dialog is treated like Cancel, so the caller aborts.
                    if (sfd.ShowDialog() != DialogResult.OK)
                    {
                        return false;
                    }
                    // Stored before saving, so the project keeps this path even if Save fails.
                    filename = sfd.FileName;
                }
                
                //保存処理を行う
                return Save(filename);
            }
            return true;
        }

        public bool New()
        {
            // The reset runs only when ClearCheck allows it, but the method returns true in both
            // cases.
            if (ClearCheck())
            {
                // FileName stays null afterwards until the next Save, so the next ClearCheck save
                // asks for a file again.
                filename = null;
                DrawObjectManager.Clear();
                SoundManager.SetSoundFile(null);
                TimeTableManager.Clear();
                TimeLineManager.TimeLine.Clear();
                CanvasManager.Clear();
                PreviewManager.Clear();
                Refresh();
                // Cleared last, after the managers are emptied and the UI is refreshed.
                IsChanged = false;
            }

            return true;
        }

        public bool Save(string _filename)
        {
            Logger.GetInstance().Write(LogLevel.Info, "AppManager", "設定を保存します。");
            // Set before the try, so FileName already points to the target while the managers
            // write, and it stays set even if the save fails.
            this.filename = _filename;
            try
            {
                //XMLファイルの作成
                XmlDocument doc = new XmlDocument();
                // Load does not check this name; it takes the first element of the document as the
                // root.
                XmlElement root = doc.CreateElement("Settings");
                doc.AppendChild(root);
                XmlElement elm;

                //ビューを保存する
                elm = doc.CreateElement("View");
                root.AppendChild(elm);
                // Sections are written in the order View, Canvas, Sound, TimeTable, DrawObject,
                // TimeLine. Load applies them in whatever order the file lists them.
                PreviewManager.Save(doc, elm);

                //キャンバスを保存する
                elm = doc.CreateElement("Canvas");
                root.AppendChild(elm);
                CanvasManager.Save(doc, elm);

                //サウンドを保存する
                elm = doc.CreateElement("Sound");
                root.AppendChild(elm);
                SoundManager.Save(doc, elm);

                //タイムテーブルを保存する
                elm = doc.CreateElement("TimeTable");
                root.AppendChild(elm);
                TimeTableManager.Save(doc, elm);

                //描画オブジェクトを保存する
                elm = doc.CreateElement("DrawObject");
                root.AppendChild(elm);
                DrawObjectManager.Save(doc, elm);

                //シートを保存する
                elm = doc.CreateElement("TimeLine");
                root.AppendChild(elm);
                TimeLineManager.Save(doc, elm);

                //XML形式でファイルに保存する
                doc.Save(_filename);
                IsChanged = false;
                return true;
            }
            catch (Exception ex)
            {
                //保存に失敗した場合
                Logger.GetInstance().ErrorWrite("AppManager", ex);
                // Any exception is logged and shown, false is returned, and IsChanged keeps its
                // previous value.
                MessageBox.Show("保存に失敗しました。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public bool Load(string _filename)
        {
            // Declining here returns before the filename or any manager is touched.
            if (!ClearCheck())
            {
                return false;
            }

            Logger.GetInstance().Write(LogLevel.Info, "AppManager", "設定を読み込みます。");
            this.filename = _filename;
            try
            {
                //XMLファイルの読み込み
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                doc.XmlResolver = null;
                doc.Load(_filename);

                //設定の読みだし
                if (!doc.HasChildNodes)
                {
                    throw new Exception("ファイル形式が不正です。");
                }

                XmlElement root = null;
                
                // The first element child is taken as the root, which skips an XML declaration or
                // leading comments.
                foreach (XmlNode node in doc.ChildNodes)
                {
                    if (node is XmlElement)
                    {
                        root = (XmlElement)node;
                        break;
                    }
                }

                if (root == null)
                {
                    throw new Exception("ファイル形式が不正です。");
                }

                // Comments are skipped and unknown element names are ignored. A section appearing
                // twice is loaded twice, in file order.
                foreach (XmlNode node in root.ChildNodes)
                {
                    if (node is XmlComment)
                    {
                        continue;
                    }
                    switch (node.Name)
                    {
                        case "View":
                            PreviewManager.Load(doc, (XmlElement)node);
                            break;

                        case "Canvas":
                            CanvasManager.Load(doc, (XmlElement)node);
                            break;

                        case "Sound":
                            SoundManager.Load(doc, (XmlElement)node);
                            break;

                        case "TimeTable":
                            TimeTableManager.Load(doc, (XmlElement)node);
                            break;

                        case "DrawObject":
                            DrawObjectManager.Load(doc, (XmlElement)node);
                            break;

                        case "TimeLine":
                            TimeLineManager.Load(doc, (XmlElement)node);
                            break;
                    }
                }

                this.isChanged = false;

                return true;
            }
            catch (Exception ex)
            {
                //読み込みに失敗した場合
                Logger.GetInstance().ErrorWrite("AppManager", ex);
                // On failure, sections that loaded before the error stay applied, FileName already
                // holds the new path, and false is returned.
                MessageBox.Show("読み込みに失敗しました。",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public string ToFullPath(string _path)
        {
            if (_path == null || _path == "")
            {
                return _path;
            }
            try
            {
                // Decoded because ToRelativePath stores MakeRelativeUri output, which escapes
                // characters such as spaces as %20. For example, with C:\proj\x.rsp,
                // "snd/a%20b.wav" becomes C:\proj\snd\a b.wav. A plus sign is kept as it is.
                string pt = Uri.UnescapeDataString(_path);
                // An absolute path such as C:\a.wav cannot form a relative Uri and throws
                // UriFormatException, so the catch returns it unchanged. Only relative paths reach
                // the resolution below.
                Uri u = new Uri(pt, UriKind.Relative);
                if (!u.IsAbsoluteUri)
                {
                    // The base is the project file itself, so resolving a relative Uri replaces
                    // its file name and keeps its folder.
                    Uri bu = new Uri(filename);
                    u = new Uri(bu, u);
                }
                //ローカルパスで返す
                return u.LocalPath;
            }
            catch (UriFormatException)
            {
                //うまくいかなかった場合。
                return _path;
            }
        }

        /// <summary>
        /// Only files in or below the project folder become relative. For example, with
        /// C:\proj\x.rsp, C:\proj\snd\a.wav gives "snd/a.wav", while C:\other\a.wav needs "../" and
        /// stays absolute, as does D:\a.wav, for which MakeRelativeUri gives an absolute URI.
        /// </summary>
        public string ToRelativePath(string _path)
        {
            if (_path == null || _path == "")
            {
                return _path;
            }
            try
            {
                // Both sides must be absolute. A relative input such as "a.wav" throws
                // UriFormatException here and is returned unchanged.
                Uri u = new Uri(_path);
                Uri bu = new Uri(filename);
                // Relative to the project file's folder, with forward slashes.
                Uri ru = bu.MakeRelativeUri(u);
                string pt = ru.ToString();
                //上位フォルダを含む場合は元のパスを返す
                if (pt.Contains("../") || ru.IsAbsoluteUri)
                {
                    return _path;
                }
                else
                {
                    return pt;
                }

            }
            catch (UriFormatException)
            {
                //うまくいかなかった場合。
                return _path;
            }
        }

        /// <summary>
        /// Null for a project that has never been saved or loaded.
        /// </summary>
        public string FileName
        {
            get { return this.filename; }
        }

        /// <summary>
        /// A plain flag with no notification; ClearCheck reads it to decide whether to prompt.
        /// </summary>
        public bool IsChanged
        {
            get
            {
                return isChanged;
            }
            set
            {
                isChanged = value;
            }
        }

        //フォーム系

        internal MainForm MainForm
        {
            get
            {
                // A closed form is disposed, so the next read returns a new instance without the
                // old one's state; the same holds for each form property below.
                if (mainForm == null || mainForm.IsDisposed)
                {
                    mainForm = new MainForm();
                }
                return mainForm;
            }
        }

        internal EditControl EditControl
        {
            get
            {
                if (editControl == null || editControl.IsDisposed)
                {
                    editControl = new EditControl();
                }
                return editControl;
            }
        }
        internal EditControlForm EditControlForm
        {
            get
            {
                if (editControlForm == null || editControlForm.IsDisposed)
                {
                    editControlForm = new EditControlForm();
                }
                return editControlForm;
            }
        }

        internal ObjectsControl ObjectsControl
        {
            get
            {
                if (objectsControl == null || objectsControl.IsDisposed)
                {
                    objectsControl = new ObjectsControl();
                }
                return objectsControl;
            }
        }

        internal ObjectsControlForm ObjectsControlForm
        {
            get
            {
                if (objectsControlForm == null || objectsControlForm.IsDisposed)
                {
                    objectsControlForm = new ObjectsControlForm();
                }
                return objectsControlForm;
            }
        }

        internal ViewControl ViewControl
        {
            get
            {
                if (viewControl == null || viewControl.IsDisposed)
                {
                    viewControl = new ViewControl();
                }
                return viewControl;
            }
        }

        //マネージャ系

        public TimeTableManager TimeTableManager
        {
            get
            {
                // Created once and never replaced, as with each manager property below.
                if (timeTableManager == null)
                {
                    timeTableManager = new TimeTableManager();
                }
                return timeTableManager;
            }
        }

        public DrawObjectManager DrawObjectManager
        {
            get
            {
                if (drawObjectManager == null)
                {
                    drawObjectManager = new DrawObjectManager();
                }
                return drawObjectManager;
            }
        }

        public SoundManager SoundManager
        {
            get
            {
                if (soundManager == null)
                {
                    soundManager = new SoundManager();
                }
                return soundManager;
            }
        }

        public TimeLineManager TimeLineManager
        {
            get
            {
                if (timeLineManager == null)
                {
                    timeLineManager = new TimeLineManager();
                }
                return timeLineManager;
            }
        }

        public CanvasManager CanvasManager
        {
            get
            {
                if (canvasManager == null)
                {
                    canvasManager = new CanvasManager();
                }
                return canvasManager;
            }
        }

        public PreviewManager PreviewManager
        {
            get
            {
                if (previewManager == null)
                {
                    previewManager = new PreviewManager();
                }
                return previewManager;
            }
        }
    }
}
