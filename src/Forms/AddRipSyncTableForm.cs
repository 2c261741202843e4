/*
 * Lists every RipSyncReader plugin with its name and description and keeps a new instance of each
 * in the row's Tag. OK or a double-click runs the selected reader's CreateTable. A null result
 * leaves the dialog open. Otherwise the table gets a generated name if it has none, is stored for
 * the Table property, and the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RipSync.Managers;
using RipSync.Plugins;
using RipSync.Plugins.Bases;
using RipSync.RSTimeTable;

namespace RipSync.Forms
{
	/// <summary>
	/// RipSyncReader プラグインを選んでリップシンクデータを読み込むダイアログ
	/// </summary>
	public class AddRipSyncTableForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView listViewReaders;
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
			this.listViewReaders = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewReaders
			// 
			this.listViewReaders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2});
			this.listViewReaders.FullRowSelect = true;
			this.listViewReaders.GridLines = true;
			this.listViewReaders.HideSelection = false;
			this.listViewReaders.Location = new System.Drawing.Point(12, 12);
			this.listViewReaders.MultiSelect = false;
			this.listViewReaders.Name = "listViewReaders";
			this.listViewReaders.Size = new System.Drawing.Size(321, 178);
			this.listViewReaders.TabIndex = 0;
			this.listViewReaders.UseCompatibleStateImageBehavior = false;
			this.listViewReaders.View = System.Windows.Forms.View.Details;
			this.listViewReaders.SelectedIndexChanged += new System.EventHandler(this.listViewReaders_SelectedIndexChanged);
			this.listViewReaders.DoubleClick += new System.EventHandler(this.buttonOK_Click);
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
			// AddRipSyncTableForm
			// 
			this.CancelButton = this.buttonCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(345, 231);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.listViewReaders);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddRipSyncTableForm";
			this.Text = "リップシンクデータ";
			this.ResumeLayout(false);

		}

		public AddRipSyncTableForm()
		{
			InitializeComponent();
			IList<Plugin<RipSyncReader>> list = PluginLoader.GetInstance().GetPlugins<RipSyncReader>();
			foreach (Plugin<RipSyncReader> p in list)
			{
				RipSyncReader r = p.CreateInstance();
				ListViewItem lvi = new ListViewItem();
				lvi.Text = r.Name;
				lvi.SubItems.Add(r.Info);
				lvi.Tag = r;
				listViewReaders.Items.Add(lvi);
			}
		}

		private void listViewReaders_SelectedIndexChanged(object sender, EventArgs e)
		{
			buttonOK.Enabled = (listViewReaders.SelectedItems.Count > 0);
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Guards the double-click path, which does not go through the OK button's enabled
			// state.
			if (listViewReaders.SelectedItems.Count <= 0)
			{
				return;
			}
			RipSyncReader r = (RipSyncReader)listViewReaders.SelectedItems[0].Tag;
			// 読み込めなかった場合はダイアログを閉じない
			Table t = r.CreateTable();
			if (t == null)
			{
				return;
			}
			// A reader such as LabReader names the table after its file. An empty or null name is
			// replaced here with one from TimeTableManager.
			if (t.Name == null || t.Name == "")
			{
				t.Name = ApplicationManager.GetInstance().TimeTableManager.GetNewName();
			}
			table = t;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>読み込んだテーブル</summary>
		public Table Table
		{
			get { return table; }
		}
	}
}
