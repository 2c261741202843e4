/*
 * Lets the user edit one DrawObject given to the constructor: its name through a text box, and its
 * GraphicObject through a settings button and a type-change button that opens
 * SelectGraphicObjectForm. A type change is written into the DrawObject at once. The name only
 * reaches DrawObjectManager when OK is clicked, so closing the window another way drops a name
 * edit but keeps a type change already made.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RipSync.Draws;
using RipSync.Managers;

namespace RipSync.Forms
{
    internal class EditDrawObjectForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private TextBox textBoxName;
        private Label label2;
        private TextBox textBoxType;
        private Button buttonSetting;
        private Button buttonTypeChange;
        private Button buttonOK;
        /// <summary>
        /// Set in the constructor before the controls are built, and read by all three click
        /// handlers.
        /// </summary>
        private DrawObject drawObject;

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
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxType = new System.Windows.Forms.TextBox();
            this.buttonSetting = new System.Windows.Forms.Button();
            this.buttonTypeChange = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "名前";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(47, 9);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(273, 19);
            this.textBoxName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "種類";
            // 
            // textBoxType
            // 
            this.textBoxType.Location = new System.Drawing.Point(47, 37);
            this.textBoxType.Name = "textBoxType";
            this.textBoxType.ReadOnly = true;
            this.textBoxType.Size = new System.Drawing.Size(103, 19);
            this.textBoxType.TabIndex = 3;
            // 
            // buttonSetting
            // 
            this.buttonSetting.Location = new System.Drawing.Point(156, 35);
            this.buttonSetting.Name = "buttonSetting";
            this.buttonSetting.Size = new System.Drawing.Size(79, 21);
            this.buttonSetting.TabIndex = 4;
            this.buttonSetting.Text = "設定";
            this.buttonSetting.UseVisualStyleBackColor = true;
            this.buttonSetting.Click += new System.EventHandler(this.buttonSetting_Click);
            // 
            // buttonTypeChange
            // 
            this.buttonTypeChange.Location = new System.Drawing.Point(241, 35);
            this.buttonTypeChange.Name = "buttonTypeChange";
            this.buttonTypeChange.Size = new System.Drawing.Size(79, 21);
            this.buttonTypeChange.TabIndex = 5;
            this.buttonTypeChange.Text = "種類を変更する";
            this.buttonTypeChange.UseVisualStyleBackColor = true;
            this.buttonTypeChange.Click += new System.EventHandler(this.buttonTypeChange_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(241, 71);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(79, 23);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // EditDrawObjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 106);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonTypeChange);
            this.Controls.Add(this.buttonSetting);
            this.Controls.Add(this.textBoxType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "EditDrawObjectForm";
            this.Text = "描画オブジェクト";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public EditDrawObjectForm(DrawObject _drawObject)
        {
            this.drawObject = _drawObject;
            InitializeComponent();

            textBoxName.Text = drawObject.Name;
            // A DrawObject without a GraphicObject leaves the type box empty, and the settings
            // button then does nothing.
            if (drawObject.GraphicObject != null)
            {
                textBoxType.Text = drawObject.GraphicObject.Name;
            }
        }

        private void buttonSetting_Click(object sender, EventArgs e)
        {
            if (drawObject.GraphicObject != null)
            {
                // The bool result of the settings dialog is ignored here, unlike in
                // SelectGraphicObjectForm.
                drawObject.GraphicObject.ShowSettingDialog();
            }
        }

        private void buttonTypeChange_Click(object sender, EventArgs e)
        {
            using (SelectGraphicObjectForm sgof = new SelectGraphicObjectForm())
            {
                // Cancelling, or confirming with nothing accepted, leaves the current
                // GraphicObject untouched.
                if (sgof.ShowDialog() != DialogResult.OK || sgof.GraphicObject == null)
                {
                    return;
                }
                // Applied immediately, not deferred to OK.
                drawObject.GraphicObject = sgof.GraphicObject;
                textBoxType.Text = drawObject.GraphicObject.Name;
            }
        }

        /// <summary>
        /// Only a changed name is sent to ChangeDrawObjectName. If that returns false the message
        /// is shown, and the OK button's DialogResult still closes the dialog with OK.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            //テキストボックスに名前を反映する
            if (textBoxName.Text != drawObject.Name &&
                !ApplicationManager.GetInstance().DrawObjectManager.ChangeDrawObjectName(drawObject, textBoxName.Text))
            {
                MessageBox.Show("名前を変更できません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


    }
}
