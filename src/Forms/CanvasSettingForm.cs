/*
 * Dialog that edits canvas width, height and background colour; callers set CanvasSize and
 * CanvasBackColor, show the dialog, then read both back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace RipSync.Forms
{
	public partial class CanvasSettingForm : Form
	{
		public CanvasSettingForm()
		{
			InitializeComponent();
		}

		private void buttonColorBrowse_Click(object sender, EventArgs e)
		{
			colorDialog.Color = pictureBoxColor.BackColor;

			if(colorDialog.ShowDialog() == DialogResult.OK)
			{
				pictureBoxColor.BackColor = colorDialog.Color;
			}
		}

		public Size CanvasSize
		{
			set
			{
				textBoxWidth.Text = value.Width.ToString();
				textBoxHeight.Text = value.Height.ToString();
			}

			get { return new Size(Convert.ToInt32(textBoxWidth.Text), Convert.ToInt32(textBoxHeight.Text)); }
		}

		/// <summary>
		/// Any colour with alpha 0 selects the transparent option and leaves the swatch as it was;
		/// the getter reports Color.Transparent whenever that option is checked.
		/// </summary>
		public Color CanvasBackColor
		{
			set
			{
				if (value.A == 0)
				{
					radioButtonSetTrans.Checked = true;
				}
				else
				{
					radioButtonSetColor.Checked = true;
					pictureBoxColor.BackColor = value;
				}
			}

			get
			{
				if (radioButtonSetTrans.Checked)
				{
					return Color.Transparent;
				}

				return pictureBoxColor.BackColor;
			}
		}

		/// <summary>
		/// Shared by both size boxes. Focus stays in the box until its text parses as an int
		/// greater than zero, and the text is then rewritten from the parsed value, so the
		/// CanvasSize getter can convert it without failing.
		/// </summary>
		private void textBoxWidth_Validating(object sender, CancelEventArgs e)
		{
			TextBox textBox = (TextBox)sender;

			try
			{
				int i = Convert.ToInt32(textBox.Text);

				if (i <= 0)
				{
					throw new Exception();
				}

				textBox.Text = i.ToString();
			}
			catch
			{
				MessageBox.Show("値が不正です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				e.Cancel = true;
				return;
			}
		}
	}
}
