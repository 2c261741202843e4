/*
 * Owns the bitmap the picture is rendered into, plus its size and background colour. Draw repaints
 * that same bitmap on each call from the timeline's units at the current time. ChangeSize replaces
 * the bitmap. Save and Load store size and colour as child XML elements.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;
using RipSync.TimeLines;

namespace RipSync.Managers
{
	public class CanvasManager
	{
		private Size size;
		private Image buffer;
		private Color backColor = Color.White;

		public CanvasManager()
		{
			Clear();
		}

		public void Clear()
		{
			ChangeSize(new Size(512, 384));
			this.backColor = Color.White;
		}

		public Image Draw()
		{
			// Buffer is null after an invalid size was set, so callers must handle a null frame.
			if (buffer == null)
			{
				return null;
			}
			using (Graphics g = Graphics.FromImage(buffer))
			{
				g.Clear(backColor);
				//画像描画
				foreach (TimeUnit unit in ApplicationManager.GetInstance().TimeLineManager.GetUnits())
				{
					if (unit.DrawObject.GraphicObject != null)
					{
						double time = ApplicationManager.GetInstance().TimeLineManager.Now;
						Image image = unit.DrawObject.GraphicObject.GetImage(time);
						if (image != null)
						{
							float alpha = 1.0f;
							float fadeSec = 0.7f;
							// With fadeSec 0.7, a unit drawn 0.35 after its start gets alpha 0.5.
							// Fade-in and fade-out multiply when both apply.
							if (unit.FadeIn && time - unit.Start < fadeSec)
							{
								alpha *= (float)(time - unit.Start) / fadeSec;
							}
							// An End of zero or less counts as open-ended, so no fade-out is
							// applied.
							if (unit.FadeOut && unit.End > 0 && unit.End - time < fadeSec)
							{
								alpha *= (float)(unit.End - time) / fadeSec;
							}
							if (alpha < 1.0f)
							{
								ImageAttributes ia = new ImageAttributes();
								ColorMatrix cm = new ColorMatrix();
								// Matrix33 scales the alpha channel, so the image is drawn partly
								// transparent over what is already painted.
								cm.Matrix33 = alpha;
								ia.SetColorMatrix(cm);
								g.DrawImage(image,
									new Rectangle(unit.Position.X, unit.Position.Y, (int)(image.Size.Width * unit.Scale), (int)(image.Height * unit.Scale)),
									0, 0, image.Size.Width, image.Size.Height, GraphicsUnit.Pixel, ia);
								ia.Dispose();
							}
							else
							{
								// Fully opaque images skip the attribute path but are scaled the
								// same way, so 200 px wide at Scale 1.5 draws 300 px.
								g.DrawImage(image, unit.Position.X, unit.Position.Y,
									(float)(image.Size.Width * unit.Scale), (float)(image.Height * unit.Scale));
							}
						}
					}
				}
			}
			// Returns the shared buffer itself, which ChangeSize later disposes, so callers should
			// not keep it across a resize.
			return buffer;
		}

		public void ChangeSize(Size _size)
		{
			// dispose if old buffer existed.
			if (buffer != null)
			{
				// The old buffer is disposed before the size check, so an invalid size leaves no
				// buffer while Size keeps its previous value.
				buffer.Dispose();
				buffer = null;
			}
			// return if paramater is not available.
			if (_size.Width <= 0 || _size.Height <= 0)
			{
				return;
			}
			// change size
			this.size = _size;
			buffer = new Bitmap(_size.Width, _size.Height);
		}

		public bool Save(XmlDocument _doc, XmlElement _elm)
		{
			XmlElement  elm = _doc.CreateElement("Width");
			elm.AppendChild(_doc.CreateTextNode(this.size.Width.ToString()));
			_elm.AppendChild(elm);

			elm = _doc.CreateElement("Height");
			elm.AppendChild(_doc.CreateTextNode(this.size.Height.ToString()));
			_elm.AppendChild(elm);

			elm = _doc.CreateElement("BackColor");
			elm.AppendChild(_doc.CreateTextNode(this.backColor.ToArgb().ToString()));
			_elm.AppendChild(elm);

			return true;
		}

		public bool Load(XmlDocument _doc, XmlElement _elm)
		{
			backColor = Color.White;
			int width = 0, height = 0;
			foreach (XmlNode node in _elm.ChildNodes)
			{
				if (node is XmlComment)
				{
					continue;
				}
				if (!node.HasChildNodes)
				{
					continue;
				}
				// Only the first child's value is read. Convert throws on non-numeric text, and
				// unknown element names are ignored.
				string value = node.ChildNodes[0].Value;
				switch (node.Name)
				{
					case "Width":
						width = Convert.ToInt32(value);
						break;
					case "Height":
						height = Convert.ToInt32(value);
						break;
					case "BackColor":
						backColor = Color.FromArgb(Convert.ToInt32(value));
						break;
				}
			}
			// A missing Width or Height stays zero, which ChangeSize rejects, leaving no buffer.
			if (width > 0 && height > 0)
			{
				ChangeSize(new Size(width, height));
			}
			else
			{
				ChangeSize(new Size(width, height));
			}
			return true;
		}

		public Size Size
		{
			get
			{
				return this.size;
			}
			set
			{
				ChangeSize(value);
			}
		}

		public Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
			}
		}

		public Image Buffer
		{
			get
			{
				return this.buffer;
			}
		}
	}
}
