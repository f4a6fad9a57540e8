/*
 * Shows a scrollable strip of numbered page thumbnails, laid out across or down the panel, and
 * records which one the user clicks. AddImage centres each page on a 380 by 380 tile, stamps its
 * 1-based number on it and keeps that tile. InnerPaint scales every tile by a factor taken from
 * the first tile's width and composes them all into the static BGImage strip. It copies the window
 * picked out by the rx/ry offsets into TempImage and draws that straight onto the window handle.
 * Scroll bar changes set rx or ry and call RePaint, and a mouse-up turns the click position into a
 * 1-based SelectedIndex before repainting. BGImage, TempImage and the reentrancy flags are static,
 * so every instance of the panel shares them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalroVik.Properties;

namespace BMPCanvas
{
    /// <summary>
    /// ページサムネール表示クラス
    /// </summary>
    public class PageThumbnailPanel : Panel
    {
        /// <summary>
        /// 表示方向
        /// </summary>
        public enum ItemOrientation
        {
            /// <summary>
            /// 縦方向
            /// </summary>
            Vertical,
            /// <summary>
            /// 横方向
            /// </summary>
            Horizontal
        }
        /// <summary>
        /// 表示方向
        /// </summary>
        public ItemOrientation ViewOrientation;
        /// <summary>
        /// 表示アイテムのリスト
        /// </summary>
        private List<Bitmap> Items = new List<Bitmap>();
        /// <summary>
        /// 選択中のアイテムのindex
        /// </summary>
        public int SelectedIndex;
        /// <summary>
        /// 背景イメージ
        /// </summary>
        public static Bitmap BGImage = new Bitmap(1, 1);
        /// <summary>
        /// 一時描画イメージ
        /// </summary>
        public static Bitmap TempImage = new Bitmap(1, 1);
        /// <summary>
        /// 現在描画中かどうか
        /// </summary>
        private static bool Painting = false;
        /// <summary>
        /// スクロールフラグ
        /// </summary>
        private static bool ScrollFlag = false;
        /// <summary>
        /// 再描画中フラグ
        /// </summary>
        private static bool PaintingFlag = false;
        /// <summary>
        /// 現在のアイテム数を返却する。
        /// </summary>
        public int Count()
        {
            // Counts the stored 380 by 380 tiles, not the caller's source images, which AddImage
            // disposes after copying.
            return Items.Count;
        }
        /// <summary>
        /// 水平ＳｃｒｏｌｌＢａｒ
        /// </summary>
        public HScrollBar MaHScrollBar = new HScrollBar();
        /// <summary>
        /// 垂直ＳｃｒｏｌｌＢａｒ
        /// </summary>
        public VScrollBar MaVScrollBar = new VScrollBar();
        /// <summary>
        /// X方向オフセット
        /// </summary>
        public int rx;
        /// <summary>
        /// Y方向オフセット
        /// </summary>
        public int ry;
        /// <summary>
        /// 水平スクロールバー上にマウスが乗っているかどうか
        /// </summary>
        public bool InScrollHBarCursor = true;
        /// <summary>
        /// 垂直スクロールバー上にマウスが乗っているかどうか
        /// </summary>
        public bool InScrollVBarCursor = true;
        /// <summary>
        /// サムネールの大きさ
        /// </summary>
        public int ThumbSize = 200;
        /// <summary>
        /// 描画が行われていないかどうか
        /// </summary>
        public bool NotPaint;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PageThumbnailPanel() : base()
        {
            // Both bars are child controls docked to the bottom and right edges. They start hidden
            // with a zero range, and InnerPaint later decides whether they are shown and what
            // their maximum is.
            MaHScrollBar.Parent = this;
            MaVScrollBar.Parent = this;
            MaHScrollBar.Dock = DockStyle.Bottom;
            MaVScrollBar.Dock = DockStyle.Right;
            MaHScrollBar.Width = 14;
            MaVScrollBar.Width = 14;
            MaHScrollBar.Maximum = 0;
            MaHScrollBar.Minimum = 0;
            MaVScrollBar.Maximum = 0;
            MaVScrollBar.Minimum = 0;
            MaHScrollBar.Value = 0;
            MaVScrollBar.Value = 0;
            // Value changes only move the view while ScrollFlag is true. InnerPaint clears that
            // flag while it adjusts the bars, so those changes do not start another repaint.
            MaHScrollBar.ValueChanged += new EventHandler(this.MaHScrollBar_ValueChanged);
            MaVScrollBar.ValueChanged += new EventHandler(this.MaVScrollBar_ValueChanged);
            MaHScrollBar.Cursor = Cursors.Default;
            MaVScrollBar.Cursor = Cursors.Default;
            MaHScrollBar.Visible = false;
            MaVScrollBar.Visible = false;
            MaHScrollBar.MouseEnter += new EventHandler(this.MaHScrollBar_MouseEnter);
            MaHScrollBar.MouseLeave += new EventHandler(this.MaHScrollBar_MouseLeave);
            MaVScrollBar.MouseEnter += new EventHandler(this.MaVScrollBar_MouseEnter);
            MaVScrollBar.MouseLeave += new EventHandler(this.MaVScrollBar_MouseLeave);
            // Paint runs InnerPaint, and MouseUp selects the thumbnail under the pointer.
            this.Paint += new PaintEventHandler(this.this_Paint);
            this.MouseUp += new MouseEventHandler(this.this_MouseUp);
            this.Location = new Point(0, 0);
            // The panel starts as a single ThumbSize square; its size is reset to the same square
            // by Clear.
            this.Size = new Size(ThumbSize, ThumbSize);
            MaVScrollBar.Value = 0;
            MaVScrollBar.Visible = false;
            MaHScrollBar.Visible = false;
            ry = 0;
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~PageThumbnailPanel()
        {
            // The finalizer disposes every stored tile by calling Clear.
            Clear();
        }
        /// <summary>
        /// サムネールの大きさ設定する。
        /// </summary>
        /// <param name="value">サムネールの大きさ</param>
        public void SetThumbnailSize(int value)
        {
            // The new size takes effect at once, because RePaint rebuilds the strip with the new
            // cell size and scale factor.
            ThumbSize = value;
            RePaint();
        }
        /// <summary>
        /// サムネールの大きさを取得する。
        /// </summary>
        /// <returns>サムネールの大きさ</returns>
        public int GetThumbnailSize()
        {
            return ThumbSize;
        }
        /// <summary>
        /// 水平スクロールバーにマウスが入ったとき、内部フラグを操作する。
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void MaHScrollBar_MouseEnter(object sender, EventArgs e)
        {
            InScrollHBarCursor = true;
        }
        /// <summary>
        /// 水平スクロールバーからマウスが出たとき、内部フラグを操作する。
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void MaHScrollBar_MouseLeave(object sender, EventArgs e)
        {
            InScrollHBarCursor = true;
        }
        /// <summary>
        /// 垂直スクロールバーにマウスが入ったとき、内部フラグを操作する。
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void MaVScrollBar_MouseEnter(object sender, EventArgs e)
        {
            InScrollVBarCursor = true;
        }
        /// <summary>
        /// 垂直スクロールバーからマウスが出たとき、内部フラグを操作する。
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void MaVScrollBar_MouseLeave(object sender, EventArgs e)
        {
            InScrollVBarCursor = true;
        }
        /// <summary>
        /// 水平スクロールバーが値を変更したとき、再描画を行う。
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void MaHScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // ScrollFlag is false during InnerPaint's scroll bar setup, so values set there do not
            // move the view.
            if (ScrollFlag)
            {
                try
                {
                    // The offset is the negated bar value, so scrolling right by 300 gives rx =
                    // -300, and InnerPaint then copies the strip from x = 300.
                    rx = -MaHScrollBar.Value;
                    RePaint();
                }
                catch (ArgumentOutOfRangeException err)
                {
                    // An out-of-range scroll exception is caught and its message discarded, so the
                    // view simply keeps its old position.
                    string message = err.Message;
                }
            }
        }
        /// <summary>
        /// 垂直スクロールバーが値を変更したとき、再描画を行う。
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void MaVScrollBar_ValueChanged(object sender, EventArgs e)
        {
            if (ScrollFlag)
            {
                try
                {
                    // Same as the horizontal case: ry holds the negated vertical bar value, and
                    // InnerPaint reads the strip from y = -ry.
                    ry = -MaVScrollBar.Value;
                    RePaint();
                }
                catch (ArgumentOutOfRangeException err)
                {
                    string message = err.Message;
                }
            }
        }
        /// <summary>
        /// マウスがあげられたとき、選択中のindexを更新して再描画する。
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        private void this_MouseUp(object sender, MouseEventArgs e)
        {
            // The click position is shifted by the scroll offset into strip coordinates and
            // divided by the cell size. For example, with ThumbSize 200 and rx = -300, a click at
            // X = 150 gives (150 + 300) / 200 = 2.
            int index = 0;
            if (ViewOrientation == ItemOrientation.Horizontal)
            {
                index = (e.X - rx) / ThumbSize;
            }
            else
            {
                index = (e.Y - ry) / ThumbSize;
            }
            // Only the upper bound is checked. A click past the last thumbnail leaves the
            // selection unchanged.
            if (index < Items.Count)
            {
                // SelectedIndex is 1-based and matches the counter i in InnerPaint, so index 2
                // highlights the third thumbnail.
                SelectedIndex = index + 1;
                RePaint();
            }
        }
        /// <summary>
        /// 項目をすべてクリアする。
        /// </summary>
        public void Clear()
        {
            // The stored tiles belong to this panel, so they are disposed here before the list is
            // emptied.
            foreach (Bitmap Image in Items)
            {
                Image.Dispose();
            }
            Items.Clear();
            // With the list now empty, InnerPaint takes its no-items branch and fills the client
            // area with gray.
            InnerPaint();
            SelectedIndex = -1;
            // The shared strip bitmap is disposed here. The next InnerPaint reads BGImage.Width
            // inside a try block, so ow and oh stay 0 when that read fails.
            BGImage.Dispose();
            this.Width = ThumbSize;
            this.Height = ThumbSize;
            // Values are zeroed before the maxima, so a bar's value never lies above its maximum.
            MaHScrollBar.Value = 0;
            MaVScrollBar.Value = 0;
            MaHScrollBar.Maximum = 0;
            MaVScrollBar.Maximum = 0;

        }
        /// <summary>
        /// 項目を追加する。
        /// </summary>
        /// <param name="Image">項目イメージ</param>
        public void AddImage(System.Drawing.Bitmap Image)
        {
            // A null image is ignored, so no tile is added and no page number is used up.
            if (Image != null)
            {
                // Every page becomes a fixed 380 by 380 tile. This uniform width is what lets
                // InnerPaint take its scale factor from the first tile alone.
                var BC = new Bitmap(380, 380);
                Graphics g = Graphics.FromImage(BC);

                var BgBrush = new SolidBrush(System.Drawing.Color.White);
                var TNBgBrush = new SolidBrush(System.Drawing.Color.Black);
                var HatchBrush = new SolidBrush(System.Drawing.Color.Gray);
                var Font = new Font("MS UI Gothic", 24.0f);
                // Centring uses integer halves of the leftover space. A page larger than 380 gives
                // a negative offset and is cropped on both sides.
                int y = (380 - Image.Height) / 2;
                int x = (380 - Image.Width) / 2;

                g.DrawImage(Image, x, y);

                // A white box near the bottom centre holds the page number, which is drawn in
                // black.
                g.FillRectangle(BgBrush, new Rectangle(152, 330, 96, 40));
                // The number is the tile's 1-based position in the list at the moment it is added.
                g.DrawString((Items.Count + 1).ToString(), Font, TNBgBrush, 154.0f, 330.0f);

                g.Dispose();
                HatchBrush.Dispose();
                TNBgBrush.Dispose();
                BgBrush.Dispose();

                // The panel keeps the tile and disposes the caller's image. The caller must not
                // use the image after passing it in.
                Items.Add(BC);
                Image.Dispose();
            }
        }
        /// <summary>
        /// 描画処理
        /// </summary>
        private void InnerPaint()
        {
            //多重起動ガード
            if (Painting)
            {
                return;
            }
            // The static Painting flag makes a nested or concurrent call return at once, without
            // drawing anything.
            Painting = true;
            // The scale factor leaves a 10-pixel margin on each side of a cell. With ThumbSize 200
            // and the 380-wide tiles from AddImage, kbn = 180 / 380 ≈ 0.474, so each tile is drawn
            // 180 pixels square.
            if (Items.Count > 0)
            {
                //縮小倍率を算出する。
                double kbn = ((double)ThumbSize - 20.0f) / ((double)Items[0].Width);
                //以前の期待する全体画像の大きさを格納
                int ow = 0;
                int oh = 0;
                // ow and oh record the strip size from the previous paint. They are used further
                // down to set the scroll bar maxima.
                try
                {
                    ow = BGImage.Width;
                    oh = BGImage.Height;
                }
                catch
                {

                }
                //表示範囲があるとき、背景を作り直して描画する。
                if ((this.ClientSize.Width != 0) && (this.ClientSize.Height != 0))
                {
                    //背景サイズ変更
                    BGImage.Dispose();
                    // The strip is one cell per item along the layout direction. In horizontal
                    // layout it is Count * ThumbSize + 1 wide and ThumbSize + 10 tall, and in
                    // vertical layout ThumbSize wide and Count * ThumbSize + 11 tall.
                    if (ViewOrientation == ItemOrientation.Horizontal)
                    {
                        MaHScrollBar.Visible = true;
                        MaVScrollBar.Visible = false;
                        BGImage = new Bitmap((Items.Count * ThumbSize) + 1, ThumbSize + 10);
                    }
                    else
                    {
                        MaHScrollBar.Visible = false;
                        MaVScrollBar.Visible = true;
                        BGImage = new Bitmap(ThumbSize, (Items.Count * ThumbSize) + 11);
                    }
                    try
                    {
                        // TempImage is the size of the client area. It receives only the visible
                        // part of the strip.
                        TempImage = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                        //キャンパスを生成する。
                        Graphics g1 = Graphics.FromImage(TempImage);
                        Graphics g = Graphics.FromImage(BGImage);
                        //ハッチング用のブラシを生成する。
                        Brush HatchBrush = new SolidBrush(System.Drawing.Color.Gray);
                        //iをアイテムの番号(1始まり)
                        long i = 1;
                        //cをスクロール用オフセット
                        int c = 0;
                        // c is the running start of each cell along the layout axis, growing by
                        // ThumbSize per item.
                        int n = Items.Count;
                        for (int j = 0; j < n; j++)
                        {
                            //イメージを取得する。
                            Bitmap Image = Items[j];
                            //イメージを倍率分縮小して表示する。
                            int y = (ThumbSize - ((int)(Image.Height * kbn))) / 2;
                            // This centres the scaled tile in its cell. For ThumbSize 200 and a
                            // 180-pixel tile, x = y = 10, and then c shifts the cell along the
                            // strip.
                            int x = (ThumbSize - ((int)(Image.Width * kbn))) / 2;
                            if (ViewOrientation == ItemOrientation.Horizontal)
                            {
                                x = x + c;
                            }
                            else
                            {
                                y = y + c;
                            }
                            //選択中インデックスと現在のインデックスが一致するとき、強調表示する。
                            if (SelectedIndex == i)
                            {
                                Brush SBC = new SolidBrush(System.Drawing.Color.FromArgb(71, System.Drawing.Color.SkyBlue));
                                Pen SBCF = new Pen(System.Drawing.Color.SkyBlue, 1.0f);
                                SBCF.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                                Rectangle r;
                                if (ViewOrientation == ItemOrientation.Horizontal)
                                {
                                    // The highlight is a translucent sky-blue square inset 5
                                    // pixels inside the selected cell, drawn under the thumbnail.
                                    r = new Rectangle(c + 5, 5, ThumbSize - 10, ThumbSize - 10);
                                }
                                else
                                {
                                    r = new Rectangle(5, c + 5, ThumbSize - 10, ThumbSize - 10);
                                }
                                g.FillRectangle(SBC, r);
                                g.DrawRectangle(SBCF, r);
                                SBC.Dispose();
                                SBCF.Dispose();
                            }
                            // The tile is drawn scaled to Width * kbn by Height * kbn at the
                            // centred position.
                            g.DrawImage(Image, new RectangleF(x, y, (float)(Image.Width * kbn), (float)(Image.Height * kbn)));
                            //変数を更新
                            i++;
                            // After the loop, c equals Count * ThumbSize, the total length of the
                            // thumbnails, which the scroll bar checks below compare with the
                            // client size.
                            c = c + ThumbSize;
                        }
                        //スクロールバーの有無を判定する。
                        if (ViewOrientation == ItemOrientation.Horizontal)
                        {
                            // The horizontal bar is shown only when the thumbnails reach or pass
                            // the client width; otherwise both bars are hidden.
                            if (c >= this.ClientSize.Width)
                            {
                                MaHScrollBar.Visible = true;
                                MaVScrollBar.Visible = false;
                            }
                            else
                            {
                                MaHScrollBar.Visible = false;
                                MaVScrollBar.Visible = false;
                            }
                        }
                        else
                        {
                            MaHScrollBar.Visible = false;
                            // In vertical layout the bar is detached from the panel when the
                            // thumbnails fit, and reattached and shown when they do not.
                            if (c >= this.ClientSize.Height)
                            {
                                MaVScrollBar.Parent = this;
                                MaVScrollBar.Visible = true;
                            }
                            else
                            {
                                MaVScrollBar.Parent = null;
                            }
                        }
                        //表示領域を抜き出す。
                        g1.DrawImage(BGImage, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height), new Rectangle(-rx, -ry, this.ClientSize.Width, this.ClientSize.Height), GraphicsUnit.Pixel);
                        // The visible region was cut from the strip at (-rx, -ry), which is the
                        // current scroll position.
                        g.Dispose();
                        //再描画
                        try
                        {
                            // The frame is drawn directly on the window handle: first a gray fill,
                            // then the composed image. Any exception here is ignored, so that
                            // frame is skipped.
                            Graphics g3 = Graphics.FromHwnd(this.Handle);
                            g3.FillRectangle(HatchBrush, new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height));
                            g3.DrawImage(TempImage, 0, 0);
                            g3.Dispose();
                            TempImage.Dispose();
                            g1.Dispose();
                            HatchBrush.Dispose();
                        }
                        catch
                        {

                        }
                    }
                    catch
                    {
                        // Failing to create the bitmaps or graphics shows a localized drawing
                        // error box with this panel as owner.
                        MessageBox.Show(this, Resources.drawingError, Resources.ApplicationTitle, MessageBoxButtons.OK);
                    }

                }
                //スクロールバーの座標を変更する。
                ScrollFlag = false;
                // The maxima use oh and ow from before the strip was rebuilt, and change only when
                // that size exceeds the client area along the active orientation.
                if (oh > this.ClientSize.Height)
                {
                    if (ViewOrientation == ItemOrientation.Vertical)
                    {
                        MaVScrollBar.Maximum = oh;
                    }
                }
                if (ow > this.ClientSize.Width)
                {
                    if (ViewOrientation == ItemOrientation.Horizontal)
                    {
                        MaHScrollBar.Maximum = ow;
                    }
                }
                // Both a click on the track and an arrow step move by exactly one cell.
                MaVScrollBar.LargeChange = ThumbSize;
                MaHScrollBar.LargeChange = ThumbSize;
                MaVScrollBar.SmallChange = ThumbSize;
                MaHScrollBar.SmallChange = ThumbSize;
                MaVScrollBar.Minimum = 0;
                MaHScrollBar.Minimum = 0;
                // Scroll events drive repaints again only from this point on.
                ScrollFlag = true;
            }
            else
            {
                //項目がない場合の描画処理
                try
                {
                    // With no items, the panel is only filled with gray, and failures here are
                    // ignored.
                    Size Size = this.ClientSize;
                    Graphics g = Graphics.FromHwnd(this.Handle);
                    Brush HatchBrush = new SolidBrush(System.Drawing.Color.Gray);
                    g.FillRectangle(HatchBrush, new Rectangle(0, 0, Size.Width, Size.Height));
                    g.Dispose();
                    HatchBrush.Dispose();
                }
                catch
                {

                }
            }
            // Painting is reset on both branches, so the next call can draw again.
            Painting = false;
        }
        /// <summary>
        /// 再描画(Paintイベントより発生)
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベント引数</param>
        public void this_Paint(object sender, PaintEventArgs e)
        {
            // Every Paint event rebuilds and redraws the whole strip through InnerPaint.
            InnerPaint();
        }
        /// <summary>
        /// 再描画(内部描画メソッドから)
        /// </summary>
        public void RePaint()
        {
            //多重再描画ガード
            if (!PaintingFlag)
            {
                // PaintingFlag keeps nested RePaint calls, such as those from scroll handlers,
                // from running again while one is in progress.
                PaintingFlag = true;
                Size S = new Size(0, 0);
                int W = 0;
                int H = 0;
                try
                {
                    //クライアントサイズを取得
                    S = this.ClientSize;
                    // A failed size read leaves W and H at 0, which skips the quick redraw below.
                    W = S.Width;
                    H = S.Height;

                }
                catch
                {

                }
                //サイズが有効なとき、再描画
                if ((W != 0) && (H != 0))
                {
                    try
                    {
                        // The last composed TempImage is drawn first, and any exception is
                        // ignored. The full InnerPaint rebuild below runs either way.
                        Graphics g = Graphics.FromHwnd(this.Handle);
                        g.DrawImage(TempImage, 0, 0);
                        g.Dispose();
                    }
                    catch
                    {

                    }
                }
                // InnerPaint runs even when the client size is zero, and its own checks then
                // decide what gets drawn.
                InnerPaint();
                PaintingFlag = false;
            }
        }
    }
}
