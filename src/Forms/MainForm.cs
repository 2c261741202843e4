/*
 * Hosts the editor's main window. Its designer-built menu and toolbar send each command to
 * CommonOperator, to the object returned by ApplicationManager.GetInstance(), or to plugin and
 * information dialogs. Once the designer controls exist, InitializeControls places the view, edit
 * and object-list controls taken from ApplicationManager into the content panel, and
 * SetControlVisible rebuilds that layout whenever its two flags change. On Load the form restores
 * its size, position and the two panel states from Configuration and only then sets initFlag,
 * after which each resize or move is written back to Configuration. The output menu is refilled
 * from the loaded Output plugins each time it opens.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using RipSync.Managers;
using RipSync.Plugins;
using RipSync.Plugins.Bases;
using RipSync.Forms.Dialogs;
using RipSync.Configs;
using Microsoft.DirectX.AudioVideoPlayback;

namespace RipSync.Forms {
  /// <summary>
  /// The form owns no document state of its own; every command reads or changes data through
  /// ApplicationManager or CommonOperator, so the form only arranges controls and forwards user
  /// actions.
  /// </summary>
  internal class MainForm : Form {
    /// <summary>
    /// Splitter between the object list and the main panel; created on the first layout pass that
    /// shows the object list and reused by later passes.
    /// </summary>
    private Splitter splitter1;
    /// <summary>
    /// Splitter between the view and the edit control; InitializeControls creates a fresh one on
    /// each pass that shows the edit control.
    /// </summary>
    private Splitter splitter2;
    /// <summary>
    /// Panel that fills whatever the object list leaves free and holds the view plus, when shown,
    /// the edit control; it is replaced on every layout pass.
    /// </summary>
    private Panel mainPanel;
    /// <summary>
    /// Stays false until MainForm_Load has applied the stored size and position, and guards the
    /// size and move handlers so they do not write back to Configuration before then.
    /// </summary>
    private bool initFlag = false;

    private System.ComponentModel.IContainer components = null;
    private ToolStripContainer toolStripContainer1;
    private StatusStrip statusStrip1;
    private MenuStrip menuStrip1;
    private ToolStripMenuItem ファイルFToolStripMenuItem;
    private ToolStripMenuItem ウインドウWToolStripMenuItem;
    private ToolStripMenuItem ヘルプHToolStripMenuItem;
    private ToolStripMenuItem データDToolStripMenuItem;
    private ToolStripMenuItem リップシンクデータの追加RToolStripMenuItem;
    private ToolStripMenuItem バージョン情報AToolStripMenuItem;
    private ToolStripMenuItem 描画オブジェクトの追加GToolStripMenuItem;
    private ToolStripMenuItem プラグイン情報PToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem2;
    private ToolStripMenuItem サウンドデータの設定SToolStripMenuItem;
    private ToolStripMenuItem ログを表示するLToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem1;
    private ToolStripMenuItem 新規作成NToolStripMenuItem;
    private ToolStripMenuItem 開くOToolStripMenuItem;
    private ToolStripMenuItem 上書き保存SToolStripMenuItem;
    private ToolStripMenuItem 名前をつけて保存AToolStripMenuItem;
    private ToolStripMenuItem 公式ホームページHToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem3;
    private ToolStripSeparator toolStripMenuItem4;
    private ToolStripMenuItem 終了XToolStripMenuItem;
    private ToolStrip toolStripMains;
    private ToolStripButton toolStripButtonNew;
    private ToolStripButton toolStripButtonOpen;
    private ToolStripButton toolStripButtonSave;
    private ToolStripMenuItem タイムラインへ追加TToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem5;
    private ToolStripMenuItem 出力EToolStripMenuItem;
    private ToolStripMenuItem プラグインが有りませんToolStripMenuItem;
    private ToolStripButton toolStripButtonSound;
    private ToolStripButton toolStripButtonRipSync;
    private ToolStripButton toolStripButtonDraw;
    private ToolStripButton toolStripButtonHomePage;
    private ToolStripButton toolStripButtonVersion;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripMenuItem オブジェクトリストOToolStripMenuItem;
    private ToolStripMenuItem このウインドウWToolStripMenuItem;
    private ToolStripMenuItem フローティングFToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem6;
    private ToolStripMenuItem 非表示HToolStripMenuItem;
    private ToolStripMenuItem エディットEToolStripMenuItem;
    private ToolStripMenuItem このウインドウWToolStripMenuItem1;
    private ToolStripMenuItem フローティングFToolStripMenuItem1;
    private ToolStripSeparator toolStripMenuItem7;
    private ToolStripMenuItem 非表示HToolStripMenuItem1;
    private OpenFileDialog openFileDialogRSP;
    private SaveFileDialog saveFileDialogRSP;
    private ToolStripMenuItem 設定SToolStripMenuItem;
    private ToolStripMenuItem キャンバス設定CToolStripMenuItem;
    private ToolStripMenuItem 再生時間を設定TToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem8;
    private ToolStripMenuItem ファイルからFToolStripMenuItem;
    private ToolStripMenuItem 制御CToolStripMenuItem;
    private ToolStripMenuItem 再生停止SToolStripMenuItem;
    private ToolStripMenuItem 最初から再生FToolStripMenuItem;
    private ToolStripMenuItem クイックマニュアルを表示するSToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem9;
    private ToolStripSeparator toolStripMenuItem10;
    private ToolStripMenuItem プラグイン設定PToolStripMenuItem;
    
    /// <summary>
    /// Layout flags read by InitializeControls; both start true, so the first layout built by the
    /// constructor shows every panel.
    /// </summary>
    private bool showObjectsControl = true;
    private bool showEditControl = true;

    /// <summary>
    /// メインフォームです。
    /// </summary>
    public MainForm() {
      // Must run first: InitializeControls uses toolStripContainer1.ContentPanel, which only
      // exists after the designer code has created it.
      InitializeComponent();
      Configuration config = ApplicationManager.GetInstance().Configuration;
      InitializeControls();
    }

    /// <summary>
    /// コントロールを初期化を行います。
    /// </summary>
    public void InitializeControls() {
      // Layout is suspended while controls are removed, re-docked and re-added, so the form lays
      // itself out once at ResumeLayout rather than after each change.
      this.SuspendLayout();
      ApplicationManager am = ApplicationManager.GetInstance();

      EditControl ec = null;
      ObjectsControl oc = null;
      ViewControl vc = null;

      // ViewControlは必ず表示
      vc = am.ViewControl;
      // The view is always added, so the content area is never empty even when both other panels
      // are hidden.
      vc.Dock = DockStyle.Fill;

      if (showEditControl == true) {
        ec = am.EditControl;
        ec.Dock = DockStyle.Bottom;
        // The edit control's height comes from the stored edit form size, so its last saved height
        // is used again each time the layout is rebuilt.
        ec.Height = am.Configuration.EditFormSize.Height;

        // スプリッター
        this.splitter2 = new Splitter();
        this.splitter2.Dock = DockStyle.Bottom;
        this.splitter2.Height = 5;
      }

      if (showObjectsControl == true) {
        oc = am.ObjectsControl;
        oc.Dock = DockStyle.Left;
        // Likewise the object list's width comes from the stored object form size.
        oc.Width = am.Configuration.ObjectFormSize.Width;

        if (this.splitter1 == null) {
          this.splitter1 = new Splitter();
        }
        // スプリッター
        this.splitter1.Dock = DockStyle.Left;
        this.splitter1.Width = 5;
      }

      // A new panel replaces the one from any previous pass; the old panel leaves the form through
      // the Clear call below.
      this.mainPanel = new Panel();
      this.mainPanel.Dock = DockStyle.Fill;

      // Clearing the content panel first makes the pass rebuild from nothing, so calling it
      // repeatedly never leaves two copies of a panel or splitter.
      toolStripContainer1.ContentPanel.Controls.Clear();
      // Order matters for docking: WinForms docks the most recently added controls first, so the
      // Fill panel is added before the splitter and the Left-docked list. The list therefore takes
      // the left edge, the splitter sits next to it and the panel fills the rest. Adding the panel
      // last would let it cover the others.
      toolStripContainer1.ContentPanel.Controls.Add(this.mainPanel);
      if (this.showObjectsControl == true) {
        toolStripContainer1.ContentPanel.Controls.Add(this.splitter1);
        toolStripContainer1.ContentPanel.Controls.Add(oc);
      }

      this.mainPanel.Controls.Clear();
      // The same rule holds inside the panel: the Fill view goes in first, then the splitter, then
      // the Bottom-docked edit control, so the edit control takes the bottom strip and the view
      // gets what remains.
      this.mainPanel.Controls.Add(vc);
      if (showEditControl == true) {
        this.mainPanel.Controls.Add(this.splitter2);
        this.mainPanel.Controls.Add(ec);
      }
      this.ResumeLayout();
    }

    /// <summary>
    /// 表示を設定します。
    /// </summary>
    /// <param name="_showObjects">オブジェクトリストを表示する場合は true。</param>
    /// <param name="_showEdit">編集コントロールを表示する場合は true。</param>
    public void SetControlVisible(bool _showObjects, bool _showEdit) {
      // Only the flags are stored here; which controls appear is decided entirely by the full
      // rebuild that follows.
      this.showObjectsControl = _showObjects;
      this.showEditControl = _showEdit;
      InitializeControls();
    }

    /// <summary>
    /// オブジェクトリストを表示する状態か
    /// </summary>
    public bool ShowObjectsControl {
      get {
        return this.showObjectsControl;
      }
    }
    /// <summary>
    /// 編集コントロールを表示する状態か
    /// </summary>
    public bool ShowEditControl {
      get {
        return this.showEditControl;
      }
    }

    /// <summary>
    /// リップシンクデータの追加
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void リップシンクデータの追加RToolStripMenuItem_Click(object sender, EventArgs e) {
      // Also wired to the toolbar's lip-sync button.
      CommonOperator.AddRipSyncData();
    }
    /// <summary>
    /// バージョン情報
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void バージョン情報AToolStripMenuItem_Click(object sender, EventArgs e) {
      // Shown modally and disposed by the using block as soon as the dialog closes.
      using (VersionForm f = new VersionForm()) {
        f.ShowDialog();
      }
    }

    /// <summary>
    /// 描画オブジェクトの追加
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 描画オブジェクトの追加GToolStripMenuItem_Click(object sender, EventArgs e) {
      // Also wired to the toolbar's draw-object button.
      CommonOperator.AddDrawObject();
    }

    /// <summary>
    /// プラグイン情報
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void プラグイン情報PToolStripMenuItem_Click(object sender, EventArgs e) {
      // The same PluginsForm class serves both the info and the settings menu entries; only the
      // starting tab passed to the constructor differs.
      using (PluginsForm f = new PluginsForm(PluginsForm.TabType.Info)) {
        f.ShowDialog();
      }
    }

    /// <summary>
    /// サウンドデータの設定
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void サウンドデータの設定SToolStripMenuItem_Click(object sender, EventArgs e) {
      // Also wired to the toolbar's sound button.
      CommonOperator.SetSoundData();
    }

    /// <summary>
    /// ログを表示する
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void ログを表示するLToolStripMenuItem_Click(object sender, EventArgs e) {
      using (LogForm logF = new LogForm()) {
        logF.ShowDialog();
      }
    }

    /// <summary>
    /// 公式ホームページ
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 公式ホームページHToolStripMenuItem_Click(object sender, EventArgs e) {
      // Also the handler of the toolbar home-page button. The URL comes from Configuration on
      // every click, so a changed setting takes effect at once.
      string url = ApplicationManager.GetInstance().Configuration.HomePage;
      try {
        // The Unix branch is taken only when the URL is non-null and non-empty; otherwise the URL
        // goes straight to Process.Start, as it does on other platforms.
        if (Environment.OSVersion.Platform == PlatformID.Unix && url != null && url != "") {
          // Mono のシェル実行は URL を開けないので、xdg-open に渡す
          System.Diagnostics.Process.Start("xdg-open", "\"" + url + "\"");
        } else {
          System.Diagnostics.Process.Start(url);
        }
      } catch {
        // Any exception from either launch path ends here, and the message names the URL that was
        // tried.
        MessageBox.Show(string.Format("{0} がみつかりません。", url), "エラー", 
          MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// 終了
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 終了XToolStripMenuItem_Click(object sender, EventArgs e) {
      // Closing this way still raises FormClosing, so the ClearCheck guard in MainForm_FormClosing
      // applies here too.
      Close();
    }

    /// <summary>
    /// タイムラインへ追加
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void タイムラインへ追加TToolStripMenuItem_Click(object sender, EventArgs e) {
      CommonOperator.AddTimeLineUnit();
    }

    /// <summary>
    /// 出力を開く
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 出力EToolStripMenuItem_DropDownOpening(object sender, EventArgs e) {
      // Plugins are queried on every opening rather than once, so the submenu reflects whatever
      // the loader holds at that moment.
      IList<Plugin<Output>> plugins = PluginLoader.GetInstance().GetPlugins<Output>();
      // With no plugins the submenu is left untouched, so the placeholder item set up by the
      // designer stays as the only entry.
      if (plugins.Count > 0) {
        ToolStripItemCollection col = this.出力EToolStripMenuItem.DropDownItems;
        col.Clear();
        foreach (Plugin<Output> item in plugins) {
          // Each opening creates new Output instances; the one stored in the item's Tag is the
          // instance tsb_Click will run.
          Output o = item.CreateInstance();
          ToolStripMenuItem tsi = new ToolStripMenuItem(o.Name);
          tsi.Click += new EventHandler(this.tsb_Click);
          tsi.Tag = o;
          col.Add(tsi);
        }
      }
    }

    /// <summary>
    /// 出力
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void tsb_Click(object sender, EventArgs e) {
      // Only items built in the output drop-down handler are wired here, so sender is always one
      // of those items and its Tag holds an Output.
      ToolStripMenuItem tsi = (ToolStripMenuItem)sender;
      Output o = (Output)tsi.Tag;
      // Preview playback is stopped and the sound manager disposed before the plugin runs, so the
      // output starts with nothing playing.
      ApplicationManager.GetInstance().PreviewManager.Stop();
      ApplicationManager.GetInstance().SoundManager.Dispose();
      o.Practice();
    }

    /// <summary>
    /// オブジェクトリストコントロールメニューを表示する時の処理
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void オブジェクトリストOToolStripMenuItem_DropDownOpening(object sender, EventArgs e) {
      // All three marks are cleared first, so exactly one is set for the three known states and
      // none stays checked from an earlier opening; any other status leaves all three unchecked.
      this.このウインドウWToolStripMenuItem.Checked = false;
      this.フローティングFToolStripMenuItem.Checked = false;
      this.非表示HToolStripMenuItem.Checked = false;
      ControlStatus c = CommonOperator.GetObjectsControlStatus();
      switch (c) {
        case ControlStatus.InMain:
          this.このウインドウWToolStripMenuItem.Checked = true;
          break;
        case ControlStatus.Flow:
          this.フローティングFToolStripMenuItem.Checked = true;
          break;
        case ControlStatus.Hidden:
          this.非表示HToolStripMenuItem.Checked = true;
          break;
      }
    }

    /// <summary>
    /// オブジェクトリストウインドウをこのウインドウに表示する
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void このウインドウWToolStripMenuItem_Click(object sender, EventArgs e) {
      CommonOperator.SetObjectsControlStatus(ControlStatus.InMain);
    }
    /// <summary>
    /// オブジェクトリストウインドウをフローティング
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void フローティングFToolStripMenuItem_Click(object sender, EventArgs e) {
      CommonOperator.SetObjectsControlStatus(ControlStatus.Flow);
    }
    /// <summary>
    /// オブジェクトリストウインドウを非表示
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 非表示HToolStripMenuItem_Click(object sender, EventArgs e) {
      CommonOperator.SetObjectsControlStatus(ControlStatus.Hidden);
    }

    /// <summary>
    /// エディットコントロールメニューを表示する時
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void エディットEToolStripMenuItem_DropDownOpening(object sender, EventArgs e) {
      // Same pattern as the object-list menu, using the edit control's status and the second set
      // of items.
      this.このウインドウWToolStripMenuItem1.Checked = false;
      this.フローティングFToolStripMenuItem1.Checked = false;
      this.非表示HToolStripMenuItem1.Checked = false;
      ControlStatus c = CommonOperator.GetEditControlStatus();
      switch (c) {
        case ControlStatus.InMain:
          this.このウインドウWToolStripMenuItem1.Checked = true;
          break;
        case ControlStatus.Flow:
          this.フローティングFToolStripMenuItem1.Checked = true;
          break;
        case ControlStatus.Hidden:
          this.非表示HToolStripMenuItem1.Checked = true;
          break;
      }
    }

    /// <summary>
    /// エディットコントロールをこのウインドウに移動
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void このウインドウWToolStripMenuItem1_Click(object sender, EventArgs e) {
      CommonOperator.SetEditControlStatus(ControlStatus.InMain);
    }
    /// <summary>
    /// エディットコントロールをフローティング
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void フローティングFToolStripMenuItem1_Click(object sender, EventArgs e) {
      CommonOperator.SetEditControlStatus(ControlStatus.Flow);
    }
    /// <summary>
    /// エディットコントロールは非表示
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 非表示HToolStripMenuItem1_Click(object sender, EventArgs e) {
      CommonOperator.SetEditControlStatus(ControlStatus.Hidden);
    }

    /// <summary>
    /// 新規作成
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 新規作成NToolStripMenuItem_Click(object sender, EventArgs e) {
      // Also wired to the toolbar's new button and to Ctrl+N. Refresh follows New so the controls
      // show the emptied document.
      ApplicationManager.GetInstance().New();
      ApplicationManager.GetInstance().Refresh();
    }

    /// <summary>
    /// 開く
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 開くOToolStripMenuItem_Click(object sender, EventArgs e) {
      // Any exception while reading the current file name leaves the dialog with an empty name
      // instead of aborting the command.
      try {
        this.openFileDialogRSP.FileName = ApplicationManager.GetInstance().FileName;
      } catch {
        this.openFileDialogRSP.FileName = "";
      }
      try {
        this.openFileDialogRSP.InitialDirectory = ApplicationManager.GetInstance().Configuration.RSPPath;
      } catch {
        this.openFileDialogRSP.InitialDirectory = "";
      }
      // On Cancel nothing is loaded or refreshed. Opening a file does not update RSPPath; only
      // Save As does.
      if (openFileDialogRSP.ShowDialog() == DialogResult.OK) {
        ApplicationManager.GetInstance().Load(openFileDialogRSP.FileName);
        ApplicationManager.GetInstance().Refresh();
      }
    }

    /// <summary>
    /// 上書き保存
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 上書き保存SToolStripMenuItem_Click(object sender, EventArgs e) {
      // Also wired to the toolbar save button and Ctrl+S. A document with no file name yet, null
      // or empty, is routed to Save As, so the user always gets a path to save to.
      string s = ApplicationManager.GetInstance().FileName;
      if (s != null && s != "") {
        ApplicationManager.GetInstance().Save(s);
      } else {
        名前をつけて保存AToolStripMenuItem_Click(sender, e);
      }
    }

    /// <summary>
    /// 名前をつけて保存
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 名前をつけて保存AToolStripMenuItem_Click(object sender, EventArgs e) {
      // Both dialog presets are read inside try blocks, so a failure reading either one falls back
      // to an empty value and the dialog still opens.
      try {
        this.saveFileDialogRSP.FileName = ApplicationManager.GetInstance().FileName;
      } catch {
        this.saveFileDialogRSP.FileName = "";
      }
      try {
        this.saveFileDialogRSP.InitialDirectory = ApplicationManager.GetInstance().Configuration.RSPPath;
      } catch {
        this.saveFileDialogRSP.InitialDirectory = "";
      }
      if (saveFileDialogRSP.ShowDialog() == DialogResult.OK) {
        ApplicationManager.GetInstance().Save(saveFileDialogRSP.FileName);
        // The folder of the chosen file is stored as RSPPath, so the next Open or Save As dialog
        // starts there; saving to C:\work\a.rsp stores C:\work.
        ApplicationManager.GetInstance().Configuration.RSPPath = Path.GetDirectoryName(saveFileDialogRSP.FileName);
      }
    }

    /// <summary>
    /// キャンバスの設定
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void キャンバス設定CToolStripMenuItem_Click(object sender, EventArgs e) {
      CommonOperator.SetCanvasSetting();
    }

    /// <summary>
    /// 再生時間の設定
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 再生時間を設定TToolStripMenuItem_Click(object sender, EventArgs e) {
      CommonOperator.SetLength();
    }

    /// <summary>
    /// ファイルから
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void ファイルからFToolStripMenuItem_Click(object sender, EventArgs e) {
      CommonOperator.ImportFile();
    }

    /// <summary>
    /// フォームクローズ時
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
      // Closing is cancelled when ClearCheck returns false and allowed when it returns true.
      e.Cancel = ApplicationManager.GetInstance().ClearCheck() ? false : true;
    }

    // **** デバック用コードです。********************************
    /// <summary>
    /// キーが押された時
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void MainForm_KeyDown(object sender, KeyEventArgs e) {
      // Shows the key code as text for any key pressed while Ctrl is held.
      if (e.Control == true) {
        MessageBox.Show(e.KeyCode.ToString());
      }
    }

    /// <summary>
    /// 再生/停止
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 再生停止SToolStripMenuItem_Click(object sender, EventArgs e) {
      PreviewManager pm = ApplicationManager.GetInstance().PreviewManager;
      // F5 toggles playback: a running preview is stopped, otherwise it starts through Play with
      // no argument.
      if (pm.Playing == true) {
        pm.Stop();
      } else {
        pm.Play();
      }
    }
    /// <summary>
    /// 最初から再生
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void 最初から再生FToolStripMenuItem_Click(object sender, EventArgs e) {
      PreviewManager pm = ApplicationManager.GetInstance().PreviewManager;
      // Ctrl+F5: a running preview is stopped first, then playback restarts from position 0.
      if (pm.Playing == true) {
        pm.Stop();
      }
      pm.Play(0d);
    }

    /// <summary>
    /// フォームサイズ変更
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void MainForm_SizeChanged(object sender, EventArgs e) {
      // Ignored until Load has finished, so size changes before then, including the one caused by
      // restoring the stored size, do not overwrite the stored size.
      if (true == this.initFlag) {
        ApplicationManager.GetInstance().Configuration.MainFormSize = this.Size;
      }
    }

    /// <summary>
    /// フォーム移動
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void MainForm_Move(object sender, EventArgs e) {
      // Guarded the same way, so restoring the stored position during Load does not write it back.
      if (true == this.initFlag) {
        ApplicationManager.GetInstance().Configuration.MainFormPosition = this.Location;
      }
    }

    /// <summary>
    /// フォームロード
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void MainForm_Load(object sender, EventArgs e) {
      Configuration config = ApplicationManager.GetInstance().Configuration;
      // Size and position are applied while initFlag is still false, so the handlers above do not
      // write these values back during the restore.
      this.Size = config.MainFormSize;
      this.Location = config.MainFormPosition;
      // The stored panel states are applied through CommonOperator, edit control first, then
      // object list.
      CommonOperator.SetEditControlStatus(config.EditFormStatus);
      CommonOperator.SetObjectsControlStatus(config.ObjectFormStatus);
      // From here on, moving or resizing the window updates Configuration.
      this.initFlag = true;

      if (config.ShowManualAtStartup == true) {
        // Reuses the menu handler, so the manual opens exactly as it does from the Help menu.
        クイックマニュアルを表示するSToolStripMenuItem_Click(sender, e);
      }
    }

    /// <summary>
    /// クイックマニュアルを表示する
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void クイックマニュアルを表示するSToolStripMenuItem_Click(object sender, EventArgs e) {
      // Also the handler of the toolbar button labelled with the quick-manual text. The window is
      // shown modeless with this form as owner, so editing can go on while it stays open.
      QuickManualForm f = new QuickManualForm();
      f.Show(this);
    }

    /// <summary>
    /// プラグイン設定
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクト</param>
    /// <param name="e">イベントデータ</param>
    private void プラグイン設定PToolStripMenuItem_Click(object sender, EventArgs e) {
      using (PluginsForm f = new PluginsForm(PluginsForm.TabType.Setting)) {
        f.ShowDialog();
      }
    }

    /// <summary>
    /// 使用中のリソースをすべてクリーンアップします。
    /// </summary>
    /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
    protected override void Dispose(bool disposing) {
      // Designer-standard disposal: the component container is disposed only when called with
      // disposing true and when one exists.
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。
    /// </summary>
    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
      this.toolStripContainer1 = new ToolStripContainer();
      this.statusStrip1 = new StatusStrip();
      this.menuStrip1 = new MenuStrip();
      this.ファイルFToolStripMenuItem = new ToolStripMenuItem();
      this.新規作成NToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem3 = new ToolStripSeparator();
      this.開くOToolStripMenuItem = new ToolStripMenuItem();
      this.上書き保存SToolStripMenuItem = new ToolStripMenuItem();
      this.名前をつけて保存AToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem5 = new ToolStripSeparator();
      this.出力EToolStripMenuItem = new ToolStripMenuItem();
      this.プラグインが有りませんToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem4 = new ToolStripSeparator();
      this.終了XToolStripMenuItem = new ToolStripMenuItem();
      this.データDToolStripMenuItem = new ToolStripMenuItem();
      this.サウンドデータの設定SToolStripMenuItem = new ToolStripMenuItem();
      this.リップシンクデータの追加RToolStripMenuItem = new ToolStripMenuItem();
      this.描画オブジェクトの追加GToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem1 = new ToolStripSeparator();
      this.タイムラインへ追加TToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem8 = new ToolStripSeparator();
      this.ファイルからFToolStripMenuItem = new ToolStripMenuItem();
      this.制御CToolStripMenuItem = new ToolStripMenuItem();
      this.再生停止SToolStripMenuItem = new ToolStripMenuItem();
      this.最初から再生FToolStripMenuItem = new ToolStripMenuItem();
      this.設定SToolStripMenuItem = new ToolStripMenuItem();
      this.キャンバス設定CToolStripMenuItem = new ToolStripMenuItem();
      this.再生時間を設定TToolStripMenuItem = new ToolStripMenuItem();
      this.ウインドウWToolStripMenuItem = new ToolStripMenuItem();
      this.オブジェクトリストOToolStripMenuItem = new ToolStripMenuItem();
      this.このウインドウWToolStripMenuItem = new ToolStripMenuItem();
      this.フローティングFToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem6 = new ToolStripSeparator();
      this.非表示HToolStripMenuItem = new ToolStripMenuItem();
      this.エディットEToolStripMenuItem = new ToolStripMenuItem();
      this.このウインドウWToolStripMenuItem1 = new ToolStripMenuItem();
      this.フローティングFToolStripMenuItem1 = new ToolStripMenuItem();
      this.toolStripMenuItem7 = new ToolStripSeparator();
      this.非表示HToolStripMenuItem1 = new ToolStripMenuItem();
      this.ヘルプHToolStripMenuItem = new ToolStripMenuItem();
      this.クイックマニュアルを表示するSToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem2 = new ToolStripSeparator();
      this.ログを表示するLToolStripMenuItem = new ToolStripMenuItem();
      this.プラグイン情報PToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMenuItem9 = new ToolStripSeparator();
      this.公式ホームページHToolStripMenuItem = new ToolStripMenuItem();
      this.バージョン情報AToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripMains = new ToolStrip();
      this.toolStripButtonNew = new ToolStripButton();
      this.toolStripButtonOpen = new ToolStripButton();
      this.toolStripButtonSave = new ToolStripButton();
      this.toolStripSeparator1 = new ToolStripSeparator();
      this.toolStripButtonSound = new ToolStripButton();
      this.toolStripButtonRipSync = new ToolStripButton();
      this.toolStripButtonDraw = new ToolStripButton();
      this.toolStripSeparator2 = new ToolStripSeparator();
      this.toolStripButtonHomePage = new ToolStripButton();
      this.toolStripButtonVersion = new ToolStripButton();
      this.openFileDialogRSP = new OpenFileDialog();
      this.saveFileDialogRSP = new SaveFileDialog();
      this.toolStripMenuItem10 = new ToolStripSeparator();
      this.プラグイン設定PToolStripMenuItem = new ToolStripMenuItem();
      this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
      this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
      this.toolStripContainer1.SuspendLayout();
      this.menuStrip1.SuspendLayout();
      this.toolStripMains.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStripContainer1
      // 
      this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
      this.toolStripContainer1.ContentPanel.Size = new Size(749, 586);
      this.toolStripContainer1.Dock = DockStyle.Fill;
      this.toolStripContainer1.Location = new Point(0, 0);
      this.toolStripContainer1.Name = "toolStripContainer1";
      this.toolStripContainer1.Size = new Size(749, 659);
      this.toolStripContainer1.TabIndex = 5;
      this.toolStripContainer1.Text = "toolStripContainer1";
      this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
      this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripMains);
      // 
      // statusStrip1
      // 
      this.statusStrip1.Dock = DockStyle.None;
      this.statusStrip1.Location = new Point(0, 0);
      this.statusStrip1.Name = "statusStrip1";
      this.statusStrip1.Size = new Size(749, 22);
      this.statusStrip1.TabIndex = 0;
      // 
      // menuStrip1
      // 
      this.menuStrip1.Dock = DockStyle.None;
      this.menuStrip1.Items.AddRange(new ToolStripItem[] {
        this.ファイルFToolStripMenuItem,
        this.データDToolStripMenuItem,
        this.制御CToolStripMenuItem,
        this.設定SToolStripMenuItem,
        this.ウインドウWToolStripMenuItem,
        this.ヘルプHToolStripMenuItem});
      this.menuStrip1.Location = new Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new Size(749, 26);
      this.menuStrip1.TabIndex = 0;
      this.menuStrip1.Text = "menuStrip1";
      // 
      // ファイルFToolStripMenuItem
      // 
      this.ファイルFToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.新規作成NToolStripMenuItem,
        this.toolStripMenuItem3,
        this.開くOToolStripMenuItem,
        this.上書き保存SToolStripMenuItem,
        this.名前をつけて保存AToolStripMenuItem,
        this.toolStripMenuItem5,
        this.出力EToolStripMenuItem,
        this.toolStripMenuItem4,
        this.終了XToolStripMenuItem});
      this.ファイルFToolStripMenuItem.Name = "ファイルFToolStripMenuItem";
      this.ファイルFToolStripMenuItem.Size = new Size(85, 22);
      this.ファイルFToolStripMenuItem.Text = "ファイル(&F)";
      // 
      // 新規作成NToolStripMenuItem
      // 
      this.新規作成NToolStripMenuItem.Image = ((Image)(resources.GetObject("新規作成NToolStripMenuItem.Image")));
      this.新規作成NToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
      this.新規作成NToolStripMenuItem.Name = "新規作成NToolStripMenuItem";
      this.新規作成NToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.N)));
      this.新規作成NToolStripMenuItem.Size = new Size(201, 22);
      this.新規作成NToolStripMenuItem.Text = "新規作成(&N)";
      this.新規作成NToolStripMenuItem.Click += new EventHandler(this.新規作成NToolStripMenuItem_Click);
      // 
      // toolStripMenuItem3
      // 
      this.toolStripMenuItem3.Name = "toolStripMenuItem3";
      this.toolStripMenuItem3.Size = new Size(198, 6);
      // 
      // 開くOToolStripMenuItem
      // 
      this.開くOToolStripMenuItem.Image = ((Image)(resources.GetObject("開くOToolStripMenuItem.Image")));
      this.開くOToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
      this.開くOToolStripMenuItem.Name = "開くOToolStripMenuItem";
      this.開くOToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.O)));
      this.開くOToolStripMenuItem.Size = new Size(201, 22);
      this.開くOToolStripMenuItem.Text = "開く(&O)...";
      this.開くOToolStripMenuItem.Click += new EventHandler(this.開くOToolStripMenuItem_Click);
      // 
      // 上書き保存SToolStripMenuItem
      // 
      this.上書き保存SToolStripMenuItem.Image = ((Image)(resources.GetObject("上書き保存SToolStripMenuItem.Image")));
      this.上書き保存SToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
      this.上書き保存SToolStripMenuItem.Name = "上書き保存SToolStripMenuItem";
      this.上書き保存SToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.S)));
      this.上書き保存SToolStripMenuItem.Size = new Size(201, 22);
      this.上書き保存SToolStripMenuItem.Text = "上書き保存(&S)";
      this.上書き保存SToolStripMenuItem.Click += new EventHandler(this.上書き保存SToolStripMenuItem_Click);
      // 
      // 名前をつけて保存AToolStripMenuItem
      // 
      this.名前をつけて保存AToolStripMenuItem.Name = "名前をつけて保存AToolStripMenuItem";
      this.名前をつけて保存AToolStripMenuItem.Size = new Size(201, 22);
      this.名前をつけて保存AToolStripMenuItem.Text = "名前をつけて保存(&A)";
      this.名前をつけて保存AToolStripMenuItem.Click += new EventHandler(this.名前をつけて保存AToolStripMenuItem_Click);
      // 
      // toolStripMenuItem5
      // 
      this.toolStripMenuItem5.Name = "toolStripMenuItem5";
      this.toolStripMenuItem5.Size = new Size(198, 6);
      // 
      // 出力EToolStripMenuItem
      // 
      this.出力EToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.プラグインが有りませんToolStripMenuItem});
      this.出力EToolStripMenuItem.Name = "出力EToolStripMenuItem";
      this.出力EToolStripMenuItem.Size = new Size(201, 22);
      this.出力EToolStripMenuItem.Text = "出力(&E)";
      this.出力EToolStripMenuItem.DropDownOpening += new EventHandler(this.出力EToolStripMenuItem_DropDownOpening);
      // 
      // プラグインが有りませんToolStripMenuItem
      // 
      this.プラグインが有りませんToolStripMenuItem.Name = "プラグインが有りませんToolStripMenuItem";
      this.プラグインが有りませんToolStripMenuItem.Size = new Size(208, 22);
      this.プラグインが有りませんToolStripMenuItem.Text = "プラグインが有りません";
      // 
      // toolStripMenuItem4
      // 
      this.toolStripMenuItem4.Name = "toolStripMenuItem4";
      this.toolStripMenuItem4.Size = new Size(198, 6);
      // 
      // 終了XToolStripMenuItem
      // 
      this.終了XToolStripMenuItem.Name = "終了XToolStripMenuItem";
      this.終了XToolStripMenuItem.Size = new Size(201, 22);
      this.終了XToolStripMenuItem.Text = "終了(&X)";
      this.終了XToolStripMenuItem.Click += new EventHandler(this.終了XToolStripMenuItem_Click);
      // 
      // データDToolStripMenuItem
      // 
      this.データDToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.サウンドデータの設定SToolStripMenuItem,
        this.リップシンクデータの追加RToolStripMenuItem,
        this.描画オブジェクトの追加GToolStripMenuItem,
        this.toolStripMenuItem1,
        this.タイムラインへ追加TToolStripMenuItem,
        this.toolStripMenuItem8,
        this.ファイルからFToolStripMenuItem});
      this.データDToolStripMenuItem.Name = "データDToolStripMenuItem";
      this.データDToolStripMenuItem.Size = new Size(75, 22);
      this.データDToolStripMenuItem.Text = "データ(&D)";
      // 
      // サウンドデータの設定SToolStripMenuItem
      // 
      this.サウンドデータの設定SToolStripMenuItem.Image = ((Image)(resources.GetObject("サウンドデータの設定SToolStripMenuItem.Image")));
      this.サウンドデータの設定SToolStripMenuItem.Name = "サウンドデータの設定SToolStripMenuItem";
      this.サウンドデータの設定SToolStripMenuItem.Size = new Size(250, 22);
      this.サウンドデータの設定SToolStripMenuItem.Text = "サウンドデータの設定(&S)...";
      this.サウンドデータの設定SToolStripMenuItem.Click += new EventHandler(this.サウンドデータの設定SToolStripMenuItem_Click);
      // 
      // リップシンクデータの追加RToolStripMenuItem
      // 
      this.リップシンクデータの追加RToolStripMenuItem.Image = ((Image)(resources.GetObject("リップシンクデータの追加RToolStripMenuItem.Image")));
      this.リップシンクデータの追加RToolStripMenuItem.Name = "リップシンクデータの追加RToolStripMenuItem";
      this.リップシンクデータの追加RToolStripMenuItem.Size = new Size(250, 22);
      this.リップシンクデータの追加RToolStripMenuItem.Text = "リップシンクデータの追加(&R)...";
      this.リップシンクデータの追加RToolStripMenuItem.Click += new EventHandler(this.リップシンクデータの追加RToolStripMenuItem_Click);
      // 
      // 描画オブジェクトの追加GToolStripMenuItem
      // 
      this.描画オブジェクトの追加GToolStripMenuItem.Image = ((Image)(resources.GetObject("描画オブジェクトの追加GToolStripMenuItem.Image")));
      this.描画オブジェクトの追加GToolStripMenuItem.Name = "描画オブジェクトの追加GToolStripMenuItem";
      this.描画オブジェクトの追加GToolStripMenuItem.Size = new Size(250, 22);
      this.描画オブジェクトの追加GToolStripMenuItem.Text = "描画オブジェクトの追加(&G)...";
      this.描画オブジェクトの追加GToolStripMenuItem.Click += new EventHandler(this.描画オブジェクトの追加GToolStripMenuItem_Click);
      // 
      // toolStripMenuItem1
      // 
      this.toolStripMenuItem1.Name = "toolStripMenuItem1";
      this.toolStripMenuItem1.Size = new Size(247, 6);
      // 
      // タイムラインへ追加TToolStripMenuItem
      // 
      this.タイムラインへ追加TToolStripMenuItem.Name = "タイムラインへ追加TToolStripMenuItem";
      this.タイムラインへ追加TToolStripMenuItem.Size = new Size(250, 22);
      this.タイムラインへ追加TToolStripMenuItem.Text = "タイムラインへ追加(&T)...";
      this.タイムラインへ追加TToolStripMenuItem.Click += new EventHandler(this.タイムラインへ追加TToolStripMenuItem_Click);
      // 
      // toolStripMenuItem8
      // 
      this.toolStripMenuItem8.Name = "toolStripMenuItem8";
      this.toolStripMenuItem8.Size = new Size(247, 6);
      // 
      // ファイルからFToolStripMenuItem
      // 
      this.ファイルからFToolStripMenuItem.Name = "ファイルからFToolStripMenuItem";
      this.ファイルからFToolStripMenuItem.Size = new Size(250, 22);
      this.ファイルからFToolStripMenuItem.Text = "ファイルから(&F)";
      this.ファイルからFToolStripMenuItem.Click += new EventHandler(this.ファイルからFToolStripMenuItem_Click);
      // 
      // 制御CToolStripMenuItem
      // 
      this.制御CToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.再生停止SToolStripMenuItem,
        this.最初から再生FToolStripMenuItem});
      this.制御CToolStripMenuItem.Name = "制御CToolStripMenuItem";
      this.制御CToolStripMenuItem.Size = new Size(62, 22);
      this.制御CToolStripMenuItem.Text = "制御(&C)";
      // 
      // 再生停止SToolStripMenuItem
      // 
      this.再生停止SToolStripMenuItem.Name = "再生停止SToolStripMenuItem";
      this.再生停止SToolStripMenuItem.ShortcutKeys = Keys.F5;
      this.再生停止SToolStripMenuItem.Size = new Size(218, 22);
      this.再生停止SToolStripMenuItem.Text = "再生/停止(&S)";
      this.再生停止SToolStripMenuItem.Click += new EventHandler(this.再生停止SToolStripMenuItem_Click);
      // 
      // 最初から再生FToolStripMenuItem
      // 
      this.最初から再生FToolStripMenuItem.Name = "最初から再生FToolStripMenuItem";
      this.最初から再生FToolStripMenuItem.ShortcutKeys = ((Keys)((Keys.Control | Keys.F5)));
      this.最初から再生FToolStripMenuItem.Size = new Size(218, 22);
      this.最初から再生FToolStripMenuItem.Text = "最初から再生(&F)";
      this.最初から再生FToolStripMenuItem.Click += new EventHandler(this.最初から再生FToolStripMenuItem_Click);
      // 
      // 設定SToolStripMenuItem
      // 
      this.設定SToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.キャンバス設定CToolStripMenuItem,
        this.再生時間を設定TToolStripMenuItem,
        this.toolStripMenuItem10,
        this.プラグイン設定PToolStripMenuItem});
      this.設定SToolStripMenuItem.Name = "設定SToolStripMenuItem";
      this.設定SToolStripMenuItem.Size = new Size(62, 22);
      this.設定SToolStripMenuItem.Text = "設定(&S)";
      // 
      // キャンバス設定CToolStripMenuItem
      // 
      this.キャンバス設定CToolStripMenuItem.Name = "キャンバス設定CToolStripMenuItem";
      this.キャンバス設定CToolStripMenuItem.Size = new Size(190, 22);
      this.キャンバス設定CToolStripMenuItem.Text = "キャンバス設定(&C)...";
      this.キャンバス設定CToolStripMenuItem.Click += new EventHandler(this.キャンバス設定CToolStripMenuItem_Click);
      // 
      // 再生時間を設定TToolStripMenuItem
      // 
      this.再生時間を設定TToolStripMenuItem.Name = "再生時間を設定TToolStripMenuItem";
      this.再生時間を設定TToolStripMenuItem.Size = new Size(190, 22);
      this.再生時間を設定TToolStripMenuItem.Text = "再生時間を設定(&T)...";
      this.再生時間を設定TToolStripMenuItem.Click += new EventHandler(this.再生時間を設定TToolStripMenuItem_Click);
      // 
      // ウインドウWToolStripMenuItem
      // 
      this.ウインドウWToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.オブジェクトリストOToolStripMenuItem,
        this.エディットEToolStripMenuItem});
      this.ウインドウWToolStripMenuItem.Name = "ウインドウWToolStripMenuItem";
      this.ウインドウWToolStripMenuItem.Size = new Size(102, 22);
      this.ウインドウWToolStripMenuItem.Text = "ウインドウ(&W)";
      // 
      // オブジェクトリストOToolStripMenuItem
      // 
      this.オブジェクトリストOToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.このウインドウWToolStripMenuItem,
        this.フローティングFToolStripMenuItem,
        this.toolStripMenuItem6,
        this.非表示HToolStripMenuItem});
      this.オブジェクトリストOToolStripMenuItem.Name = "オブジェクトリストOToolStripMenuItem";
      this.オブジェクトリストOToolStripMenuItem.Size = new Size(203, 22);
      this.オブジェクトリストOToolStripMenuItem.Text = "オブジェクトリスト(&O)";
      this.オブジェクトリストOToolStripMenuItem.DropDownOpening += new EventHandler(this.オブジェクトリストOToolStripMenuItem_DropDownOpening);
      // 
      // このウインドウWToolStripMenuItem
      // 
      this.このウインドウWToolStripMenuItem.Name = "このウインドウWToolStripMenuItem";
      this.このウインドウWToolStripMenuItem.Size = new Size(182, 22);
      this.このウインドウWToolStripMenuItem.Text = "このウインドウ(&W)";
      this.このウインドウWToolStripMenuItem.Click += new EventHandler(this.このウインドウWToolStripMenuItem_Click);
      // 
      // フローティングFToolStripMenuItem
      // 
      this.フローティングFToolStripMenuItem.Name = "フローティングFToolStripMenuItem";
      this.フローティングFToolStripMenuItem.Size = new Size(182, 22);
      this.フローティングFToolStripMenuItem.Text = "フローティング(&F)";
      this.フローティングFToolStripMenuItem.Click += new EventHandler(this.フローティングFToolStripMenuItem_Click);
      // 
      // toolStripMenuItem6
      // 
      this.toolStripMenuItem6.Name = "toolStripMenuItem6";
      this.toolStripMenuItem6.Size = new Size(179, 6);
      // 
      // 非表示HToolStripMenuItem
      // 
      this.非表示HToolStripMenuItem.Name = "非表示HToolStripMenuItem";
      this.非表示HToolStripMenuItem.Size = new Size(182, 22);
      this.非表示HToolStripMenuItem.Text = "非表示(&H)";
      this.非表示HToolStripMenuItem.Click += new EventHandler(this.非表示HToolStripMenuItem_Click);
      // 
      // エディットEToolStripMenuItem
      // 
      this.エディットEToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.このウインドウWToolStripMenuItem1,
        this.フローティングFToolStripMenuItem1,
        this.toolStripMenuItem7,
        this.非表示HToolStripMenuItem1});
      this.エディットEToolStripMenuItem.Name = "エディットEToolStripMenuItem";
      this.エディットEToolStripMenuItem.Size = new Size(203, 22);
      this.エディットEToolStripMenuItem.Text = "エディット(&E)";
      this.エディットEToolStripMenuItem.DropDownOpening += new EventHandler(this.エディットEToolStripMenuItem_DropDownOpening);
      // 
      // このウインドウWToolStripMenuItem1
      // 
      this.このウインドウWToolStripMenuItem1.Name = "このウインドウWToolStripMenuItem1";
      this.このウインドウWToolStripMenuItem1.Size = new Size(182, 22);
      this.このウインドウWToolStripMenuItem1.Text = "このウインドウ(&W)";
      this.このウインドウWToolStripMenuItem1.Click += new EventHandler(this.このウインドウWToolStripMenuItem1_Click);
      // 
      // フローティングFToolStripMenuItem1
      // 
      this.フローティングFToolStripMenuItem1.Name = "フローティングFToolStripMenuItem1";
      this.フローティングFToolStripMenuItem1.Size = new Size(182, 22);
      this.フローティングFToolStripMenuItem1.Text = "フローティング(&F)";
      this.フローティングFToolStripMenuItem1.Click += new EventHandler(this.フローティングFToolStripMenuItem1_Click);
      // 
      // toolStripMenuItem7
      // 
      this.toolStripMenuItem7.Name = "toolStripMenuItem7";
      this.toolStripMenuItem7.Size = new Size(179, 6);
      // 
      // 非表示HToolStripMenuItem1
      // 
      this.非表示HToolStripMenuItem1.Name = "非表示HToolStripMenuItem1";
      this.非表示HToolStripMenuItem1.Size = new Size(182, 22);
      this.非表示HToolStripMenuItem1.Text = "非表示(&H)";
      this.非表示HToolStripMenuItem1.Click += new EventHandler(this.非表示HToolStripMenuItem1_Click);
      // 
      // ヘルプHToolStripMenuItem
      // 
      this.ヘルプHToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
        this.クイックマニュアルを表示するSToolStripMenuItem,
        this.toolStripMenuItem2,
        this.ログを表示するLToolStripMenuItem,
        this.プラグイン情報PToolStripMenuItem,
        this.toolStripMenuItem9,
        this.公式ホームページHToolStripMenuItem,
        this.バージョン情報AToolStripMenuItem});
      this.ヘルプHToolStripMenuItem.Name = "ヘルプHToolStripMenuItem";
      this.ヘルプHToolStripMenuItem.Size = new Size(75, 22);
      this.ヘルプHToolStripMenuItem.Text = "ヘルプ(&H)";
      // 
      // クイックマニュアルを表示するSToolStripMenuItem
      // 
      this.クイックマニュアルを表示するSToolStripMenuItem.Image = ((Image)(resources.GetObject("クイックマニュアルを表示するSToolStripMenuItem.Image")));
      this.クイックマニュアルを表示するSToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
      this.クイックマニュアルを表示するSToolStripMenuItem.Name = "クイックマニュアルを表示するSToolStripMenuItem";
      this.クイックマニュアルを表示するSToolStripMenuItem.Size = new Size(274, 22);
      this.クイックマニュアルを表示するSToolStripMenuItem.Text = "クイックマニュアルを表示する(&S)...";
      this.クイックマニュアルを表示するSToolStripMenuItem.Click += new EventHandler(this.クイックマニュアルを表示するSToolStripMenuItem_Click);
      // 
      // toolStripMenuItem2
      // 
      this.toolStripMenuItem2.Name = "toolStripMenuItem2";
      this.toolStripMenuItem2.Size = new Size(271, 6);
      // 
      // ログを表示するLToolStripMenuItem
      // 
      this.ログを表示するLToolStripMenuItem.Name = "ログを表示するLToolStripMenuItem";
      this.ログを表示するLToolStripMenuItem.Size = new Size(274, 22);
      this.ログを表示するLToolStripMenuItem.Text = "ログを表示する(&L)...";
      this.ログを表示するLToolStripMenuItem.Click += new EventHandler(this.ログを表示するLToolStripMenuItem_Click);
      // 
      // プラグイン情報PToolStripMenuItem
      // 
      this.プラグイン情報PToolStripMenuItem.Name = "プラグイン情報PToolStripMenuItem";
      this.プラグイン情報PToolStripMenuItem.Size = new Size(274, 22);
      this.プラグイン情報PToolStripMenuItem.Text = "プラグイン情報(&P)...";
      this.プラグイン情報PToolStripMenuItem.Click += new EventHandler(this.プラグイン情報PToolStripMenuItem_Click);
      // 
      // toolStripMenuItem9
      // 
      this.toolStripMenuItem9.Name = "toolStripMenuItem9";
      this.toolStripMenuItem9.Size = new Size(271, 6);
      // 
      // 公式ホームページHToolStripMenuItem
      // 
      this.公式ホームページHToolStripMenuItem.Image = ((Image)(resources.GetObject("公式ホームページHToolStripMenuItem.Image")));
      this.公式ホームページHToolStripMenuItem.ImageTransparentColor = Color.Fuchsia;
      this.公式ホームページHToolStripMenuItem.Name = "公式ホームページHToolStripMenuItem";
      this.公式ホームページHToolStripMenuItem.Size = new Size(274, 22);
      this.公式ホームページHToolStripMenuItem.Text = "ホームページ(&H)";
      this.公式ホームページHToolStripMenuItem.Click += new EventHandler(this.公式ホームページHToolStripMenuItem_Click);
      // 
      // バージョン情報AToolStripMenuItem
      // 
      this.バージョン情報AToolStripMenuItem.Name = "バージョン情報AToolStripMenuItem";
      this.バージョン情報AToolStripMenuItem.Size = new Size(274, 22);
      this.バージョン情報AToolStripMenuItem.Text = "バージョン情報(&A)...";
      this.バージョン情報AToolStripMenuItem.Click += new EventHandler(this.バージョン情報AToolStripMenuItem_Click);
      // 
      // toolStripMains
      // 
      this.toolStripMains.Dock = DockStyle.None;
      this.toolStripMains.GripStyle = ToolStripGripStyle.Hidden;
      this.toolStripMains.Items.AddRange(new ToolStripItem[] {
        this.toolStripButtonNew,
        this.toolStripButtonOpen,
        this.toolStripButtonSave,
        this.toolStripSeparator1,
        this.toolStripButtonSound,
        this.toolStripButtonRipSync,
        this.toolStripButtonDraw,
        this.toolStripSeparator2,
        this.toolStripButtonHomePage,
        this.toolStripButtonVersion});
      this.toolStripMains.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
      this.toolStripMains.Location = new Point(3, 26);
      this.toolStripMains.Name = "toolStripMains";
      this.toolStripMains.Size = new Size(199, 25);
      this.toolStripMains.TabIndex = 1;
      // 
      // toolStripButtonNew
      // 
      this.toolStripButtonNew.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButtonNew.Image = ((Image)(resources.GetObject("toolStripButtonNew.Image")));
      this.toolStripButtonNew.ImageTransparentColor = Color.Magenta;
      this.toolStripButtonNew.Name = "toolStripButtonNew";
      this.toolStripButtonNew.Size = new Size(23, 22);
      this.toolStripButtonNew.Text = "新規作成";
      this.toolStripButtonNew.Click += new EventHandler(this.新規作成NToolStripMenuItem_Click);
      // 
      // toolStripButtonOpen
      // 
      this.toolStripButtonOpen.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButtonOpen.Image = ((Image)(resources.GetObject("toolStripButtonOpen.Image")));
      this.toolStripButtonOpen.ImageTransparentColor = Color.Magenta;
      this.toolStripButtonOpen.Name = "toolStripButtonOpen";
      this.toolStripButtonOpen.Size = new Size(23, 22);
      this.toolStripButtonOpen.Text = "開く";
      this.toolStripButtonOpen.Click += new EventHandler(this.開くOToolStripMenuItem_Click);
      // 
      // toolStripButtonSave
      // 
      this.toolStripButtonSave.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButtonSave.Image = ((Image)(resources.GetObject("toolStripButtonSave.Image")));
      this.toolStripButtonSave.ImageTransparentColor = Color.Magenta;
      this.toolStripButtonSave.Name = "toolStripButtonSave";
      this.toolStripButtonSave.Size = new Size(23, 22);
      this.toolStripButtonSave.Text = "上書き保存";
      this.toolStripButtonSave.Click += new EventHandler(this.上書き保存SToolStripMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new Size(6, 25);
      // 
      // toolStripButtonSound
      // 
      this.toolStripButtonSound.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButtonSound.Image = ((Image)(resources.GetObject("toolStripButtonSound.Image")));
      this.toolStripButtonSound.ImageTransparentColor = Color.Magenta;
      this.toolStripButtonSound.Name = "toolStripButtonSound";
      this.toolStripButtonSound.Size = new Size(23, 22);
      this.toolStripButtonSound.Text = "サウンドファイル";
      this.toolStripButtonSound.Click += new EventHandler(this.サウンドデータの設定SToolStripMenuItem_Click);
      // 
      // toolStripButtonRipSync
      // 
      this.toolStripButtonRipSync.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButtonRipSync.Image = ((Image)(resources.GetObject("toolStripButtonRipSync.Image")));
      this.toolStripButtonRipSync.ImageTransparentColor = Color.Magenta;
      this.toolStripButtonRipSync.Name = "toolStripButtonRipSync";
      this.toolStripButtonRipSync.Size = new Size(23, 22);
      this.toolStripButtonRipSync.Text = "リップシンクデータ";
      this.toolStripButtonRipSync.Click += new EventHandler(this.リップシンクデータの追加RToolStripMenuItem_Click);
      // 
      // toolStripButtonDraw
      // 
      this.toolStripButtonDraw.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButtonDraw.Image = ((Image)(resources.GetObject("toolStripButtonDraw.Image")));
      this.toolStripButtonDraw.ImageTransparentColor = Color.Magenta;
      this.toolStripButtonDraw.Name = "toolStripButtonDraw";
      this.toolStripButtonDraw.Size = new Size(23, 22);
      this.toolStripButtonDraw.Text = "描画オブジェクト";
      this.toolStripButtonDraw.Click += new EventHandler(this.描画オブジェクトの追加GToolStripMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new Size(6, 25);
      // 
      // toolStripButtonHomePage
      // 
      this.toolStripButtonHomePage.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButtonHomePage.Image = ((Image)(resources.GetObject("toolStripButtonHomePage.Image")));
      this.toolStripButtonHomePage.ImageTransparentColor = Color.Magenta;
      this.toolStripButtonHomePage.Name = "toolStripButtonHomePage";
      this.toolStripButtonHomePage.Size = new Size(23, 22);
      this.toolStripButtonHomePage.Text = "ホームページ";
      this.toolStripButtonHomePage.Click += new EventHandler(this.公式ホームページHToolStripMenuItem_Click);
      // 
      // toolStripButtonVersion
      // 
      this.toolStripButtonVersion.DisplayStyle = ToolStripItemDisplayStyle.Image;
      this.toolStripButtonVersion.Image = ((Image)(resources.GetObject("toolStripButtonVersion.Image")));
      this.toolStripButtonVersion.ImageTransparentColor = Color.Magenta;
      this.toolStripButtonVersion.Name = "toolStripButtonVersion";
      this.toolStripButtonVersion.Size = new Size(23, 22);
      this.toolStripButtonVersion.Text = "クイックマニュアル";
      this.toolStripButtonVersion.Click += new EventHandler(this.クイックマニュアルを表示するSToolStripMenuItem_Click);
      // 
      // openFileDialogRSP
      // 
      this.openFileDialogRSP.Filter = "RSPファイル(*rsp)|*.rsp|すべてのファイル(*.*)|*.*";
      // 
      // saveFileDialogRSP
      // 
      this.saveFileDialogRSP.Filter = "RSPファイル(*rsp)|*.rsp|すべてのファイル(*.*)|*.*";
      // 
      // toolStripMenuItem10
      // 
      this.toolStripMenuItem10.Name = "toolStripMenuItem10";
      this.toolStripMenuItem10.Size = new Size(187, 6);
      // 
      // プラグイン設定PToolStripMenuItem
      // 
      this.プラグイン設定PToolStripMenuItem.Name = "プラグイン設定PToolStripMenuItem";
      this.プラグイン設定PToolStripMenuItem.Size = new Size(190, 22);
      this.プラグイン設定PToolStripMenuItem.Text = "プラグイン設定(&P)...";
      this.プラグイン設定PToolStripMenuItem.Click += new EventHandler(this.プラグイン設定PToolStripMenuItem_Click);
      // 
      // MainForm
      // 
      this.AutoScaleDimensions = new SizeF(6F, 12F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(749, 659);
      this.Controls.Add(this.toolStripContainer1);
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.Name = "MainForm";
      this.Text = "RipSync2 editor";
      this.SizeChanged += new EventHandler(this.MainForm_SizeChanged);
      this.Move += new EventHandler(this.MainForm_Move);
      this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
      this.KeyDown += new KeyEventHandler(this.MainForm_KeyDown);
      this.Load += new EventHandler(this.MainForm_Load);
      this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
      this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
      this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
      this.toolStripContainer1.TopToolStripPanel.PerformLayout();
      this.toolStripContainer1.ResumeLayout(false);
      this.toolStripContainer1.PerformLayout();
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.toolStripMains.ResumeLayout(false);
      this.toolStripMains.PerformLayout();
      this.ResumeLayout(false);
    }

  }
}
