namespace RipSync.Forms
{
	partial class CanvasSettingForm
	{
		private System.ComponentModel.IContainer components = null;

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
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxSize = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxHeight = new System.Windows.Forms.TextBox();
			this.textBoxWidth = new System.Windows.Forms.TextBox();
			this.groupBoxBackColor = new System.Windows.Forms.GroupBox();
			this.buttonColorBrowse = new System.Windows.Forms.Button();
			this.pictureBoxColor = new System.Windows.Forms.PictureBox();
			this.radioButtonSetTrans = new System.Windows.Forms.RadioButton();
			this.radioButtonSetColor = new System.Windows.Forms.RadioButton();
			this.colorDialog = new System.Windows.Forms.ColorDialog();
			this.groupBoxSize.SuspendLayout();
			this.groupBoxBackColor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColor)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(178, 97);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.CausesValidation = false;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(259, 97);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// groupBoxSize
			// 
			this.groupBoxSize.Controls.Add(this.label2);
			this.groupBoxSize.Controls.Add(this.label1);
			this.groupBoxSize.Controls.Add(this.textBoxHeight);
			this.groupBoxSize.Controls.Add(this.textBoxWidth);
			this.groupBoxSize.Location = new System.Drawing.Point(12, 12);
			this.groupBoxSize.Name = "groupBoxSize";
			this.groupBoxSize.Size = new System.Drawing.Size(109, 79);
			this.groupBoxSize.TabIndex = 2;
			this.groupBoxSize.TabStop = false;
			this.groupBoxSize.Text = "キャンバスサイズ";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 55);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(25, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "高さ";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 30);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "幅";
			// 
			// textBoxHeight
			// 
			this.textBoxHeight.Location = new System.Drawing.Point(34, 52);
			this.textBoxHeight.Name = "textBoxHeight";
			this.textBoxHeight.Size = new System.Drawing.Size(61, 19);
			this.textBoxHeight.TabIndex = 1;
			this.textBoxHeight.Text = "384";
			this.textBoxHeight.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxWidth_Validating);
			// 
			// textBoxWidth
			// 
			this.textBoxWidth.Location = new System.Drawing.Point(34, 27);
			this.textBoxWidth.Name = "textBoxWidth";
			this.textBoxWidth.Size = new System.Drawing.Size(61, 19);
			this.textBoxWidth.TabIndex = 0;
			this.textBoxWidth.Text = "512";
			this.textBoxWidth.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxWidth_Validating);
			// 
			// groupBoxBackColor
			// 
			this.groupBoxBackColor.Controls.Add(this.buttonColorBrowse);
			this.groupBoxBackColor.Controls.Add(this.pictureBoxColor);
			this.groupBoxBackColor.Controls.Add(this.radioButtonSetTrans);
			this.groupBoxBackColor.Controls.Add(this.radioButtonSetColor);
			this.groupBoxBackColor.Location = new System.Drawing.Point(127, 12);
			this.groupBoxBackColor.Name = "groupBoxBackColor";
			this.groupBoxBackColor.Size = new System.Drawing.Size(207, 79);
			this.groupBoxBackColor.TabIndex = 3;
			this.groupBoxBackColor.TabStop = false;
			this.groupBoxBackColor.Text = "背景色";
			// 
			// buttonColorBrowse
			// 
			this.buttonColorBrowse.Location = new System.Drawing.Point(140, 23);
			this.buttonColorBrowse.Name = "buttonColorBrowse";
			this.buttonColorBrowse.Size = new System.Drawing.Size(56, 23);
			this.buttonColorBrowse.TabIndex = 3;
			this.buttonColorBrowse.Text = "指定";
			this.buttonColorBrowse.UseVisualStyleBackColor = true;
			this.buttonColorBrowse.Click += new System.EventHandler(this.buttonColorBrowse_Click);
			// 
			// pictureBoxColor
			// 
			this.pictureBoxColor.BackColor = System.Drawing.Color.White;
			this.pictureBoxColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxColor.Location = new System.Drawing.Point(71, 23);
			this.pictureBoxColor.Name = "pictureBoxColor";
			this.pictureBoxColor.Size = new System.Drawing.Size(63, 23);
			this.pictureBoxColor.TabIndex = 2;
			this.pictureBoxColor.TabStop = false;
			// 
			// radioButtonSetTrans
			// 
			this.radioButtonSetTrans.AutoSize = true;
			this.radioButtonSetTrans.Location = new System.Drawing.Point(6, 51);
			this.radioButtonSetTrans.Name = "radioButtonSetTrans";
			this.radioButtonSetTrans.Size = new System.Drawing.Size(47, 16);
			this.radioButtonSetTrans.TabIndex = 1;
			this.radioButtonSetTrans.Text = "透過";
			this.radioButtonSetTrans.UseVisualStyleBackColor = true;
			// 
			// radioButtonSetColor
			// 
			this.radioButtonSetColor.AutoSize = true;
			this.radioButtonSetColor.Checked = true;
			this.radioButtonSetColor.Location = new System.Drawing.Point(6, 26);
			this.radioButtonSetColor.Name = "radioButtonSetColor";
			this.radioButtonSetColor.Size = new System.Drawing.Size(59, 16);
			this.radioButtonSetColor.TabIndex = 0;
			this.radioButtonSetColor.TabStop = true;
			this.radioButtonSetColor.Text = "指定色";
			this.radioButtonSetColor.UseVisualStyleBackColor = true;
			// 
			// CanvasSettingForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(344, 126);
			this.Controls.Add(this.groupBoxBackColor);
			this.Controls.Add(this.groupBoxSize);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "CanvasSettingForm";
			this.Text = "キャンバス設定";
			this.groupBoxSize.ResumeLayout(false);
			this.groupBoxSize.PerformLayout();
			this.groupBoxBackColor.ResumeLayout(false);
			this.groupBoxBackColor.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxColor)).EndInit();
			this.ResumeLayout(false);

		}

		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBoxSize;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxHeight;
		private System.Windows.Forms.TextBox textBoxWidth;
		private System.Windows.Forms.GroupBox groupBoxBackColor;
		private System.Windows.Forms.RadioButton radioButtonSetTrans;
		private System.Windows.Forms.RadioButton radioButtonSetColor;
		private System.Windows.Forms.Button buttonColorBrowse;
		private System.Windows.Forms.PictureBox pictureBoxColor;
		private System.Windows.Forms.ColorDialog colorDialog;
	}
}
