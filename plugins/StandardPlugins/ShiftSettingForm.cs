/*
 * Dialog with one text box for the shift in seconds. The Shift setter writes both Text and Tag,
 * and validation keeps Tag as the last good number so that bad input can be rolled back to it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace StandardPlugins
{
	/// <summary>
	/// 「時間をずらす」の設定ダイアログ
	/// </summary>
	internal class ShiftSettingForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxShift;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxShift = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "ずらす秒数";
			// 
			// textBoxShift
			// 
			this.textBoxShift.Location = new System.Drawing.Point(95, 12);
			this.textBoxShift.Name = "textBoxShift";
			this.textBoxShift.Size = new System.Drawing.Size(136, 19);
			this.textBoxShift.TabIndex = 1;
			this.textBoxShift.Text = "0";
			this.textBoxShift.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxShift_Validating);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(75, 45);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 2;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(156, 45);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// ShiftSettingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(243, 80);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxShift);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "ShiftSettingForm";
			this.Text = "時間をずらす";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public ShiftSettingForm()
		{
			InitializeComponent();
		}

		private void textBoxShift_Validating(object sender, CancelEventArgs e)
		{
			try
			{
				// Parses with the current culture, unlike the invariant format the plugin uses for
				// its config file.
				double num = Convert.ToDouble(this.textBoxShift.Text);
				this.textBoxShift.Text = num.ToString();
				this.textBoxShift.Tag = num;
			}
			catch
			{
				MessageBox.Show("数値が不正な形式です", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				try
				{
					// Tag holds the last valid double. If Tag is unset, the cast throws and the
					// text falls back to "0".
					this.textBoxShift.Text = ((double)this.textBoxShift.Tag).ToString();
				}
				catch
				{
					this.textBoxShift.Text = "0";
				}
			}
		}

		/// <summary>ずらす秒数</summary>
		public double Shift
		{
			get
			{
				return Convert.ToDouble(this.textBoxShift.Text);
			}
			set
			{
				this.textBoxShift.Text = value.ToString();
				this.textBoxShift.Tag = value;
			}
		}
	}
}
