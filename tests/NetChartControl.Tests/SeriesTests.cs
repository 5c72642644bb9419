/*
 * Checks how NetChart holds its series. Each check fills the chart through its own API, either
 * AddSeries with a ready series or AddSeries with a name followed by GetSeries. The chart is then
 * rendered and the result compared with colour searches or a pixel-exact render of an equivalent
 * chart. GetSeriesNumber and out-of-range GetSeries are checked along the way.
 */
using System.Drawing;
using NetChartControl;
using Xunit;

namespace NetChartControl.Tests
{
	// Job: NetChart keeps its series: AddSeries, GetSeries, GetSeriesNumber, ClearSeries and UpdateChart.
	public class SeriesTests
	{
		[Fact]
		public void AddSeriesDrawsACopyOfTheSeriesGiven()
		{
			NetChartSeries given = Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Red, 40, 70);
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D, given);
			// Changing the given series after AddSeries must not reach the chart: the render still
			// shows the red bars with both values.
			given.SeriesColor = Color.Blue;
			given.Values.Clear();
			Bitmap image = Charts.Render(chart, "series-copy");

			Assert.Equal(1, chart.GetSeriesNumber());
			Assert.NotEmpty(Charts.Find(image, Charts.PlotArea(image), Charts.Red));
			Assert.Empty(Charts.Find(image, Charts.PlotArea(image), Charts.Blue));
		}

		[Fact]
		public void SeriesAddedByNameIsFilledThroughGetSeriesAndDrawnAfterUpdateChart()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D);
			chart.AddSeries("Sales");
			// With one series, both −1 and 1 are out of range and return null.
			Assert.Null(chart.GetSeries(-1));
			Assert.Null(chart.GetSeries(1));
			NetChartSeries sales = chart.GetSeries(0);
			sales.SeriesType = NetChartSeriesType.SeriesTypeBar;
			sales.SeriesColor = Color.Red;
			sales.Values.Add(10.0);
			sales.Values.Add(200.0);
			// UpdateChart runs after the series has been filled through GetSeries, before the
			// render.
			chart.UpdateChart();

			NetChartSeries expected = Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Red, 10, 200);
			expected.SeriesName = "Sales";
			Bitmap made = Charts.Render(Charts.Chart(NetChartGraphicsMode.GraphicsMode2D, expected), "series-expected");
			// The chart filled by name must match, pixel for pixel, one built from a ready series
			// named "Sales".
			Assert.Equal(0, Charts.Differences(made, Charts.Render(chart, "series-by-name")));
		}

		[Fact]
		public void ClearSeriesLeavesNoSeriesToDraw()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode3D,
				Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Red, 40, 70),
				Charts.Series(NetChartSeriesType.SeriesTypeLine, Color.Blue, 60, 20));
			chart.ClearSeries();
			Bitmap image = Charts.Render(chart, "series-cleared");

			Assert.Equal(0, chart.GetSeriesNumber());
			Assert.Empty(Charts.Find(image, Charts.PlotArea(image), Charts.Red));
			// The legend must lose both entries along with the bars.
			Assert.Empty(Charts.Find(image, Charts.LegendArea(image), Charts.Red));
			Assert.Empty(Charts.Find(image, Charts.LegendArea(image), Charts.Blue));
		}
	}
}
