/*
 * Builds charts the way a caller would, saves them through NetChart.Save into one temp folder, and
 * reloads the images as Bitmaps. It also searches pixels with colour predicates. The region
 * helpers assume the layout used throughout: the title in the top 15%, the legend in the right
 * 20%, and a 5 px frame. Bounds turns matched points into rectangles for the position checks.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using NetChartControl;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NetChartControl.Tests
{
	// Builds charts as a caller does and reads the saved images back.
	internal static class Charts
	{
		public static readonly string OutputFolder = Path.Combine(Path.GetTempPath(), "netchart-tests");

		public static NetChart Chart(NetChartGraphicsMode mode, params NetChartSeries[] series)
		{
			NetChart chart = new NetChart();
			chart.Width = 600;
			chart.Height = 400;
			chart.GraphicsMode = mode;
			foreach(NetChartSeries s in series)
				chart.AddSeries(s);
			return chart;
		}

		public static NetChartSeries Series(NetChartSeriesType type, Color color, params double[] values)
		{
			NetChartSeries s = new NetChartSeries();
			s.SeriesType = type;
			s.SeriesColor = color;
			// The series name comes from the colour, for example "Red", so each legend entry has
			// its own text.
			s.SeriesName = color.Name;
			foreach(double v in values)
				s.Values.Add(v);
			return s;
		}

		public static string Save(NetChart chart, string name, ImageFormat format)
		{
			// CreateDirectory does nothing if the folder already exists, so calling it on every
			// save is harmless.
			Directory.CreateDirectory(OutputFolder);
			string path = Path.Combine(OutputFolder, name);
			chart.Save(path, format);
			return path;
		}

		public static Bitmap Render(NetChart chart, string name)
		{
			string path = Save(chart, name + ".png", ImageFormat.Png);
			// A Bitmap loaded from a path keeps its file locked under GDI+. Copying it and
			// disposing the loaded one releases the file, so a later render with the same name can
			// overwrite it.
			using(Bitmap saved = new Bitmap(path))
				return new Bitmap(saved);
		}

		// A file of one orange colour, for BackgroundModeImage.
		public static string OrangeImage()
		{
			string path = Path.Combine(OutputFolder, "orange.png");
			Directory.CreateDirectory(OutputFolder);
			using(Bitmap image = new Bitmap(40, 30))
			{
				using(Graphics g = Graphics.FromImage(image))
					g.Clear(Color.FromArgb(255, 128, 0));
				image.Save(path, ImageFormat.Png);
			}
			return path;
		}

		// The part of the chart left of the legend and under the title, inside the brown frame.
		public static Rectangle PlotArea(Bitmap image)
		{
			// On 600×400 the plot area is (5,60) to (480,395).
			return Rectangle.FromLTRB(Frame, (int)(image.Height * 0.15), (int)(image.Width * 0.8), image.Height - Frame);
		}

		public static Rectangle LegendArea(Bitmap image)
		{
			// On 600×400 the legend area is (480,5) to (595,395).
			return Rectangle.FromLTRB((int)(image.Width * 0.8), Frame, image.Width - Frame, image.Height - Frame);
		}

		private const int Frame = 5;

		public static bool Red(Color c)
		{
			// The thresholds are loose so that shaded and anti-aliased tones still count;
			// (200,40,40) is red.
			return c.R > 150 && c.G < 100 && c.B < 100;
		}

		public static bool Blue(Color c)
		{
			return c.B > 150 && c.R < 100 && c.G < 100;
		}

		public static bool Green(Color c)
		{
			// The bar for G is only 100 because Color.Green is (0,128,0).
			return c.G > 100 && c.R < 80 && c.B < 80;
		}

		// Points of the area whose colour matches.
		public static ArrayList Find(Bitmap image, Rectangle area, Predicate<Color> match)
		{
			ArrayList found = new ArrayList();
			for(int y = area.Top; y < area.Bottom; y++)
				for(int x = area.Left; x < area.Right; x++)
					if(match(image.GetPixel(x, y)))
						found.Add(new Point(x, y));
			return found;
		}

		// The number of pixels in which two images of the same size differ.
		public static int Differences(Bitmap a, Bitmap b)
		{
			// Comparing sizes first keeps GetPixel on b inside its bounds and turns a size change
			// into its own failure.
			Assert.Equal(a.Size, b.Size);
			int count = 0;
			for(int y = 0; y < a.Height; y++)
				for(int x = 0; x < a.Width; x++)
					if(a.GetPixel(x, y).ToArgb() != b.GetPixel(x, y).ToArgb())
						count++;
			return count;
		}

		// The bounds of the matching points whose x lies in [fromX, toX).
		public static Rectangle Bounds(ArrayList points, int fromX, int toX)
		{
			// The sentinels stay in place if no point falls in [fromX, toX), and the assert then
			// reports that range.
			int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
			foreach(Point p in points)
			{
				if(p.X < fromX || p.X >= toX)
					continue;
				left = Math.Min(left, p.X);
				top = Math.Min(top, p.Y);
				right = Math.Max(right, p.X);
				bottom = Math.Max(bottom, p.Y);
			}
			Assert.True(left != int.MaxValue, "no matching pixel between x " + fromX + " and " + toX);
			// FromLTRB treats right and bottom as exclusive, so a single point at (10,20) gives a
			// 1×1 rectangle at (10,20).
			return Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
		}
	}
}
