/*
 * A dialog for picking a draw object and the settings of one timeline unit: Z index, start and end
 * times, position, scale and fade flags. The constructor fills the combo box from the
 * application's draw object manager, and the OK button is enabled only while an item is selected.
 * Each text box checks its own input when it loses focus and keeps the last good value in its Tag.
 * Callers read and write the choices through the public properties, which convert the control
 * contents on every access.
 */
namespace RipSync.Forms
{
    using RipSync.Draws;
    using RipSync.Managers;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AddEditTimeUnitForm : Form
    {
        private Button buttonCancel;
        private Button buttonOK;
        private CheckBox checkBoxFadeIn;
        private CheckBox checkBoxFadeOut;
        private ComboBox comboBoxDrawObjects;
        private IContainer components;
        private GroupBox groupBoxDrawObjects;
        private GroupBox groupBoxEffect;
        private GroupBox groupBoxEnd;
        private GroupBox groupBoxPosSize;
        private GroupBox groupBoxStart;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private NumericUpDown numericUpDownZ;
        private RadioButton radioButtonEndLast;
        private RadioButton radioButtonEndNow;
        private RadioButton radioButtonEndSet;
        private RadioButton radioButtonStartFirst;
        private RadioButton radioButtonStartNow;
        private RadioButton radioButtonStartSet;
        private TextBox textBoxEnd;
        private TextBox textBoxPosX;
        private TextBox textBoxPosY;
        private TextBox textBoxScale;
        private TextBox textBoxStart;

        /// <summary>
        /// The combo box lists the items of DrawObjectManager.Draws. Setting SelectedIndex to 0
        /// raises SelectedIndexChanged, and that handler is what turns on buttonOK, which starts
        /// out disabled.
        /// </summary>
        public AddEditTimeUnitForm()
        {
            this.InitializeComponent();
            foreach (DrawObject obj2 in ApplicationManager.GetInstance().DrawObjectManager.Draws)
            {
                this.comboBoxDrawObjects.Items.Add(obj2);
            }
            // With no draw objects nothing is selected, so OK stays disabled and only Cancel can
            // close the dialog.
            if (this.comboBoxDrawObjects.Items.Count != 0)
            {
                this.comboBoxDrawObjects.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Setting DrawObject to null clears the selection, which disables OK again through this
        /// handler.
        /// </summary>
        private void comboBoxDrawObjects_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.buttonOK.Enabled = this.comboBoxDrawObjects.SelectedItem != null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. Radio buttons are grouped by their parent group box, so each of the
        /// start and end boxes holds three mutually exclusive choices. The OK and Cancel buttons
        /// close a modal dialog through their DialogResult. The Z value is built from decimal bits
        /// {10,0,0,0}, which is 10.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxStart = new GroupBox();
            this.radioButtonStartSet = new RadioButton();
            this.radioButtonStartFirst = new RadioButton();
            this.textBoxStart = new TextBox();
            this.groupBoxEnd = new GroupBox();
            this.textBoxEnd = new TextBox();
            this.radioButtonEndSet = new RadioButton();
            this.radioButtonEndLast = new RadioButton();
            this.groupBoxPosSize = new GroupBox();
            this.label5 = new Label();
            this.label4 = new Label();
            this.textBoxScale = new TextBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.textBoxPosY = new TextBox();
            this.textBoxPosX = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.groupBoxDrawObjects = new GroupBox();
            this.numericUpDownZ = new NumericUpDown();
            this.label7 = new Label();
            this.label6 = new Label();
            this.comboBoxDrawObjects = new ComboBox();
            this.groupBoxEffect = new GroupBox();
            this.checkBoxFadeOut = new CheckBox();
            this.checkBoxFadeIn = new CheckBox();
            this.radioButtonStartNow = new RadioButton();
            this.radioButtonEndNow = new RadioButton();
            this.groupBoxStart.SuspendLayout();
            this.groupBoxEnd.SuspendLayout();
            this.groupBoxPosSize.SuspendLayout();
            this.groupBoxDrawObjects.SuspendLayout();
            this.numericUpDownZ.BeginInit();
            this.groupBoxEffect.SuspendLayout();
            base.SuspendLayout();
            this.groupBoxStart.Controls.Add(this.radioButtonStartNow);
            this.groupBoxStart.Controls.Add(this.radioButtonStartSet);
            this.groupBoxStart.Controls.Add(this.radioButtonStartFirst);
            this.groupBoxStart.Controls.Add(this.textBoxStart);
            this.groupBoxStart.Location = new Point(12, 0x6c);
            this.groupBoxStart.Name = "groupBoxStart";
            this.groupBoxStart.Size = new Size(0x77, 0x71);
            this.groupBoxStart.TabIndex = 1;
            this.groupBoxStart.TabStop = false;
            this.groupBoxStart.Text = "開始";
            this.radioButtonStartSet.AutoSize = true;
            this.radioButtonStartSet.Location = new Point(6, 0x3e);
            this.radioButtonStartSet.Name = "radioButtonStartSet";
            this.radioButtonStartSet.Size = new Size(0x2f, 0x10);
            this.radioButtonStartSet.TabIndex = 2;
            this.radioButtonStartSet.Text = "指定";
            this.radioButtonStartSet.UseVisualStyleBackColor = true;
            this.radioButtonStartFirst.AutoSize = true;
            this.radioButtonStartFirst.Checked = true;
            this.radioButtonStartFirst.Location = new Point(6, 0x12);
            this.radioButtonStartFirst.Name = "radioButtonStartFirst";
            this.radioButtonStartFirst.Size = new Size(0x41, 0x10);
            this.radioButtonStartFirst.TabIndex = 0;
            this.radioButtonStartFirst.TabStop = true;
            this.radioButtonStartFirst.Text = "最初から";
            this.radioButtonStartFirst.UseVisualStyleBackColor = true;
            this.textBoxStart.Location = new Point(6, 0x54);
            this.textBoxStart.Name = "textBoxStart";
            this.textBoxStart.Size = new Size(0x6b, 0x13);
            this.textBoxStart.TabIndex = 3;
            this.textBoxStart.Text = "0.0";
            this.textBoxStart.Validating += new CancelEventHandler(this.textBoxStart_Validating);
            this.textBoxStart.TextChanged += new EventHandler(this.textBoxStart_TextChanged);
            this.groupBoxEnd.Controls.Add(this.radioButtonEndNow);
            this.groupBoxEnd.Controls.Add(this.textBoxEnd);
            this.groupBoxEnd.Controls.Add(this.radioButtonEndSet);
            this.groupBoxEnd.Controls.Add(this.radioButtonEndLast);
            this.groupBoxEnd.Location = new Point(0x89, 0x6c);
            this.groupBoxEnd.Name = "groupBoxEnd";
            this.groupBoxEnd.Size = new Size(0x77, 0x71);
            this.groupBoxEnd.TabIndex = 2;
            this.groupBoxEnd.TabStop = false;
            this.groupBoxEnd.Text = "終了";
            this.textBoxEnd.Location = new Point(6, 0x54);
            this.textBoxEnd.Name = "textBoxEnd";
            this.textBoxEnd.Size = new Size(0x6b, 0x13);
            this.textBoxEnd.TabIndex = 3;
            this.textBoxEnd.Text = "0.0";
            this.textBoxEnd.Validating += new CancelEventHandler(this.textBoxEnd_Validating);
            this.textBoxEnd.TextChanged += new EventHandler(this.textBoxEnd_TextChanged);
            this.radioButtonEndSet.AutoSize = true;
            this.radioButtonEndSet.Location = new Point(6, 0x3e);
            this.radioButtonEndSet.Name = "radioButtonEndSet";
            this.radioButtonEndSet.Size = new Size(0x2f, 0x10);
            this.radioButtonEndSet.TabIndex = 2;
            this.radioButtonEndSet.Text = "指定";
            this.radioButtonEndSet.UseVisualStyleBackColor = true;
            this.radioButtonEndLast.AutoSize = true;
            this.radioButtonEndLast.Checked = true;
            this.radioButtonEndLast.Location = new Point(6, 0x12);
            this.radioButtonEndLast.Name = "radioButtonEndLast";
            this.radioButtonEndLast.Size = new Size(0x42, 0x10);
            this.radioButtonEndLast.TabIndex = 0;
            this.radioButtonEndLast.TabStop = true;
            this.radioButtonEndLast.Text = "最後まで";
            this.radioButtonEndLast.UseVisualStyleBackColor = true;
            this.groupBoxPosSize.Controls.Add(this.label5);
            this.groupBoxPosSize.Controls.Add(this.label4);
            this.groupBoxPosSize.Controls.Add(this.textBoxScale);
            this.groupBoxPosSize.Controls.Add(this.label3);
            this.groupBoxPosSize.Controls.Add(this.label2);
            this.groupBoxPosSize.Controls.Add(this.textBoxPosY);
            this.groupBoxPosSize.Controls.Add(this.textBoxPosX);
            this.groupBoxPosSize.Location = new Point(0x106, 12);
            this.groupBoxPosSize.Name = "groupBoxPosSize";
            this.groupBoxPosSize.Size = new Size(0xc4, 90);
            this.groupBoxPosSize.TabIndex = 3;
            this.groupBoxPosSize.TabStop = false;
            this.groupBoxPosSize.Text = "位置・サイズ";
            this.label5.AutoSize = true;
            this.label5.Location = new Point(0x73, 0x2f);
            this.label5.Name = "label5";
            this.label5.Size = new Size(11, 12);
            this.label5.TabIndex = 6;
            this.label5.Text = "y";
            this.label4.AutoSize = true;
            this.label4.Location = new Point(0x29, 0x2f);
            this.label4.Name = "label4";
            this.label4.Size = new Size(11, 12);
            this.label4.TabIndex = 5;
            this.label4.Text = "x";
            this.textBoxScale.Location = new Point(0x34, 15);
            this.textBoxScale.Name = "textBoxScale";
            this.textBoxScale.Size = new Size(0x39, 0x13);
            this.textBoxScale.TabIndex = 0;
            this.textBoxScale.Text = "1.0";
            this.textBoxScale.Validating += new CancelEventHandler(this.textBoxScale_Validating);
            this.label3.AutoSize = true;
            this.label3.Location = new Point(6, 15);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x1d, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "倍率";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(6, 0x2f);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x1d, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "位置";
            this.textBoxPosY.Location = new Point(0x7d, 40);
            this.textBoxPosY.Name = "textBoxPosY";
            this.textBoxPosY.Size = new Size(0x39, 0x13);
            this.textBoxPosY.TabIndex = 2;
            this.textBoxPosY.Text = "0";
            this.textBoxPosY.Validating += new CancelEventHandler(this.textBoxPosY_Validating);
            this.textBoxPosX.Location = new Point(0x34, 40);
            this.textBoxPosX.Name = "textBoxPosX";
            this.textBoxPosX.Size = new Size(0x39, 0x13);
            this.textBoxPosX.TabIndex = 1;
            this.textBoxPosX.Text = "0";
            this.textBoxPosX.Validating += new CancelEventHandler(this.textBoxPosX_Validating);
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new Point(0x131, 0xc6);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(0x4b, 0x17);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(0x182, 0xc6);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(0x4b, 0x17);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.groupBoxDrawObjects.Controls.Add(this.numericUpDownZ);
            this.groupBoxDrawObjects.Controls.Add(this.label7);
            this.groupBoxDrawObjects.Controls.Add(this.label6);
            this.groupBoxDrawObjects.Controls.Add(this.comboBoxDrawObjects);
            this.groupBoxDrawObjects.Location = new Point(14, 12);
            this.groupBoxDrawObjects.Name = "groupBoxDrawObjects";
            this.groupBoxDrawObjects.Size = new Size(0xf2, 90);
            this.groupBoxDrawObjects.TabIndex = 0;
            this.groupBoxDrawObjects.TabStop = false;
            this.groupBoxDrawObjects.Text = "描画";
            this.numericUpDownZ.Location = new Point(0x66, 0x16);
            this.numericUpDownZ.Name = "numericUpDownZ";
            this.numericUpDownZ.Size = new Size(0x40, 0x13);
            this.numericUpDownZ.TabIndex = 4;
            NumericUpDown numericUpDownZ = this.numericUpDownZ;
            int[] bits = new int[4];
            bits[0] = 10;
            numericUpDownZ.Value = new decimal(bits);
            this.label7.AutoSize = true;
            this.label7.Location = new Point(0x10, 0x38);
            this.label7.Name = "label7";
            this.label7.Size = new Size(80, 12);
            this.label7.TabIndex = 3;
            this.label7.Text = "描画オブジェクト";
            this.label6.AutoSize = true;
            this.label6.Location = new Point(0x20, 0x18);
            this.label6.Name = "label6";
            this.label6.Size = new Size(0x40, 12);
            this.label6.TabIndex = 1;
            this.label6.Text = "Zインデックス";
            this.comboBoxDrawObjects.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDrawObjects.FormattingEnabled = true;
            this.comboBoxDrawObjects.Location = new Point(0x66, 0x35);
            this.comboBoxDrawObjects.Name = "comboBoxDrawObjects";
            this.comboBoxDrawObjects.Size = new Size(0x86, 20);
            this.comboBoxDrawObjects.TabIndex = 1;
            this.comboBoxDrawObjects.SelectedIndexChanged += new EventHandler(this.comboBoxDrawObjects_SelectedIndexChanged);
            this.groupBoxEffect.Controls.Add(this.checkBoxFadeOut);
            this.groupBoxEffect.Controls.Add(this.checkBoxFadeIn);
            this.groupBoxEffect.Location = new Point(0x106, 0x6c);
            this.groupBoxEffect.Name = "groupBoxEffect";
            this.groupBoxEffect.Size = new Size(0xc4, 0x4e);
            this.groupBoxEffect.TabIndex = 7;
            this.groupBoxEffect.TabStop = false;
            this.groupBoxEffect.Text = "効果";
            this.checkBoxFadeOut.AutoSize = true;
            this.checkBoxFadeOut.Location = new Point(8, 0x29);
            this.checkBoxFadeOut.Name = "checkBoxFadeOut";
            this.checkBoxFadeOut.Size = new Size(0x54, 0x10);
            this.checkBoxFadeOut.TabIndex = 1;
            this.checkBoxFadeOut.Text = "フェードアウト";
            this.checkBoxFadeOut.UseVisualStyleBackColor = true;
            this.checkBoxFadeIn.AutoSize = true;
            this.checkBoxFadeIn.Location = new Point(8, 0x13);
            this.checkBoxFadeIn.Name = "checkBoxFadeIn";
            this.checkBoxFadeIn.Size = new Size(0x4c, 0x10);
            this.checkBoxFadeIn.TabIndex = 0;
            this.checkBoxFadeIn.Text = "フェードイン";
            this.checkBoxFadeIn.UseVisualStyleBackColor = true;
            this.radioButtonStartNow.AutoSize = true;
            this.radioButtonStartNow.Location = new Point(6, 40);
            this.radioButtonStartNow.Name = "radioButtonStartNow";
            this.radioButtonStartNow.Size = new Size(0x2f, 0x10);
            this.radioButtonStartNow.TabIndex = 1;
            this.radioButtonStartNow.TabStop = true;
            this.radioButtonStartNow.Text = "現在";
            this.radioButtonStartNow.UseVisualStyleBackColor = true;
            this.radioButtonEndNow.AutoSize = true;
            this.radioButtonEndNow.Location = new Point(6, 40);
            this.radioButtonEndNow.Name = "radioButtonEndNow";
            this.radioButtonEndNow.Size = new Size(0x2f, 0x10);
            this.radioButtonEndNow.TabIndex = 1;
            this.radioButtonEndNow.TabStop = true;
            this.radioButtonEndNow.Text = "現在";
            this.radioButtonEndNow.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x1d2, 230);
            base.Controls.Add(this.groupBoxEffect);
            base.Controls.Add(this.groupBoxDrawObjects);
            base.Controls.Add(this.buttonCancel);
            base.Controls.Add(this.buttonOK);
            base.Controls.Add(this.groupBoxPosSize);
            base.Controls.Add(this.groupBoxEnd);
            base.Controls.Add(this.groupBoxStart);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "AddEditTimeUnitForm";
            this.Text = "タイムラインユニット";
            this.groupBoxStart.ResumeLayout(false);
            this.groupBoxStart.PerformLayout();
            this.groupBoxEnd.ResumeLayout(false);
            this.groupBoxEnd.PerformLayout();
            this.groupBoxPosSize.ResumeLayout(false);
            this.groupBoxPosSize.PerformLayout();
            this.groupBoxDrawObjects.ResumeLayout(false);
            this.groupBoxDrawObjects.PerformLayout();
            this.numericUpDownZ.EndInit();
            this.groupBoxEffect.ResumeLayout(false);
            this.groupBoxEffect.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Any change to the end text selects the "set" option, including changes made by code
        /// through EndTime or by the Validating handler.
        /// </summary>
        private void textBoxEnd_TextChanged(object sender, EventArgs e)
        {
            this.radioButtonEndSet.Checked = true;
        }

        /// <summary>
        /// This runs when focus leaves the box. e.Cancel is never set, so focus moves on even after
        /// the error message.
        /// </summary>
        private void textBoxEnd_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double num = Convert.ToDouble(this.textBoxEnd.Text);
                // Writing back the parsed value normalises the text, for example "0.0" becomes
                // "0". When the text actually changes, TextChanged fires and checks
                // radioButtonEndSet.
                this.textBoxEnd.Text = num.ToString();
                // Tag holds the last value that parsed, for use by the fallback below.
                this.textBoxEnd.Tag = num;
            }
            catch
            {
                MessageBox.Show("数値が不正な形式です", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    // Unboxing a null Tag throws, which happens when no input has parsed yet, so
                    // control drops to the "0" fallback.
                    this.textBoxEnd.Text = ((double) this.textBoxEnd.Tag).ToString();
                }
                catch
                {
                    this.textBoxEnd.Text = "0";
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the end box, but it parses an Int32, so "1.5" and values
        /// beyond the int range are rejected.
        /// </summary>
        private void textBoxPosX_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                int num = Convert.ToInt32(this.textBoxPosX.Text);
                this.textBoxPosX.Text = num.ToString();
                this.textBoxPosX.Tag = num;
            }
            catch
            {
                MessageBox.Show("数値が不正な形式です", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    this.textBoxPosX.Text = ((int) this.textBoxPosX.Tag).ToString();
                }
                catch
                {
                    this.textBoxPosX.Text = "0";
                }
            }
        }

        /// <summary>
        /// Works like textBoxPosX_Validating, applied to the Y coordinate.
        /// </summary>
        private void textBoxPosY_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                int num = Convert.ToInt32(this.textBoxPosY.Text);
                this.textBoxPosY.Text = num.ToString();
                this.textBoxPosY.Tag = num;
            }
            catch
            {
                MessageBox.Show("数値が不正な形式です", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    this.textBoxPosY.Text = ((int) this.textBoxPosY.Tag).ToString();
                }
                catch
                {
                    this.textBoxPosY.Text = "0";
                }
            }
        }

        private void textBoxScale_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double num = Convert.ToDouble(this.textBoxScale.Text);
                // Zero and negative scales go through the same error path as unparsable text.
                if (num <= 0.0)
                {
                    throw new Exception();
                }
                this.textBoxScale.Text = num.ToString();
                this.textBoxScale.Tag = num;
            }
            catch
            {
                MessageBox.Show("数値が不正な形式です", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    this.textBoxScale.Text = ((double) this.textBoxScale.Tag).ToString();
                }
                catch
                {
                    // Reached only when ScaleValue was never set; this writes "0", a value this
                    // handler itself rejects, so the box holds it until it is validated again.
                    this.textBoxScale.Text = "0";
                }
            }
        }

        /// <summary>
        /// Text set through StartTime also comes here. Callers that want StartFirst or StartNow
        /// must set StartTime before those flags, or this handler leaves StartSet checked.
        /// </summary>
        private void textBoxStart_TextChanged(object sender, EventArgs e)
        {
            this.radioButtonStartSet.Checked = true;
        }

        /// <summary>
        /// Works like textBoxEnd_Validating, applied to the start time.
        /// </summary>
        private void textBoxStart_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                double num = Convert.ToDouble(this.textBoxStart.Text);
                this.textBoxStart.Text = num.ToString();
                this.textBoxStart.Tag = num;
            }
            catch
            {
                MessageBox.Show("数値が不正な形式です", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    this.textBoxStart.Text = ((double) this.textBoxStart.Tag).ToString();
                }
                catch
                {
                    this.textBoxStart.Text = "0";
                }
            }
        }

        /// <summary>
        /// The getter returns null when nothing is selected, which can only happen when the draw
        /// object list is empty or the selection was cleared.
        /// </summary>
        public DrawObject DrawObject
        {
            get
            {
                if (this.comboBoxDrawObjects.SelectedItem != null)
                {
                    return (DrawObject) this.comboBoxDrawObjects.SelectedItem;
                }
                return null;
            }
            set
            {
                this.comboBoxDrawObjects.SelectedItem = value;
            }
        }

        /// <summary>
        /// Setting one of these flags to true unchecks the others in the same group box. Setting
        /// one to false checks no other option.
        /// </summary>
        public bool EndLast
        {
            get
            {
                return this.radioButtonEndLast.Checked;
            }
            set
            {
                this.radioButtonEndLast.Checked = value;
            }
        }

        public bool EndNow
        {
            get
            {
                return this.radioButtonEndNow.Checked;
            }
            set
            {
                this.radioButtonEndNow.Checked = value;
            }
        }

        public bool EndSet
        {
            get
            {
                return this.radioButtonEndSet.Checked;
            }
            set
            {
                this.radioButtonEndSet.Checked = value;
            }
        }

        public double EndTime
        {
            get
            {
                return Convert.ToDouble(this.textBoxEnd.Text);
            }
            set
            {
                this.textBoxEnd.Text = value.ToString();
            }
        }

        public bool FadeIn
        {
            get
            {
                return this.checkBoxFadeIn.Checked;
            }
            set
            {
                this.checkBoxFadeIn.Checked = value;
            }
        }

        public bool FadeOut
        {
            get
            {
                return this.checkBoxFadeOut.Checked;
            }
            set
            {
                this.checkBoxFadeOut.Checked = value;
            }
        }

        /// <summary>
        /// Both coordinates are parsed on each read. The setter leaves the Tags unchanged, so a
        /// later failed validation falls back to the last parsed value or to "0".
        /// </summary>
        public Point Position
        {
            get
            {
                return new Point(Convert.ToInt32(this.textBoxPosX.Text), Convert.ToInt32(this.textBoxPosY.Text));
            }
            set
            {
                this.textBoxPosX.Text = value.X.ToString();
                this.textBoxPosY.Text = value.Y.ToString();
            }
        }

        /// <summary>
        /// The setter is the only property that also seeds Tag, so a later invalid entry restores
        /// this value rather than "0".
        /// </summary>
        public double ScaleValue
        {
            get
            {
                return Convert.ToDouble(this.textBoxScale.Text);
            }
            set
            {
                this.textBoxScale.Text = value.ToString();
                this.textBoxScale.Tag = value;
            }
        }

        /// <summary>
        /// Setting this raises textBoxStart_TextChanged, which checks the StartSet option.
        /// </summary>
        public double StartTime
        {
            get
            {
                return Convert.ToDouble(this.textBoxStart.Text);
            }
            set
            {
                this.textBoxStart.Text = value.ToString();
            }
        }

        public bool StartFirst
        {
            get
            {
                return this.radioButtonStartFirst.Checked;
            }
            set
            {
                this.radioButtonStartFirst.Checked = value;
            }
        }

        public bool StartNow
        {
            get
            {
                return this.radioButtonStartNow.Checked;
            }
            set
            {
                this.radioButtonStartNow.Checked = value;
            }
        }

        public bool StartSet
        {
            get
            {
                return this.radioButtonStartSet.Checked;
            }
            set
            {
                this.radioButtonStartSet.Checked = value;
            }
        }

        /// <summary>
        /// The decimal value is truncated to int. Assigning a value outside the control's Minimum
        /// and Maximum, which default to 0 and 100, throws ArgumentOutOfRangeException.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return (int) this.numericUpDownZ.Value;
            }
            set
            {
                this.numericUpDownZ.Value = value;
            }
        }
    }
}
