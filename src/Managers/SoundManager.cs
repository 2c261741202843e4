/*
 * Loads one sound file through DirectX AudioVideoPlayback and plays it from a position given in
 * seconds. The remembered file name outlives the Audio object, so Play can rebuild the player
 * after it has been disposed. Save and Load keep that file name in an XML element as a relative
 * path and resolve it to a full path on reading.
 */
using System;
using System.Xml;
using Microsoft.DirectX.AudioVideoPlayback;

namespace RipSync.Managers
{
    public class SoundManager : IDisposable
    {
        /// <summary>
        /// Keeps the last requested name even when loading it failed, so a later Play retries the
        /// same file.
        /// </summary>
        string  soundFileName;

        #region サウンドファイル関連

        /// <summary>
        /// サウンドファイルをセットする
        /// </summary>
        /// <returns>読み込めた場合はtrue</returns>
        public bool SetSoundFile()
        {
            // Reloads the stored name; Play calls this to recreate the player when it is missing
            // or disposed.
            return SetSoundFile(soundFileName);
        }

        /// <summary>
        /// サウンドファイルをセットする
        /// </summary>
        /// <param name="_filename">サウンドファイル名</param>
        /// <returns>読み込めた場合はtrue</returns>
        public bool SetSoundFile(string _filename)
        {
            soundFileName = _filename;

            // The old player is released before any new load, so even a failed load leaves no
            // previous sound behind.
            if (audio != null) audio.Dispose();

            try
            {
                // A null or empty name clears the sound and still counts as success.
                if (_filename == null || _filename == "")
                {
                    audio = null;
                }
                else
                {
                    audio = new Audio(soundFileName);
                }
            }
            catch
            {
                // If the Audio constructor throws, audio still refers to the instance disposed
                // above; it is disposed again and set to null so nothing uses it.
                Logger.GetInstance().Write(LogLevel.Error, "SoundManager", String.Format("サウンドファイルが読み込めませんでした。 ({0})", soundFileName));
                if (audio != null) audio.Dispose();
                audio = null;
                return false;
            }

            return true;
        }

        #endregion

        #region サウンド再生関連

        private Audio audio;

        public void Play(double _time)
        {
            if (audio == null || audio.Disposed) SetSoundFile();
            if (audio != null)
            {
                // The seek is skipped while the sound is already playing, so calling Play again
                // keeps the current position instead of jumping.
                SetPosition(_time);
                audio.Play();
            }
        }

        public void Stop()
        {
            if (audio != null)
            {
                if (audio.Playing)
                {
                    audio.Stop();
                }
            }
        }

        public void SetPosition(double _time)
        {
            if (audio != null)
            {
                // Example: 2.5 seconds becomes 2.5 × 10,000,000 = 25,000,000 units for an absolute
                // seek.
                if (!audio.Playing)
                {
                    // 秒 -> 100ナノ秒
                    audio.SeekCurrentPosition(_time * 1000 * 1000 * 10, SeekPositionFlags.AbsolutePositioning);
                }
            }
        }

        #endregion

        #region コンフィグ
        /// <summary>
        /// Configを保存する
        /// </summary>
        /// <param name="_elm">ルート要素</param>
        /// <returns>成功の場合はtrue</returns>
        public bool Save(XmlDocument _doc, XmlElement _elm)
        {
            XmlElement elm;

            // サウンドファイル名
            elm = _doc.CreateElement("FileName");
            // The path goes through ToRelativePath on save and back through ToFullPath in Load.
            elm.AppendChild(_doc.CreateTextNode(ApplicationManager.GetInstance().ToRelativePath(soundFileName)));
            _elm.AppendChild(elm);

            return true;
        }

        /// <summary>
        /// Configを読み込む
        /// </summary>
        /// <param name="_elm">ルート要素</param>
        /// <returns>成功の場合はtrue</returns>
        public bool Load(XmlDocument _doc, XmlElement _elm)
        {
            // Clearing first means a document with no FileName element leaves no sound loaded; if
            // several FileName elements appear, the last one wins.
            SetSoundFile(null);

            foreach (XmlNode node in _elm.ChildNodes)
            {
                if (node is XmlComment) continue;
                if (node.Name == "FileName" && node.HasChildNodes)
                {
                    // The element's first child is taken as its text node holding the path.
                    soundFileName = ApplicationManager.GetInstance().ToFullPath(node.ChildNodes[0].Value);
                    SetSoundFile(soundFileName);
                }
            }
            return true;
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// サウンドファイル名
        /// </summary>
        public string SoundFileName { get { return soundFileName; } }

        /// <summary>
        /// サウンド名
        /// </summary>
        public string SoundName
        {
            get
            {
                if (soundFileName == null) return null;
                return System.IO.Path.GetFileNameWithoutExtension(soundFileName);
            }
        }

        /// <summary>
        /// 長さ
        /// </summary>
        public double Length
        {
            get
            {
                if (audio != null)
                {
                    // Duration in seconds, or 0 when no sound is loaded.
                    return audio.Duration;
                }
                return 0;
            }
        }

        #endregion


        public void Dispose()
        {
            if (audio != null)
            {
                audio.Dispose();
                audio = null;
            }
        }
    }
}
