/*
 * Builds a chart with most settings away from their defaults, writes them with SaveXML and reads
 * them into a fresh NetChart with LoadXML. The two renders must be identical pixel for pixel.
 * Further checks cover labels that are not strings, a write that fails part-way and must release
 * the file, and loading a missing file.
 */
using System.Collections;
using System.Drawing;
using System.IO;
using NetChartControl;
using Xunit;

namespace NetChartControl.Tests
{
	// Job: NetChart.SaveXML writes the chart's settings, axis and series to a file; LoadXML reads them back.
	public class SettingsFileTests
	{
		[Theory]
		[InlineData(NetChartBackgroundMode.BackgroundModeGradient, NetChartColorMode.ColorModeRGB)]
		[InlineData(NetChartBackgroundMode.BackgroundModeImage, NetChartColorMode.ColorModeSepia)]
		public void LoadXmlIntoANewChartDrawsTheSavedChart(NetChartBackgroundMode mode, NetChartColorMode colorMode)
		{
			// The hidden series has to come back hidden, or its green line would change the loaded
			// render.
			NetChartSeries hidden = Charts.Series(NetChartSeriesType.SeriesTypeLine, Color.Green, 50, 10, 30);
			hidden.Visible = false;
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode3D,
				Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Red, 40.5, -30, 80),
				Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Blue, 20, -10, 15.25),
				Charts.Series(NetChartSeriesType.SeriesTypeBubble, Color.Orange, 70, 60, -20),
				hidden);
			chart.TitleText = "Sales";
			chart.SubtitleText = "2006";
			chart.TitleColor = Color.Navy;
			chart.SubtitleColor = Color.Purple;
			chart.FirstBgColor = Color.White;
			chart.SecondBgColor = Color.Gold;
			chart.GradientAngle = 90;
			chart.TransparentColor = Color.Black;
			chart.BackgroundBitmap = Charts.OrangeImage();
			chart.BackgroundMode = mode;
			chart.ColorMode = colorMode;
			chart.SeriesJoin = NetChartSeriesJoin.SeriesJoinGroup;
			chart.ShadingMode = NetChartShadingMode.ShadingMode1;
			chart.ShowLabels = false;
			chart.AxisType = NetChartAxisType.AxisTypeCustom;
			chart.SetAxisLabels(new ArrayList(new string[] { "North", "East", "South" }));
			chart.AxisColor = Color.Teal;
			chart.UpdateChart();
			Bitmap saved = Charts.Render(chart, "settings-saved-" + mode);
			string file = Path.Combine(Charts.OutputFolder, "settings-" + mode + ".xml");
			chart.SaveXML(file);

			// The chart is created without Charts.Chart, yet Differences first asserts equal
			// sizes, so the loaded chart must also end up 600×400.
			NetChart loaded = new NetChart();
			loaded.LoadXML(file);
			Assert.Equal(0, Charts.Differences(saved, Charts.Render(loaded, "settings-loaded-" + mode)));
			Assert.Equal(NetChartAxisType.AxisTypeCustom, loaded.AxisType);
		}

		[Fact]
		public void SaveXmlWritesLabelsThatAreNotStrings()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Red, 40, 70, 55));
			chart.AxisType = NetChartAxisType.AxisTypeCustom;
			// The labels are boxed ints, not strings, and must still be written and read back into
			// the same render.
			chart.SetAxisLabels(new ArrayList(new int[] { 2004, 2005, 2006 }));
			chart.UpdateChart();
			string file = Path.Combine(Charts.OutputFolder, "settings-years.xml");
			chart.SaveXML(file);

			NetChart loaded = new NetChart();
			loaded.LoadXML(file);
			Assert.Equal(0, Charts.Differences(Charts.Render(chart, "settings-years-saved"), Charts.Render(loaded, "settings-years-loaded")));
		}

		[Fact]
		public void SaveXmlThatFailsToWriteLetsGoOfTheFile()
		{
			NetChart chart = new NetChart();
			string file = Path.Combine(Charts.OutputFolder, "settings-failed.xml");
			Directory.CreateDirectory(Charts.OutputFolder);
			// Half of a surrogate pair: the XML writer refuses the title part-way through the file.
			chart.TitleText = "Sales \uD83D";
			// The half surrogate pair in the title must make SaveXML throw an ArgumentException.
			Assert.Throws<System.ArgumentException>(() => chart.SaveXML(file));

			chart.TitleText = "Sales";
			// Saving again to the same path must succeed, which requires the failed attempt to
			// have let go of the file.
			chart.SaveXML(file);
			NetChart loaded = new NetChart();
			loaded.LoadXML(file);
			Assert.Equal("Sales", loaded.TitleText);
		}

		[Fact]
		public void LoadXmlOfAMissingFileChangesNothing()
		{
			NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode2D,
				Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Red, 40, 70));
			chart.ShowLabels = false;
			Bitmap before = Charts.Render(chart, "settings-before");
			// Loading a file that does not exist must not throw and must leave the render
			// unchanged.
			chart.LoadXML(Path.Combine(Charts.OutputFolder, "missing.xml"));

			Assert.Equal(0, Charts.Differences(before, Charts.Render(chart, "settings-after")));
		}
	}
}
