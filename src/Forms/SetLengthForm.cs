/*
 * Dialog for choosing automatic mode or an entered length. Callers set Auto, Optional and Length,
 * show it, and read them back after OK. Typing in the box switches to the entered mode, and
 * validation keeps that text a positive number.
 */
using System;
using System.Windows.Forms;

namespace RipSync.Forms
{
	public class SetLengthForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton radioButtonAuto;
		private System.Windows.Forms.RadioButton radioButtonOptional;
		private System.Windows.Forms.TextBox textBoxLength;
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
			this.radioButtonAuto = new System.Windows.Forms.RadioButton();
			this.radioButtonOptional = new System.Windows.Forms.RadioButton();
			this.textBoxLength = new System.Windows.Forms.TextBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// radioButtonAuto
			// 
			this.radioButtonAuto.AutoSize = true;
			this.radioButtonAuto.CausesValidation = false;
			this.radioButtonAuto.Checked = true;
			this.radioButtonAuto.Location = new System.Drawing.Point(12, 12);
			this.radioButtonAuto.Name = "radioButtonAuto";
			this.radioButtonAuto.Size = new System.Drawing.Size(71, 16);
			this.radioButtonAuto.TabIndex = 0;
			this.radioButtonAuto.TabStop = true;
			this.radioButtonAuto.Text = "自動設定";
			this.radioButtonAuto.UseVisualStyleBackColor = true;
			// 
			// radioButtonOptional
			// 
			this.radioButtonOptional.AutoSize = true;
			this.radioButtonOptional.Location = new System.Drawing.Point(12, 34);
			this.radioButtonOptional.Name = "radioButtonOptional";
			this.radioButtonOptional.Size = new System.Drawing.Size(71, 16);
			this.radioButtonOptional.TabIndex = 1;
			this.radioButtonOptional.TabStop = true;
			this.radioButtonOptional.Text = "任意設定";
			this.radioButtonOptional.UseVisualStyleBackColor = true;
			// 
			// textBoxLength
			// 
			this.textBoxLength.Location = new System.Drawing.Point(89, 34);
			this.textBoxLength.Name = "textBoxLength";
			this.textBoxLength.Size = new System.Drawing.Size(135, 19);
			this.textBoxLength.TabIndex = 2;
			this.textBoxLength.Text = "0.0";
			this.textBoxLength.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxLength_Validating);
			this.textBoxLength.TextChanged += new System.EventHandler(this.textBoxLength_TextChanged);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(68, 72);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 3;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.CausesValidation = false;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(149, 72);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// SetLengthForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(237, 107);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.textBoxLength);
			this.Controls.Add(this.radioButtonOptional);
			this.Controls.Add(this.radioButtonAuto);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "SetLengthForm";
			this.Text = "再生時間を設定する";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public SetLengthForm()
		{
			InitializeComponent();
		}

		public bool Auto
		{
			get
			{
				return radioButtonAuto.Checked;
			}
			set
			{
				radioButtonAuto.Checked = value;
			}
		}

		public bool Optional
		{
			get
			{
				return radioButtonOptional.Checked;
			}
			set
			{
				radioButtonOptional.Checked = value;
			}
		}

		public double Length
		{
			get
			{
				// Throws when the text is not a number; validation guards this only while the
				// entered mode is chosen.
				return Convert.ToDouble(textBoxLength.Text);
			}
			set
			{
				textBoxLength.Text = value.ToString();
			}
		}

		private void textBoxLength_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TextBox obj = (TextBox)sender;
			// The length is not used in the automatic mode.
			if (radioButtonAuto.Checked)
			{
				return;
			}
			try
			{
				double d = Convert.ToDouble(obj.Text);
				if (d <= 0)
				{
					throw new Exception();
				}
				// Writes the parsed value back, so "1.50" is shown as "1.5".
				obj.Text = d.ToString();
			}
			catch
			{
				MessageBox.Show("値が不正です。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				e.Cancel = true;
			}
		}

		private void textBoxLength_TextChanged(object sender, EventArgs e)
		{
			// The Visible check stops the Length setter, called before the dialog is shown, from
			// switching the mode.
			if(this.Visible)
			{
				this.radioButtonOptional.Checked = true;
			}
		}
	}
}
