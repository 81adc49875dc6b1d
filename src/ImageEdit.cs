/*
 * Lets the user retouch a bitmap in a dialog by panning, zooming, erasing pixels to transparent
 * and flood-filling areas to transparent, then hands back the result. Three bitmaps work together:
 * orgImage stays untouched, editImage holds the edits at source resolution, and displayImage is
 * editImage rescaled by the zoom and shown in the picture box, offset by panPos. Mouse positions
 * are mapped back to editImage pixels by adding panPos and applying UnZoom. Each fill or paint
 * stroke first pushes a copy of editImage onto the undo stack, and every edit ends in
 * UpdatePictureBox, which rebuilds displayImage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace SolriRo
{
    public partial class ImageEdit : PropertyForm
    {
        #region global objects and variables
        /// <summary>
        /// Never edited; undo falls back to a fresh copy of it once the stack is empty.
        /// </summary>
        private Bitmap orgImage;
        private Bitmap editImage;
        /// <summary>
        /// Scaled by Zoom, so at 100% it is twice the size of editImage.
        /// </summary>
        private Bitmap displayImage;
        /// <summary>
        /// Percent, kept between 5 and 300 by ZoomIn and ZoomOut, so UnZoom never divides by zero.
        /// </summary>
        private int zoom = 100;
        /// <summary>
        /// Last mouse point seen, so PanImage can move by the difference since the previous call.
        /// </summary>
        private Point mouseDownPos = new Point(0, 0);
        /// <summary>
        /// Offset of displayImage inside the picture box, in display pixels.
        /// </summary>
        private Point panPos = new Point(0, 0);
        /// <summary>
        /// Each entry is a full copy of editImage taken before one fill or paint stroke.
        /// </summary>
        private Stack<Bitmap> undoStack = new Stack<Bitmap>();
        /// <summary>
        /// The eraser's cursor, made once when that tool is first chosen.
        /// </summary>
        private Cursor pencilCursor;
        #endregion

        #region set up Form
        public ImageEdit()
        {
            InitializeComponent();
            EditPictureBox.TabIndex = 1000;
            EditPictureBox.TabStop = true;
            this.EditPictureBox.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.EditPictureBox_MouseWheel);
        }

        public ImageEdit(Bitmap bmp, int width = 340, int height = 72)
            : this()
        {
            orgImage = bmp;
            editImage = new Bitmap(bmp);
            displayImage = new Bitmap(editImage, Zoom(editImage.Width), Zoom(editImage.Height));
            imageWidth = width;
            imageHeight = height;
            // Shifts the box so it keeps its centre when resized to twice the panel size, e.g. an
            // 800-wide box with width 340 moves right by 60 and becomes 680 wide.
            EditPictureBox.Location = new Point(EditPictureBox.Location.X + (EditPictureBox.Width / 2 - width), EditPictureBox.Location.Y + (EditPictureBox.Height / 2 - height));
            EditPictureBox.Width = width * 2;
            EditPictureBox.Height = height * 2;
            EditPictureBox.Image = displayImage;
            // Centres the enlarged image in the box.
            panPos = new Point((displayImage.Width - EditPictureBox.ClientSize.Width) / 2, (displayImage.Height - EditPictureBox.ClientSize.Height) / 2);
            // mouseDownPos is still (0,0), so this only applies panPos and updates the label.
            PanImage(mouseDownPos);
        }

        private void ImageEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The form sees this before child controls because KeyPreview is set.
            if (e.KeyChar == (char)26 && (Control.ModifierKeys & Keys.Control) == Keys.Control) // Ctrl-Z
            {
                UndoButton_Click(this, EventArgs.Empty);
                e.Handled = true;
            }
        }
        #endregion

        #region Image Editor
        /// <summary>
        /// Target panel size returned by GetNewImage; the picture box is twice this.
        /// </summary>
        private int imageWidth = 340;
        private int imageHeight = 72;

        private int Zoom(int val)
        {
            // Multiply before dividing to keep precision; with zoom 105, 340 gives 35700/100 =
            // 357, times 2 = 714.
            return val * zoom / 100 * 2;
        }

        private int UnZoom(int val)
        {
            // Inverse of Zoom; 714 at zoom 105 gives 71400/105 = 680, halved to 340.
            return val * 100 / zoom / 2;
        }

        public Bitmap GetNewImage()
        {
            // With no zoom or pan the working bitmap is returned as it is, at its own size.
            if (zoom != 100 || panPos.X != 0 || panPos.Y != 0)
            {
                editImage = new Bitmap(imageWidth, imageHeight);
                using (Graphics gfx = Graphics.FromImage(editImage))
                {
                    gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                    gfx.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                    // Copies a box twice the panel size from the display at the pan offset and
                    // halves it, which cancels the factor 2 in Zoom.
                    gfx.DrawImage(displayImage, new Rectangle(0, 0, imageWidth, imageHeight),
                        panPos.X, panPos.Y, imageWidth * 2, imageHeight * 2, GraphicsUnit.Pixel);
                }
            }
            return editImage;
        }

        private void ToolButton_Click(object sender, EventArgs e)
        {
            // Unchecks all three first so the tools act like radio buttons and a click on an
            // already checked tool leaves it checked.
            PanButton.Checked = PaintTransparentButton.Checked = FloodfillButton.Checked = false;
            (sender as ToolStripButton).Checked = true;
            PaintSizeTextBox.Enabled = PaintTransparentButton.Checked;
            ToleranceTextBox.Enabled = FloodfillButton.Checked;
            if (PanButton.Checked)
                EditPictureBox.Cursor = Cursors.SizeAll;
            else if (PaintTransparentButton.Checked)
                EditPictureBox.Cursor = pencilCursor ?? (pencilCursor = new Cursor(new MemoryStream(ImageEditorResources.PENCIL)));
            else if (FloodfillButton.Checked)
                EditPictureBox.Cursor = Cursors.Hand;
        }

        private void PanButton_DoubleClick(object sender, EventArgs e)
        {
            panPos = new Point(0, 0);
            // Zero movement, so this only redraws at the reset offset.
            PanImage(mouseDownPos);
        }

        private void UpdatePictureBox()
        {
            Bitmap previous = displayImage;
            displayImage = new Bitmap(editImage, Zoom(editImage.Width), Zoom(editImage.Height));
            EditPictureBox.Image = displayImage;
            previous.Dispose();
            EditPictureBox.Pan = panPos;
            EditPictureBox.Refresh();
            IsDirty = true;
        }

        private void PaintPixels(Point location)
        {
            // Parse succeeds because the TextChanged check resets the box to a value from 1 to 10.
            int PaintSize = int.Parse(PaintSizeTextBox.Text);
            // Centres the square brush: size 3 covers -1..+1, size 4 covers -2..+1.
            int Offset = PaintSize / 2;
            for (int ix = 0; ix != PaintSize; ++ix)
            {
                for (int iy = 0; iy != PaintSize; ++iy)
                {
                    Point p = new Point(UnZoom(location.X + panPos.X) + ix - Offset, UnZoom(location.Y + panPos.Y) + iy - Offset);
                    Rectangle r = new Rectangle(new Point(0, 0), editImage.Size);
                    // Brush pixels that fall outside the bitmap are skipped.
                    if (r.Contains(p))
                        editImage.SetPixel(p.X, p.Y, Color.Transparent);
                }
            }
            UpdatePictureBox();
        }

        private void PanImage(Point newLoc)
        {
            // Inverted delta: dragging the mouse 10 pixels right lowers panPos.X by 10, so the
            // image follows the cursor.
            int moveX = mouseDownPos.X - newLoc.X;
            int moveY = mouseDownPos.Y - newLoc.Y;
            panPos.X += moveX;
            panPos.Y += moveY;
            mouseDownPos = newLoc;
            EditPictureBox.Pan = panPos;
            EditPictureBox.Refresh();
            PanLabel.Text = "(" + panPos.X.ToString() + ", " + panPos.Y.ToString() + ")"; 
        }

        private void EditPictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Capture keeps mouse events coming during a drag, but MouseMove still ignores points
            // outside the box.
            EditPictureBox.Capture = true;
            EditPictureBox.Focus();
            mouseDownPos = e.Location;
            if (FloodfillButton.Checked)
            {
                // A single snapshot per press, so one undo reverts a whole paint stroke.
                undoStack.Push(new Bitmap(editImage));
                Utils.FloodFill(editImage, new Point(UnZoom(e.X + panPos.X), UnZoom(e.Y + panPos.Y)), Color.Transparent, int.Parse(ToleranceTextBox.Text));
                UpdatePictureBox();
            }
            else if (PaintTransparentButton.Checked)
            {
                undoStack.Push(new Bitmap(editImage));
                PaintPixels(e.Location);
            }
        }

        private void EditPictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (EditPictureBox.Capture && EditPictureBox.ClientRectangle.Contains(e.Location))
            {
                if (PaintTransparentButton.Checked)
                    PaintPixels(e.Location);
                else if (PanButton.Checked)
                    PanImage(e.Location);
            }
        }

        private void EditPictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            EditPictureBox.Capture = false;
        }

        private void ToleranceTextBox_TextChanged(object sender, EventArgs e)
        {
            int val;
            // Out-of-range text is replaced, which raises this event again with a valid value.
            if (!int.TryParse(ToleranceTextBox.Text, out val) || val < 0 || val > 255)
                ToleranceTextBox.Text = "30";
        }

        private void PaintSizeTextBox_TextChanged(object sender, EventArgs e)
        {
            int val;
            if (!int.TryParse(PaintSizeTextBox.Text, out val) || val < 1 || val > 10)
                PaintSizeTextBox.Text = "1";
        }

        private void UpdateZoom(int sign)
        {
            ZoomLabel.Text = zoom.ToString() + "%";
            // Pans by 2.5% of the box per step to keep the view roughly centred, e.g. a 680-wide
            // box gives 680*5/100/2 = 17 pixels; sign 0 gives no shift.
            PanImage(new Point(mouseDownPos.X - sign * (EditPictureBox.ClientRectangle.Width * 5 / 100 / 2), mouseDownPos.Y - sign * (EditPictureBox.ClientRectangle.Height * 5 / 100 / 2)));
            UpdatePictureBox();
            EditPictureBox.Focus();
        }

        private void ZoomIn()
        {
            zoom += 5;
            if (zoom > 300)
                zoom = 300;
            UpdateZoom(1);
        }

        private void ZoomOut()
        {
            zoom -= 5;
            if (zoom < 5)
                zoom = 5;
            UpdateZoom(-1);
        }

        private void ZoomInButton_Click(object sender, EventArgs e)
        {
            ZoomIn();
        }

        private void ZoomOutButton_Click(object sender, EventArgs e)
        {
            ZoomOut();
        }

        private void ZoomButton_DoubleClick(object sender, EventArgs e)
        {
            zoom = 100;
            UpdateZoom(0);
        }

        private void EditPictureBox_MouseWheel(object sender, MouseEventArgs e)
        {
            // A zero delta changes nothing.
            if (e.Delta > 0)
                ZoomIn();
            if (e.Delta < 0)
                ZoomOut();
        }

        private void UndoButton_Click(object sender, EventArgs e)
        {
            // Undoing past the first step keeps returning copies of the original.
            Bitmap undone = editImage;
            editImage = undoStack.Count != 0 ? undoStack.Pop() : new Bitmap(orgImage);
            undone.Dispose();
            PanImage(mouseDownPos);
            // Marks the form dirty even when this only restores the original.
            UpdatePictureBox();
        }
        #endregion

        #region cleanup objects
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // editImage stays: GetNewImage may have handed it to the caller
            if (disposing)
            {
                if (displayImage != null) displayImage.Dispose();
                if (pencilCursor != null) pencilCursor.Dispose();
                foreach (Bitmap step in undoStack) step.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
