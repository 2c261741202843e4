/*
 * Shows the application-wide objects control in a resizable tool window, docking it in while the
 * window is visible and taking it out when hidden. Position and size come from the shared
 * configuration on load, and from then on each move stores the position back into that
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using RipSync.Managers;
using RipSync.Configs;

namespace RipSync.Forms
{
    class ObjectsControlForm : Form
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

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ObjectsControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(207, 487);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ObjectsControlForm";
            this.Text = "オブジェクトリスト";
            this.VisibleChanged += new System.EventHandler(this.ObjectsControlForm_VisibleChanged);
            this.Move += new System.EventHandler(this.ObjectsControlForm_Move);
            this.Load += new System.EventHandler(this.ObjectsControlForm_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// False until Load has applied the saved position, so Move events before that point do not
        /// replace the stored position with the designer default.
        /// </summary>
        bool initFlag = false;
        public ObjectsControlForm()
        {
            InitializeComponent();
        }

        private void ObjectsControlForm_VisibleChanged(object sender, EventArgs e)
        {
            // One shared control instance; the Contains check stops a second add when the window
            // is reshown, and hiding detaches it from this form.
            Control control = ApplicationManager.GetInstance().ObjectsControl;
            if (Visible)
            {
                if (!Controls.Contains(control))
                {
                    control.Dock = DockStyle.Fill;
                    Controls.Add(control);
                }
            }
            else
            {
                Controls.Remove(control);
            }
        }

        private void ObjectsControlForm_Load(object sender, EventArgs e)
        {
            Configuration cfg = ApplicationManager.GetInstance().Configuration;
            Location = cfg.ObjectFormPosition;
            Size = cfg.ObjectFormSize;
            initFlag = true;
        }

        private void ObjectsControlForm_Move(object sender, EventArgs e)
        {
            // Only Location is saved; a resize does not update ObjectFormSize.
            if( initFlag )
                ApplicationManager.GetInstance().Configuration.ObjectFormPosition = Location;
        }
    }
}
