/*
 * Places a 3D chart in a 600×400 form, docked to fill it, and captures the control with
 * DrawToBitmap. It renders the same chart with Save. The captured image must contain red title
 * pixels and a blue legend entry, and its blue bars in the plot must have exactly the same bounds
 * as those in the saved image.
 */
using System.Drawing;
using System.Windows.Forms;
using NetChartControl;
using Xunit;

namespace NetChartControl.Tests
{
	// Job: NetChart in a window paints itself through its Paint event, as the example program shows it.
	public class PaintTests
	{
		[Fact]
		public void ChartOnAFormPaintsTitleAndSeriesAsSaveDoes()
		{
			using(Form form = new Form())
			{
				form.ClientSize = new Size(600, 400);
				NetChart chart = Charts.Chart(NetChartGraphicsMode.GraphicsMode3D,
					Charts.Series(NetChartSeriesType.SeriesTypeBar, Color.Blue, 40, 80, 60));
				chart.Dock = DockStyle.Fill;
				chart.TitleText = "Painted";
				form.Controls.Add(chart);
				// CreateControl creates the handles, so DrawToBitmap can paint the control without
				// the form being shown.
				form.CreateControl();

				// Docking sizes the chart to the form's 600×400 client area, the same size that
				// Save produces.
				using(Bitmap painted = new Bitmap(chart.Width, chart.Height))
				using(Bitmap saved = Charts.Render(chart, "paint-saved"))
				{
					chart.DrawToBitmap(painted, chart.ClientRectangle);
					painted.Save(System.IO.Path.Combine(Charts.OutputFolder, "paint-window.png"));

					Rectangle title = Rectangle.FromLTRB(5, 5, painted.Width / 2, (int)(painted.Height * 0.15));
					Assert.NotEmpty(Charts.Find(painted, title, delegate(Color c) { return c.R > c.G + 80 && c.R > c.B + 80; }));
					Assert.NotEmpty(Charts.Find(painted, Charts.LegendArea(painted), Charts.Blue));
					Rectangle plot = Charts.PlotArea(painted);
					// Equal bounds mean that painting and saving place the bars on the same
					// pixels.
					Assert.Equal(Charts.Bounds(Charts.Find(saved, plot, Charts.Blue), plot.Left, plot.Right),
						Charts.Bounds(Charts.Find(painted, plot, Charts.Blue), plot.Left, plot.Right));
				}
			}
		}
	}
}
