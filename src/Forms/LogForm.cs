/*
 * Shows the text held by the Logger singleton in a read-only box, above an OK button whose
 * DialogResult is OK. The text is copied only in the Shown handler, so output logged while the
 * window is open is not added.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using RipSync;

namespace RipSync.Forms
{
	/// <summary>
	/// Logクラスの説明です。
	/// </summary>
	public class LogForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panelBottomRight;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.RichTextBox richTextBoxLog;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panelBottomRight = new System.Windows.Forms.Panel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.richTextBoxLog = new System.Windows.Forms.RichTextBox();
			this.panelBottom.SuspendLayout();
			this.panelBottomRight.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.panelBottomRight);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 370);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(516, 35);
			this.panelBottom.TabIndex = 1;
			// 
			// panelBottomRight
			// 
			this.panelBottomRight.Controls.Add(this.buttonOK);
			this.panelBottomRight.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelBottomRight.Location = new System.Drawing.Point(429, 0);
			this.panelBottomRight.Name = "panelBottomRight";
			this.panelBottomRight.Size = new System.Drawing.Size(87, 35);
			this.panelBottomRight.TabIndex = 0;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(3, 3);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// richTextBoxLog
			// 
			this.richTextBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.richTextBoxLog.Location = new System.Drawing.Point(0, 0);
			this.richTextBoxLog.Name = "richTextBoxLog";
			this.richTextBoxLog.ReadOnly = true;
			this.richTextBoxLog.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
			this.richTextBoxLog.Size = new System.Drawing.Size(516, 370);
			this.richTextBoxLog.TabIndex = 3;
			this.richTextBoxLog.Text = "";
			// 
			// LogForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 12);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(516, 405);
			this.Controls.Add(this.richTextBoxLog);
			this.Controls.Add(this.panelBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "LogForm";
			this.Text = "ログ";
			this.Shown += new System.EventHandler(this.LogForm_Shown);
			this.panelBottom.ResumeLayout(false);
			this.panelBottomRight.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		public LogForm()
		{
			InitializeComponent();
		}

		private void LogForm_Shown(object sender, System.EventArgs e)
		{
			richTextBoxLog.Text = Logger.GetInstance().Log;
			// Moving the caret past the last character and then focusing the box brings the end of
			// the log into view.
			richTextBoxLog.SelectionStart = richTextBoxLog.Text.Length;
			richTextBoxLog.Focus();
		}
	}
}
