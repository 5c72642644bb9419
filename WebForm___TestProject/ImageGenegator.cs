/*
 * Renders a chart as a PNG image written to the page's response. OnInit calls InitializeComponent,
 * which creates the chart with designer defaults and subscribes Page_Load to the Load event.
 * Page_Load then adds three series of three values each (two bar, one bubble), changes several
 * display settings and writes the chart out as PNG. The chart field is the only shared state and
 * is null until InitializeComponent has run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebForm___TestProject
{
	public class ImageGenegator : System.Web.UI.Page
	{
		/// <summary>
		/// Created in InitializeComponent, so Page_Load relies on OnInit having run first.
		/// </summary>
		protected NetChartControl.NetChart netChart1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			//声明一个序列值的寄存对象。
			NetChartControl.NetChartSeries InitalSeries1=new NetChartControl.NetChartSeries();

			//定义该序列值为数值图。
			InitalSeries1.SeriesType=NetChartControl.NetChartSeriesType.SeriesTypeBar;

			//填充序列的数值。
			InitalSeries1.Values.Add(10);
			InitalSeries1.Values.Add(-20);
			InitalSeries1.Values.Add(30);
			InitalSeries1.SeriesColor=Color.Red;
			InitalSeries1.SeriesName="Series 1";

			//把该序列对象加入到图表中
			netChart1.AddSeries(InitalSeries1);


			//新加序列2
			NetChartControl.NetChartSeries InitalSeries2= new NetChartControl.NetChartSeries();			
			InitalSeries2.SeriesType=NetChartControl.NetChartSeriesType.SeriesTypeBar;
			InitalSeries2.Values.Add(50);
			InitalSeries2.Values.Add(10);
			InitalSeries2.Values.Add(-100);
			InitalSeries2.SeriesColor=Color.Blue;
			InitalSeries2.SeriesName="Series 2";
			netChart1.AddSeries(InitalSeries2);


			//新加序列3
			NetChartControl.NetChartSeries InitalSeries3=new NetChartControl.NetChartSeries();
			InitalSeries3.SeriesType=NetChartControl.NetChartSeriesType.SeriesTypeBubble;
			InitalSeries3.Values.Add(50);
			InitalSeries3.Values.Add(-10);
			InitalSeries3.Values.Add(100);
			InitalSeries3.SeriesColor=Color.Yellow;
			InitalSeries3.SeriesName="Series 3";
			netChart1.AddSeries(InitalSeries3);

			// Page_Load runs after OnInit, so these assignments replace the designer values (2D,
			// no explode, ShadingMode0, single join) for this request.
			netChart1.GraphicsMode=NetChartControl.NetChartGraphicsMode.GraphicsMode3D;
			netChart1.SeriesExplode=NetChartControl.NetChartSeriesExplode.SeriesExplodeFar;
			netChart1.ShadingMode=NetChartControl.NetChartShadingMode.ShadingMode1;
			netChart1.ColorMode=NetChartControl.NetChartColorMode.ColorModeRGB;
			netChart1.BackgroundMode=NetChartControl.NetChartBackgroundMode.BackgroundModeGradient;
			netChart1.SeriesJoin=NetChartControl.NetChartSeriesJoin.SeriesJoinGroup;
			// InitializeComponent set Size to 300 by 300; these assignments come after it.
			netChart1.Height=400;
			netChart1.Width=600;


			
			//按Png格式将图象发送到客户端	
			netChart1.OutputAsPng(this.Response);
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first so the chart exists and Page_Load is attached before
			// the Load stage is reached.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.netChart1 = new NetChartControl.NetChart();
			// 
			// netChart1
			// 
			this.netChart1.AxisColor = System.Drawing.Color.Green;
			this.netChart1.AxisType = NetChartControl.NetChartAxisType.AxisTypeMonths;
			this.netChart1.BackgroundMode = NetChartControl.NetChartBackgroundMode.BackgroundModeGradient;
			this.netChart1.ColorMode = NetChartControl.NetChartColorMode.ColorModeRGB;
			this.netChart1.FirstBgColor = System.Drawing.Color.LightBlue;
			this.netChart1.GradientAngle = 45F;
			this.netChart1.GraphicsMode = NetChartControl.NetChartGraphicsMode.GraphicsMode2D;
			this.netChart1.Location = new System.Drawing.Point(17, 17);
			this.netChart1.Name = "netChart1";
			this.netChart1.SecondBgColor = System.Drawing.Color.LightYellow;
			this.netChart1.SeriesExplode = NetChartControl.NetChartSeriesExplode.SeriesExplodeNone;
			this.netChart1.SeriesJoin = NetChartControl.NetChartSeriesJoin.SeriesJoinSingle;
			this.netChart1.ShadingMode = NetChartControl.NetChartShadingMode.ShadingMode0;
			this.netChart1.ShowLabels = true;
			this.netChart1.ShowLegend = true;
			this.netChart1.ShowTitle = true;
			this.netChart1.Size = new System.Drawing.Size(300, 300);
			this.netChart1.SubtitleColor = System.Drawing.Color.Black;
			this.netChart1.SubtitleText = "Copyright by Contoso Charts, 2006.";
			this.netChart1.TabIndex = 0;
			this.netChart1.TitleColor = System.Drawing.Color.Red;
			this.netChart1.TitleText = "NetChartControl In Action";

			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
