/*
 * Shows the HTML quick manual in an embedded browser with home, back and forward buttons. The
 * constructor loads the manual home page and syncs the startup checkbox with the configuration,
 * and each toggle of the checkbox is written straight back to that configuration.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using RipSync.Managers;

namespace RipSync.Forms
{
    class QuickManualForm : Form
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Panel panelMenu;
        private System.Windows.Forms.CheckBox checkBoxRunFirst;
        private System.Windows.Forms.Button buttonGoHome;
        private System.Windows.Forms.WebBrowser webBrowser;
        private System.Windows.Forms.Button buttonAhead;
        private System.Windows.Forms.Button buttonBack;

        private void InitializeComponent()
        {
            this.panelMenu = new System.Windows.Forms.Panel();
            this.checkBoxRunFirst = new System.Windows.Forms.CheckBox();
            this.buttonGoHome = new System.Windows.Forms.Button();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.buttonBack = new System.Windows.Forms.Button();
            this.buttonAhead = new System.Windows.Forms.Button();
            this.panelMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMenu
            // 
            this.panelMenu.Controls.Add(this.buttonAhead);
            this.panelMenu.Controls.Add(this.buttonBack);
            this.panelMenu.Controls.Add(this.checkBoxRunFirst);
            this.panelMenu.Controls.Add(this.buttonGoHome);
            this.panelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelMenu.Location = new System.Drawing.Point(0, 0);
            this.panelMenu.Name = "panelMenu";
            this.panelMenu.Size = new System.Drawing.Size(508, 29);
            this.panelMenu.TabIndex = 0;
            // 
            // checkBoxRunFirst
            // 
            this.checkBoxRunFirst.AutoSize = true;
            this.checkBoxRunFirst.Checked = true;
            this.checkBoxRunFirst.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxRunFirst.Location = new System.Drawing.Point(197, 7);
            this.checkBoxRunFirst.Name = "checkBoxRunFirst";
            this.checkBoxRunFirst.Size = new System.Drawing.Size(112, 16);
            this.checkBoxRunFirst.TabIndex = 1;
            this.checkBoxRunFirst.Text = "起動時に表示する";
            this.checkBoxRunFirst.UseVisualStyleBackColor = true;
            this.checkBoxRunFirst.CheckedChanged += new System.EventHandler(this.checkBoxRunFirst_CheckedChanged);
            // 
            // buttonGoHome
            // 
            this.buttonGoHome.Location = new System.Drawing.Point(3, 3);
            this.buttonGoHome.Name = "buttonGoHome";
            this.buttonGoHome.Size = new System.Drawing.Size(82, 23);
            this.buttonGoHome.TabIndex = 0;
            this.buttonGoHome.Text = "ホームへ戻る";
            this.buttonGoHome.UseVisualStyleBackColor = true;
            this.buttonGoHome.Click += new System.EventHandler(this.buttonGoHome_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 29);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(508, 452);
            this.webBrowser.TabIndex = 1;
            // 
            // buttonBack
            // 
            this.buttonBack.Location = new System.Drawing.Point(91, 3);
            this.buttonBack.Name = "buttonBack";
            this.buttonBack.Size = new System.Drawing.Size(47, 23);
            this.buttonBack.TabIndex = 3;
            this.buttonBack.Text = "戻る";
            this.buttonBack.UseVisualStyleBackColor = true;
            this.buttonBack.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // buttonAhead
            // 
            this.buttonAhead.Location = new System.Drawing.Point(144, 3);
            this.buttonAhead.Name = "buttonAhead";
            this.buttonAhead.Size = new System.Drawing.Size(47, 23);
            this.buttonAhead.TabIndex = 4;
            this.buttonAhead.Text = "進む";
            this.buttonAhead.UseVisualStyleBackColor = true;
            this.buttonAhead.Click += new System.EventHandler(this.buttonAhead_Click);
            // 
            // QuickManualForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 481);
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.panelMenu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "QuickManualForm";
            this.Text = "クイックマニュアル";
            this.panelMenu.ResumeLayout(false);
            this.panelMenu.PerformLayout();
            this.ResumeLayout(false);

        }

        public QuickManualForm()
        {
            InitializeComponent();
            // Called directly with a null sender so the manual home page is loaded as soon as the
            // form is built.
            buttonGoHome_Click(null, EventArgs.Empty);
            // The designer starts the box checked, so a stored false raises CheckedChanged, which
            // writes the same value back to the configuration.
            checkBoxRunFirst.Checked = ApplicationManager.GetInstance().Configuration.ShowManualAtStartup;
        }

        private void buttonGoHome_Click(object sender, EventArgs e)
        {
            // StartupPath is absolute, so the combined path can be parsed as an absolute file Uri;
            // if ManualHome is itself rooted, Path.Combine returns it unchanged.
            string manualPath = System.IO.Path.Combine(Application.StartupPath, ApplicationManager.GetInstance().Configuration.ManualHome);
            webBrowser.Url = new Uri(manualPath, UriKind.Absolute);
        }

        private void checkBoxRunFirst_CheckedChanged(object sender, EventArgs e)
        {
            ApplicationManager.GetInstance().Configuration.ShowManualAtStartup = checkBoxRunFirst.Checked;
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            // GoBack and GoForward return false when there is no history in that direction; the
            // result is ignored here, so the click does nothing.
            webBrowser.GoBack();
        }

        private void buttonAhead_Click(object sender, EventArgs e)
        {
            webBrowser.GoForward();
        }
    }
}
