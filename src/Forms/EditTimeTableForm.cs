/*
 * Lets the user view one lip-sync table, rename it, apply an effect to it or replace its data. The
 * constructor stores the table before InitializeComponent, then copies its name and units into the
 * text box and list. The effect and replace buttons hand that same table to CommonOperator and
 * then rebuild the list from it. A typed name reaches the table only when OK is clicked, through
 * TimeTableManager.ChangeTableName, which can refuse it.
 */
using System;
using System.Windows.Forms;
using RipSync.Managers;
using RipSync.RSTimeTable;

namespace RipSync.Forms
{
	/// <summary>
	/// リップシンクデータ(テーブル)を編集するダイアログ
	/// </summary>
	public class EditTimeTableForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.ListView listViewUnits;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button buttonEffect;
		private System.Windows.Forms.Button buttonReplace;
		private System.Windows.Forms.Button buttonOK;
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
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.listViewUnits = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.buttonEffect = new System.Windows.Forms.Button();
			this.buttonReplace = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "名前";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(47, 12);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(286, 19);
			this.textBoxName.TabIndex = 1;
			// 
			// listViewUnits
			// 
			this.listViewUnits.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2,
				this.columnHeader3,
				this.columnHeader4});
			this.listViewUnits.FullRowSelect = true;
			this.listViewUnits.GridLines = true;
			this.listViewUnits.Location = new System.Drawing.Point(12, 40);
			this.listViewUnits.Name = "listViewUnits";
			this.listViewUnits.Size = new System.Drawing.Size(321, 220);
			this.listViewUnits.TabIndex = 2;
			this.listViewUnits.UseCompatibleStateImageBehavior = false;
			this.listViewUnits.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "開始";
			this.columnHeader1.Width = 70;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "終了";
			this.columnHeader2.Width = 70;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "シンボル";
			this.columnHeader3.Width = 60;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "テキスト";
			this.columnHeader4.Width = 100;
			// 
			// buttonEffect
			// 
			this.buttonEffect.Location = new System.Drawing.Point(12, 266);
			this.buttonEffect.Name = "buttonEffect";
			this.buttonEffect.Size = new System.Drawing.Size(90, 23);
			this.buttonEffect.TabIndex = 3;
			this.buttonEffect.Text = "効果を適用...";
			this.buttonEffect.UseVisualStyleBackColor = true;
			this.buttonEffect.Click += new System.EventHandler(this.buttonEffect_Click);
			// 
			// buttonReplace
			// 
			this.buttonReplace.Location = new System.Drawing.Point(108, 266);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new System.Drawing.Size(90, 23);
			this.buttonReplace.TabIndex = 4;
			this.buttonReplace.Text = "置き換える...";
			this.buttonReplace.UseVisualStyleBackColor = true;
			this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(258, 266);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 5;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// EditTimeTableForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(345, 301);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonReplace);
			this.Controls.Add(this.buttonEffect);
			this.Controls.Add(this.listViewUnits);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "EditTimeTableForm";
			this.Text = "リップシンクデータ";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		public EditTimeTableForm(Table _table)
		{
			this.table = _table;
			InitializeComponent();
			textBoxName.Text = table.Name;
			RefreshUnitList();
		}

		/// <summary>
		/// 単位の一覧を表示しなおす
		/// </summary>
		private void RefreshUnitList()
		{
			// BeginUpdate and EndUpdate stop the list from redrawing once per added row. Clearing
			// first keeps a refresh after an effect from appending duplicate rows.
			listViewUnits.BeginUpdate();
			listViewUnits.Items.Clear();
			foreach (Unit unit in table.Units)
			{
				ListViewItem item = new ListViewItem(unit.Start.ToString());
				item.SubItems.Add(unit.End.ToString());
				item.SubItems.Add(unit.Symbol);
				item.SubItems.Add(unit.Text);
				listViewUnits.Items.Add(item);
			}
			listViewUnits.EndUpdate();
		}

		private void buttonEffect_Click(object sender, EventArgs e)
		{
			CommonOperator.ApplyEffectToRipSyncData(table);
			RefreshUnitList();
		}

		private void buttonReplace_Click(object sender, EventArgs e)
		{
			CommonOperator.ReplaceRipSyncData(table);
			// Replacing can give the table a new name, so the box is reloaded from the table; any
			// name typed but not yet confirmed is lost here, unlike after an effect.
			textBoxName.Text = table.Name;
			RefreshUnitList();
		}

		/// <summary>
		/// Runs on OK, before the form closes with DialogResult.OK. An unchanged name skips
		/// ChangeTableName entirely.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			//テキストボックスに名前を反映する
			if (textBoxName.Text != table.Name &&
				!ApplicationManager.GetInstance().TimeTableManager.ChangeTableName(table, textBoxName.Text))
			{
				// Only reports the refusal: the form still closes with OK and the table keeps its
				// old name.
				MessageBox.Show("名前を変更できません。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
