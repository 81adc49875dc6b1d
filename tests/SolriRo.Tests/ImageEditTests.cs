/*
 * Runs the ImageEdit dialog on bitmaps built in code and checks the image that GetNewImage
 * returns. Mouse events are sent straight to the EditPictureBox, and tools are picked by clicking
 * their ToolStrip buttons. The tests cover flood fill, transparent painting and brush size. They
 * also check the panel-sized view of a larger image, wheel zoom disposing the old display bitmap,
 * the fill tolerance and its upper limit, and undo going back one step at a time. The bitmap
 * passed in must stay unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace SolriRo.Tests
{
	public class ImageEditTests
	{
		static readonly Color Red = Color.FromArgb(255, 200, 40, 40);
		static readonly Color Blue = Color.FromArgb(255, 0, 0, 128);

		/// <summary>
		/// The right part starts at width / 2 and is width - width / 2 wide, so odd widths are
		/// covered too. At 340, columns 170 to 339 are blue.
		/// </summary>
		static Bitmap TwoColours(int width, int height)
		{
			Bitmap bmp = new Bitmap(width, height);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Red);
				using (Brush b = new SolidBrush(Blue))
					g.FillRectangle(b, width / 2, 0, width - width / 2, height);
			}
			return bmp;
		}

		// At zoom 100 and no pan a box point is twice the image point.
		static void Mouse(ImageEdit edit, string what, int x, int y)
		{
			// Image point (200, 30) becomes box point (400, 60).
			TestSetup.Call(TestSetup.Field<PanningPictureBox>(edit, "EditPictureBox"), what,
				new MouseEventArgs(MouseButtons.Left, 1, 2 * x, 2 * y, 0));
		}

		static void Tool(ImageEdit edit, string button)
		{
			TestSetup.Field<ToolStripButton>(edit, button).PerformClick();
		}

		static bool Disposed(Image image)
		{
			// Reading Width of a disposed Image throws ArgumentException. That exception is what
			// marks the bitmap as freed.
			try { return image.Width < 0; }
			catch (System.ArgumentException) { return true; }
		}

		[Fact]
		public void FillAndEraseComeBackFromGetNewImage()
		{
			Bitmap org = TwoColours(340, 72);
			using (ImageEdit edit = new ImageEdit(org))
			{
				// Filling from (10, 10) clears the whole red half, up to its last pixel at (169,
				// 71).
				Tool(edit, "FloodfillButton");
				Mouse(edit, "OnMouseDown", 10, 10);
				Mouse(edit, "OnMouseUp", 10, 10);
				Tool(edit, "PaintTransparentButton");
				TestSetup.Field<ToolStripTextBox>(edit, "PaintSizeTextBox").Text = "3";
				// A size-3 stroke along row 30 from 200 to 210 also clears (199, 29) and (211,
				// 31), while (212, 30) stays blue.
				Mouse(edit, "OnMouseDown", 200, 30);
				Mouse(edit, "OnMouseMove", 210, 30);
				Mouse(edit, "OnMouseUp", 210, 30);

				Bitmap result = edit.GetNewImage();
				Assert.Equal(new Size(340, 72), result.Size);
				Assert.Equal(0, result.GetPixel(10, 10).A);
				Assert.Equal(0, result.GetPixel(169, 71).A);
				Assert.Equal(0, result.GetPixel(199, 29).A);
				Assert.Equal(0, result.GetPixel(211, 31).A);
				Assert.Equal(Blue.ToArgb(), result.GetPixel(212, 30).ToArgb());
				// The bitmap handed in keeps its red, so edits never reach it.
				Assert.Equal(Red.ToArgb(), org.GetPixel(10, 10).ToArgb());
			}
		}

		[Fact]
		public void ZoomedOrPannedImageComesBackAsThePanelSizedView()
		{
			// Twice the panel size: the dialog starts centred on it, so the view is the middle half.
			Bitmap org = new Bitmap(680, 144);
			using (Graphics g = Graphics.FromImage(org))
			{
				g.Clear(Red);
				using (Brush b = new SolidBrush(Blue))
					g.FillRectangle(b, 170, 36, 340, 72);
			}
			using (ImageEdit edit = new ImageEdit(org))
			{
				Bitmap result = edit.GetNewImage();
				Assert.Equal(new Size(340, 72), result.Size);
				Assert.Equal(Blue.ToArgb(), result.GetPixel(4, 4).ToArgb());
				Assert.Equal(Blue.ToArgb(), result.GetPixel(335, 67).ToArgb());
			}
		}

		[Fact]
		public void WheelZoomsAndFreesTheViewNoLongerShown()
		{
			using (ImageEdit edit = new ImageEdit(TwoColours(340, 72)))
			{
				Bitmap shown = TestSetup.Field<Bitmap>(edit, "displayImage");
				// One wheel notch (delta 120) raises the zoom to 105% and frees the bitmap that
				// was shown before.
				TestSetup.Call(TestSetup.Field<PanningPictureBox>(edit, "EditPictureBox"), "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
				Assert.Equal("105%", TestSetup.Field<ToolStripLabel>(edit, "ZoomLabel").Text);
				Assert.True(Disposed(shown));
			}
		}

		[Fact]
		public void FillTakesColoursWithinToleranceOfTheStartPixelAndStopsAtTheFirstOther()
		{
			// Columns 0-9 grey 100, 10-19 grey 130, 20-29 grey 131, the rest grey 100 again.
			Bitmap org = new Bitmap(340, 72);
			for (int x = 0; x < 340; x++)
			{
				int v = x < 10 ? 100 : x < 20 ? 130 : x < 30 ? 131 : 100;
				for (int y = 0; y < 72; y++)
					org.SetPixel(x, y, Color.FromArgb(v, v, v));
			}
			using (ImageEdit edit = new ImageEdit(org))
			{
				Tool(edit, "FloodfillButton");
				ToolStripTextBox tolerance = TestSetup.Field<ToolStripTextBox>(edit, "ToleranceTextBox");
				// 256 is cut down to 30. From grey 100, grey 130 is within 30 but 131 is 31 away,
				// so the fill stops at column 20. The grey 100 columns from 30 on are never
				// reached.
				tolerance.Text = "256";
				Assert.Equal("30", tolerance.Text);
				// The fill happens on mouse down alone, with no mouse up.
				Mouse(edit, "OnMouseDown", 0, 0);
				Bitmap result = edit.GetNewImage();
				Assert.Equal(0, result.GetPixel(9, 71).A);
				Assert.Equal(0, result.GetPixel(19, 0).A);
				Assert.Equal(255, result.GetPixel(20, 0).A);
				Assert.Equal(255, result.GetPixel(30, 0).A);

				// With tolerance 0, starting on grey 131 takes only columns 20 to 29.
				tolerance.Text = "0";
				Mouse(edit, "OnMouseDown", 25, 5);
				result = edit.GetNewImage();
				Assert.Equal(0, result.GetPixel(29, 71).A);
				Assert.Equal(255, result.GetPixel(30, 0).A);
			}
		}

		[Fact]
		public void UndoTakesBackOneStrokeOrFillAtATimeAndStopsAtTheOriginal()
		{
			Bitmap org = TwoColours(340, 72);
			using (ImageEdit edit = new ImageEdit(org))
			{
				Tool(edit, "PaintTransparentButton");
				Mouse(edit, "OnMouseDown", 200, 30);
				Mouse(edit, "OnMouseMove", 220, 30);
				Mouse(edit, "OnMouseUp", 220, 30);
				Tool(edit, "FloodfillButton");
				Mouse(edit, "OnMouseDown", 10, 10);

				// The first undo removes only the fill, the second removes the stroke, and the
				// third finds nothing left. The result still shows the original colours but is a
				// different object from org.
				Tool(edit, "UndoButton");
				Bitmap result = edit.GetNewImage();
				Assert.Equal(Red.ToArgb(), result.GetPixel(10, 10).ToArgb());
				Assert.Equal(0, result.GetPixel(200, 30).A);
				Assert.Equal(0, result.GetPixel(220, 30).A);

				Tool(edit, "UndoButton");
				result = edit.GetNewImage();
				Assert.Equal(Blue.ToArgb(), result.GetPixel(200, 30).ToArgb());
				Assert.Equal(Blue.ToArgb(), result.GetPixel(220, 30).ToArgb());

				Tool(edit, "UndoButton");
				result = edit.GetNewImage();
				Assert.Equal(Red.ToArgb(), result.GetPixel(10, 10).ToArgb());
				Assert.Equal(Blue.ToArgb(), result.GetPixel(200, 30).ToArgb());
				Assert.NotSame(org, result);
			}
		}
	}
}
