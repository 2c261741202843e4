/*
 * Graphic object that shows one image file. LoadImage keeps a private Bitmap copy and the path,
 * and ShowSettingDialog and Load both go through it. Save writes the path relative to the project.
 * The same Bitmap is returned for every time and shown in a PictureBox that is created on first
 * request and updated by LoadImage once it exists.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using RipSync.Managers;
using RipSync.Plugins.Bases;

namespace StandardPlugins
{
	/// <summary>
	/// 画像ファイルを表示する描画オブジェクト
	/// </summary>
	public class ImageObject : GraphicObject
	{
		private string fileName;
		private Image image;
		private PictureBox propertyControl;

		public ImageObject()
			: base("画像", "画像ファイル(PNG/JPEG/BMP/GIF)を表示します。")
		{
		}

		/// <summary>
		/// 画像ファイルを読み込む
		/// </summary>
		/// <returns>読み込めた場合はtrue</returns>
		public bool LoadImage(string _filename)
		{
			// Any exception from reading or decoding lands in the catch and leaves the previous
			// image and fileName untouched.
			try
			{
				// ファイルをロックしないように複製して持つ
				using (Image img = Image.FromFile(_filename))
				{
					image = new Bitmap(img);
				}
			}
			catch
			{
				RipSync.Logger.GetInstance().Write(RipSync.LogLevel.Error, "ImageObject", string.Format("画像が読み込めませんでした。 ({0})", _filename));
				return false;
			}
			fileName = _filename;
			if (propertyControl != null)
			{
				propertyControl.Image = image;
			}
			return true;
		}

		public override bool ShowSettingDialog()
		{
			using (OpenFileDialog ofd = new OpenFileDialog())
			{
				ofd.Filter = "画像ファイル(*.png;*.jpg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif|すべてのファイル(*.*)|*.*";
				// Opens on the current file, which is null before the first load. On cancel the
				// existing image is kept.
				ofd.FileName = fileName;
				if (ofd.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				return LoadImage(ofd.FileName);
			}
		}

		public override bool Save(XmlDocument _doc, XmlElement _elm)
		{
			XmlElement elm = _doc.CreateElement("FileName");
			// プロジェクトファイルからの相対パスで保存する
			elm.AppendChild(_doc.CreateTextNode(ApplicationManager.GetInstance().ToRelativePath(fileName)));
			_elm.AppendChild(elm);
			return true;
		}

		public override bool Load(XmlDocument _doc, XmlElement _elm)
		{
			// Only the first FileName element that has a child node is used. If none is found, the
			// object stays as it was and false is returned.
			foreach (XmlNode node in _elm.ChildNodes)
			{
				if (node.Name == "FileName" && node.HasChildNodes)
				{
					return LoadImage(ApplicationManager.GetInstance().ToFullPath(node.ChildNodes[0].Value));
				}
			}
			return false;
		}

		public override Size GetImageSize()
		{
			if (image == null)
			{
				// An object with no image loaded reports Size.Empty.
				return Size.Empty;
			}
			return image.Size;
		}

		public override Image GetImage(double _time)
		{
			return image;
		}

		public override string GetFavoriteName()
		{
			if (fileName == null)
			{
				return "画像";
			}
			return Path.GetFileNameWithoutExtension(fileName);
		}

		public override Control GetPropertyControl()
		{
			if (propertyControl == null)
			{
				propertyControl = new PictureBox();
				propertyControl.SizeMode = PictureBoxSizeMode.Zoom;
				propertyControl.Image = image;
			}
			return propertyControl;
		}
	}
}
