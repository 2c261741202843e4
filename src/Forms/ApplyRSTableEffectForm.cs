/*
 * Lists every RSTableEffecter plugin and applies the chosen one to the table passed to the
 * constructor. The dialog closes with OK only when Apply returns true. Cancel never calls Apply.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RipSync.Plugins;
using RipSync.Plugins.Bases;
using RipSync.RSTimeTable;

namespace RipSync.Forms
{
	/// <summary>
	/// RSTableEffecter プラグインを選んでテーブルに効果を適用するダイアログ
	/// </summary>
	public class ApplyRSTableEffectForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView listViewEffecters;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private Table table;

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
			this.listViewEffecters = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewEffecters
			// 
			this.listViewEffecters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2});
			this.listViewEffecters.FullRowSelect = true;
			this.listViewEffecters.GridLines = true;
			this.listViewEffecters.HideSelection = false;
			this.listViewEffecters.Location = new System.Drawing.Point(12, 12);
			this.listViewEffecters.MultiSelect = false;
			this.listViewEffecters.Name = "listViewEffecters";
			this.listViewEffecters.Size = new System.Drawing.Size(321, 178);
			this.listViewEffecters.TabIndex = 0;
			this.listViewEffecters.UseCompatibleStateImageBehavior = false;
			this.listViewEffecters.View = System.Windows.Forms.View.Details;
			this.listViewEffecters.SelectedIndexChanged += new System.EventHandler(this.listViewEffecters_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "効果";
			this.columnHeader1.Width = 88;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "説明";
			this.columnHeader2.Width = 215;
			// 
			// buttonOK
			// 
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new System.Drawing.Point(177, 196);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(258, 196);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "キャンセル";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// ApplyRSTableEffectForm
			// 
			this.CancelButton = this.buttonCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(345, 231);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.listViewEffecters);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ApplyRSTableEffectForm";
			this.Text = "効果を適用する";
			this.ResumeLayout(false);

		}

		public ApplyRSTableEffectForm(Table _table)
		{
			// The effecter receives this same table object, not a copy.
			table = _table;
			InitializeComponent();
			IList<Plugin<RSTableEffecter>> list = PluginLoader.GetInstance().GetPlugins<RSTableEffecter>();
			foreach (Plugin<RSTableEffecter> p in list)
			{
				// Each row holds its own new instance. An effecter whose setting is static, such
				// as ShiftEffecter, still sees the value set in the plugin settings dialog.
				RSTableEffecter r = p.CreateInstance();
				ListViewItem lvi = new ListViewItem();
				lvi.Text = r.Name;
				lvi.SubItems.Add(r.Info);
				lvi.Tag = r;
				listViewEffecters.Items.Add(lvi);
			}
		}

		private void listViewEffecters_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonOK.Enabled = (listViewEffecters.SelectedItems.Count > 0);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (listViewEffecters.SelectedItems.Count <= 0)
			{
				return;
			}
			RSTableEffecter r = (RSTableEffecter)listViewEffecters.SelectedItems[0].Tag;
			// 適用できなかった場合はダイアログを閉じない
			if (r.Apply(table))
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
