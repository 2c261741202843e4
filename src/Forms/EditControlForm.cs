/*
 * Hosts the application-wide edit control in a resizable tool window, docking it in while the
 * window is visible and taking it out when hidden. On load the window takes its position and size
 * from the shared configuration, and after that each move writes the new position back to that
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
    class EditControlForm : Form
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
            // EditControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(619, 162);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "EditControlForm";
            this.Text = "エディット";
            this.VisibleChanged += new System.EventHandler(this.EditControlForm_VisibleChanged);
            this.Move += new System.EventHandler(this.EditControlForm_Move);
            this.Load += new System.EventHandler(this.EditControlForm_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Stays false until Load has applied the saved position, so Move events raised earlier do
        /// not overwrite the stored position with the designer default.
        /// </summary>
        bool initFlag = false;
        public EditControlForm()
        {
            InitializeComponent();
        }

        private void EditControlForm_VisibleChanged(object sender, EventArgs e)
        {
            // The same control instance comes from ApplicationManager on every call; the Contains
            // check keeps it from being added twice when the window is shown again.
            Control control = ApplicationManager.GetInstance().EditControl;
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

        private void EditControlForm_Load(object sender, EventArgs e)
        {
            Configuration cfg = ApplicationManager.GetInstance().Configuration;
            Location = cfg.EditFormPosition;
            Size = cfg.EditFormSize;
            initFlag = true;
        }

        private void EditControlForm_Move(object sender, EventArgs e)
        {
            if (initFlag)
            {
                // Only the position is written back; size changes made by the user are not stored
                // here.
                ApplicationManager.GetInstance().Configuration.EditFormPosition = Location;
            }
        }
    }
}
