using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SolriRo
{
	public static class Utils
	{
		/// <summary>Sizes a form from a "width,height" argument.</summary>
		public static void SetFormSize(Form form, string size)
		{
			string[] wh = size.Split(',', 'x');
			form.Size = new Size(int.Parse(wh[0]), int.Parse(wh[1]));
		}

		/// <summary>Centres a form on an "x,y" argument.</summary>
		public static void SetCenterLocation(Form form, string center)
		{
			string[] xy = center.Split(',');
			form.StartPosition = FormStartPosition.Manual;
			form.Location = new Point(int.Parse(xy[0]) - form.Width / 2, int.Parse(xy[1]) - form.Height / 2);
		}

		/// <summary>Gives a form the size kept under key and keeps it there again when the form closes.</summary>
		public static void RestoreSize(string key, Form form)
		{
			string size = Program.ModuleKey.GetValue(key) as string;
			if (!string.IsNullOrEmpty(size))
				SetFormSize(form, size);
			form.FormClosing += (s, e) => Program.ModuleKey.SetValue(key, form.Width + "," + form.Height);
		}

		/// <summary>Puts a form where it was kept under key and keeps its place again when the form closes.</summary>
		public static void RestorePosition(string key, Form form)
		{
			string location = Program.ModuleKey.GetValue(key) as string;
			if (!string.IsNullOrEmpty(location))
			{
				string[] xy = location.Split(',');
				form.StartPosition = FormStartPosition.Manual;
				form.Location = new Point(int.Parse(xy[0]), int.Parse(xy[1]));
			}
			form.FormClosing += (s, e) => Program.ModuleKey.SetValue(key, form.Left + "," + form.Top);
		}

		/// <summary>Opens a document that lies beside the program.</summary>
		public static void ShowPDF(string document)
		{
			string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, document);
			try
			{
				if (Environment.OSVersion.Platform == PlatformID.Unix)
					Process.Start("xdg-open", "\"" + path + "\"");
				else
					Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
			}
			catch (Exception ex)
			{
				MessageBox.Show("Cannot open " + path + "\n\n" + ex.Message, Program.SolriRo);
			}
		}

		/// <summary>Paints color over the area joined to start whose pixels differ from the start pixel by at most tolerance in each of A, R, G and B.</summary>
		public static void FloodFill(Bitmap bmp, Point start, Color color, int tolerance)
		{
			if (!new Rectangle(Point.Empty, bmp.Size).Contains(start))
				return;
			Color target = bmp.GetPixel(start.X, start.Y);
			bool[,] seen = new bool[bmp.Width, bmp.Height];
			Stack<Point> points = new Stack<Point>();
			points.Push(start);
			while (points.Count != 0)
			{
				Point p = points.Pop();
				if (p.X < 0 || p.Y < 0 || p.X >= bmp.Width || p.Y >= bmp.Height || seen[p.X, p.Y])
					continue;
				seen[p.X, p.Y] = true;
				Color c = bmp.GetPixel(p.X, p.Y);
				if (Math.Abs(c.A - target.A) > tolerance || Math.Abs(c.R - target.R) > tolerance
					|| Math.Abs(c.G - target.G) > tolerance || Math.Abs(c.B - target.B) > tolerance)
					continue;
				bmp.SetPixel(p.X, p.Y, color);
				points.Push(new Point(p.X + 1, p.Y));
				points.Push(new Point(p.X - 1, p.Y));
				points.Push(new Point(p.X, p.Y + 1));
				points.Push(new Point(p.X, p.Y - 1));
			}
		}
	}
}
