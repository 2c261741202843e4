/*
 * Shows the timeline's units as rows in a details list and lets the user edit them through a
 * context menu. RefreshTimeLineList rebuilds every row from ApplicationManager's TimeLineManager
 * and stores each TimeUnit in its row's Tag, and every handler casts Tag back to reach the unit.
 * Most handlers change units directly or through CommonOperator. They then re-sort where the start
 * changed, redraw the preview, rebuild the list and set IsChanged. Resizing rebuilds the list
 * through the overridden Refresh, and every size change is saved into the configuration.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using RipSync.Managers;
using RipSync.TimeLines;

namespace RipSync.Forms
{
	/// <summary>
	/// EditControl の概要の説明です。
	/// </summary>
	internal class EditControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TabControl tabControlEdit;
		private System.Windows.Forms.TabPage tabPageTimeLineInfo;
		private System.Windows.Forms.ListView listViewTimeLine;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private ContextMenuStrip contextMenuStripTimeline;
		private ToolStripMenuItem 編集するEToolStripMenuItem;
		private ToolStripMenuItem 削除するDToolStripMenuItem;
		private ToolStripMenuItem 開始時間へ移動するMToolStripMenuItem;
		private ToolStripMenuItem 終了時間へ移動するTToolStripMenuItem;
		private ToolStripSeparator toolStripMenuItem1;
		private ToolStripSeparator toolStripMenuItem2;
		private ToolStripSeparator toolStripMenuItem6;
		private ToolStripSeparator toolStripMenuItem7;
		private ToolStripSeparator toolStripMenuItem8;
		private ToolStripMenuItem 表示を更新するRToolStripMenuItem;
		private ToolStripMenuItem 開始を今の時間に設定するNToolStripMenuItem;
		private ToolStripMenuItem 終了を今の時間に設定するBToolStripMenuItem;
		private ToolStripMenuItem 開始を最初からに設定するSToolStripMenuItem;
		private ToolStripMenuItem 終了を最後までに設定するEToolStripMenuItem;

		/// <summary> 必要なデザイナ変数です。</summary>
		private System.ComponentModel.IContainer components;
		private ToolStripMenuItem 追加するAToolStripMenuItem;

		/// <summary>
		/// The list is filled as soon as the controls exist, so the ApplicationManager instance and
		/// its TimeLineManager must be ready before this control is constructed.
		/// </summary>
		public EditControl()
		{
			InitializeComponent();

			RefreshTimeLineList();
		}

		/// <summary> 使用されているリソースに後処理を実行します。</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region コンポーネント デザイナ生成のコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditControl));
			this.tabControlEdit = new System.Windows.Forms.TabControl();
			this.tabPageTimeLineInfo = new System.Windows.Forms.TabPage();
			this.listViewTimeLine = new System.Windows.Forms.ListView();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuStripTimeline = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.編集するEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.追加するAToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.削除するDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.開始を今の時間に設定するNToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.終了を今の時間に設定するBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.開始を最初からに設定するSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.終了を最後までに設定するEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
			this.開始時間へ移動するMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.終了時間へ移動するTToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.表示を更新するRToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControlEdit.SuspendLayout();
			this.tabPageTimeLineInfo.SuspendLayout();
			this.contextMenuStripTimeline.SuspendLayout();
			this.SuspendLayout();
			//
			// tabControlEdit
			//
			this.tabControlEdit.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.tabPageTimeLineInfo});
			this.tabControlEdit.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControlEdit.Location = new System.Drawing.Point(0, 0);
			this.tabControlEdit.Name = "tabControlEdit";
			this.tabControlEdit.SelectedIndex = 0;
			this.tabControlEdit.Size = new System.Drawing.Size(546, 149);
			this.tabControlEdit.TabIndex = 0;
			//
			// tabPageTimeLineInfo
			//
			this.tabPageTimeLineInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.listViewTimeLine});
			this.tabPageTimeLineInfo.Location = new System.Drawing.Point(4, 22);
			this.tabPageTimeLineInfo.Name = "tabPageTimeLineInfo";
			this.tabPageTimeLineInfo.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageTimeLineInfo.Size = new System.Drawing.Size(538, 123);
			this.tabPageTimeLineInfo.TabIndex = 1;
			this.tabPageTimeLineInfo.Text = "タイムライン情報";
			this.tabPageTimeLineInfo.UseVisualStyleBackColor = true;
			//
			// listViewTimeLine
			//
			this.listViewTimeLine.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							   this.columnHeader3,
																							   this.columnHeader4,
																							   this.columnHeader5,
																							   this.columnHeader6});
			this.listViewTimeLine.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewTimeLine.FullRowSelect = true;
			this.listViewTimeLine.GridLines = true;
			this.listViewTimeLine.HideSelection = false;
			this.listViewTimeLine.Location = new System.Drawing.Point(3, 3);
			this.listViewTimeLine.Name = "listViewTimeLine";
			this.listViewTimeLine.Size = new System.Drawing.Size(532, 117);
			this.listViewTimeLine.TabIndex = 6;
			this.listViewTimeLine.UseCompatibleStateImageBehavior = false;
			this.listViewTimeLine.View = System.Windows.Forms.View.Details;
			this.listViewTimeLine.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewTimeLine_MouseDown);
			this.listViewTimeLine.DoubleClick += new System.EventHandler(this.listViewTimeLine_DoubleClick);
			//
			// columnHeader3
			//
			this.columnHeader3.Text = "開始";
			//
			// columnHeader4
			//
			this.columnHeader4.Text = "終了";
			this.columnHeader4.Width = 70;
			//
			// columnHeader5
			//
			this.columnHeader5.Text = "Z";
			this.columnHeader5.Width = 32;
			//
			// columnHeader6
			//
			this.columnHeader6.Text = "描画オブジェクト";
			this.columnHeader6.Width = 88;
			//
			// contextMenuStripTimeline
			//
			this.contextMenuStripTimeline.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
																									   this.編集するEToolStripMenuItem,
																									   this.toolStripMenuItem1,
																									   this.追加するAToolStripMenuItem,
																									   this.削除するDToolStripMenuItem,
																									   this.toolStripMenuItem2,
																									   this.開始を今の時間に設定するNToolStripMenuItem,
																									   this.終了を今の時間に設定するBToolStripMenuItem,
																									   this.toolStripMenuItem8,
																									   this.開始を最初からに設定するSToolStripMenuItem,
																									   this.終了を最後までに設定するEToolStripMenuItem,
																									   this.toolStripMenuItem7,
																									   this.開始時間へ移動するMToolStripMenuItem,
																									   this.終了時間へ移動するTToolStripMenuItem,
																									   this.toolStripMenuItem6,
																									   this.表示を更新するRToolStripMenuItem});
			this.contextMenuStripTimeline.Name = "contextMenuStripTimeline";
			this.contextMenuStripTimeline.Size = new System.Drawing.Size(240, 276);
			//
			// 編集するEToolStripMenuItem
			//
			this.編集するEToolStripMenuItem.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Bold);
			this.編集するEToolStripMenuItem.Name = "編集するEToolStripMenuItem";
			this.編集するEToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.編集するEToolStripMenuItem.Text = "編集する(&E)...";
			this.編集するEToolStripMenuItem.Click += new System.EventHandler(this.編集するEToolStripMenuItem_Click);
			//
			// toolStripMenuItem1
			//
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(236, 6);
			//
			// 追加するAToolStripMenuItem
			//
			this.追加するAToolStripMenuItem.Name = "追加するAToolStripMenuItem";
			this.追加するAToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.追加するAToolStripMenuItem.Text = "追加する(&A)...";
			this.追加するAToolStripMenuItem.Click += new System.EventHandler(this.追加するAToolStripMenuItem_Click);
			//
			// 削除するDToolStripMenuItem
			//
			this.削除するDToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("削除するDToolStripMenuItem.Image")));
			this.削除するDToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.削除するDToolStripMenuItem.Name = "削除するDToolStripMenuItem";
			this.削除するDToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.削除するDToolStripMenuItem.Text = "削除する(&D)";
			this.削除するDToolStripMenuItem.Click += new System.EventHandler(this.削除するDToolStripMenuItem_Click);
			//
			// toolStripMenuItem2
			//
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(236, 6);
			//
			// 開始を今の時間に設定するNToolStripMenuItem
			//
			this.開始を今の時間に設定するNToolStripMenuItem.Name = "開始を今の時間に設定するNToolStripMenuItem";
			this.開始を今の時間に設定するNToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.開始を今の時間に設定するNToolStripMenuItem.Text = "開始を今の時間に設定する(&N)";
			this.開始を今の時間に設定するNToolStripMenuItem.Click += new System.EventHandler(this.開始を今の時間に設定するNToolStripMenuItem_Click);
			//
			// 終了を今の時間に設定するBToolStripMenuItem
			//
			this.終了を今の時間に設定するBToolStripMenuItem.Name = "終了を今の時間に設定するBToolStripMenuItem";
			this.終了を今の時間に設定するBToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.終了を今の時間に設定するBToolStripMenuItem.Text = "終了を今の時間に設定する(&B)";
			this.終了を今の時間に設定するBToolStripMenuItem.Click += new System.EventHandler(this.終了を今の時間に設定するBToolStripMenuItem_Click);
			//
			// toolStripMenuItem8
			//
			this.toolStripMenuItem8.Name = "toolStripMenuItem8";
			this.toolStripMenuItem8.Size = new System.Drawing.Size(236, 6);
			//
			// 開始を最初からに設定するSToolStripMenuItem
			//
			this.開始を最初からに設定するSToolStripMenuItem.Name = "開始を最初からに設定するSToolStripMenuItem";
			this.開始を最初からに設定するSToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.開始を最初からに設定するSToolStripMenuItem.Text = "開始を最初からに設定する(&S)";
			this.開始を最初からに設定するSToolStripMenuItem.Click += new System.EventHandler(this.開始を最初からに設定するSToolStripMenuItem_Click);
			//
			// 終了を最後までに設定するEToolStripMenuItem
			//
			this.終了を最後までに設定するEToolStripMenuItem.Name = "終了を最後までに設定するEToolStripMenuItem";
			this.終了を最後までに設定するEToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.終了を最後までに設定するEToolStripMenuItem.Text = "終了を最後までに設定する(&E)";
			this.終了を最後までに設定するEToolStripMenuItem.Click += new System.EventHandler(this.終了を最後までに設定するEToolStripMenuItem_Click);
			//
			// toolStripMenuItem7
			//
			this.toolStripMenuItem7.Name = "toolStripMenuItem7";
			this.toolStripMenuItem7.Size = new System.Drawing.Size(236, 6);
			//
			// 開始時間へ移動するMToolStripMenuItem
			//
			this.開始時間へ移動するMToolStripMenuItem.Name = "開始時間へ移動するMToolStripMenuItem";
			this.開始時間へ移動するMToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.開始時間へ移動するMToolStripMenuItem.Text = "開始時間へ移動する(&M)";
			this.開始時間へ移動するMToolStripMenuItem.Click += new System.EventHandler(this.開始時間へ移動するMToolStripMenuItem_Click);
			//
			// 終了時間へ移動するTToolStripMenuItem
			//
			this.終了時間へ移動するTToolStripMenuItem.Name = "終了時間へ移動するTToolStripMenuItem";
			this.終了時間へ移動するTToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.終了時間へ移動するTToolStripMenuItem.Text = "終了時間へ移動する(&T)";
			this.終了時間へ移動するTToolStripMenuItem.Click += new System.EventHandler(this.終了時間へ移動するTToolStripMenuItem_Click);
			//
			// toolStripMenuItem6
			//
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(236, 6);
			//
			// 表示を更新するRToolStripMenuItem
			//
			this.表示を更新するRToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("表示を更新するRToolStripMenuItem.Image")));
			this.表示を更新するRToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.表示を更新するRToolStripMenuItem.Name = "表示を更新するRToolStripMenuItem";
			this.表示を更新するRToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
			this.表示を更新するRToolStripMenuItem.Text = "表示を更新する(&R)";
			this.表示を更新するRToolStripMenuItem.Click += new System.EventHandler(this.表示を更新するRToolStripMenuItem_Click);
			//
			// EditControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tabControlEdit});
			this.Name = "EditControl";
			this.Size = new System.Drawing.Size(546, 149);
			this.Resize += new System.EventHandler(this.EditControl_Resize);
			this.SizeChanged += new System.EventHandler(this.EditControl_SizeChanged);
			this.tabControlEdit.ResumeLayout(false);
			this.tabPageTimeLineInfo.ResumeLayout(false);
			this.contextMenuStripTimeline.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Selection is restored by position, not by unit. The first selected index is remembered
		/// (0 when nothing is selected) and then clamped to the last row. For example, row 5
		/// selected and 3 units left gives row 2. An empty timeline leaves nothing selected, and
		/// after a re-sort the restored row may hold a different unit.
		/// </summary>
		public void RefreshTimeLineList()
		{
			// Paired with the ResumeLayout at the end so that clearing and refilling happen as one
			// layout pass.
			this.listViewTimeLine.SuspendLayout();

			// 選択インデックスを取得
			int selectedIndex = 0;
			if(this.listViewTimeLine.SelectedIndices.Count > 0)
				selectedIndex = this.listViewTimeLine.SelectedIndices[0];

			this.listViewTimeLine.Items.Clear();

			TimeLineManager timeLineManager = ApplicationManager.GetInstance().TimeLineManager;
			foreach(TimeUnit timeLineUnit in timeLineManager.TimeLine.Units)
			{
				ListViewItem item = new ListViewItem();
				// Every handler in this control casts Tag back to TimeUnit, so nothing else may be
				// stored here.
				item.Tag = timeLineUnit;
				item.Text = timeLineUnit.Start.ToString();
				// A negative Length shows "-inf." in the end column instead of the End value.
				if(timeLineUnit.Length < 0)
				{
					item.SubItems.Add("-inf.");
				}
				else
				{
					item.SubItems.Add(timeLineUnit.End.ToString());
				}
				item.SubItems.Add(timeLineUnit.ZIndex.ToString());
				item.SubItems.Add(timeLineUnit.DrawObject.Name);
				this.listViewTimeLine.Items.Add(item);
			}

			if(this.listViewTimeLine.Items.Count > 0)
			{
				if(selectedIndex >= this.listViewTimeLine.Items.Count)
					selectedIndex = this.listViewTimeLine.Items.Count - 1;
				this.listViewTimeLine.Items[selectedIndex].Selected = true;
				this.listViewTimeLine.Items[selectedIndex].EnsureVisible();
			}

			this.listViewTimeLine.ResumeLayout();
		}

		/// <summary>
		/// Matches by reference through the object cast, so only the same TimeUnit instance is
		/// found. The selection is cleared first and only the first match is selected. If no row
		/// holds the unit, nothing stays selected.
		/// </summary>
		public void SelectTimeUnit(TimeUnit _unit)
		{
			this.listViewTimeLine.SelectedItems.Clear();
			foreach(ListViewItem item in this.listViewTimeLine.Items)
			{
				if(item.Tag == (object)_unit)
				{
					item.Selected = true;
					return;
				}
			}
		}

		#region 画面イベントハンドラ
		#region コントロールイベント
		/// <summary>
		/// Goes through the Refresh override, so every resize rebuilds the whole list.
		/// </summary>
		private void EditControl_Resize(object sender, System.EventArgs e)
		{
			Refresh();
		}

		/// <summary>
		/// Any caller of Refresh, not just the Resize handler, gets a rebuilt list before the
		/// repaint.
		/// </summary>
		public override void Refresh()
		{
			RefreshTimeLineList();
			base.Refresh();
		}

		private void listViewTimeLine_DoubleClick(object sender, EventArgs e)
		{
			// Double click opens the editor only when exactly one row is selected.
			if( this.listViewTimeLine.SelectedItems.Count != 1 )
				return;
			TimeUnit unit = (TimeUnit)this.listViewTimeLine.SelectedItems[0].Tag;
			CommonOperator.EditTimeLineUnit(unit);
		}

		/// <summary>
		/// Any button other than left opens the menu. With one row selected every item is enabled.
		/// With several rows, edit and the two move items are disabled. With none, only add and
		/// refresh stay enabled, because their Enabled state is never changed here.
		/// </summary>
		private void listViewTimeLine_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left)
			{
				// Clicking an unselected row replaces the selection with that row. Clicking a row
				// already in a multi-selection, or empty space, keeps the current selection.
				System.Windows.Forms.ListViewHitTestInfo info = this.listViewTimeLine.HitTest(e.X, e.Y);
				// 右クリックしたアイテムが選択されていない場合は選択項目をクリアし
				// ヒットしたアイテムを選択状態にする
				if(info.Item != null && !info.Item.Selected)
				{
					this.listViewTimeLine.SelectedItems.Clear();
					info.Item.Selected = true;
				}

				bool isOneSelected = (this.listViewTimeLine.SelectedItems.Count == 1);
				bool isMultiSelected = (this.listViewTimeLine.SelectedItems.Count > 1);

				this.編集するEToolStripMenuItem.Enabled = isOneSelected;
				this.削除するDToolStripMenuItem.Enabled = isOneSelected ? true : isMultiSelected;
				this.開始を今の時間に設定するNToolStripMenuItem.Enabled = isOneSelected ? true : isMultiSelected;
				this.開始を最初からに設定するSToolStripMenuItem.Enabled = isOneSelected ? true : isMultiSelected;
				this.終了を今の時間に設定するBToolStripMenuItem.Enabled = isOneSelected ? true : isMultiSelected;
				this.終了を最後までに設定するEToolStripMenuItem.Enabled = isOneSelected ? true : isMultiSelected;
				this.開始時間へ移動するMToolStripMenuItem.Enabled = isOneSelected;
				this.終了時間へ移動するTToolStripMenuItem.Enabled = isOneSelected;
				// The menu opens at the cursor's screen position, not relative to the list.
				this.contextMenuStripTimeline.Show(System.Windows.Forms.Control.MousePosition);
			}
		}
		/// <summary>
		/// 選択中の行の複製。処理のたびにリストが作り直されても、選択した行をすべて処理できる。
		/// </summary>
		private ListViewItem[] CopySelectedItems()
		{
			ListViewItem[] items = new ListViewItem[this.listViewTimeLine.SelectedItems.Count];
			this.listViewTimeLine.SelectedItems.CopyTo(items, 0);
			return items;
		}

		private void 表示を更新するRToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			RefreshTimeLineList();
		}

		private void 編集するEToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if( this.listViewTimeLine.SelectedItems.Count != 1 )
				return;
			TimeUnit unit = (TimeUnit)this.listViewTimeLine.SelectedItems[0].Tag;
			CommonOperator.EditTimeLineUnit(unit);
		}

		private void 削除するDToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if( this.listViewTimeLine.SelectedItems.Count == 0 )
				return;
			// The list can be rebuilt while the question is shown and by each removal, so the
			// selected rows are copied first.
			ListViewItem[] items = CopySelectedItems();

			// 確認する
			DialogResult result;
			if(ApplicationManager.GetInstance().Configuration.ConfirmBeforeDelete)
			{
				// Only asked when ConfirmBeforeDelete is set, and any answer other than Yes
				// cancels. The count is read before any removal, so it matches the copied rows.
				result = MessageBox.Show( string.Format("{0}件を削除します。", this.listViewTimeLine.SelectedItems.Count), "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(result != DialogResult.Yes)
					return;
			}

			foreach(ListViewItem item in items)
			{
				TimeUnit unit = (TimeUnit)item.Tag;
				// Units are removed one at a time through CommonOperator, which is why the copied
				// rows are used rather than the live selection.
				CommonOperator.RemoveTimeLineUnit(unit);
			}
		}

		/// <summary>
		/// The sort, redraw, rebuild and IsChanged steps run once per unit, so with n selected rows
		/// the list is rebuilt n times. Iterating the copy keeps every unit reachable even as rows
		/// are recreated.
		/// </summary>
		private void 開始を最初からに設定するSToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in CopySelectedItems())
			{
				TimeUnit unit = (TimeUnit)item.Tag;
				unit.Start = 0;
				// 開始が変わったので、開始順に並べなおす
				ApplicationManager.GetInstance().TimeLineManager.TableSort();
				ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
				RefreshTimeLineList();
				ApplicationManager.GetInstance().IsChanged = true;
			}
		}

		private void 開始を今の時間に設定するNToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in CopySelectedItems())
			{
				TimeUnit unit = (TimeUnit)item.Tag;
				// Each unit gets the preview's current position, so all selected units share the
				// same start.
				unit.Start = ApplicationManager.GetInstance().PreviewManager.Now;
				// 開始が変わったので、開始順に並べなおす
				ApplicationManager.GetInstance().TimeLineManager.TableSort();
				ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
				RefreshTimeLineList();
				ApplicationManager.GetInstance().IsChanged = true;
			}
		}

		private void 終了を最後までに設定するEToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in CopySelectedItems())
			{
				TimeUnit unit = (TimeUnit)item.Tag;
				// -1 is the value this menu uses for "until the end". No re-sort follows, because
				// the order depends only on the start.
				unit.End = -1;
				ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
				RefreshTimeLineList();
				ApplicationManager.GetInstance().IsChanged = true;
			}
		}

		private void 終了を今の時間に設定するBToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			foreach(ListViewItem item in CopySelectedItems())
			{
				TimeUnit unit = (TimeUnit)item.Tag;
				// Uses the preview position at the moment each unit is processed, so all selected
				// units get the same end.
				unit.End = ApplicationManager.GetInstance().PreviewManager.Now;
				ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
				RefreshTimeLineList();
				ApplicationManager.GetInstance().IsChanged = true;
			}
		}

		private void 開始時間へ移動するMToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if( this.listViewTimeLine.SelectedItems.Count != 1 )
				return;
			TimeUnit unit = (TimeUnit)this.listViewTimeLine.SelectedItems[0].Tag;
			// PreviewManager's Now setter ignores the value while playing, so this move only takes
			// effect when playback is stopped.
			ApplicationManager.GetInstance().PreviewManager.Now = unit.Start;
		}

		private void 終了時間へ移動するTToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			if( this.listViewTimeLine.SelectedItems.Count != 1 )
				return;
			TimeUnit unit = (TimeUnit)this.listViewTimeLine.SelectedItems[0].Tag;
			// A unit with negative length has no end of its own, so the move goes to the preview's
			// overall Length instead.
			if(unit.Length < 0)
			{
				ApplicationManager.GetInstance().PreviewManager.Now = ApplicationManager.GetInstance().PreviewManager.Length;
			}
			else
			{
				ApplicationManager.GetInstance().PreviewManager.Now = unit.End;
			}
		}

		private void 追加するAToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			CommonOperator.AddTimeLineUnit();
		}
		#endregion

		private void EditControl_SizeChanged(object sender, System.EventArgs e)
		{
			// Written on every size change, so the configuration always holds the latest size.
			ApplicationManager.GetInstance().Configuration.EditFormSize = this.Size;
		}
		#endregion
	}
}
