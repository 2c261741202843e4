/*
 * A user control lists the sound, the lip-sync tables and the draw objects held by
 * ApplicationManager's managers in three ListView groups. When a single draw object is selected,
 * its property control is shown in the panel below the list. RefreshObjectList rebuilds every row
 * from the managers, and each row keeps its model object in Tag, which the handlers use to tell
 * rows apart. Edits, additions and deletions are passed to CommonOperator. A left drag of a draw
 * row starts a Copy drag whose progress is forwarded to the ViewControl, and files dropped on the
 * list are opened through CommonOperator.OpenFile.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using RipSync.Managers;
using RipSync.RSTimeTable;
using RipSync.Draws;
using RipSync.Others;

namespace RipSync.Forms {
	/// <summary>
	/// Summary description for ObjectsControl.
	/// </summary>
	internal class ObjectsControl : System.Windows.Forms.UserControl {
		private System.Windows.Forms.ContextMenuStrip contextMenuStripObjListEmpty;
		private System.Windows.Forms.ToolStripMenuItem サウンドを設定するSToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem リップシンクデータを追加するVToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 描画オブジェクトを追加するDToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem 表示を更新するRToolStripMenuItem1;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView listViewObjects;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.Splitter splitterLists;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panelProperty;
		private System.Windows.Forms.ToolStripMenuItem 編集するEToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 削除するDToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ImageList imageList;
		/// <summary>
		/// Names of the three ListView groups set in InitializeComponent; rows are put into groups,
		/// and later compared against them, by these keys. groupTitleSound is also the image key of
		/// the sound icon.
		/// </summary>
		private const string groupTitleSound = "Sound";
		private const string groupTitleRipSync = "RipSync";
		private const string groupTitleGraphic = "Graphic";

		/// <summary>
		/// One shared marker placed in the Tag of the sound row, so handlers can recognise that row
		/// with "is SoundObject".
		/// </summary>
		private SoundObject soundObject = new SoundObject();

		public ObjectsControl() {
			InitializeComponent();

			// Filling the list here replaces the demo rows that InitializeComponent adds.
			RefreshObjectList();
		}

		/// <summary>
		/// Clears and rebuilds all rows in the order sound, tables, draw objects. The rebuilt rows
		/// are all new and unselected, so the check at the end always empties the property panel.
		/// </summary>
		public void RefreshObjectList() {
			listViewObjects.SuspendLayout();
			listViewObjects.Items.Clear();

			SoundManager soundManager = ApplicationManager.GetInstance().SoundManager;
			// The sound row appears only when a sound file name is set, and it shows SoundName
			// rather than the file name.
			if(soundManager.SoundFileName != null) {
				ListViewItem item = new ListViewItem();
				item.Tag = soundObject;
				item.Group = listViewObjects.Groups[groupTitleSound];
				item.Text = soundManager.SoundName;
				item.ImageKey = groupTitleSound;
				listViewObjects.Items.Add(item);
			}

			TimeTableManager timeTableManager = ApplicationManager.GetInstance().TimeTableManager;
			foreach(RipSync.RSTimeTable.Table reaa in timeTableManager.Tables) {
				ListViewItem item = new ListViewItem();
				item.Tag = reaa;
				item.Group = listViewObjects.Groups[groupTitleRipSync];
				item.Text = reaa.Name;
				item.ImageKey = "Rip";
				listViewObjects.Items.Add(item);

			}

			DrawObjectManager drawObjectManager = ApplicationManager.GetInstance().DrawObjectManager;
			foreach(DrawObject drawObject in drawObjectManager.Draws) {
				ListViewItem item = new ListViewItem();
				item.Tag = drawObject;
				item.Group = listViewObjects.Groups[groupTitleGraphic];
				item.Text = drawObject.Name;

				// Icons are cached per graphic type under its full type name. The "_" prefix keeps
				// these keys apart from the fixed keys "Rip", "Sound" and "Draw". An object whose
				// graphic did not load takes the generic drawing image.
				string imageKey = drawObject.GraphicObject == null ? "Draw" : "_" + drawObject.GraphicObject.GetType().FullName;
				// Only a key missing from the image list asks the graphic for an icon. A null icon
				// is not cached, so that row falls back to "Draw", and the same type is asked
				// again on the next refresh.
				if(imageList.Images[imageKey] == null) {
					Image img = drawObject.GraphicObject.GetTypeIcon();
					if(img != null) {
						imageList.Images.Add(imageKey, img);
					}
				}
				if(imageList.Images[imageKey] != null) {
					item.ImageKey = imageKey;
				} else {
					item.ImageKey = "Draw";
				}

				listViewObjects.Items.Add(item);
			}

			if (listViewObjects.SelectedItems.Count==0) RemovePropertyControl();
			listViewObjects.ResumeLayout();

		}
		

		/// <summary>
		/// Clears the selection, then selects and scrolls to the first row whose Tag is the same
		/// object reference. If no row matches, the selection stays empty.
		/// </summary>
		public void SelectDrawObject(DrawObject _obj) {
			listViewObjects.SelectedItems.Clear();
			foreach(ListViewItem item in listViewObjects.Items) {
				if(item.Tag==_obj) {
					item.Selected = true;
					item.EnsureVisible();
					return;
				}
			}
		}


		/// <summary>
		/// Rebuilds the list from the managers before repainting.
		/// </summary>
		public override void Refresh() {
			RefreshObjectList();
			base.Refresh();
		}

		private void RemovePropertyControl(){
			panelProperty.Controls.Clear();
		}
		/// <summary>
		/// Docks one control to fill the property panel. If that exact control is already the
		/// panel's only child, the method returns at once, so reselecting the same object neither
		/// re-docks nor refreshes it. Passing null leaves the panel empty.
		/// </summary>
		private void SetPropertyControl(Control _control){
			if(panelProperty.Controls.Count == 1 && panelProperty.Controls[0] == _control){
				return;
			}
			panelProperty.SuspendLayout();
			RemovePropertyControl();
			if(_control == null){
				panelProperty.ResumeLayout();
				return;
			}
			_control.Dock = DockStyle.Fill;
			_control.Refresh();
			panelProperty.Controls.Add(_control);
			panelProperty.ResumeLayout();
		}

		/// <summary>
		/// Set on a single left press over an item and cleared by the next left-button move or a
		/// left press elsewhere. A drag therefore starts only from an item that was actually
		/// pressed.
		/// </summary>
		private ListViewItem hittedItem;
		/// <summary>
		/// True only while DoDragDrop runs for a draw-object drag, so QueryContinueDrag is
		/// forwarded to the ViewControl only for those drags.
		/// </summary>
		private bool drawDragging = false;
		/// <summary>
		/// Opens the editor that matches the group of the single selected row. With no rows or
		/// several rows selected, nothing happens.
		/// </summary>
		private void listViewObjects_DoubleClick(object sender, System.EventArgs e){
			if(listViewObjects.SelectedItems.Count != 1){
				return;
			}
			ListViewItem item = listViewObjects.SelectedItems[0];
			if(item.Group == listViewObjects.Groups[groupTitleRipSync]){
				CommonOperator.EditRipSyncData((RipSync.RSTimeTable.Table)item.Tag);
			}
			else if(item.Group == listViewObjects.Groups[groupTitleGraphic]){
				CommonOperator.EditDrawObject((DrawObject)item.Tag);
			}
			else if(item.Group == listViewObjects.Groups[groupTitleSound]){
				CommonOperator.SetSoundData();
			}
		}

		private void listViewObjects_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e){
			if(e.Button == MouseButtons.Left){
				// Only the first press of a click sequence records or clears the pressed row.
				if(e.Clicks == 1){
					hittedItem = null;
					ListViewHitTestInfo info = listViewObjects.HitTest(e.X, e.Y);
					if(info.Item != null){
						hittedItem = info.Item;
					}
				}
			}
			else{
				// A press with any other button selects the row under the pointer unless it is
				// already selected, so the menu acts on that row.
				ListViewHitTestInfo info = listViewObjects.HitTest(e.X, e.Y);
				if(info.Item != null && !info.Item.Selected){
					listViewObjects.SelectedItems.Clear();
					info.Item.Selected = true;
				}
				bool enabled = listViewObjects.SelectedItems.Count==1;
				// This comes to one or more rows: with 0 rows both items are off, with 1 row both
				// are on, and with 3 rows only Delete is on.
				bool deleteEnabled = listViewObjects.SelectedItems.Count>1 ? true : enabled;
				this.編集するEToolStripMenuItem.Enabled = enabled;
				this.削除するDToolStripMenuItem.Enabled = deleteEnabled;
				contextMenuStripObjListEmpty.Show(Control.MousePosition);
			}
		}

		/// <summary>
		/// The first move with the left button held after a press on a row selects that row alone.
		/// For draw rows it then starts a blocking Copy drag that carries the DrawObject. After
		/// DoDragDrop returns, the view's drag image is cleared and the preview is redrawn.
		/// Resetting hittedItem means one press starts at most one drag.
		/// </summary>
		private void listViewObjects_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e){
			if(hittedItem != null && e.Button == MouseButtons.Left){
				listViewObjects.SelectedItems.Clear();
				hittedItem.Selected = true;
				if(hittedItem.Group == listViewObjects.Groups[groupTitleGraphic]){
					drawDragging = true;
					listViewObjects.DoDragDrop(hittedItem.Tag, DragDropEffects.Copy);
					drawDragging = false;
					ApplicationManager.GetInstance().ViewControl.ClearDragImage();
					ApplicationManager.GetInstance().PreviewManager.RefreshDraw();
				}
				hittedItem = null;
			}
		}

		/// <summary>
		/// Lets the ViewControl decide whether a draw-object drag started from this list continues.
		/// </summary>
		private void listViewObjects_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e) {
			if(drawDragging){
				ApplicationManager.GetInstance().ViewControl.DoQueryContinueDrag(sender, e);
			}
		}

		#region Object List Control Functions

		#region [Object List] EmptyMenu Event Handlers
		private void 表示を更新するRToolStripMenuItem1_Click(object sender, System.EventArgs e) {
			RefreshObjectList();
		}

		private void サウンドを設定するSToolStripMenuItem_Click(object sender, System.EventArgs e) {
			CommonOperator.SetSoundData();
		}

		private void リップシンクデータを追加するVToolStripMenuItem_Click(object sender, System.EventArgs e) {
			CommonOperator.AddRipSyncData();
		}

		private void 描画オブジェクトを追加するDToolStripMenuItem_Click(object sender, System.EventArgs e) {
			CommonOperator.AddDrawObject();
		}
		#endregion

		#region [Object List] Event Handlers
		/// <summary>
		/// With several rows selected the panel is emptied; with none it is left unchanged. A
		/// single draw row shows its graphic's property control. Any other single row, or a draw
		/// object whose GraphicObject is null, empties the panel.
		/// </summary>
		private void listViewObjects_SelectedIndexChanged(object sender, System.EventArgs e) {
			if(listViewObjects.SelectedItems.Count != 1){
				if(listViewObjects.SelectedItems.Count > 1){
					RemovePropertyControl();
				}
				return;
			}
			ListViewItem item = listViewObjects.SelectedItems[0];
			if(item.Tag is DrawObject){
				DrawObject drawItem = (DrawObject)item.Tag;
				if(drawItem.GraphicObject == null){
					RemovePropertyControl();
					return;
				}
				SetPropertyControl(drawItem.GraphicObject.GetPropertyControl());
			}
			else{
				RemovePropertyControl();
			}
		}


		#endregion

		#endregion		

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectsControl));
			System.Windows.Forms.ListViewGroup listViewGroup7 = new System.Windows.Forms.ListViewGroup("サウンドデータ", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup8 = new System.Windows.Forms.ListViewGroup("リップシンク データ", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup9 = new System.Windows.Forms.ListViewGroup("描画オブジェクト", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewItem listViewItem10 = new System.Windows.Forms.ListViewItem("デモサウンド", ObjectsControl.groupTitleSound);
			System.Windows.Forms.ListViewItem listViewItem11 = new System.Windows.Forms.ListViewItem("デモリップシンク", "Rip");
			System.Windows.Forms.ListViewItem listViewItem12 = new System.Windows.Forms.ListViewItem("デモ描画オブジェクト", "Draw");
			this.contextMenuStripObjListEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.編集するEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.削除するDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.サウンドを設定するSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.リップシンクデータを追加するVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.描画オブジェクトを追加するDToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.表示を更新するRToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.listViewObjects = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.splitterLists = new System.Windows.Forms.Splitter();
			this.label2 = new System.Windows.Forms.Label();
			this.panelProperty = new System.Windows.Forms.Panel();
			this.contextMenuStripObjListEmpty.SuspendLayout();
			this.SuspendLayout();
			this.contextMenuStripObjListEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.編集するEToolStripMenuItem,
            this.削除するDToolStripMenuItem,
            this.toolStripMenuItem1,
            this.サウンドを設定するSToolStripMenuItem,
            this.リップシンクデータを追加するVToolStripMenuItem,
            this.描画オブジェクトを追加するDToolStripMenuItem,
            this.toolStripMenuItem4,
            this.表示を更新するRToolStripMenuItem1});
			this.contextMenuStripObjListEmpty.Name = "contextMenuStripObjListEmpty";
			this.contextMenuStripObjListEmpty.Size = new System.Drawing.Size(264, 170);
			this.編集するEToolStripMenuItem.Name = "編集するEToolStripMenuItem";
			this.編集するEToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
			this.編集するEToolStripMenuItem.Text = "編集する(&E)...";
			this.編集するEToolStripMenuItem.Click += new System.EventHandler(this.編集するEToolStripMenuItem_Click);
			this.削除するDToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("削除するDToolStripMenuItem.Image")));
			this.削除するDToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.削除するDToolStripMenuItem.Name = "削除するDToolStripMenuItem";
			this.削除するDToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
			this.削除するDToolStripMenuItem.Text = "削除する(&D)";
			this.削除するDToolStripMenuItem.Click += new System.EventHandler(this.削除するDToolStripMenuItem_Click);
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(260, 6);
			this.サウンドを設定するSToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("サウンドを設定するSToolStripMenuItem.Image")));
			this.サウンドを設定するSToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.サウンドを設定するSToolStripMenuItem.Name = "サウンドを設定するSToolStripMenuItem";
			this.サウンドを設定するSToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
			this.サウンドを設定するSToolStripMenuItem.Text = "サウンドを設定する(&S)...";
			this.サウンドを設定するSToolStripMenuItem.Click += new System.EventHandler(this.サウンドを設定するSToolStripMenuItem_Click);
			this.リップシンクデータを追加するVToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("リップシンクデータを追加するVToolStripMenuItem.Image")));
			this.リップシンクデータを追加するVToolStripMenuItem.Name = "リップシンクデータを追加するVToolStripMenuItem";
			this.リップシンクデータを追加するVToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
			this.リップシンクデータを追加するVToolStripMenuItem.Text = "リップシンクデータを追加する(&V)";
			this.リップシンクデータを追加するVToolStripMenuItem.Click += new System.EventHandler(this.リップシンクデータを追加するVToolStripMenuItem_Click);
			this.描画オブジェクトを追加するDToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("描画オブジェクトを追加するDToolStripMenuItem.Image")));
			this.描画オブジェクトを追加するDToolStripMenuItem.Name = "描画オブジェクトを追加するDToolStripMenuItem";
			this.描画オブジェクトを追加するDToolStripMenuItem.Size = new System.Drawing.Size(263, 22);
			this.描画オブジェクトを追加するDToolStripMenuItem.Text = "描画オブジェクトを追加する(&D)...";
			this.描画オブジェクトを追加するDToolStripMenuItem.Click += new System.EventHandler(this.描画オブジェクトを追加するDToolStripMenuItem_Click);
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(260, 6);
			this.表示を更新するRToolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("表示を更新するRToolStripMenuItem1.Image")));
			this.表示を更新するRToolStripMenuItem1.ImageTransparentColor = System.Drawing.Color.Fuchsia;
			this.表示を更新するRToolStripMenuItem1.Name = "表示を更新するRToolStripMenuItem1";
			this.表示を更新するRToolStripMenuItem1.Size = new System.Drawing.Size(263, 22);
			this.表示を更新するRToolStripMenuItem1.Text = "表示を更新する(&R)";
			this.表示を更新するRToolStripMenuItem1.Click += new System.EventHandler(this.表示を更新するRToolStripMenuItem1_Click);
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(231, 21);
			this.label1.TabIndex = 12;
			this.label1.Text = "　オブジェクトリスト";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.listViewObjects.AllowDrop = true;
			this.listViewObjects.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
			this.listViewObjects.Dock = System.Windows.Forms.DockStyle.Top;
			this.listViewObjects.FullRowSelect = true;
			listViewGroup7.Header = "サウンドデータ";
			listViewGroup7.Name = ObjectsControl.groupTitleSound;
			listViewGroup8.Header = "リップシンク データ";
			listViewGroup8.Name = ObjectsControl.groupTitleRipSync;
			listViewGroup9.Header = "描画オブジェクト";
			listViewGroup9.Name = ObjectsControl.groupTitleGraphic;
			this.listViewObjects.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup7,
            listViewGroup8,
            listViewGroup9});
			this.listViewObjects.HideSelection = false;
			listViewItem10.Group = listViewGroup7;
			listViewItem11.Group = listViewGroup8;
			listViewItem12.Group = listViewGroup9;
			this.listViewObjects.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem10,
            listViewItem11,
            listViewItem12});
			this.listViewObjects.Location = new System.Drawing.Point(0, 21);
			this.listViewObjects.Name = "listViewObjects";
			this.listViewObjects.Size = new System.Drawing.Size(231, 183);
			this.listViewObjects.SmallImageList = this.imageList;
			this.listViewObjects.TabIndex = 13;
			this.listViewObjects.UseCompatibleStateImageBehavior = false;
			this.listViewObjects.View = System.Windows.Forms.View.Details;
			this.listViewObjects.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.listViewObjects_QueryContinueDrag);
			this.listViewObjects.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewObjects_DragEnter);
			this.listViewObjects.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewObjects_DragDrop);
			this.listViewObjects.SelectedIndexChanged += new System.EventHandler(this.listViewObjects_SelectedIndexChanged);
			this.listViewObjects.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewObjects_MouseMove);
			this.listViewObjects.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewObjects_MouseDown);
			this.listViewObjects.DoubleClick += new System.EventHandler(this.listViewObjects_DoubleClick);
			this.columnHeader1.Text = "オブジェクト名";
			this.columnHeader1.Width = 166;
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "Rip");
			this.imageList.Images.SetKeyName(1, ObjectsControl.groupTitleSound);
			this.imageList.Images.SetKeyName(2, "Draw");
			this.splitterLists.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitterLists.Location = new System.Drawing.Point(0, 204);
			this.splitterLists.Name = "splitterLists";
			this.splitterLists.Size = new System.Drawing.Size(231, 5);
			this.splitterLists.TabIndex = 16;
			this.splitterLists.TabStop = false;
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(0, 209);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(231, 21);
			this.label2.TabIndex = 19;
			this.label2.Text = "　プロパティ";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.panelProperty.BackColor = System.Drawing.Color.White;
			this.panelProperty.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelProperty.Location = new System.Drawing.Point(0, 230);
			this.panelProperty.Name = "panelProperty";
			this.panelProperty.Size = new System.Drawing.Size(231, 291);
			this.panelProperty.TabIndex = 20;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelProperty);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.splitterLists);
			this.Controls.Add(this.listViewObjects);
			this.Controls.Add(this.label1);
			this.Name = "ObjectsControl";
			this.Size = new System.Drawing.Size(231, 521);
			this.SizeChanged += new System.EventHandler(this.ObjectsControl_SizeChanged);
			this.contextMenuStripObjListEmpty.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void listViewObjects_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
			// Only file-drop data gets an effect, so only dropped files are accepted.
			if(e.Data.GetDataPresent(DataFormats.FileDrop)){
				e.Effect = DragDropEffects.All;
			}
		}

		private void listViewObjects_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
			if(e.Data.GetDataPresent(DataFormats.FileDrop)){
				// The dropped paths are passed to CommonOperator.OpenFile as one string array.
				CommonOperator.OpenFile((string[])e.Data.GetData(DataFormats.FileDrop));
			}
		
		}

		private void ObjectsControl_SizeChanged(object sender, System.EventArgs e) {
			// Every resize is written to the configuration's ObjectFormSize.
			ApplicationManager.GetInstance().Configuration.ObjectFormSize = this.Size;		
		}
		#endregion

		/// <summary>
		/// Chooses the action by the Tag's type, whereas the double-click handler chooses it by
		/// group. Only a single selection is acted on.
		/// </summary>
		private void 編集するEToolStripMenuItem_Click(object sender, System.EventArgs e) {
			if(listViewObjects.SelectedItems.Count==1){
				ListViewItem item=listViewObjects.SelectedItems[0];
				if(item.Tag is SoundObject){
					CommonOperator.SetSoundData();
				}
				else if(item.Tag is RipSync.RSTimeTable.Table){
					RipSync.RSTimeTable.Table table=(RipSync.RSTimeTable.Table)item.Tag;
					CommonOperator.EditRipSyncData(table);
				}
				else if(item.Tag is DrawObject){
					DrawObject drawObject=(DrawObject)item.Tag;
					CommonOperator.EditDrawObject(drawObject);
				}
			}		
		}

		/// <summary>
		/// Removes every selected object through CommonOperator, after a Yes/No question showing
		/// the count when ConfirmBeforeDelete is set. Any answer other than Yes cancels the whole
		/// removal.
		/// </summary>
		private void 削除するDToolStripMenuItem_Click(object sender, System.EventArgs e) {
			if(listViewObjects.SelectedItems.Count == 0){
				return;
			}
			// The list is rebuilt while the question is shown and by each removal, so the selected
			// rows are copied first.
			ListViewItem[] items = new ListViewItem[listViewObjects.SelectedItems.Count];
			listViewObjects.SelectedItems.CopyTo(items, 0);

			if(ApplicationManager.GetInstance().Configuration.ConfirmBeforeDelete) {
				DialogResult res=MessageBox.Show(String.Format("{0}件を削除します。",listViewObjects.SelectedItems.Count), "確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(res!=DialogResult.Yes) {
					return;
				}
			}
			
			// Each copied row is handled by the type of its Tag; the sound row removes the sound
			// data.
			foreach(ListViewItem item in items){
				if(item.Tag is SoundObject){
					CommonOperator.RemoveSoundData();
				}
				else if(item.Tag is RipSync.RSTimeTable.Table){
					RipSync.RSTimeTable.Table table=(RipSync.RSTimeTable.Table)item.Tag;
					CommonOperator.RemoveRipSyncData(table);
				}
				else if(item.Tag is DrawObject){
					DrawObject drawObject=(DrawObject)item.Tag;
					CommonOperator.RemoveDrawObject(drawObject);
				}
			}
		}

		/// <summary>
		/// Has no state; its type alone marks the sound row.
		/// </summary>
		private class SoundObject {
			public SoundObject() {
			}
		}

	}
}

namespace RipSync.Others {
	/// <summary>
	/// Holds one file name given at construction, in a public writable field.
	/// </summary>
	public class ExtMapSound {
		public ExtMapSound(string _filename){
			Filename = _filename;
		}
		public string Filename;
	}

	/// <summary>
	/// Same shape as ExtMapSound: one file name set by the constructor.
	/// </summary>
	public class ExtMapRSP {
		public ExtMapRSP(string _filename){
			Filename = _filename;
		}
		public string Filename;
	}
}
