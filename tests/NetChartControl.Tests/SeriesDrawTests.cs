/*
 * Renders charts with series of each type in 2D and 3D and checks only relative geometry of the
 * coloured pixels in the plot area. Checked are which bar sits higher or lower, how stacked parts
 * meet, and how wide or high each colour reaches. The checks never use exact pixel positions.
 * FirstAndSecondBar reduces the points of one colour to a one-pixel-wide column through each of
 * two bars.
 */
using System.Collections;
using System.Drawing;
using NetChartControl;
using Xunit;

namespace NetChartControl.Tests
{
	// Job: NetChart draws every series through NetChartSeries.Draw, by graphics mode and series type.
	public class SeriesDrawTests
	{
		[Theory]
		[InlineData(NetChartGraphicsMode.GraphicsMode2D, NetChartSeriesType.SeriesTypeCylinder)]
		[InlineData(NetChartGraphicsMode.GraphicsMode3D, NetChartSeriesType.SeriesTypeBar)]
		[InlineData(NetChartGraphicsMode.GraphicsMode2D, NetChartSeriesType.SeriesTypeBar)]
		public void PositiveValuesRiseAndNegativeValuesFallFromTheOrigin(NetChartGraphicsMode mode, NetChartSeriesType type)
		{
			// Red goes 60 then −40 and blue −50 then 30, so each colour has one bar above and one
			// below the origin, in opposite order.
			NetChart chart = Charts.Chart(mode,
				Charts.Series(type, Color.Red, 60, -40),
				Charts.Series(type, Color.Blue, -50, 30));
			Bitmap image = Charts.Render(chart, "draw-" + mode + "-" + type);
			Rectangle plot = Charts.PlotArea(image);

			Rectangle[] red = FirstAndSecondBar(Charts.Find(image, plot, Charts.Red));
			// Above the origin means both the top and the bottom have smaller y.
			Assert.True(red[0].Top < red[1].Top && red[0].Bottom < red[1].Bottom, "red: 60 above the origin, -40 below it");
			Rectangle[] blue = FirstAndSecondBar(Charts.Find(image, plot, Charts.Blue));
			Assert.True(blue[0].Top > blue[1].Top && blue[0].Bottom > blue[1].Bottom, "blue: -50 below the origin, 30 above it");
		}

		[Fact]
		public void PieOfThreeSeriesShowsEachColour()
		{
			// Each pie series has one value, 30, 20 and 50, and all three colours must appear.
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(NetChartSeriesType.SeriesTypePie, Color.Red, 30),
				Charts.Series(NetChartSeriesType.SeriesTypePie, Color.Blue, 20),
				Charts.Series(NetChartSeriesType.SeriesTypePie, Color.Green, 50));
			Bitmap image = Charts.Render(chart, "draw-pie");
			Rectangle plot = Charts.PlotArea(image);

			Assert.NotEmpty(Charts.Find(image, plot, Charts.Red));
			Assert.NotEmpty(Charts.Find(image, plot, Charts.Blue));
			Assert.NotEmpty(Charts.Find(image, plot, Charts.Green));
		}

		[Fact]
		public void HiddenSeriesIsNotDrawnButStaysInTheLegend()
		{
			NetChartSeries hidden = Charts.Series(NetChartSeriesType.SeriesTypeCylinder, Color.Blue, 40, 70);
			hidden.Visible = false;
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(NetChartSeriesType.SeriesTypeCylinder, Color.Red, 50, 20), hidden);
			Bitmap image = Charts.Render(chart, "draw-hidden");

			Assert.NotEmpty(Charts.Find(image, Charts.PlotArea(image), Charts.Red));
			Assert.Empty(Charts.Find(image, Charts.PlotArea(image), Charts.Blue));
			Assert.NotEmpty(Charts.Find(image, Charts.LegendArea(image), Charts.Blue));
		}

		[Theory]
		[InlineData(NetChartGraphicsMode.GraphicsMode2D, NetChartSeriesType.SeriesTypeBar)]
		[InlineData(NetChartGraphicsMode.GraphicsMode2D, NetChartSeriesType.SeriesTypeCylinder)]
		[InlineData(NetChartGraphicsMode.GraphicsMode3D, NetChartSeriesType.SeriesTypeBar)]
		public void JoinedBarsStackOnOneAnother(NetChartGraphicsMode mode, NetChartSeriesType type)
		{
			NetChart chart = Charts.Chart(mode,
				Charts.Series(type, Color.Red, 60, -40),
				Charts.Series(type, Color.Blue, 30, -20));
			// SeriesJoinGroup stacks the series. For the positive value red sits at the base and
			// blue directly above it; for the negative value blue hangs directly below red.
			chart.SeriesJoin = NetChartSeriesJoin.SeriesJoinGroup;
			Bitmap image = Charts.Render(chart, "draw-joined-" + mode + "-" + type);
			Rectangle plot = Charts.PlotArea(image);

			Rectangle[] red = FirstAndSecondBar(Charts.Find(image, plot, Charts.Red));
			Rectangle[] blue = FirstAndSecondBar(Charts.Find(image, plot, Charts.Blue));
			// Red's top lies 0 to 4 px below blue's bottom, which allows for an outline or
			// rounding where the parts meet.
			Assert.InRange(red[0].Top - blue[0].Bottom, 0, 4);
			Assert.InRange(blue[1].Top - red[1].Bottom, 0, 4);
			Assert.True(red[0].Bottom < red[1].Top, "60 above the origin, -40 below it");
		}

		[Theory]
		[InlineData(NetChartGraphicsMode.GraphicsMode2D, NetChartShadingMode.ShadingMode0)]
		[InlineData(NetChartGraphicsMode.GraphicsMode2D, NetChartShadingMode.ShadingMode1)]
		[InlineData(NetChartGraphicsMode.GraphicsMode3D, NetChartShadingMode.ShadingMode1)]
		public void BubbleSeriesShowsItsColourAtEachValuesPoint(NetChartGraphicsMode mode, NetChartShadingMode shading)
		{
			NetChart chart = Charts.Chart(mode, Charts.Series(NetChartSeriesType.SeriesTypeBubble, Color.Red, 20, 80, 50));
			// Workdays gives five segments for the three values.
			chart.AxisType = NetChartAxisType.AxisTypeWorkdays;
			chart.ShadingMode = shading;
			Bitmap image = Charts.Render(chart, "draw-bubble-" + mode + "-" + shading);

			// three bubbles from left to right, the one of 80 highest and the one of 20 lowest
			ArrayList red = Charts.Find(image, Charts.PlotArea(image), Charts.Red);
			Rectangle all = Charts.Bounds(red, int.MinValue, int.MaxValue);
			// The thirds split the red's extent: a width of 300 gives slices of 100 px.
			int third = all.Width / 3;
			Rectangle first = Charts.Bounds(red, all.Left, all.Left + third);
			Rectangle second = Charts.Bounds(red, all.Left + third, all.Right - third);
			Rectangle last = Charts.Bounds(red, all.Right - third, all.Right);
			// The bubble of 80 must be wholly above the one of 50, and that one wholly above the
			// one of 20.
			Assert.True(second.Bottom < last.Top && last.Bottom < first.Top, "bubbles at 20, 80, 50");
		}

		[Fact]
		public void ConeOfThreeSeriesIn3DStacksTheirColours()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode3D,
				Charts.Series(NetChartSeriesType.SeriesTypeCone, Color.Red, 50),
				Charts.Series(NetChartSeriesType.SeriesTypeCone, Color.Blue, 30),
				Charts.Series(NetChartSeriesType.SeriesTypeCone, Color.Green, 20));
			// Labels are off so that no label text enters the colour bounds.
			chart.ShowLabels = false;
			Bitmap image = Charts.Render(chart, "draw-3d-cone");
			Rectangle plot = Charts.PlotArea(image);

			Rectangle red = Charts.Bounds(Charts.Find(image, plot, Charts.Red), int.MinValue, int.MaxValue);
			Rectangle blue = Charts.Bounds(Charts.Find(image, plot, Charts.Blue), int.MinValue, int.MaxValue);
			Rectangle green = Charts.Bounds(Charts.Find(image, plot, Charts.Green), int.MinValue, int.MaxValue);
			// The first series forms the base of the cone, so red must be lowest and widest and
			// green highest and narrowest.
			Assert.True(red.Top > blue.Top && blue.Top > green.Top, "red at the bottom, green at the tip");
			Assert.True(red.Width > blue.Width && blue.Width > green.Width, "narrower towards the tip");
		}

		[Theory]
		[InlineData(NetChartSeriesType.SeriesTypeCone)]
		[InlineData(NetChartSeriesType.SeriesTypePyramid)]
		public void ShadedConeOrPyramidIn2DDrawsAroundASliceTooThinToShow(NetChartSeriesType type)
		{
			// Blue has 0.5 between two values of 100, a slice too thin to show. The check only
			// needs green to be drawn above red, past that thin slice.
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(type, Color.Red, 100),
				Charts.Series(type, Color.Blue, 0.5),
				Charts.Series(type, Color.Green, 100));
			chart.ShadingMode = NetChartShadingMode.ShadingMode1;
			Bitmap image = Charts.Render(chart, "draw-thin-" + type);
			Rectangle plot = Charts.PlotArea(image);

			Rectangle red = Charts.Bounds(Charts.Find(image, plot, Charts.Red), int.MinValue, int.MaxValue);
			Rectangle green = Charts.Bounds(Charts.Find(image, plot, Charts.Green), int.MinValue, int.MaxValue);
			Assert.True(red.Top > green.Top, "red at the bottom, green at the tip");
		}

		[Fact]
		public void BubbleLineAndBarSeriesIn3DAreAllDrawn()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode3D,
				Charts.Series(NetChartSeriesType.SeriesTypeBubble, Color.Red, 70, -30, 50),
				Charts.Series(NetChartSeriesType.SeriesTypeLine, Color.Blue, 40, 60, -20),
				Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Green, 30, 20, 80));
			Bitmap image = Charts.Render(chart, "draw-3d-mixed");
			Rectangle plot = Charts.PlotArea(image);

			Assert.NotEmpty(Charts.Find(image, plot, Charts.Red));
			Assert.NotEmpty(Charts.Find(image, plot, Charts.Blue));
			Assert.NotEmpty(Charts.Find(image, plot, Charts.Green));
		}

		// The columns of points at a quarter and at three quarters of their extent: through the first and the second bar.
		private static Rectangle[] FirstAndSecondBar(ArrayList points)
		{
			Rectangle all = Charts.Bounds(points, int.MinValue, int.MaxValue);
			// Columns at a quarter and three quarters of the extent: red spanning x 100..300 gives
			// columns 150 and 250. Bounds over [x, x+1) gives each column's vertical span.
			int first = all.Left + all.Width / 4;
			int second = all.Left + 3 * all.Width / 4;
			return new Rectangle[] { Charts.Bounds(points, first, first + 1), Charts.Bounds(points, second, second + 1) };
		}
	}
}
