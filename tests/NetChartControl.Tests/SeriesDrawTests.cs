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
		public void PositiveValuesRiseAndNegativeValuesFallFromTheOrigin(NetChartGraphicsMode mode, NetChartSeriesType type)
		{
			NetChart chart = Charts.Chart(mode,
				Charts.Series(type, Color.Red, 60, -40),
				Charts.Series(type, Color.Blue, -50, 30));
			Bitmap image = Charts.Render(chart, "draw-" + mode + "-" + type);
			Rectangle plot = Charts.PlotArea(image);

			Rectangle[] red = FirstAndSecondBar(Charts.Find(image, plot, Charts.Red));
			Assert.True(red[0].Top < red[1].Top && red[0].Bottom < red[1].Bottom, "red: 60 above the origin, -40 below it");
			Rectangle[] blue = FirstAndSecondBar(Charts.Find(image, plot, Charts.Blue));
			Assert.True(blue[0].Top > blue[1].Top && blue[0].Bottom > blue[1].Bottom, "blue: -50 below the origin, 30 above it");
		}

		[Fact]
		public void PieOfThreeSeriesShowsEachColour()
		{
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

		// The columns of points at a quarter and at three quarters of their extent: through the first and the second bar.
		private static Rectangle[] FirstAndSecondBar(ArrayList points)
		{
			Rectangle all = Charts.Bounds(points, int.MinValue, int.MaxValue);
			int first = all.Left + all.Width / 4;
			int second = all.Left + 3 * all.Width / 4;
			return new Rectangle[] { Charts.Bounds(points, first, first + 1), Charts.Bounds(points, second, second + 1) };
		}
	}
}
