/*
 * Builds a 640×480 window holding a NetChart that fills it, sets the chart's titles, months axis
 * and 3D mode, adds three series of different types with three values each (built by NewSeries),
 * and runs the window until it is closed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NetChartControl;

namespace NetChartExample
{
	// Shows a NetChart docked in a window: three series of different types on the months axis, in 3D.
	public class Program
	{
		/// <summary>
		/// Windows Forms needs the UI thread to run in a single-threaded apartment.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Form form = new Form();
			form.Text = "NetChartControl Example";
			form.ClientSize = new Size(640, 480);

			NetChart chart = new NetChart();
			chart.Dock = DockStyle.Fill;
			chart.TitleText = "Sales";
			chart.SubtitleText = "First quarter";
			chart.AxisType = NetChartAxisType.AxisTypeMonths;
			chart.GraphicsMode = NetChartGraphicsMode.GraphicsMode3D;
			chart.AddSeries(NewSeries("Bars", NetChartSeriesType.SeriesTypeBar, Color.Red, 40, 70, 55));
			chart.AddSeries(NewSeries("Cylinders", NetChartSeriesType.SeriesTypeCylinder, Color.Blue, 60, 35, 80));
			chart.AddSeries(NewSeries("Line", NetChartSeriesType.SeriesTypeLine, Color.Green, 20, 50, 30));

			form.Controls.Add(chart);
			// Shows the form and blocks here, handling its messages, until the form is closed.
			Application.Run(form);
		}

		private static NetChartSeries NewSeries(string name, NetChartSeriesType type, Color color, params double[] values)
		{
			NetChartSeries series = new NetChartSeries();
			series.SeriesName = name;
			series.SeriesType = type;
			series.SeriesColor = color;
			foreach(double value in values)
				series.Values.Add(value);
			return series;
		}
	}
}
