/*
 * Builds 600×400 charts through the shared Charts helpers, changes one appearance setting at a
 * time, renders each to PNG and reads the result back as pixels. A check either compares one pixel
 * against an expected colour within a tolerance, or counts the pixels that match a colour
 * predicate in one region. The title and legend checks render the same chart twice, once with
 * narrow text and once with wide text, and then compare the two counts. That comparison needs no
 * knowledge of fonts or sizes, only that wider text covers more pixels.
 */
using System;
using System.Drawing;
using System.IO;
using NetChartControl;
using Xunit;

namespace NetChartControl.Tests
{
	// Job: NetChart's appearance: background mode and image, colour mode, title, legend, labels and axis colour.
	public class AppearanceTests
	{
		[Theory]
		[InlineData(NetChartBackgroundMode.BackgroundModeDefault, NetChartColorMode.ColorModeRGB, 255, 255, 255)]
		[InlineData(NetChartBackgroundMode.BackgroundModeGradient, NetChartColorMode.ColorModeRGB, 214, 235, 227)]
		[InlineData(NetChartBackgroundMode.BackgroundModeImage, NetChartColorMode.ColorModeRGB, 255, 128, 0)]
		[InlineData(NetChartBackgroundMode.BackgroundModeImage, NetChartColorMode.ColorModeBW, 127, 127, 127)]
		[InlineData(NetChartBackgroundMode.BackgroundModeImage, NetChartColorMode.ColorModeSepia, 177, 152, 127)]
		public void BackgroundIsWhiteTheGradientOrTheImageInTheColourMode(NetChartBackgroundMode mode, NetChartColorMode colorMode, int r, int g, int b)
		{
			// The orange image is set in every row, including Default and Gradient, so only
			// BackgroundMode decides whether it shows. The tolerance of 20 per channel lets a
			// reading of (140,120,110) pass against the grey (127,127,127).
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D);
			chart.BackgroundBitmap = Charts.OrangeImage();
			chart.BackgroundMode = mode;
			chart.ColorMode = colorMode;
			// above the legend, where only the faint "DEMO" watermark lies over the background
			Color c = Charts.Render(chart, "background-" + mode + "-" + colorMode).GetPixel(540, 40);

			// white, about halfway from LightBlue to LightYellow, orange, its grey, its sepia
			Assert.True(Math.Abs(c.R - r) <= 20 && Math.Abs(c.G - g) <= 20 && Math.Abs(c.B - b) <= 20, c.ToString());
		}

		[Fact]
		public void BackgroundImageOfAMissingFileAfterAnImageLeavesTheBackgroundWhite()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D);
			chart.BackgroundBitmap = Charts.OrangeImage();
			// This assignment replaces the orange image with a path that no code here ever writes,
			// so the earlier image must not survive it.
			chart.BackgroundBitmap = Path.Combine(Charts.OutputFolder, "missing.png");
			chart.BackgroundMode = NetChartBackgroundMode.BackgroundModeImage;
			Color c = Charts.Render(chart, "background-missing").GetPixel(540, 40);

			// More than 235 on every channel means white, with room left for the faint watermark
			// tint.
			Assert.True(c.R > 235 && c.G > 235 && c.B > 235, c.ToString());
		}

		[Theory]
		[InlineData(NetChartGraphicsMode.GraphicsMode2D, NetChartColorMode.ColorModeBW)]
		[InlineData(NetChartGraphicsMode.GraphicsMode3D, NetChartColorMode.ColorModeSepia)]
		public void ColourModeDrawsAllInsideTheBrownFrameInGreysOrSepia(NetChartGraphicsMode mode, NetChartColorMode colorMode)
		{
			// Each series has both signs and a different type, so bars and a line above and below
			// the origin all carry red or blue that the colour mode has to convert.
			NetChart chart = Charts.Chart(mode,
				Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Red, 40, -30, 80),
				Charts.Series(NetChartSeriesType.SeriesTypeLine, Color.Blue, 60, 20, -10));
			chart.ColorMode = colorMode;
			Bitmap image = Charts.Render(chart, "colour-" + colorMode);

			Predicate<Color> inTone = Grey;
			if(colorMode == NetChartColorMode.ColorModeSepia)
				inTone = Sepia;
			// With the 7 px inset, the 5 px brown frame is left out of the tone check. The frame
			// is the one colour exempt from the mode, and it is checked separately at (300,1).
			Rectangle inside = Rectangle.Inflate(new Rectangle(Point.Empty, image.Size), -7, -7);
			// Negating the tone predicate makes Find return every pixel that is out of tone, so an
			// empty result means the whole inside is in tone.
			Assert.Empty(Charts.Find(image, inside, delegate(Color c) { return !inTone(c); }));
			Assert.Equal(Color.Brown.ToArgb(), image.GetPixel(300, 1).ToArgb());
		}

		private static bool Grey(Color c)
		{
			// A spread of up to 2 between channels is allowed for rounding: (128,127,126) counts
			// as grey, (130,127,127) does not.
			return Math.Abs(c.R - c.G) <= 2 && Math.Abs(c.G - c.B) <= 2;
		}

		// Sepia tones are (g + 50, g + 25, g), up to 255; greys and their blends with them lie between.
		private static bool Sepia(Color c)
		{
			// The sepia of 127 is (177,152,127), which gives R−G = 25 and G−B = 25, both inside
			// −2..27; a pure grey gives 0 and 0.
			return c.R - c.G >= -2 && c.R - c.G <= 27 && c.G - c.B >= -2 && c.G - c.B <= 27;
		}

		[Fact]
		public void TitleShowsTitleTextOnlyUnderShowTitle()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D);
			chart.TitleText = "I";
			// Comparing "I" with "WWWWWW" instead of expecting a fixed pixel count keeps the check
			// independent of the title font.
			int narrow = TitlePixels(chart, "title-narrow");
			chart.TitleText = "WWWWWW";
			int wide = TitlePixels(chart, "title-wide");
			// The text is still "WWWWWW" when the title is hidden, so a count of zero can only
			// come from ShowTitle.
			chart.ShowTitle = false;

			Assert.True(0 < narrow && narrow < wide, narrow + " " + wide);
			Assert.Equal(0, TitlePixels(chart, "title-hidden"));
		}

		// Pixels of the red title colour in the top left, inside the frame.
		private static int TitlePixels(NetChart chart, string name)
		{
			Bitmap image = Charts.Render(chart, name);
			// On 600×400 this region runs from (7,7) to (480,60). The predicate takes only pixels
			// whose red exceeds both green and blue by more than 80.
			Rectangle top = Rectangle.FromLTRB(7, 7, image.Width * 8 / 10, image.Height * 15 / 100);
			return Charts.Find(image, top, delegate(Color c) { return c.R > c.G + 80 && c.R > c.B + 80; }).Count;
		}

		[Fact]
		public void LegendShowsTheSeriesNamesOnlyUnderShowLegend()
		{
			// The series is hidden so that its blue never reaches the plot; its legend entry still
			// shows blue, which is what the hidden-legend render is checked against.
			NetChartSeries hidden = Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Blue, 40, 70);
			hidden.Visible = false;
			hidden.SeriesName = "I";
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D, hidden);
			int narrow = LegendText(chart, "legend-narrow");
			// The rename goes through GetSeries(0) because the chart holds its own copy of each
			// added series, as SeriesTests shows, so renaming hidden would not reach the render.
			chart.GetSeries(0).SeriesName = "WWWW";
			int wide = LegendText(chart, "legend-wide");
			chart.ShowLegend = false;
			Bitmap image = Charts.Render(chart, "legend-hidden");

			Assert.True(0 < narrow && narrow < wide, narrow + " " + wide);
			// The whole image is searched because, with the series hidden, any blue at all could
			// only come from a legend entry.
			Assert.Empty(Charts.Find(image, new Rectangle(Point.Empty, image.Size), Charts.Blue));
		}

		// Pixels of the legend's green text, which fades from the axis colour.
		private static int LegendText(NetChart chart, string name)
		{
			Bitmap image = Charts.Render(chart, name);
			// Finding blue first confirms the entry was drawn before its text is counted. Green
			// here means G exceeds both R and B by more than 40.
			Assert.NotEmpty(Charts.Find(image, Charts.LegendArea(image), Charts.Blue));
			return Charts.Find(image, Charts.LegendArea(image), delegate(Color c) { return c.G > c.R + 40 && c.G > c.B + 40; }).Count;
		}

		[Fact]
		public void AxisIsDrawnInAxisColorWithItsLabelsOnlyUnderShowLabels()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D);
			// With AxisColor set to blue, the blue pixels in the plot come from the axis and,
			// under ShowLabels, its label text. The green check confirms that no part of the axis
			// there takes a green colour in place of AxisColor.
			chart.AxisColor = Color.Blue;
			Bitmap labelled = Charts.Render(chart, "axis-colour-labelled");
			chart.ShowLabels = false;
			Bitmap bare = Charts.Render(chart, "axis-colour-bare");
			Rectangle plot = Charts.PlotArea(labelled);

			Assert.Empty(Charts.Find(labelled, plot, Charts.Green));
			int withLabels = Charts.Find(labelled, plot, Charts.Blue).Count;
			int without = Charts.Find(bare, plot, Charts.Blue).Count;
			// Labels must more than double the blue count: 300 blue pixels without labels need
			// over 600 with them.
			Assert.True(0 < without && 2 * without < withLabels, without + " " + withLabels);
		}
	}
}
