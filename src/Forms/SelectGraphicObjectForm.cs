/*
 * Shows one freshly created instance of each GraphicObject plugin that PluginLoader reports, with
 * its name, description and icon, and hands back the one the user confirms. Choosing works through
 * the select button or a double-click. An entry is accepted only when its own settings dialog
 * returns true, and the form then closes with DialogResult.OK and exposes that configured instance
 * through GraphicObject. Cancelling leaves GraphicObject null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RipSync.Plugins;
using RipSync.Plugins.Bases;

namespace RipSync.Forms
{
    internal class SelectGraphicObjectForm : Form
    {
        private RipSync.Plugins.Bases.GraphicObject graphicObject;

        public SelectGraphicObjectForm()
        {
            // Must come first, because it creates imageList and listViewObjs used below and
            // registers the "Draw" fallback icon.
            InitializeComponent();
            IList<Plugin<GraphicObject>> list = PluginLoader.GetInstance().GetPlugins<GraphicObject>();
            foreach (Plugin<GraphicObject> p in list)
            {
                // The instance stored in the item's Tag is the same object that is configured and
                // returned when the item is chosen.
                GraphicObject g = p.CreateInstance();
                ListViewItem lvi = new ListViewItem();
                lvi.Text = g.Name;
                lvi.SubItems.Add(g.Info);
                lvi.Tag = g;
                // Icons are keyed per concrete type, so items of the same type share one image
                // that is loaded once. A type whose GetTypeIcon returns null adds nothing and
                // falls back to "Draw".
                string key = "_" + g.GetType().FullName;
                if (imageList.Images[key] == null)
                {
                    Image img = g.GetTypeIcon();
                    if (img != null)
                    {
                        imageList.Images.Add(key, img);
                    }
                }
                if (imageList.Images[key] != null)
                {
                    lvi.ImageKey = key;
                }
                else
                {
                    lvi.ImageKey = "Draw";
                }
                listViewObjs.Items.Add(lvi);
            }
        }

        private void buttonSelect_Click(object sender, EventArgs e)
        {
            if (listViewObjs.SelectedItems.Count <= 0)
            {
                return;
            }
            // MultiSelect is off, so index 0 is the only selected item.
            RipSync.Plugins.Bases.GraphicObject g = (RipSync.Plugins.Bases.GraphicObject)listViewObjs.SelectedItems[0].Tag;
            // If the settings dialog returns false, the form stays open and another entry can be
            // chosen.
            if (g.ShowSettingDialog())
            {
                graphicObject = g;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        public RipSync.Plugins.Bases.GraphicObject GraphicObject
        {
            get
            {
                return graphicObject;
            }
        }

        private void listViewObjs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the select button disabled while nothing is selected; it also starts disabled.
            buttonSelect.Enabled = (listViewObjs.SelectedItems.Count > 0);
        }

        private void listViewObjs_DoubleClick(object sender, EventArgs e)
        {
            // Double-click goes through the same selection path, including the settings dialog.
            buttonSelect_Click(sender, e);
        }





        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSelect;
        private ListView listViewObjs;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ImageList imageList;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectGraphicObjectForm));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSelect = new System.Windows.Forms.Button();
            this.listViewObjs = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.columnHeader2 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(258, 196);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "キャンセル";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSelect
            // 
            this.buttonSelect.Enabled = false;
            this.buttonSelect.Location = new System.Drawing.Point(177, 196);
            this.buttonSelect.Name = "buttonSelect";
            this.buttonSelect.Size = new System.Drawing.Size(75, 23);
            this.buttonSelect.TabIndex = 4;
            this.buttonSelect.Text = "選択";
            this.buttonSelect.UseVisualStyleBackColor = true;
            this.buttonSelect.Click += new System.EventHandler(this.buttonSelect_Click);
            // 
            // listViewObjs
            // 
            this.listViewObjs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader1,
        this.columnHeader2});
            this.listViewObjs.FullRowSelect = true;
            this.listViewObjs.GridLines = true;
            this.listViewObjs.Location = new System.Drawing.Point(12, 12);
            this.listViewObjs.MultiSelect = false;
            this.listViewObjs.Name = "listViewObjs";
            this.listViewObjs.Size = new System.Drawing.Size(321, 178);
            this.listViewObjs.SmallImageList = this.imageList;
            this.listViewObjs.TabIndex = 6;
            this.listViewObjs.UseCompatibleStateImageBehavior = false;
            this.listViewObjs.View = System.Windows.Forms.View.Details;
            this.listViewObjs.DoubleClick += new System.EventHandler(this.listViewObjs_DoubleClick);
            this.listViewObjs.SelectedIndexChanged += new System.EventHandler(this.listViewObjs_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "種類";
            this.columnHeader1.Width = 88;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "説明";
            this.columnHeader2.Width = 215;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "Draw");
            // 
            // SelectGraphicObjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 231);
            this.Controls.Add(this.listViewObjs);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSelect);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectGraphicObjectForm";
            this.Text = "描画オブジェクト";
            this.ResumeLayout(false);

        }
    }
}
