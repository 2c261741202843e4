/*
 * Shows the canvas image centred in a picture box, with a time slider, Start/Stop buttons and a
 * seconds readout below it. The slider works in hundredths of a second, and its changes are passed
 * on to the preview manager's current time. Files or drawing objects can be dropped onto the view.
 * Files are opened, and a dropped object becomes a timeline unit whose top-left corner sits so the
 * object is centred on the drop point. A mouse press picks the unit under the cursor and outlines
 * it in red. Dragging moves only the outline, and the unit's position is changed on mouse up.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using RipSync.Draws;
using RipSync.TimeLines;

using RipSync.Managers;

namespace RipSync.Forms
{
    internal partial class ViewControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.TrackBar trackBarView;
        private System.Windows.Forms.Panel panelBottomRight;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonStart;
        private System.Windows.Forms.PictureBox pictureBoxView;
        private System.Windows.Forms.TextBox textBoxSec;

        /// <summary>
        /// Disposes the component container only when called from Dispose and the container exists;
        /// the base call then releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the picture box fills the control, and the bottom panel holds a
        /// slider that fills the remaining width beside a fixed right panel. The slider starts with
        /// Maximum 1 until Length is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelBottom = new System.Windows.Forms.Panel();
            this.trackBarView = new System.Windows.Forms.TrackBar();
            this.panelBottomRight = new System.Windows.Forms.Panel();
            this.textBoxSec = new System.Windows.Forms.TextBox();
            this.buttonStop = new System.Windows.Forms.Button();
            this.buttonStart = new System.Windows.Forms.Button();
            this.pictureBoxView = new System.Windows.Forms.PictureBox();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarView)).BeginInit();
            this.panelBottomRight.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxView)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.trackBarView);
            this.panelBottom.Controls.Add(this.panelBottomRight);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 336);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(433, 35);
            this.panelBottom.TabIndex = 6;
            // 
            // trackBarView
            // 
            this.trackBarView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trackBarView.Location = new System.Drawing.Point(0, 0);
            this.trackBarView.Maximum = 1;
            this.trackBarView.Name = "trackBarView";
            this.trackBarView.Size = new System.Drawing.Size(264, 35);
            this.trackBarView.TabIndex = 5;
            this.trackBarView.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBarView.ValueChanged += new System.EventHandler(this.trackBarView_ValueChanged);
            // 
            // panelBottomRight
            // 
            this.panelBottomRight.Controls.Add(this.textBoxSec);
            this.panelBottomRight.Controls.Add(this.buttonStop);
            this.panelBottomRight.Controls.Add(this.buttonStart);
            this.panelBottomRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelBottomRight.Location = new System.Drawing.Point(264, 0);
            this.panelBottomRight.Name = "panelBottomRight";
            this.panelBottomRight.Size = new System.Drawing.Size(169, 35);
            this.panelBottomRight.TabIndex = 0;
            // 
            // textBoxSec
            // 
            this.textBoxSec.Location = new System.Drawing.Point(6, 8);
            this.textBoxSec.Name = "textBoxSec";
            this.textBoxSec.ReadOnly = true;
            this.textBoxSec.Size = new System.Drawing.Size(63, 19);
            this.textBoxSec.TabIndex = 2;
            // 
            // buttonStop
            // 
            this.buttonStop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonStop.Location = new System.Drawing.Point(121, 6);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(40, 23);
            this.buttonStop.TabIndex = 1;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // buttonStart
            // 
            this.buttonStart.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonStart.Location = new System.Drawing.Point(75, 6);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(40, 23);
            this.buttonStart.TabIndex = 0;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // pictureBoxView
            // 
            this.pictureBoxView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBoxView.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxView.Name = "pictureBoxView";
            this.pictureBoxView.Size = new System.Drawing.Size(433, 336);
            this.pictureBoxView.TabIndex = 7;
            this.pictureBoxView.TabStop = false;
            this.pictureBoxView.MouseLeave += new System.EventHandler(this.pictureBoxView_MouseLeave);
            this.pictureBoxView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxView_MouseDown);
            this.pictureBoxView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxView_MouseMove);
            this.pictureBoxView.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxView_Paint);
            this.pictureBoxView.DragDrop += new System.Windows.Forms.DragEventHandler(this.pictureBoxView_DragDrop);
            this.pictureBoxView.DragEnter += new System.Windows.Forms.DragEventHandler(this.pictureBoxView_DragEnter);
            this.pictureBoxView.Resize += new System.EventHandler(this.pictureBoxView_Resize);
            this.pictureBoxView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxView_MouseUp);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxView);
            this.Controls.Add(this.panelBottom);
            this.Name = "ViewControl";
            this.Size = new System.Drawing.Size(433, 371);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarView)).EndInit();
            this.panelBottomRight.ResumeLayout(false);
            this.panelBottomRight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxView)).EndInit();
            this.ResumeLayout(false);

        }
    }
    partial class ViewControl
    {
        /// <summary>
        /// Preview of an object being dragged over the view; null means no preview is painted. It
        /// is set in DragEnter and cleared only through ClearDragImage.
        /// </summary>
        private Image dragImage = null;
        /// <summary>
        /// Cursor position in picture-box client coordinates; the drag preview is centred on it.
        /// </summary>
        private Point dragPoint = new Point(0, 0);
        private bool drawBackGround = true;
        /// <summary>
        /// Unit outlined in red by Paint; it is set by a mouse press or through SelectedUnit.
        /// </summary>
        private TimeUnit selUnit = null;
        private bool selDragging = false;
        /// <summary>
        /// Client points of the press and of the latest move; the outline is shifted by their
        /// difference until mouse up moves the unit itself.
        /// </summary>
        private Point selStartPoint;
        private Point selNowPoint;

        public ViewControl()
        {
            InitializeComponent();
            // Without AllowDrop the picture box raises neither DragEnter nor DragDrop.
            pictureBoxView.AllowDrop = true;
        }

        /// <summary>
        /// Update after Invalidate paints at once instead of waiting for the message queue, so the
        /// previews keep up with the cursor during drags.
        /// </summary>
        public void ReDraw()
        {
            pictureBoxView.Invalidate();
            pictureBoxView.Update();
        }

        public void ClearDragImage()
        {
            dragImage = null;
        }
        /// <summary>
        /// Handles a drag source's QueryContinueDrag: Esc cancels the drag; otherwise the cursor
        /// point is refreshed and the view is repainted only while the cursor lies inside the
        /// picture box.
        /// </summary>
        public void DoQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            //ドラッグ時にEscキーが押されていたらドラッグを中止する
            if (e.EscapePressed)
            {
                e.Action = DragAction.Cancel;
            }
            else if (dragImage != null)
            {
                dragPoint = pictureBoxView.PointToClient(Control.MousePosition);

                if (dragPoint.X >= 0 && dragPoint.Y >= 0)
                {
                    if (pictureBoxView.Size.Width > dragPoint.X &&
                        pictureBoxView.Size.Height > dragPoint.Y)
                    {
                        ReDraw();
                    }
                }
            }
        }




        public double Now
        {
            get
            {
                return TrackValueToTime(trackBarView.Value);
            }
            set
            {
                int val = TimeToTrackValue(value);
                // Values above the slider's range are capped, e.g. with Length 10 s (Maximum
                // 1000), setting 12.3 s gives 1000. Setting Value raises ValueChanged.
                trackBarView.Value = val <= trackBarView.Maximum ? val : trackBarView.Maximum;
            }
        }

        public double Length
        {
            get
            {
                return TrackValueToTime(trackBarView.Maximum);
            }
            set
            {
                // Length 10 s makes Maximum 1000, so the slider has 1001 positions, one per
                // hundredth.
                trackBarView.Maximum = TimeToTrackValue(value);
            }
        }

        public bool DrawBackGround
        {
            get { return drawBackGround; }
            set { drawBackGround = value; }
        }

        /// <summary>
        /// The canvas is centred, so the offset is half the size difference, e.g. box 433x336,
        /// canvas 320x240 gives (56,48) and client (100,100) maps to canvas (44,52).
        /// </summary>
        private Point ClientToCanvas(Point _client)
        {
            Image img = ApplicationManager.GetInstance().CanvasManager.Draw();
            // With no canvas (a size of zero) the point is not moved.
            if (img == null)
            {
                return _client;
            }
            int x = (pictureBoxView.Width - img.Width) / 2;
            int y = (pictureBoxView.Height - img.Height) / 2;
            return new Point(_client.X - x, _client.Y - y);
        }

        /// <summary>
        /// Exact inverse of ClientToCanvas, using the same integer offset, so a round trip returns
        /// the same point.
        /// </summary>
        private Point CanvasToClient(Point _canvas)
        {
            Image img = ApplicationManager.GetInstance().CanvasManager.Draw();
            int x = (pictureBoxView.Width - img.Width) / 2;
            int y = (pictureBoxView.Height - img.Height) / 2;
            return new Point(_canvas.X + x, _canvas.Y + y);
        }

        /// <summary>
        /// The track bar counts hundredths of a second, so 2.5 s becomes 250. The cast truncates,
        /// so 1.239 s becomes 123; rounding to six places first keeps 0.29 s at 29.
        /// </summary>
        private int TimeToTrackValue(double _time)
        {
            return (int)Math.Round(_time * 100, 6);
        }

        private double TrackValueToTime(int _tvalue)
        {
            // Divides by 100.0 so the result keeps its fraction: 250 becomes 2.5.
            return _tvalue / 100.0;
        }




        /// <summary>
        /// Event X and Y are screen coordinates, hence PointToClient. Files are accepted with every
        /// effect and drawing objects with Copy; any other data is refused. The preview image is
        /// taken at the timeline manager's current time.
        /// </summary>
        private void pictureBoxView_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.All;
            }
            else if (e.Data.GetData(typeof(DrawObject)) != null)
            {
                Point pt = pictureBoxView.PointToClient(new Point(e.X, e.Y));
                DrawObject _drawObject = (DrawObject)e.Data.GetData(typeof(DrawObject));
                e.Effect = DragDropEffects.Copy;
                dragPoint = pt;
                dragImage = _drawObject.GraphicObject.GetImage(ApplicationManager.GetInstance().TimeLineManager.Now);
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void pictureBoxView_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // Every dropped path goes to CommonOperator.OpenFile as one array.
                    CommonOperator.OpenFile((string[])e.Data.GetData(DataFormats.FileDrop));
                }
            }
            else if (e.Data.GetData(typeof(DrawObject)) != null)
            {
                DrawObject _drawObject = (DrawObject)e.Data.GetData(typeof(DrawObject));
                Point pt = pictureBoxView.PointToClient(new Point(e.X, e.Y));

                Size sizeImage = _drawObject.GraphicObject.GetImageSize();

                TimeUnit _timeUnit = new TimeUnit();
                // The unscaled image size centres the object on the drop point before conversion
                // to canvas coordinates, e.g. drop at (200,150) with a 64x32 image gives client
                // (168,134), which is canvas (112,86) with offset (56,48).
                _timeUnit.Position = ClientToCanvas(new Point((int)(pt.X - ((double)sizeImage.Width) / 2), (int)(pt.Y - ((double)sizeImage.Height) / 2)));
                _timeUnit.DrawObject = _drawObject;
                // The new unit starts at the preview's current time, so it is visible at the frame
                // being shown.
                _timeUnit.Start = ApplicationManager.GetInstance().PreviewManager.Now;
                CommonOperator.AddTimeLineUnit(_timeUnit);
            }
        }


        //コントロールの再描画が必要になったら呼び出される
        private void pictureBoxView_Paint(object sender, PaintEventArgs e)
        {

            // Layers are painted in order: background, canvas, drag preview, selection outline.
            // Each later layer covers the earlier ones.
            Image cvs = ApplicationManager.GetInstance().CanvasManager.Draw();
            // A canvas of size zero has nothing to paint.
            if (cvs == null)
            {
                return;
            }
            Point leftup = CanvasToClient(new Point(0, 0));
            Point rightdown = CanvasToClient(new Point(cvs.Width, cvs.Height));

            // The hatch fills only the clip rectangle, and a 2-pixel black frame marks the canvas
            // bounds. Without the background, the whole surface is cleared to the canvas back
            // colour.
            if (drawBackGround == true)
            {
                using (Brush brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.OutlinedDiamond, Color.Gray, Color.LightGray))
                {
                    e.Graphics.FillRectangle(brush, e.ClipRectangle);
                }
                using (Pen pen = new Pen(Color.Black, 2f))
                {
                    e.Graphics.DrawRectangle(pen, Rectangle.FromLTRB(leftup.X, leftup.Y, rightdown.X, rightdown.Y));
                }
                            //canvasのimageを上書きしてレイアウトを描画する
            }
            else
            {
                e.Graphics.Clear(ApplicationManager.GetInstance().CanvasManager.BackColor);
            }
            e.Graphics.DrawImage(cvs, leftup.X, leftup.Y);

            if (dragImage != null)
            {
                //フォームにドラッグされている画像を表示する
                double _tmpw = (double)dragImage.Width;
                double _tmph = (double)dragImage.Height;

                // Centres the preview on the cursor, e.g. a 64x32 image at (200,150) is drawn at
                // (168,134).
                double posX = dragPoint.X - (_tmpw / 2);
                double posY = dragPoint.Y - (_tmph / 2);

                e.Graphics.DrawImage(dragImage, (int)posX, (int)posY);
            }
            if (selUnit != null)
            {
                // The outline uses the image size times the unit's Scale, e.g. 64x32 at 1.5 gives
                // 96x48. It also adds the drag offset, because the unit's own position does not
                // change until mouse up.
                if (selUnit.DrawObject.GraphicObject != null)
                {
                    using (Pen penSel = new Pen(Color.Red))
                    {
                        Size imgSize = selUnit.DrawObject.GraphicObject.GetImageSize();
                        imgSize.Width = (int)(imgSize.Width * selUnit.Scale);
                        imgSize.Height = (int)(imgSize.Height * selUnit.Scale);
                        Point loc = CanvasToClient(selUnit.Position);
                        loc.X += selNowPoint.X - selStartPoint.X;
                        loc.Y += selNowPoint.Y - selStartPoint.Y;
                        e.Graphics.DrawRectangle(penSel, loc.X, loc.Y, imgSize.Width, imgSize.Height);
                    }
                }
            }
        }

        private void buttonStart_Click(object sender, EventArgs e)
        {
            ApplicationManager.GetInstance().PreviewManager.Play();
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            ApplicationManager.GetInstance().PreviewManager.Stop();
        }

        /// <summary>
        /// The centring offset depends on the box size, so any resize needs a repaint.
        /// </summary>
        private void pictureBoxView_Resize(object sender, EventArgs e)
        {
            ReDraw();
        }

        private void trackBarView_ValueChanged(object sender, EventArgs e)
        {
            PreviewManager pm = ApplicationManager.GetInstance().PreviewManager;

            // Shows the time as two digits with two decimals, e.g. 250 gives "02.50 sec.".
            textBoxSec.Text = TrackValueToTime(trackBarView.Value).ToString("00.00") + " sec.";
            // A value that already matches the preview time leaves playback running. Any other
            // change stops playback and seeks to the slider's time.
            if (trackBarView.Value != TimeToTrackValue(pm.Now))
            {
                pm.Stop();
                pm.Now = TrackValueToTime(trackBarView.Value);
            }
        }

    }
    partial class ViewControl
    {
        /// <summary>
        /// Clears the selection first, so a press on empty space deselects. Units at the preview
        /// time are walked from last to first, and the first hit wins. Units without a graphic are
        /// skipped.
        /// </summary>
        private void pictureBoxView_MouseDown(object sender, MouseEventArgs e)
        {
            selUnit = null;
            IList<TimeUnit> lines = ApplicationManager.GetInstance().TimeLineManager.TimeLine.GetUnits(ApplicationManager.GetInstance().PreviewManager.Now);
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                TimeUnit tu = lines[i];
                if (tu.DrawObject.GraphicObject != null)
                {
                    Size imageSize = tu.DrawObject.GraphicObject.GetImageSize();
                    imageSize.Width = (int)(imageSize.Width * tu.Scale);
                    imageSize.Height = (int)(imageSize.Height * tu.Scale);
                    Rectangle imageRect = new Rectangle(tu.Position, imageSize);
                    // Unit rectangles are in canvas coordinates, so the press point is converted
                    // first.
                    if (imageRect.Contains(ClientToCanvas(new Point(e.X, e.Y))))
                    {
                        selUnit = tu;
                        selDragging = true;
                        selStartPoint = new Point(e.X, e.Y);
                        selNowPoint = selStartPoint;
                        // The hit unit is also selected in the edit and objects controls.
                        ApplicationManager.GetInstance().EditControl.SelectTimeUnit(tu);
                        ApplicationManager.GetInstance().ObjectsControl.SelectDrawObject(tu.DrawObject);
                        break;
                    }
                }
            }
            ReDraw();
        }

        /// <summary>
        /// Only a press that hit a unit makes moves repaint.
        /// </summary>
        private void pictureBoxView_MouseMove(object sender, MouseEventArgs e)
        {
            if (selDragging)
            {
                selNowPoint = new Point(e.X, e.Y);
                ReDraw();
            }
        }

        private void pictureBoxView_MouseUp(object sender, MouseEventArgs e)
        {
            selDragging = false;
            if (selUnit != null)
            {
                // The client delta equals the canvas delta because the two coordinate systems
                // differ only by a translation.
                int diffx = e.X - selStartPoint.X;
                int diffy = e.Y - selStartPoint.Y;
                // Setting both points to the release point makes the outline's offset zero once
                // the unit has moved.
                selStartPoint = selNowPoint = new Point(e.X, e.Y);
                selUnit.Position = new Point(selUnit.Position.X + diffx, selUnit.Position.Y + diffy);
                // The document is flagged as changed even when the delta is zero.
                ApplicationManager.GetInstance().IsChanged = true;
                ReDraw();
            }
        }

        private void pictureBoxView_MouseLeave(object sender, EventArgs e)
        {
            // Later moves no longer shift the outline, but the selection stays.
            selDragging = false;
        }

        public TimeUnit SelectedUnit
        {
            get { return selUnit; }
            // Repaints so the outline follows the new value; unlike a mouse press, this does not
            // select the unit in other controls.
            set { selUnit=value;ReDraw(); }
        }

    }
}
