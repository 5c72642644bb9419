/*
 * Finds where the axis places values by collecting the red pixels of cylinder series inside the
 * plot area. It then compares the bounding boxes of slices of their x range. CountBars scans one
 * row across the red to count the segments drawn, and that count is checked against each axis type
 * and a custom label list.
 */
using System.Collections;
using System.Drawing;
using NetChartControl;
using Xunit;

namespace NetChartControl.Tests
{
	// Job: NetChartAxis lays the plot out and draws the 2D and 3D axes for the axis type's segments.
	public class AxisLayoutTests
	{
		[Theory]
		[InlineData(NetChartGraphicsMode.GraphicsMode2D)]
		[InlineData(NetChartGraphicsMode.GraphicsMode3D)]
		public void MonthsAxisDrawsTheTwelfthValueAtTheRightEnd(NetChartGraphicsMode mode)
		{
			// The twelfth value is ten times each of the others, so its bar alone should reach the
			// top of all the red.
			NetChart chart = Charts.Chart(mode,
				Charts.Series(NetChartSeriesType.SeriesTypeCylinder, Color.Red, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 100));
			chart.AxisType = NetChartAxisType.AxisTypeMonths;
			Bitmap image = Charts.Render(chart, "axis-months-" + mode);

			ArrayList red = Charts.Find(image, Charts.PlotArea(image), Charts.Red);
			Rectangle all = Charts.Bounds(red, int.MinValue, int.MaxValue);
			// The width is cut into twelfths: red spanning x 10..490 (width 480) gives 40 px
			// slices, with the first at [10,50) and the twelfth at [450,490).
			Rectangle first = Charts.Bounds(red, all.Left, all.Left + all.Width / 12);
			Rectangle twelfth = Charts.Bounds(red, all.Right - all.Width / 12, all.Right);
			Assert.Equal(all.Top, twelfth.Top);
			Assert.True(twelfth.Top < first.Top - 50, "100 stands far above 10");
		}

		[Theory]
		[InlineData(NetChartGraphicsMode.GraphicsMode2D)]
		[InlineData(NetChartGraphicsMode.GraphicsMode3D)]
		public void NegativeValuesHangBelowTheOriginInsideTheImage(NetChartGraphicsMode mode)
		{
			NetChart chart = Charts.Chart(mode,
				Charts.Series(NetChartSeriesType.SeriesTypeCylinder, Color.Red, -10, -30, -50));
			Bitmap image = Charts.Render(chart, "axis-negative-" + mode);

			ArrayList red = Charts.Find(image, Charts.PlotArea(image), Charts.Red);
			Rectangle all = Charts.Bounds(red, int.MinValue, int.MaxValue);
			Rectangle first = Charts.Bounds(red, all.Left, all.Left + all.Width / 4);
			Rectangle last = Charts.Bounds(red, all.Right - all.Width / 4, all.Right);
			Assert.InRange(last.Top - first.Top, -3, 3);
			Assert.True(last.Bottom > first.Bottom + 20, "-50 reaches further down than -10");
			// The lowest bar must end more than 10 px above the image edge, so the scale leaves
			// room for −50.
			Assert.True(last.Bottom < image.Height - 10, "inside the image");
		}

		[Fact]
		public void AxisTypeSetsTheNumberOfSegmentsDrawn()
		{
			// Twenty-four values of 50 give every axis type, up to 24 segments, a value for each
			// segment. CountBars then sees the segment count, not the value count; with 24 values,
			// Weekdays must show 7 bars.
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(NetChartSeriesType.SeriesTypeCylinder, Color.Red, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50,
					50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50, 50));
			NetChartAxisType[] types = { NetChartAxisType.AxisTypeWeekdays, NetChartAxisType.AxisTypeMonths, NetChartAxisType.AxisTypeWorkdays,
				NetChartAxisType.AxisType12Hours, NetChartAxisType.AxisType24Hours };
			int[] segments = { 7, 12, 5, 12, 24 };
			for(int i = 0; i < types.Length; i++)
			{
				chart.AxisType = types[i];
				Bitmap image = Charts.Render(chart, "axis-type-" + types[i]);
				Assert.Equal(segments[i], CountBars(image, Charts.Find(image, Charts.PlotArea(image), Charts.Red)));
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void CustomAxisHasOneSegmentPerLabelAfterUpdateChart(bool labelsBeforeAxisType)
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(NetChartSeriesType.SeriesTypeCylinder, Color.Red, 50, 50, 50, 50, 50, 50, 50, 50));
			// The same ArrayList is checked after the chart has used it, to see that its order is
			// left as given.
			ArrayList labels = new ArrayList(new string[] { "North", "East", "South" });
			if(labelsBeforeAxisType)
				chart.SetAxisLabels(labels);
			chart.AxisType = NetChartAxisType.AxisTypeCustom;
			if(!labelsBeforeAxisType)
				chart.SetAxisLabels(labels);
			// Eight values but three labels; after UpdateChart the custom axis must show three
			// bars, whether the labels were set before or after AxisType.
			chart.UpdateChart();
			Bitmap image = Charts.Render(chart, "axis-custom-" + labelsBeforeAxisType);

			Assert.Equal(3, CountBars(image, Charts.Find(image, Charts.PlotArea(image), Charts.Red)));
			Assert.Equal(new object[] { "North", "East", "South" }, labels.ToArray());
		}

		// Runs of red along the row through the middle of the bars.
		private static int CountBars(Bitmap image, ArrayList red)
		{
			Rectangle all = Charts.Bounds(red, int.MinValue, int.MaxValue);
			// All values are 50, so every bar crosses the row halfway between the top and the
			// bottom of the red.
			int y = (all.Top + all.Bottom) / 2;
			int bars = 0;
			bool inBar = false;
			for(int x = all.Left; x < all.Right; x++)
			{
				bool isRed = Charts.Red(image.GetPixel(x, y));
				// A bar is counted at each change from non-red to red along the row, so the
				// pattern RRR..RRR..RRR gives 3.
				if(isRed && !inBar)
					bars++;
				inBar = isRed;
			}
			return bars;
		}
	}
}
