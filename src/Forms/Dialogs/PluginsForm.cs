/*
 * Two-tab dialog. The info tab lists the name, plugin type name and description of every plugin.
 * The settings tab lists only plugins whose HasPluginConfigDialog returns true. Each settings row
 * keeps its plugin instance in Tag, and the settings button or a double-click opens that
 * instance's config dialog. The constructor argument picks which tab is shown first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RipSync.Plugins;
using RipSync.Plugins.Bases;

namespace RipSync.Forms.Dialogs
{
	/// <summary>
	/// プラグイン情報とプラグイン設定のダイアログ
	/// </summary>
	public class PluginsForm : Form
	{
		/// <summary>
		/// 開くタブ
		/// </summary>
		public enum TabType
		{
			Info,
			Setting
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageInfo;
		private System.Windows.Forms.TabPage tabPageSetting;
		private System.Windows.Forms.ListView listViewInfo;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ListView listViewSetting;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button buttonSetting;
		private System.Windows.Forms.Button buttonOK;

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
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageInfo = new System.Windows.Forms.TabPage();
			this.tabPageSetting = new System.Windows.Forms.TabPage();
			this.listViewInfo = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.listViewSetting = new System.Windows.Forms.ListView();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.buttonSetting = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.tabPageInfo.SuspendLayout();
			this.tabPageSetting.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageInfo);
			this.tabControl.Controls.Add(this.tabPageSetting);
			this.tabControl.Location = new System.Drawing.Point(12, 12);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(420, 250);
			this.tabControl.TabIndex = 0;
			// 
			// tabPageInfo
			// 
			this.tabPageInfo.Controls.Add(this.listViewInfo);
			this.tabPageInfo.Location = new System.Drawing.Point(4, 22);
			this.tabPageInfo.Name = "tabPageInfo";
			this.tabPageInfo.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageInfo.Size = new System.Drawing.Size(412, 224);
			this.tabPageInfo.TabIndex = 0;
			this.tabPageInfo.Text = "プラグイン情報";
			this.tabPageInfo.UseVisualStyleBackColor = true;
			// 
			// listViewInfo
			// 
			this.listViewInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3});
			this.listViewInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewInfo.FullRowSelect = true;
			this.listViewInfo.GridLines = true;
			this.listViewInfo.Location = new System.Drawing.Point(3, 3);
			this.listViewInfo.Name = "listViewInfo";
			this.listViewInfo.Size = new System.Drawing.Size(406, 218);
			this.listViewInfo.TabIndex = 0;
			this.listViewInfo.UseCompatibleStateImageBehavior = false;
			this.listViewInfo.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "名前";
			this.columnHeader1.Width = 110;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "種類";
			this.columnHeader2.Width = 100;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "説明";
			this.columnHeader3.Width = 190;
			// 
			// tabPageSetting
			// 
			this.tabPageSetting.Controls.Add(this.buttonSetting);
			this.tabPageSetting.Controls.Add(this.listViewSetting);
			this.tabPageSetting.Location = new System.Drawing.Point(4, 22);
			this.tabPageSetting.Name = "tabPageSetting";
			this.tabPageSetting.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageSetting.Size = new System.Drawing.Size(412, 224);
			this.tabPageSetting.TabIndex = 1;
			this.tabPageSetting.Text = "プラグイン設定";
			this.tabPageSetting.UseVisualStyleBackColor = true;
			// 
			// listViewSetting
			// 
			this.listViewSetting.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader4,
				this.columnHeader5});
			this.listViewSetting.FullRowSelect = true;
			this.listViewSetting.GridLines = true;
			this.listViewSetting.HideSelection = false;
			this.listViewSetting.Location = new System.Drawing.Point(6, 6);
			this.listViewSetting.MultiSelect = false;
			this.listViewSetting.Name = "listViewSetting";
			this.listViewSetting.Size = new System.Drawing.Size(400, 183);
			this.listViewSetting.TabIndex = 0;
			this.listViewSetting.UseCompatibleStateImageBehavior = false;
			this.listViewSetting.View = System.Windows.Forms.View.Details;
			this.listViewSetting.SelectedIndexChanged += new System.EventHandler(this.listViewSetting_SelectedIndexChanged);
			this.listViewSetting.DoubleClick += new System.EventHandler(this.buttonSetting_Click);
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "名前";
			this.columnHeader4.Width = 110;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "説明";
			this.columnHeader5.Width = 270;
			// 
			// buttonSetting
			// 
			this.buttonSetting.Enabled = false;
			this.buttonSetting.Location = new System.Drawing.Point(331, 195);
			this.buttonSetting.Name = "buttonSetting";
			this.buttonSetting.Size = new System.Drawing.Size(75, 23);
			this.buttonSetting.TabIndex = 1;
			this.buttonSetting.Text = "設定...";
			this.buttonSetting.UseVisualStyleBackColor = true;
			this.buttonSetting.Click += new System.EventHandler(this.buttonSetting_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(357, 268);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// PluginsForm
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(444, 303);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "PluginsForm";
			this.Text = "プラグイン";
			this.tabControl.ResumeLayout(false);
			this.tabPageInfo.ResumeLayout(false);
			this.tabPageSetting.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		public PluginsForm(TabType _tab)
		{
			InitializeComponent();
			IList<Plugin<PluginBase>> list = PluginLoader.GetInstance().GetPlugins<PluginBase>();
			foreach (Plugin<PluginBase> p in list)
			{
				// One instance per plugin serves both tabs, so the settings row holds the same
				// object that was asked about HasPluginConfigDialog.
				PluginBase pb = p.CreateInstance();
				ListViewItem lvi = new ListViewItem(pb.Name);
				lvi.SubItems.Add(pb.PluginTypeName);
				lvi.SubItems.Add(pb.Info);
				listViewInfo.Items.Add(lvi);

				// 設定ダイアログを持つプラグインだけを設定タブに並べる
				if (pb.HasPluginConfigDialog())
				{
					lvi = new ListViewItem(pb.Name);
					lvi.SubItems.Add(pb.Info);
					lvi.Tag = pb;
					listViewSetting.Items.Add(lvi);
				}
			}
			// Any value other than Setting opens the info tab.
			tabControl.SelectedTab = (_tab == TabType.Setting) ? tabPageSetting : tabPageInfo;
		}

		private void listViewSetting_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonSetting.Enabled = (listViewSetting.SelectedItems.Count > 0);
		}

		private void buttonSetting_Click(object sender, EventArgs e)
		{
			// Guards the double-click path, which does not go through the settings button's
			// enabled state. With nothing selected, no dialog opens.
			if (listViewSetting.SelectedItems.Count <= 0)
			{
				return;
			}
			((PluginBase)listViewSetting.SelectedItems[0].Tag).ShowPluginConfigDialog();
		}
	}
}
