/*
 * Saves a two-colour chart in four image formats and reopens each file. Each file must be in the
 * requested format, judged by its content, and at the chart's 600×400 size. The GIF is also
 * checked for an 8-bit indexed palette that still holds red and blue.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using NetChartControl;
using Xunit;

namespace NetChartControl.Tests
{
	// Job: NetChart.Save writes the chart as an image file; GIFs go through the octree quantizer.
	public class SaveTests
	{
		private static NetChart RedAndBlueChart()
		{
			return Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(NetChartSeriesType.SeriesTypeCylinder, Color.Red, 40, 80, 60),
				Charts.Series(NetChartSeriesType.SeriesTypeCylinder, Color.Blue, 70, 30, 50));
		}

		[Fact]
		public void SaveWritesEachFormatAtTheChartsSize()
		{
			NetChart chart = RedAndBlueChart();
			ImageFormat[] formats = { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif };
			foreach(ImageFormat format in formats)
			{
				// The extension comes from the format name, as in "save.png", but the format check
				// reads RawFormat from the file's content, not its name.
				string path = Charts.Save(chart, "save." + format.ToString().ToLower(), format);
				using(Image image = Image.FromFile(path))
				{
					Assert.Equal(format.Guid, image.RawFormat.Guid);
					Assert.Equal(new Size(600, 400), image.Size);
				}
			}
		}

		[Fact]
		public void GifIsIndexedWithAtMost255ColoursAndKeepsTheSeriesColours()
		{
			string path = Charts.Save(RedAndBlueChart(), "save-colours.gif", ImageFormat.Gif);
			using(Bitmap gif = new Bitmap(path))
			{
				Assert.Equal(PixelFormat.Format8bppIndexed, gif.PixelFormat);
				ArrayList colours = new ArrayList();
				// Duplicate palette entries are counted once, by ARGB value.
				foreach(Color c in gif.Palette.Entries)
					if(!colours.Contains(c.ToArgb()))
						colours.Add(c.ToArgb());
				// Between 2 and 255 distinct entries must remain after quantizing.
				Assert.InRange(colours.Count, 2, 255);
				// The series colours must still pass the loose red and blue predicates after
				// quantizing.
				Assert.NotEmpty(Charts.Find(gif, Charts.PlotArea(gif), Charts.Red));
				Assert.NotEmpty(Charts.Find(gif, Charts.PlotArea(gif), Charts.Blue));
			}
		}
	}
}
