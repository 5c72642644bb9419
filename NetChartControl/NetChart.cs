/*
 * Draws a chart of several value series on a Windows Forms control, on screen in Paint and into an
 * off-screen bitmap for files, printing and HTTP responses. Series are NetChartSeries objects kept
 * in an ArrayList; after they change, SetAxisParams must run, as it recomputes the segment count,
 * the axis value range and the pie, doughnut, pyramid and cone counts that every layout method
 * reads. Each render draws background, title and legend, then either axis, series, axis in 2D or
 * axis, negative values, axis, positive values in 3D. SaveXML and LoadXML store settings and
 * series in a fixed, position-based XML layout.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Xml;
using System.Drawing.Imaging;
using System.Web;

namespace NetChartControl
{
	public class NetChart : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The axis holds the value range, segment count, labels, color and type; SetAxisParams
		/// writes range and segment count into it, the Draw*Axis methods call into it, and it is
		/// passed to every series Draw call.
		/// </summary>
		private NetChartAxis axis;
		private bool showTitle;
		private bool showLegend;
		private bool showLabels;
		/// <summary>
		/// Mirror of axis.AxisType, kept in step by the AxisType setter and by LoadXML.
		/// </summary>
		private NetChartAxisType axisType;
		/// <summary>
		/// SeriesJoinGroup makes SetAxisParams stack bar and cylinder values when more than one
		/// visible series of such a type exists, and reverses the bar order in the 3D negative
		/// pass.
		/// </summary>
		private NetChartSeriesJoin seriesJoin;
		private NetChartSeriesExplode seriesExplode;
		private NetChartGraphicsMode graphicsMode;
		private NetChartShadingMode shadingMode;
		private NetChartColorMode colorMode;
		private NetChartBackgroundMode backgroundMode;
		/// <summary>
		/// Holds NetChartSeries objects in insertion order; that order sets the legend rows and,
		/// forward or reversed depending on the series type, the drawing order.
		/// </summary>
		private ArrayList series;
		/// <summary>
		/// Off-screen buffer drawn into only by GetChartBitmap; Paint draws straight to the screen,
		/// so this bitmap holds the chart as of the last GetChartBitmap call. NetChart_Resize
		/// recreates it at the client size.
		/// </summary>
		private Graphics memoryGraphics;
		private Bitmap memoryImage;
		/// <summary>
		/// Per-type counts of special series, recomputed by SetAxisParams and read by every axis
		/// and series layout method, so they only match the list after SetAxisParams has run.
		/// Unlike the bar and cylinder counts they include hidden series.
		/// </summary>
		private int numberPieSeries;
		private int numberDoughnutSeries;
		private int numberPyramidSeries;
		private int numberConeSeries;
		/// <summary>
		/// Rounded shape given to Control.Region in NetChart_Resize, kept in a field so it can be
		/// disposed on the next resize and in Dispose.
		/// </summary>
		private Region windowRegion;
		/// <summary>
		/// Diameter in pixels of the rounded corners, used for both the control's clipping region
		/// and the two drawn outlines; AddArc takes it as the width and height of each corner's
		/// bounding box.
		/// </summary>
		private int arcSize;
		private string titleText;
		private string subtitleText;
		private Color firstBgColor;
		private Color secondBgColor;
		private Color titleColor;
		private Color subtitleColor;
		/// <summary>
		/// Fills the whole client area before anything else; the corners outside the rounded region
		/// are clipped away on screen but remain in the off-screen bitmap.
		/// </summary>
		private Color transparentColor;
		/// <summary>
		/// Angle in degrees handed to LinearGradientBrush for the background gradient.
		/// </summary>
		private float gradientAngle;
		private System.Drawing.Printing.PrintDocument printDocument1;
		/// <summary>
		/// Path of the image file for BackgroundModeImage; its setter reloads the three bitmap
		/// variants below.
		/// </summary>
		private string backgroundBitmap;
		/// <summary>
		/// Loaded image plus grayscale and sepia copies prepared once in CreateBitmaps, so
		/// DrawBackground only picks one by colorMode instead of converting pixels on each paint.
		/// </summary>
		private Bitmap bgImage;
		private Bitmap bgImageBW;
		private Bitmap bgImageSepia;
		/// <summary>
		/// Target rectangle on the printed page, set by Print and read by NetChart_PrintPage.
		/// </summary>
		private Rectangle printRectangle;

		/// <summary>
		/// Order matters here: the axis must exist before the ShowLabels property setter runs,
		/// because that setter writes through to it.
		/// </summary>
		public NetChart()
		{
			axis = new NetChartAxis();
			series = new ArrayList();
			// A zero-sized Bitmap would throw, so Math.Max keeps each side at least 300 until
			// NetChart_Resize replaces the buffer with one at the real client size.
			memoryImage = new Bitmap(Math.Max(this.ClientRectangle.Width,300),Math.Max(this.ClientRectangle.Height,300));
			memoryGraphics = Graphics.FromImage(memoryImage);
			printDocument1 = new System.Drawing.Printing.PrintDocument();
			// PrintPage only copies memoryImage, so the buffer must have been rendered before
			// printing; Print does that through GetChartBitmap.
			printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.NetChart_PrintPage);

			// Hooks Resize and Paint, so the Size assignment below runs NetChart_Resize whenever
			// it changes the size, building the buffer and rounded region.
			InitializeComponent();

			titleText = "Title";
			subtitleText = "Subtitle";
			firstBgColor = Color.LightBlue;
			secondBgColor = Color.LightYellow;
			titleColor = Color.Red;
			subtitleColor = Color.Black;
			transparentColor = Color.White;
			gradientAngle = 45F;
			arcSize = 20;
			backgroundBitmap = "";
			seriesJoin = NetChartSeriesJoin.SeriesJoinSingle;
			seriesExplode = NetChartSeriesExplode.SeriesExplodeNone;
			graphicsMode = NetChartGraphicsMode.GraphicsMode2D;
			shadingMode = NetChartShadingMode.ShadingMode0;
			colorMode = NetChartColorMode.ColorModeRGB;
			backgroundMode = NetChartBackgroundMode.BackgroundModeGradient;
			showTitle = true;
			showLegend = true;
			// Uses the property, not the field, so the axis receives the same flag.
			ShowLabels = true;
			// Matches the 300-pixel minimum that NetChart_Resize enforces.
			this.Size = new Size(300,300);

			// Sets the initial segment count and range; with no series yet no value is compared,
			// so axis MinValue and MaxValue are left as the axis has them.
			SetAxisParams();
		}

		/// <summary>
		/// Like most setters here this only stores the value; call UpdateChart or Refresh to see
		/// it. When shown, the title band takes the top 15% of the plot area in every layout
		/// method.
		/// </summary>
		public bool ShowTitle
		{
			get{return showTitle;}
			set{showTitle = value;}
		}

		/// <summary>
		/// Drawn by DrawTitle in bold Arial at a size derived from the control height, and saved as
		/// text by SaveXML.
		/// </summary>
		public string TitleText
		{
			get{return titleText;}
			set{titleText = value;}
		}

		/// <summary>
		/// Drawn at half the title font size, just below the title.
		/// </summary>
		public string SubtitleText
		{
			get{return subtitleText;}
			set{subtitleText = value;}
		}
		
		/// <summary>
		/// First gradient stop for BackgroundModeGradient; converted to gray or sepia at draw time
		/// when colorMode asks for it.
		/// </summary>
		public Color FirstBgColor
		{
			get{return firstBgColor;}
			set{firstBgColor = value;}
		}

		public Color SecondBgColor
		{
			get{return secondBgColor;}
			set{secondBgColor = value;}
		}

		/// <summary>
		/// DrawTitle replaces the alpha with 128 in every color mode, so any alpha set here is not
		/// seen on screen, though SaveXML keeps it.
		/// </summary>
		public Color TitleColor
		{
			get{return titleColor;}
			set{titleColor = value;}
		}
		
		public Color SubtitleColor
		{
			get{return subtitleColor;}
			set{subtitleColor = value;}
		}
	
		/// <summary>
		/// Painted over the whole client area first in DrawBackground; also shows through the
		/// 3-pixel margin around the gradient or image.
		/// </summary>
		public Color TransparentColor
		{
			get{return transparentColor;}
			set{transparentColor = value;}
		}

		public float GradientAngle
		{
			get{return gradientAngle;}
			set{gradientAngle = value;}
		}

		/// <summary>
		/// When shown, the legend takes the right 20% of the width, and every layout method narrows
		/// the plot area by the same 20%.
		/// </summary>
		public bool ShowLegend
		{
			get{return showLegend;}
			set{showLegend = value;}
		}
		
		/// <summary>
		/// The setter forwards to the axis so its label drawing follows; LoadXML also goes through
		/// this setter.
		/// </summary>
		public bool ShowLabels
		{
			get{return showLabels;}
			set
			{
				showLabels = value;
				axis.ShowLabels = showLabels;
			}
		}

		/// <summary>
		/// Reruns SetAxisParams after forwarding, because SetAxisParams takes the segment count
		/// from axis.GetNumberOfSegments and only falls back to the longest series when that
		/// returns 0.
		/// </summary>
		public NetChartAxisType AxisType
		{
			get{return axisType;}
			set
			{
				axisType = value;
				axis.AxisType = axisType;
				SetAxisParams();
			}
		}

		/// <summary>
		/// No field of its own: the value lives in the axis and is also used for the legend text
		/// gradient.
		/// </summary>
		public Color AxisColor
		{
			get{return(axis.AxisColor);}
			set{axis.AxisColor = value;}
		}

		/// <summary>
		/// Reruns SetAxisParams because grouping switches the range calculation between stacked
		/// sums and single values.
		/// </summary>
		public NetChartSeriesJoin SeriesJoin
		{
			get{return seriesJoin;}
			set
			{
				seriesJoin = value;
				SetAxisParams();
			}
		}

		/// <summary>
		/// Only passed through to each series Draw call; this class does not act on it itself.
		/// </summary>
		public NetChartSeriesExplode SeriesExplode
		{
			get{return seriesExplode;}
			set{seriesExplode = value;}
		}

		/// <summary>
		/// Selects between the 2D and 3D draw sequences in NetChart_Paint and GetChartBitmap; any
		/// value other than GraphicsMode2D takes the 3D path.
		/// </summary>
		public NetChartGraphicsMode GraphicsMode
		{
			get{return graphicsMode;}
			set{graphicsMode = value;}
		}

		/// <summary>
		/// Passed through to series Draw calls only.
		/// </summary>
		public NetChartShadingMode ShadingMode
		{
			get{return shadingMode;}
			set{shadingMode = value;}
		}

		/// <summary>
		/// RGB draws stored colors as they are; BW replaces each color by the integer mean of R, G
		/// and B; Sepia lifts red by 50 and green by 25 from that mean, capped at 255. Used in
		/// DrawBackground, DrawTitle, DrawLegend and passed to axis and series drawing.
		/// </summary>
		public NetChartColorMode ColorMode
		{
			get{return colorMode;}
			set{colorMode = value;}
		}

		/// <summary>
		/// Default draws only the two outlines, Gradient adds the gradient fill and Image the
		/// loaded bitmap; all three also get the watermark.
		/// </summary>
		public NetChartBackgroundMode BackgroundMode
		{
			get{return backgroundMode;}
			set{backgroundMode = value;}
		}

		/// <summary>
		/// Setting it loads the file at once and builds grayscale and sepia copies pixel by pixel,
		/// which takes longer the larger the image is.
		/// </summary>
		public string BackgroundBitmap
		{
			get{return backgroundBitmap;}
			set
			{
				backgroundBitmap = value;
				CreateBitmaps();
			}
		}

		/// <summary>
		/// Disposes the GDI+ objects this control created itself: the buffer and its Graphics, the
		/// background bitmaps, the rounded region and the print document.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
			if( disposing )
			{
				// The Graphics is disposed before the bitmap it draws on.
				memoryGraphics.Dispose();
				memoryImage.Dispose();
				if(bgImage!=null)
					bgImage.Dispose();
				if(bgImageBW!=null)
					bgImageBW.Dispose();
				if(bgImageSepia!=null)
					bgImageSepia.Dispose();
				if(windowRegion!=null)
					windowRegion.Dispose();
				printDocument1.Dispose();
			}
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "NetChart";
			this.Resize += new System.EventHandler(this.NetChart_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.NetChart_Paint);
		}

		/// <summary>
		/// Paints the frame layer: transparent fill, then gradient, nothing or image depending on
		/// backgroundMode, then a darker and a brown outline following the rounded corners, then a
		/// tiled faint text watermark. Smoothing is set to AntiAlias here and back to Default at
		/// the end, so later layers start from the default.
		/// </summary>
		private void DrawBackground(Graphics g)
		{
			// Smoothing
			g.SmoothingMode = SmoothingMode.AntiAlias;
			// Transparent
			g.FillRectangle(new SolidBrush(transparentColor),this.ClientRectangle);

			// Gradient
			if(backgroundMode == NetChartBackgroundMode.BackgroundModeGradient)
			{
				// Inset 3 pixels on each side so the fill stays inside the outlines drawn below.
				Rectangle rect = new Rectangle(this.ClientRectangle.Location,this.ClientRectangle.Size);
				rect.Inflate(-3,-3);
				LinearGradientBrush brush = null;
				if(colorMode == NetChartColorMode.ColorModeRGB)
					brush = new LinearGradientBrush(rect, 
						firstBgColor, 
						secondBgColor,
						gradientAngle,false);
				else if(colorMode == NetChartColorMode.ColorModeBW)
				{
					// The gray level is the integer mean of the channels: for (200,100,30) it is
					// 330/3 = 110, giving (110,110,110).
					int gDiff1 = (firstBgColor.R+firstBgColor.G+firstBgColor.B)/3;
					int gDiff2 = (secondBgColor.R+secondBgColor.G+secondBgColor.B)/3;

					Color colorMin1 = Color.FromArgb(gDiff1,gDiff1,gDiff1);
					Color colorMin2 = Color.FromArgb(gDiff2,gDiff2,gDiff2);

					brush = new LinearGradientBrush(rect, 
						colorMin1, 
						colorMin2,
						gradientAngle,false);
				}
				else if(colorMode == NetChartColorMode.ColorModeSepia)
				{
					// Offset used to warm the gray: red gets gray+2*diff and green gray+diff, each
					// capped at 255, while blue stays at the gray level.
					int diff = 25;

					int gDiff1 = (firstBgColor.R+firstBgColor.G+firstBgColor.B)/3;
					int gDiff2 = (secondBgColor.R+secondBgColor.G+secondBgColor.B)/3;

					// A gray of 110 gives (160,135,110); a gray of 230 gives (255,255,230) because
					// of the caps.
					Color colorMin1 = Color.FromArgb(Math.Min((gDiff1+2*diff),255), Math.Min((gDiff1+diff),255), gDiff1);
					Color colorMin2 = Color.FromArgb(Math.Min((gDiff2+2*diff),255), Math.Min((gDiff2+diff),255), gDiff2);

					brush = new LinearGradientBrush(rect, 
						colorMin1, 
						colorMin2,
						gradientAngle,false);
				}
				// Fills only the inset rectangle; the 3-pixel border keeps transparentColor.
				g.FillRectangle(brush,rect);
				brush.Dispose();

				// First outline in black at alpha 192, inset one pixel further than the brown
				// outline drawn next, so a dark edge shows just inside it.
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				int lineWidth = 2;
				// The path runs up the left side and then clockwise: each AddArc with a 90 degree
				// sweep draws one corner of diameter arcSize, starting at -180 (top-left), -90
				// (top-right), 0 (bottom-right) and -270 (bottom-left).
				path.AddLine(this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Bottom-arcSize,this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Top+arcSize);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Top+lineWidth/2+1,arcSize,arcSize,-180,90);
				path.AddLine(this.ClientRectangle.Left+arcSize+1,this.ClientRectangle.Top+lineWidth/2+1,this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Top+lineWidth/2+1);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Top+lineWidth/2+1,arcSize,arcSize,-90,90);
				path.AddLine(this.ClientRectangle.Right-lineWidth-1,this.ClientRectangle.Top+arcSize+1,this.ClientRectangle.Right-lineWidth-1,this.ClientRectangle.Bottom-arcSize-1);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Bottom-arcSize-lineWidth-1,arcSize,arcSize,0,90);
				path.AddLine(this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Bottom-lineWidth-1,this.ClientRectangle.Left+arcSize+1,this.ClientRectangle.Bottom-lineWidth-1);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Bottom-arcSize-lineWidth-1,arcSize,arcSize,-270,90);
				// CloseFigure joins the last arc back to the start of the left edge.
				path.CloseFigure();
				g.DrawPath(new Pen(Color.FromArgb(192,Color.Black),lineWidth),path);

				// Reset reuses the same path object for the second outline.
				path.Reset();
				path.AddLine(this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Bottom-arcSize,this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Top+arcSize);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Top+lineWidth/2,arcSize,arcSize,-180,90);
				path.AddLine(this.ClientRectangle.Left+arcSize,this.ClientRectangle.Top+lineWidth/2,this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Top+lineWidth/2);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Top+lineWidth/2,arcSize,arcSize,-90,90);
				path.AddLine(this.ClientRectangle.Right-lineWidth,this.ClientRectangle.Top+arcSize,this.ClientRectangle.Right-lineWidth,this.ClientRectangle.Bottom-arcSize);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Bottom-arcSize-lineWidth,arcSize,arcSize,0,90);
				path.AddLine(this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Bottom-lineWidth,this.ClientRectangle.Left+arcSize,this.ClientRectangle.Bottom-lineWidth);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Bottom-arcSize-lineWidth,arcSize,arcSize,-270,90);
				path.CloseFigure();
				// The brown outline is drawn last and covers the dark one except for the strip
				// just inside it.
				g.DrawPath(new Pen(Color.Brown,lineWidth),path);
				path.Dispose();
			}
			else if(backgroundMode == NetChartBackgroundMode.BackgroundModeDefault)
			{
				// Same two outlines as the gradient branch but with no fill, so transparentColor
				// shows across the whole control.
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				int lineWidth = 2;
				path.AddLine(this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Bottom-arcSize,this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Top+arcSize);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Top+lineWidth/2+1,arcSize,arcSize,-180,90);
				path.AddLine(this.ClientRectangle.Left+arcSize+1,this.ClientRectangle.Top+lineWidth/2+1,this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Top+lineWidth/2+1);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Top+lineWidth/2+1,arcSize,arcSize,-90,90);
				path.AddLine(this.ClientRectangle.Right-lineWidth-1,this.ClientRectangle.Top+arcSize+1,this.ClientRectangle.Right-lineWidth-1,this.ClientRectangle.Bottom-arcSize-1);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Bottom-arcSize-lineWidth-1,arcSize,arcSize,0,90);
				path.AddLine(this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Bottom-lineWidth-1,this.ClientRectangle.Left+arcSize+1,this.ClientRectangle.Bottom-lineWidth-1);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Bottom-arcSize-lineWidth-1,arcSize,arcSize,-270,90);
				path.CloseFigure();
				g.DrawPath(new Pen(Color.FromArgb(192,Color.Black),lineWidth),path);

				path.Reset();
				path.AddLine(this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Bottom-arcSize,this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Top+arcSize);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Top+lineWidth/2,arcSize,arcSize,-180,90);
				path.AddLine(this.ClientRectangle.Left+arcSize,this.ClientRectangle.Top+lineWidth/2,this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Top+lineWidth/2);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Top+lineWidth/2,arcSize,arcSize,-90,90);
				path.AddLine(this.ClientRectangle.Right-lineWidth,this.ClientRectangle.Top+arcSize,this.ClientRectangle.Right-lineWidth,this.ClientRectangle.Bottom-arcSize);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Bottom-arcSize-lineWidth,arcSize,arcSize,0,90);
				path.AddLine(this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Bottom-lineWidth,this.ClientRectangle.Left+arcSize,this.ClientRectangle.Bottom-lineWidth);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Bottom-arcSize-lineWidth,arcSize,arcSize,-270,90);
				path.CloseFigure();
				g.DrawPath(new Pen(Color.Brown,lineWidth),path);
				path.Dispose();
			}
			else if(backgroundMode == NetChartBackgroundMode.BackgroundModeImage)
			{
				// Image
				if(bgImage!=null)
				{
					// Drawn only if CreateBitmaps found and loaded the file, scaled to the inset
					// rectangle; the grayscale and sepia copies are built in the same load, so
					// they exist whenever bgImage does.
					Rectangle rect = new Rectangle(this.ClientRectangle.Location,this.ClientRectangle.Size);
					rect.Inflate(-3,-3);
					if(colorMode == NetChartColorMode.ColorModeRGB)
						g.DrawImage(bgImage,rect);
					else if(colorMode == NetChartColorMode.ColorModeBW)
						g.DrawImage(bgImageBW,rect);
					else if(colorMode == NetChartColorMode.ColorModeSepia)
						g.DrawImage(bgImageSepia,rect);
				}

				// Same outlines as the other modes, drawn over the image.
				System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
				int lineWidth = 2;
				path.AddLine(this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Bottom-arcSize,this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Top+arcSize);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Top+lineWidth/2+1,arcSize,arcSize,-180,90);
				path.AddLine(this.ClientRectangle.Left+arcSize+1,this.ClientRectangle.Top+lineWidth/2+1,this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Top+lineWidth/2+1);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Top+lineWidth/2+1,arcSize,arcSize,-90,90);
				path.AddLine(this.ClientRectangle.Right-lineWidth-1,this.ClientRectangle.Top+arcSize+1,this.ClientRectangle.Right-lineWidth-1,this.ClientRectangle.Bottom-arcSize-1);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Bottom-arcSize-lineWidth-1,arcSize,arcSize,0,90);
				path.AddLine(this.ClientRectangle.Right-arcSize-lineWidth-1,this.ClientRectangle.Bottom-lineWidth-1,this.ClientRectangle.Left+arcSize+1,this.ClientRectangle.Bottom-lineWidth-1);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2+1,this.ClientRectangle.Bottom-arcSize-lineWidth-1,arcSize,arcSize,-270,90);
				path.CloseFigure();
				g.DrawPath(new Pen(Color.FromArgb(192,Color.Black),lineWidth),path);

				path.Reset();
				path.AddLine(this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Bottom-arcSize,this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Top+arcSize);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Top+lineWidth/2,arcSize,arcSize,-180,90);
				path.AddLine(this.ClientRectangle.Left+arcSize,this.ClientRectangle.Top+lineWidth/2,this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Top+lineWidth/2);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Top+lineWidth/2,arcSize,arcSize,-90,90);
				path.AddLine(this.ClientRectangle.Right-lineWidth,this.ClientRectangle.Top+arcSize,this.ClientRectangle.Right-lineWidth,this.ClientRectangle.Bottom-arcSize);
				path.AddArc(this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Bottom-arcSize-lineWidth,arcSize,arcSize,0,90);
				path.AddLine(this.ClientRectangle.Right-arcSize-lineWidth,this.ClientRectangle.Bottom-lineWidth,this.ClientRectangle.Left+arcSize,this.ClientRectangle.Bottom-lineWidth);
				path.AddArc(this.ClientRectangle.Left+lineWidth/2,this.ClientRectangle.Bottom-arcSize-lineWidth,arcSize,arcSize,-270,90);
				path.CloseFigure();
				g.DrawPath(new Pen(Color.Brown,lineWidth),path);
				path.Dispose();
			}

			// Watermark
			string watermarkText = "DEMO";
			// Font size is 5% of the client height, truncated: a 300-pixel-high control gives 15.
			Font watermarkFont = new Font("Arial",(int)(this.ClientRectangle.Height*0.05), FontStyle.Bold);
			SizeF watermarkSize = g.MeasureString(watermarkText, watermarkFont);
			// Alpha 16 of 255 keeps the tiled text very faint.
			SolidBrush watermarkColor = new SolidBrush(Color.FromArgb(16,Color.Black));
			Point rightbottom = new Point(this.ClientRectangle.Right, this.ClientRectangle.Bottom);
			// The origin moves to where the bottom-right copy starts; copies are then placed at
			// negative offsets, going left and up.
			g.TranslateTransform(rightbottom.X-watermarkSize.Width, rightbottom.Y-watermarkSize.Height);
			// Rows and columns of whole copies that fit, with the leftover pixels split in half.
			// For text measuring 70×23 on a 300×300 client: 13 rows with 1 pixel left and 4
			// columns with 20 left, so every copy shifts 10 pixels left and 0 up.
			int Nrows = this.ClientRectangle.Height/(int)watermarkSize.Height;
			int remRows = this.ClientRectangle.Height-Nrows*(int)watermarkSize.Height;
			int Ncols = this.ClientRectangle.Width/(int)watermarkSize.Width;
			int remCols = this.ClientRectangle.Width-Ncols*(int)watermarkSize.Width;
			for(int j=0;j<Nrows;j++)
			{
				for(int i=0;i<Ncols;i++)
					g.DrawString(watermarkText, watermarkFont, watermarkColor, 
						-i*watermarkSize.Width-remCols/2, -j*watermarkSize.Height-remRows/2);
			}
			// ResetTransform undoes the translation so later layers draw in client coordinates.
			g.ResetTransform();
			watermarkFont.Dispose();
			watermarkColor.Dispose();

			// Smoothing
			g.SmoothingMode = SmoothingMode.Default;
		}

		/// <summary>
		/// Draws title and subtitle at the top left, doing nothing when showTitle is false; text
		/// anti-aliasing is switched on here and set back to SystemDefault afterwards.
		/// </summary>
		private void DrawTitle(Graphics g)
		{
			if(showTitle)
			{
				// TextRendering
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

				Color titleColor1 = titleColor;
				Color subtitleColor1 = subtitleColor;

				// In RGB mode only the alpha changes to 128; BW and Sepia first convert the color
				// with the same formulas as the background and then apply alpha 128.
				if(colorMode == NetChartColorMode.ColorModeRGB)
				{
					titleColor1 = Color.FromArgb(128,titleColor);
					subtitleColor1 = Color.FromArgb(128,subtitleColor);
				}
				else if(colorMode == NetChartColorMode.ColorModeBW)
				{
					int gDiff1 = (titleColor.R+titleColor.G+titleColor.B)/3;
					int gDiff2 = (subtitleColor.R+subtitleColor.G+subtitleColor.B)/3;

					Color colorMin1 = Color.FromArgb(gDiff1,gDiff1,gDiff1);
					Color colorMin2 = Color.FromArgb(gDiff2,gDiff2,gDiff2);

					titleColor1 = Color.FromArgb(128,colorMin1);
					subtitleColor1 = Color.FromArgb(128,colorMin2);
				}
				else if(colorMode == NetChartColorMode.ColorModeSepia)
				{
					int diff = 25;

					int gDiff1 = (titleColor.R+titleColor.G+titleColor.B)/3;
					int gDiff2 = (subtitleColor.R+subtitleColor.G+subtitleColor.B)/3;

					Color colorMin1 = Color.FromArgb(Math.Min((gDiff1+2*diff),255), Math.Min((gDiff1+diff),255), gDiff1);
					Color colorMin2 = Color.FromArgb(Math.Min((gDiff2+2*diff),255), Math.Min((gDiff2+diff),255), gDiff2);

					titleColor1 = Color.FromArgb(128,colorMin1);
					subtitleColor1 = Color.FromArgb(128,colorMin2);
				}

				// The title band is 20% of the client height starting 5 pixels down, and the fonts
				// are 20% and 10% of that band: a 300-pixel-high control gives a 60-pixel band, a
				// 12-point title and a 6-point subtitle.
				Rectangle rect = new Rectangle(1,5,this.ClientRectangle.Width-2,(int)(this.ClientRectangle.Height*0.2));
				Font f = new Font("Arial",(int)(rect.Height*0.2), FontStyle.Bold);
				Font f2 = new Font("Arial",(int)(rect.Height*0.1), FontStyle.Bold);
				// The title's measured height places the subtitle 4 pixels above the title's lower
				// edge, tucked under it.
				SizeF size = g.MeasureString(titleText, f);
				g.DrawString(titleText, f, new SolidBrush(titleColor1),rect.Left+5, rect.Top);
				g.DrawString(subtitleText, f2, new SolidBrush(subtitleColor1),rect.Left+7, rect.Top+size.Height-4);

				f2.Dispose();
				f.Dispose();
				// TextRendering
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
			}
		}

		/// <summary>
		/// Draws a framed box in the right-hand column with one row per series in list order,
		/// hidden series included: a color swatch at alpha 192 and the series name in a vertical
		/// gradient from the axis color to transparent.
		/// </summary>
		private void DrawLegend(Graphics g)
		{
			if(showLegend)
			{
				// Smoothing
				g.SmoothingMode = SmoothingMode.AntiAlias;

				// TextRendering
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

				// Font size is 2% of the client height, 6 for a 300-pixel-high control.
				int labelSize = (int)(this.ClientRectangle.Height * .02); 
				Font font = new Font("Arial",labelSize, FontStyle.Bold);
				// A fixed sample string sets the row height for every row, whatever the real names
				// are.
				SizeF size = g.MeasureString("SeriesName", font);
				// Each row takes 1.5 text heights plus half a height of top margin: 4 series at a
				// 10-pixel text height give a box 65 pixels high.
				int height = (int)(1.5*series.Count*size.Height+size.Height/2);
				// The box starts 5 pixels into the right 20% column, is 15 pixels narrower than it
				// and is centred vertically; for a 300×300 client that is x=245 with width 45.
				Rectangle rect = new Rectangle(this.ClientRectangle.Right-(int)(this.ClientRectangle.Width*0.2)+5,(this.ClientRectangle.Top+this.ClientRectangle.Bottom-height)/2,(int)(this.ClientRectangle.Width*0.2)-15,height);
				// Two dark gray lines one pixel outside the left and bottom of the frame give it a
				// shadow edge.
				g.DrawLine(new Pen(Color.DarkGray),rect.Left-1,rect.Top+1,rect.Left-1,rect.Top+rect.Height+1);
				g.DrawLine(new Pen(Color.DarkGray),rect.Left-1,rect.Top+rect.Height+1,rect.Left+rect.Width-1,rect.Top+rect.Height+1);
				g.DrawRectangle(new Pen(Color.FromArgb(128,Color.Black)),rect);

				for(int i=0;i<series.Count;i++)
				{
					// Row i's swatch sits 1.5*i text heights below the box top plus the
					// half-height margin, less one pixel; it is 10% of the box wide and half a
					// text height tall.
					Rectangle rect3 = new Rectangle(rect.Left+2,rect.Top+(int)(1.5*i*size.Height+size.Height/2)-1,(int)(rect.Width*0.1),(int)size.Height/2);
					NetChartSeries newSeries = (NetChartSeries)series[i];

					// These start as the RGB values; the branches below replace them for BW and
					// Sepia.
					Color c1 = newSeries.SeriesColor;
					Color c2 = axis.AxisColor;

					if(colorMode == NetChartColorMode.ColorModeRGB)
					{
						c1 = newSeries.SeriesColor;
						c2 = axis.AxisColor;
					}
					else if(colorMode == NetChartColorMode.ColorModeBW)
					{
						int gDiff1 = (newSeries.SeriesColor.R+newSeries.SeriesColor.G+newSeries.SeriesColor.B)/3;
						c1 = Color.FromArgb(gDiff1,gDiff1,gDiff1);
						int gDiff2 = (axis.AxisColor.R+axis.AxisColor.G+axis.AxisColor.B)/3;
						c2 = Color.FromArgb(gDiff2,gDiff2,gDiff2);
					}
					else if(colorMode == NetChartColorMode.ColorModeSepia)
					{
						int diff = 25;

						int gDiff1 = (newSeries.SeriesColor.R+newSeries.SeriesColor.G+newSeries.SeriesColor.B)/3;
						c1 = Color.FromArgb(Math.Min((gDiff1+2*diff),255), Math.Min((gDiff1+diff),255), gDiff1);
						int gDiff2 = (axis.AxisColor.R+axis.AxisColor.G+axis.AxisColor.B)/3;
						c2 = Color.FromArgb(Math.Min((gDiff2+2*diff),255), Math.Min((gDiff2+diff),255), gDiff2);
					}
					Pen framePen = new Pen(Color.FromArgb(128,Color.Black));
					g.DrawRectangle(framePen, rect3);
					SolidBrush fillBrush = new SolidBrush(Color.FromArgb(192,c1));
					// Filled one pixel in from the frame's top-left corner so the frame line stays
					// visible.
					g.FillRectangle(fillBrush, rect3.X+1,rect3.Y+1,rect3.Width-1,rect3.Height-1);
					// The name box starts 2 pixels right of the swatch and half a text height
					// lower.
					Rectangle rect2 = new Rectangle(rect3.Right+2,(int)(rect3.Top+size.Height/2),rect.Width-10,(int)size.Height);
					// Angle 90 runs the gradient top to bottom, so each name fades toward its
					// lower edge.
					LinearGradientBrush textBrush = new LinearGradientBrush(rect2,c2, Color.Transparent,90);
					g.DrawString(newSeries.SeriesName, font,
						textBrush, rect2);
					framePen.Dispose();
					fillBrush.Dispose();
					textBrush.Dispose();
				}
				font.Dispose();

				// TextRendering
				g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;
				// Smoothing
				g.SmoothingMode = SmoothingMode.Default;
			}
		}

		/// <summary>
		/// Works out the axis area and asks the axis to draw its back layer. No axis is drawn when
		/// every series is pie, doughnut, pyramid or cone; with no series at all the first test
		/// below holds and the axis gets the full plot area.
		/// </summary>
		private void Draw3DAxisBackground(Graphics g)
		{
			// Plot area is the client rectangle minus the top 15% for the title and the right 20%
			// for the legend when shown: for 300×300 with both, origin (0,45) and size 240×255.
			Rectangle rect = new Rectangle(0,0,this.ClientRectangle.Width,this.ClientRectangle.Height);
			if(showTitle)
			{
				rect.Offset(0,(int)(rect.Height*0.15));
				rect.Height -= (int)(rect.Height*0.15);
			}
			if(showLegend)
				rect.Width -= (int)(rect.Width*0.2);

			Rectangle rectCopy = new Rectangle(rect.Location,rect.Size);

			// Counts how many different special types are present, 0 to 4, not how many such
			// series there are.
			int numberOfSpecialCharts = 0;
			if(numberPieSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberDoughnutSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberPyramidSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberConeSeries > 0)
				numberOfSpecialCharts += 1;

			if(numberPieSeries == 0 && numberDoughnutSeries == 0 && numberPyramidSeries == 0 && numberConeSeries == 0)
				axis.Draw3DAxisBackground(g,rect,colorMode);
			else if(numberPieSeries+numberDoughnutSeries+numberPyramidSeries+numberConeSeries != series.Count)
			{
				// With one or two special types the axis moves down by 30% and loses the same
				// height, leaving the top for the special charts: a height of 255 becomes offset
				// 76, height 179.
				if(numberOfSpecialCharts == 1 || numberOfSpecialCharts == 2)
				{
					rectCopy.Offset(0,(int)(rectCopy.Height*0.3));
					rectCopy.Height -= (int)(rectCopy.Height*0.3);

					axis.Draw3DAxisBackground(g,rectCopy,colorMode);
				}
				else if(numberOfSpecialCharts == 3 || numberOfSpecialCharts == 4)
				{
					// With three or four types the axis moves down 25% and loses half its height:
					// 255 becomes offset 63, height 128.
					rectCopy.Offset(0,(int)(rectCopy.Height*0.25));
					rectCopy.Height -= (int)(rectCopy.Height*0.5);

					axis.Draw3DAxisBackground(g,rectCopy,colorMode);
				}
			}
		}

		/// <summary>
		/// Same area rules as Draw3DAxisBackground, for the axis front layer that is drawn between
		/// the negative and positive series passes.
		/// </summary>
		private void Draw3DAxisForeground(Graphics g)
		{
			Rectangle rect = new Rectangle(0,0,this.ClientRectangle.Width,this.ClientRectangle.Height);
			if(showTitle)
			{
				rect.Offset(0,(int)(rect.Height*0.15));
				rect.Height -= (int)(rect.Height*0.15);
			}
			if(showLegend)
				rect.Width -= (int)(rect.Width*0.2);

			Rectangle rectCopy = new Rectangle(rect.Location,rect.Size);

			int numberOfSpecialCharts = 0;
			if(numberPieSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberDoughnutSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberPyramidSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberConeSeries > 0)
				numberOfSpecialCharts += 1;

			if(numberPieSeries == 0 && numberDoughnutSeries == 0 && numberPyramidSeries == 0 && numberConeSeries == 0)
				axis.Draw3DAxisForeground(g,rect,colorMode);
			else if(numberPieSeries+numberDoughnutSeries+numberPyramidSeries+numberConeSeries != series.Count)
			{
				if(numberOfSpecialCharts == 1 || numberOfSpecialCharts == 2)
				{
					rectCopy.Offset(0,(int)(rectCopy.Height*0.3));
					rectCopy.Height -= (int)(rectCopy.Height*0.3);

					axis.Draw3DAxisForeground(g,rectCopy,colorMode);
				}
				else if(numberOfSpecialCharts == 3 || numberOfSpecialCharts == 4)
				{
					rectCopy.Offset(0,(int)(rectCopy.Height*0.25));
					rectCopy.Height -= (int)(rectCopy.Height*0.5);

					axis.Draw3DAxisForeground(g,rectCopy,colorMode);
				}
			}
		}

		/// <summary>
		/// First 3D series pass: draws area series, then for each segment the bars, cylinders,
		/// bubbles and lines whose value there is below zero, all before the axis foreground so
		/// that layer paints over them.
		/// </summary>
		private void Draw3DNegativeSeries(Graphics g)
		{
			Rectangle rect = new Rectangle(0,0,this.ClientRectangle.Width,this.ClientRectangle.Height);
			if(showTitle)
			{
				rect.Offset(0,(int)(rect.Height*0.15));
				rect.Height -= (int)(rect.Height*0.15);
			}
			if(showLegend)
				rect.Width -= (int)(rect.Width*0.2);

			int numberOfSpecialCharts = 0;
			if(numberPieSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberDoughnutSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberPyramidSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberConeSeries > 0)
				numberOfSpecialCharts += 1;

			// The series area is cut like the axis area but with its own figures: for a height of
			// 255, one or two types give offset 76 and height 179, three or four give offset 76
			// and height 102.
			Rectangle rect2 = new Rectangle(rect.Location,rect.Size);
			if(numberOfSpecialCharts == 1 || numberOfSpecialCharts == 2)
			{
				rect2.Offset(0,(int)(rect.Height*0.3));
				rect2.Height -= (int)(rect.Height*0.3);
			}
			else if(numberOfSpecialCharts == 3 || numberOfSpecialCharts == 4)
			{
				rect2.Offset(0,(int)(rect.Height*0.3));
				rect2.Height -= (int)(rect.Height*0.6);
			}

			// Area series
			for(int i=0;i<series.Count;i++)
			{
				// The areas need to be drawn backwards
				NetChartSeries s = (NetChartSeries)series[series.Count-i-1];
				// Areas are taken from the end of the list backwards and passed -1 as the index
				// argument rather than a segment number.
				if(s.SeriesType == NetChartSeriesType.SeriesTypeArea)
					s.Draw(g,rect2,
						axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
			}

			// The outer loop walks segments and the inner loop series, so each segment's
			// qualifying series are all drawn before the next segment starts. A value of exactly
			// zero passes neither this pass's below-zero test nor the positive pass's above-zero
			// test, so Draw is not called for it.
			for(int j=0;j<axis.NumSegments;j++)
			{
				// Bar series
				for(int i=0;i<series.Count;i++)
				{
					NetChartSeries s = null;
					// Under SeriesJoinGroup bars are visited last to first, otherwise first to
					// last.
					if(this.seriesJoin == NetChartSeriesJoin.SeriesJoinGroup)
						s = (NetChartSeries)series[series.Count-i-1];
					else
						s = (NetChartSeries)series[i];
					if(s.SeriesType == NetChartSeriesType.SeriesTypeBar)
						if(s.Values.Count>j)
							if(System.Convert.ToDouble(s.Values[j]) < 0)
								s.Draw(g,rect2,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,j,shadingMode,colorMode);
				}
			}
			
			// Cylinders, bubbles and lines always go last to first in this pass.
			for(int j=0;j<axis.NumSegments;j++)
			{
				// Cylinder series
				for(int i=0;i<series.Count;i++)
				{
					NetChartSeries s = (NetChartSeries)series[series.Count-i-1];
					if(s.SeriesType == NetChartSeriesType.SeriesTypeCylinder)
						if(s.Values.Count>j)
							if(System.Convert.ToDouble(s.Values[j]) < 0)
								s.Draw(g,rect2,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,j,shadingMode,colorMode);
				}
			}

			for(int j=0;j<axis.NumSegments;j++)
			{
				// Bubble series
				for(int i=0;i<series.Count;i++)
				{
					NetChartSeries s = (NetChartSeries)series[series.Count-i-1];
					if(s.SeriesType == NetChartSeriesType.SeriesTypeBubble)
						if(s.Values.Count>j)
							if(System.Convert.ToDouble(s.Values[j]) < 0)
								s.Draw(g,rect2,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,j,shadingMode,colorMode);
				}
			}

			for(int j=0;j<axis.NumSegments;j++)
			{
				// Line series
				for(int i=0;i<series.Count;i++)
				{
					NetChartSeries s = (NetChartSeries)series[series.Count-i-1];
					if(s.SeriesType == NetChartSeriesType.SeriesTypeLine)
						if(s.Values.Count>j)
							if(System.Convert.ToDouble(s.Values[j]) < 0)
								s.Draw(g,rect2,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,j,shadingMode,colorMode);
				}
			}
		}

		/// <summary>
		/// Last 3D pass, drawn over the axis foreground: lays out pie, doughnut, pyramid and cone
		/// series in their slots, then areas and the bars, cylinders, bubbles and lines whose value
		/// is above zero.
		/// </summary>
		private void Draw3DPositiveSeries(Graphics g)
		{
			Rectangle rect = new Rectangle(0,0,this.ClientRectangle.Width,this.ClientRectangle.Height);
			if(showTitle)
			{
				rect.Offset(0,(int)(rect.Height*0.15));
				rect.Height -= (int)(rect.Height*0.15);
			}
			if(showLegend)
				rect.Width -= (int)(rect.Width*0.2);

			int numberOfSpecialCharts = 0;
			if(numberPieSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberDoughnutSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberPyramidSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberConeSeries > 0)
				numberOfSpecialCharts += 1;

			// Check if contains pie, doughnut or pyramid series
			bool specialSeries = (numberPieSeries+numberDoughnutSeries+numberPyramidSeries+numberConeSeries==series.Count)?true:false;

			// specialSeries is true when every series is of a special type; only then is rect2
			// left uncut, as no axis series needs room.
			Rectangle rect2 = new Rectangle(rect.Location,rect.Size);
			if(!specialSeries)
			{
				if(numberOfSpecialCharts == 1 || numberOfSpecialCharts == 2)
				{
					rect2.Offset(0,(int)(rect.Height*0.3));
					rect2.Height -= (int)(rect.Height*0.3);
				}
				else if(numberOfSpecialCharts == 3 || numberOfSpecialCharts == 4)
				{
					rect2.Offset(0,(int)(rect.Height*0.3));
					rect2.Height -= (int)(rect.Height*0.6);
				}
			}

			// Pie, doughnut, pyramid and cone series
			for(int i=0;i<series.Count;i++)
			{
				NetChartSeries s = (NetChartSeries)series[i];
				if(s.SeriesType == NetChartSeriesType.SeriesTypePie ||
					s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut ||
					s.SeriesType == NetChartSeriesType.SeriesTypePyramid ||
					s.SeriesType == NetChartSeriesType.SeriesTypeCone)
				{
					// If a single special type makes up the whole list, each such series gets the
					// full plot area.
					if(numberPieSeries == series.Count || numberDoughnutSeries == series.Count || numberPyramidSeries == series.Count || numberConeSeries == series.Count)
						s.Draw(g,rect,
							axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
					else
					{
						// Slot height is 40% of the plot area when axis series share the control,
						// or 60% when all series are special but of several types: for 255 pixels
						// that is 102 or 153.
						Rectangle rect3 = new Rectangle(rect.Location,rect.Size);
						if(!specialSeries)
							rect3.Height -= (int)(rect3.Height*0.6);
						else
							rect3.Height -= (int)(rect3.Height*0.4);
						// With one special type, only series of that type are drawn, in the slot.
						if(numberOfSpecialCharts == 1)
						{
							if(numberPieSeries >0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(numberDoughnutSeries >0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(numberPyramidSeries >0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(numberConeSeries >0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
						}
						else if(numberOfSpecialCharts == 2)
						{
							// Two types: the slot loses 40% of its width, the first type sits at
							// its left and the second is shifted right by 70% of the narrowed
							// width, overlapping it. For a 240-pixel area: width 144, second slot
							// at x=100.
							rect3.Width -= (int)(rect3.Width*0.4);
							if(numberPieSeries >0 && numberDoughnutSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPieSeries >0 && numberPyramidSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPieSeries >0 && numberConeSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberDoughnutSeries >0 && numberPyramidSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberDoughnutSeries >0 && numberConeSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPyramidSeries >0 && numberConeSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
						}
						else if(numberOfSpecialCharts == 3)
						{
							// Three types: the width cut is taken before narrowing; the first two
							// types are placed as in the two-type case and the third spans the
							// full width again, with its top lifted 75% of the slot height above
							// the plot bottom. A plot bottom of 300 and slot height 102 put it at
							// y=224.
							int width = (int)(rect3.Width*0.4);
							if(numberPieSeries >0 && numberDoughnutSeries>0 && numberPyramidSeries>0)
							{
								rect3.Width -= width;
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
								{
									s.Draw(g,rect3,
										axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-(int)(rect3.Height*0.75)),new Size(rect3.Width+width,rect3.Height));
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPieSeries >0 && numberDoughnutSeries>0 && numberConeSeries>0)
							{
								rect3.Width -= width;
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
								{
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-(int)(rect3.Height*0.75)),new Size(rect3.Width+width,rect3.Height));
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPieSeries >0 && numberPyramidSeries>0 && numberConeSeries>0)
							{
								rect3.Width -= width;
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
								{
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-(int)(rect3.Height*0.75)),new Size(rect3.Width+width,rect3.Height));
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberDoughnutSeries >0 && numberPyramidSeries>0 && numberConeSeries>0)
							{
								rect3.Width -= width;
								if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
								{
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-(int)(rect3.Height*0.75)),new Size(rect3.Width+width,rect3.Height));
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
						}
						else if(numberOfSpecialCharts == 4)
						{
							// Four types: pie top left, doughnut top right, pyramid bottom left
							// and cone bottom right, all at the narrowed width, the bottom row
							// using the same 75% lift.
							int width = (int)(rect3.Width*0.4);
							rect3.Width -= width;
							if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
							{
								s.Draw(g,rect3,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
							{
								Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
								s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
							{
								Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-(int)(rect3.Height*0.75)),rect3.Size);
								s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}						
							else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
							{
								Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect.Bottom-(int)(rect3.Height*0.75)),rect3.Size);
								s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}						
						}						
					}
				}
			}
			// Area series
			for(int i=0;i<series.Count;i++)
			{
				// The areas need to be drawn backwards
				NetChartSeries s = (NetChartSeries)series[series.Count-i-1];
				// Areas are drawn again in this pass, in reverse list order, with 1 as the index
				// argument where the negative pass gives -1.
				if(s.SeriesType == NetChartSeriesType.SeriesTypeArea)
					s.Draw(g,rect2,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,1,shadingMode,colorMode);
			}

			for(int j=0;j<axis.NumSegments;j++)
			{
				// Bar series
				for(int i=0;i<series.Count;i++)
				{
					// Bars and cylinders in this pass always go first to last, whatever seriesJoin
					// is.
					NetChartSeries s = (NetChartSeries)series[i];
					if(s.SeriesType == NetChartSeriesType.SeriesTypeBar)
						if(s.Values.Count>j)
							if(System.Convert.ToDouble(s.Values[j]) > 0)
								s.Draw(g,rect2,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,j,shadingMode,colorMode);
				}
			}
			
			for(int j=0;j<axis.NumSegments;j++)
			{
				// Cylinder series
				for(int i=0;i<series.Count;i++)
				{
					NetChartSeries s = (NetChartSeries)series[i];
					if(s.SeriesType == NetChartSeriesType.SeriesTypeCylinder)
						if(s.Values.Count>j)
							if(System.Convert.ToDouble(s.Values[j]) > 0)
								s.Draw(g,rect2,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,j,shadingMode,colorMode);
				}
			}

			for(int j=0;j<axis.NumSegments;j++)
			{
				// Bubble series
				for(int i=0;i<series.Count;i++)
				{
					// Bubbles and lines stay last to first, as in the negative pass.
					NetChartSeries s = (NetChartSeries)series[series.Count-i-1];
					if(s.SeriesType == NetChartSeriesType.SeriesTypeBubble)
						if(s.Values.Count>j)
							if(System.Convert.ToDouble(s.Values[j]) > 0)
								s.Draw(g,rect2,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,j,shadingMode,colorMode);
				}
			}

			for(int j=0;j<axis.NumSegments;j++)
			{
				// Line series
				for(int i=0;i<series.Count;i++)
				{
					NetChartSeries s = (NetChartSeries)series[series.Count-i-1];
					if(s.SeriesType == NetChartSeriesType.SeriesTypeLine)
						if(s.Values.Count>j)
							if(System.Convert.ToDouble(s.Values[j]) > 0)
								s.Draw(g,rect2,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,j,shadingMode,colorMode);
				}
			}
		}

		/// <summary>
		/// 2D counterpart of Draw3DAxisBackground with the same area rules, calling the axis's 2D
		/// background drawing.
		/// </summary>
		private void Draw2DAxisBackground(Graphics g)
		{
			// DrawAxis
			Rectangle rect = new Rectangle(0,0,this.ClientRectangle.Width,this.ClientRectangle.Height);
			if(showTitle)
			{
				rect.Offset(0,(int)(rect.Height*0.15));
				rect.Height -= (int)(rect.Height*0.15);
			}
			if(showLegend)
				rect.Width -= (int)(rect.Width*0.2);

			Rectangle rectCopy = new Rectangle(rect.Location,rect.Size);

			int numberOfSpecialCharts = 0;
			if(numberPieSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberDoughnutSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberPyramidSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberConeSeries > 0)
				numberOfSpecialCharts += 1;

			if(numberPieSeries == 0 && numberDoughnutSeries == 0 && numberPyramidSeries == 0 && numberConeSeries == 0)
				axis.Draw2DAxisBackground(g,rect,colorMode);
			else if(numberPieSeries+numberDoughnutSeries+numberPyramidSeries+numberConeSeries != series.Count)
			{
				if(numberOfSpecialCharts == 1 || numberOfSpecialCharts == 2)
				{
					rectCopy.Offset(0,(int)(rectCopy.Height*0.3));
					rectCopy.Height -= (int)(rectCopy.Height*0.3);

					axis.Draw2DAxisBackground(g,rectCopy,colorMode);
				}
				else if(numberOfSpecialCharts == 3 || numberOfSpecialCharts == 4)
				{
					rectCopy.Offset(0,(int)(rectCopy.Height*0.25));
					rectCopy.Height -= (int)(rectCopy.Height*0.5);

					axis.Draw2DAxisBackground(g,rectCopy,colorMode);
				}
			}
		}

		/// <summary>
		/// 2D counterpart of Draw3DAxisForeground, drawn after all 2D series so the axis front
		/// layer lies on top.
		/// </summary>
		private void Draw2DAxisForeground(Graphics g)
		{
			// DrawAxis
			Rectangle rect = new Rectangle(0,0,this.ClientRectangle.Width,this.ClientRectangle.Height);
			if(showTitle)
			{
				rect.Offset(0,(int)(rect.Height*0.15));
				rect.Height -= (int)(rect.Height*0.15);
			}
			if(showLegend)
				rect.Width -= (int)(rect.Width*0.2);

			Rectangle rectCopy = new Rectangle(rect.Location,rect.Size);

			int numberOfSpecialCharts = 0;
			if(numberPieSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberDoughnutSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberPyramidSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberConeSeries > 0)
				numberOfSpecialCharts += 1;

			if(numberPieSeries == 0 && numberDoughnutSeries == 0 && numberPyramidSeries == 0 && numberConeSeries == 0)
				axis.Draw2DAxisForeground(g,rect,colorMode);
			else if(numberPieSeries+numberDoughnutSeries+numberPyramidSeries+numberConeSeries != series.Count)
			{
				if(numberOfSpecialCharts == 1 || numberOfSpecialCharts == 2)
				{
					rectCopy.Offset(0,(int)(rectCopy.Height*0.3));
					rectCopy.Height -= (int)(rectCopy.Height*0.3);

					axis.Draw2DAxisForeground(g,rectCopy,colorMode);
				}
				else if(numberOfSpecialCharts == 3 || numberOfSpecialCharts == 4)
				{
					rectCopy.Offset(0,(int)(rectCopy.Height*0.25));
					rectCopy.Height -= (int)(rectCopy.Height*0.5);

					axis.Draw2DAxisForeground(g,rectCopy,colorMode);
				}
			}

		}

		/// <summary>
		/// Single 2D series pass: special charts in their slots, then all areas, bars and cylinders
		/// in list order, and finally lines and bubbles last to first. Every call passes -1 as the
		/// index, so each series gets one Draw call instead of one per segment.
		/// </summary>
		private void Draw2DSeries(Graphics g)
		{
			Rectangle rect = new Rectangle(0,0,this.ClientRectangle.Width,this.ClientRectangle.Height);
			if(showTitle)
			{
				rect.Offset(0,(int)(rect.Height*0.15));
				rect.Height -= (int)(rect.Height*0.15);
			}
			if(showLegend)
				rect.Width -= (int)(rect.Width*0.2);

			int numberOfSpecialCharts = 0;
			if(numberPieSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberDoughnutSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberPyramidSeries > 0)
				numberOfSpecialCharts += 1;
			if(numberConeSeries > 0)
				numberOfSpecialCharts += 1;

			// Check if contains pie, doughnut or pyramid series
			bool specialSeries = (numberPieSeries+numberDoughnutSeries+numberPyramidSeries+numberConeSeries==series.Count)?true:false;

			Rectangle rect2 = new Rectangle(rect.Location,rect.Size);
			// Unlike the 3D pass, rect2 is cut whenever special types are present, even if every
			// series is special.
			if(numberOfSpecialCharts == 1 || numberOfSpecialCharts == 2)
			{
				rect2.Offset(0,(int)(rect.Height*0.3));
				rect2.Height -= (int)(rect.Height*0.3);
			}
			else if(numberOfSpecialCharts == 3 || numberOfSpecialCharts == 4)
			{
				rect2.Offset(0,(int)(rect.Height*0.3));
				rect2.Height -= (int)(rect.Height*0.6);
			}

			// Pie, doughnut, pyramid and cone series
			for(int i=0;i<series.Count;i++)
			{
				NetChartSeries s = (NetChartSeries)series[i];
				if(s.SeriesType == NetChartSeriesType.SeriesTypePie ||
					s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut ||
					s.SeriesType == NetChartSeriesType.SeriesTypePyramid ||
					s.SeriesType == NetChartSeriesType.SeriesTypeCone)
				{
					if(numberPieSeries == series.Count || numberDoughnutSeries == series.Count || numberPyramidSeries == series.Count || numberConeSeries == series.Count)
						s.Draw(g,rect,
							axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
					else
					{
						Rectangle rect3 = new Rectangle(rect.Location,rect.Size);
						// In 2D the slot keeps only 30% of the height when axis series are
						// present, 77 of 255 pixels, and 60% (153) otherwise.
						if(!specialSeries)
							rect3.Height -= (int)(rect3.Height*0.7);
						else
							rect3.Height -= (int)(rect3.Height*0.4);
					
						if(numberOfSpecialCharts == 1)
						{
							if(numberPieSeries >0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(numberDoughnutSeries >0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(numberPyramidSeries >0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(numberConeSeries >0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
						}
						else if(numberOfSpecialCharts == 2)
						{
							rect3.Width -= (int)(rect3.Width*0.4);
							if(numberPieSeries >0 && numberDoughnutSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPieSeries >0 && numberPyramidSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPieSeries >0 && numberConeSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberDoughnutSeries >0 && numberPyramidSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberDoughnutSeries >0 && numberConeSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPyramidSeries >0 && numberConeSeries>0)
							{
								if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
						}
						else if(numberOfSpecialCharts == 3)
						{
							int width = (int)(rect3.Width*0.4);
							if(numberPieSeries >0 && numberDoughnutSeries>0 && numberPyramidSeries>0)
							{
								rect3.Width -= width;
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
								{
									s.Draw(g,rect3,
										axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									// In 2D the bottom slot sits flush with the plot bottom: its
									// top is rect.Bottom minus the slot height.
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-rect3.Height),new Size(rect3.Width+width,rect3.Height));
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPieSeries >0 && numberDoughnutSeries>0 && numberConeSeries>0)
							{
								rect3.Width -= width;
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
								{
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-rect3.Height),new Size(rect3.Width+width,rect3.Height));
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberPieSeries >0 && numberPyramidSeries>0 && numberConeSeries>0)
							{
								rect3.Width -= width;
								if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
								{
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-rect3.Height),new Size(rect3.Width+width,rect3.Height));
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
							else if(numberDoughnutSeries >0 && numberPyramidSeries>0 && numberConeSeries>0)
							{
								rect3.Width -= width;
								if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
								{
									s.Draw(g,rect3,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
								else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
								{
									Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-rect3.Height),new Size(rect3.Width+width,rect3.Height));
									s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
								}
							}
						}
						else if(numberOfSpecialCharts == 4)
						{
							int width = (int)(rect3.Width*0.4);
							rect3.Width -= width;
							if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
							{
								s.Draw(g,rect3,
									axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
							{
								Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect3.Location.Y),rect3.Size);
								s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}
							else if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
							{
								Rectangle rect4 = new Rectangle(new Point(rect3.Location.X,rect.Bottom-rect3.Height),rect3.Size);
								s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}						
							else if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
							{
								Rectangle rect4 = new Rectangle(new Point(rect3.Location.X+(int)(rect3.Width*0.7),rect.Bottom-rect3.Height),rect3.Size);
								s.Draw(g,rect4,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
							}						
						}						
					}
				}
			}
			// Area series
			for(int i=0;i<series.Count;i++)
			{
				// Areas run in list order here, unlike the reverse order used in 3D.
				NetChartSeries s = (NetChartSeries)series[i];
				if(s.SeriesType == NetChartSeriesType.SeriesTypeArea)
					s.Draw(g,rect2,axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
			}
			// Bar series
			for(int i=0;i<series.Count;i++)
			{
				NetChartSeries s = (NetChartSeries)series[i];
				if(s.SeriesType == NetChartSeriesType.SeriesTypeBar)
					s.Draw(g,rect2,
						axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
			}
			// Cylinder series
			for(int i=0;i<series.Count;i++)
			{
				NetChartSeries s = (NetChartSeries)series[i];
				if(s.SeriesType == NetChartSeriesType.SeriesTypeCylinder)
					s.Draw(g,rect2,
						axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
			}
			// Line series
			for(int i=0;i<series.Count;i++)
			{
				// Lines and bubbles share one loop running last to first, so the first series in
				// the list is painted last and ends up on top.
				NetChartSeries s = (NetChartSeries)series[series.Count-i-1];
				if(s.SeriesType == NetChartSeriesType.SeriesTypeLine ||
					s.SeriesType == NetChartSeriesType.SeriesTypeBubble)
					s.Draw(g,rect2,
						axis,series,this.seriesJoin,this.seriesExplode,graphicsMode,-1,shadingMode,colorMode);
			}
		}

		#region Events

		/// <summary>
		/// Keeps the control at least 300×300, rebuilds the off-screen buffer at the new client
		/// size and replaces the control's Region with a rectangle whose corners are rounded by
		/// arcSize.
		/// </summary>
		private void NetChart_Resize(object sender, System.EventArgs e)
		{
			// Assigning a Width or Height below the minimum raises Resize again, so the handler
			// can run nested; each run rebuilds buffer and region for the size current at that
			// moment.
			if(this.Width<300)
				this.Width=300;
			if(this.Height<300)
				this.Height=300;
			// Bitmap
			memoryImage.Dispose();
			// The old buffer is disposed first and memoryGraphics rebound to the new one, so
			// anything GetChartBitmap rendered before is gone.
			memoryImage = new Bitmap(this.ClientRectangle.Width,this.ClientRectangle.Height);
			memoryGraphics.Dispose();
			memoryGraphics = Graphics.FromImage(memoryImage);

			if(windowRegion!=null)
				windowRegion.Dispose();

			// Same clockwise corner construction as the outlines in DrawBackground, but on the
			// exact client edges.
			System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
			path.AddLine(this.ClientRectangle.Left,this.ClientRectangle.Bottom-arcSize,this.ClientRectangle.Left,this.ClientRectangle.Top+arcSize);
			path.AddArc(this.ClientRectangle.Left,this.ClientRectangle.Top,arcSize,arcSize,-180,90);
			path.AddLine(this.ClientRectangle.Left+arcSize,this.ClientRectangle.Top,this.ClientRectangle.Right-arcSize,this.ClientRectangle.Top);
			path.AddArc(this.ClientRectangle.Right-arcSize,this.ClientRectangle.Top,arcSize,arcSize,-90,90);
			path.AddLine(this.ClientRectangle.Right,this.ClientRectangle.Top+arcSize,this.ClientRectangle.Right,this.ClientRectangle.Bottom-arcSize);
			path.AddArc(this.ClientRectangle.Right-arcSize,this.ClientRectangle.Bottom-arcSize,arcSize,arcSize,0,90);
			path.AddLine(this.ClientRectangle.Right-arcSize,this.ClientRectangle.Bottom,this.ClientRectangle.Left+arcSize,this.ClientRectangle.Bottom);
			path.AddArc(this.ClientRectangle.Left,this.ClientRectangle.Bottom-arcSize,arcSize,arcSize,-270,90);
			path.CloseFigure();
			windowRegion = new Region(path);
			// Assigning Region clips the window to the rounded shape, hiding the corners.
			this.Region = windowRegion;

			path.Dispose();
		}

		/// <summary>
		/// Copies the latest GetChartBitmap output, scaled into printRectangle, without redrawing
		/// the chart; HasMorePages is never set, so one page is printed.
		/// </summary>
		private void NetChart_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			e.Graphics.DrawImage(memoryImage,this.printRectangle);
		}

		/// <summary>
		/// Draws straight onto the paint Graphics in the same order as GetChartBitmap.
		/// </summary>
		private void NetChart_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			DrawBackground(e.Graphics);

			DrawTitle(e.Graphics);
			
			DrawLegend(e.Graphics);

			if(graphicsMode == NetChartGraphicsMode.GraphicsMode2D)
			{
				Draw2DAxisBackground(e.Graphics);
				Draw2DSeries(e.Graphics);
				Draw2DAxisForeground(e.Graphics);
			}
			else
			{
				// Axis background, negative values, axis foreground, positive values: this order
				// lets the axis front layer cover negative values while positive values lie over
				// it.
				Draw3DAxisBackground(e.Graphics);
				Draw3DNegativeSeries(e.Graphics);
				Draw3DAxisForeground(e.Graphics);
				Draw3DPositiveSeries(e.Graphics);
			}
		}

		#endregion

		#region Control methods

		/// <summary>
		/// Adds a series with the given name and whatever else a new NetChartSeries starts with,
		/// then refreshes axis data; nothing is repainted until UpdateChart or Refresh.
		/// </summary>
		public void AddSeries(string seriesName)
		{
			NetChartSeries n = new NetChartSeries();
			n.SeriesName = seriesName;
			series.Add(n);
			SetAxisParams();
		}

		/// <summary>
		/// Copies color, name, type, visibility and values into a new series, so later edits to the
		/// caller's object do not reach the chart; null is ignored. LoadXML adds every series it
		/// reads through here.
		/// </summary>
		public void AddSeries(NetChartSeries newSerie)
		{
			if(newSerie!=null)
			{
				NetChartSeries n = new NetChartSeries();
				n.SeriesColor = newSerie.SeriesColor;
				n.SeriesName = newSerie.SeriesName;
				n.SeriesType = newSerie.SeriesType;
				n.Visible = newSerie.Visible;
				n.Values.AddRange(newSerie.Values);
				series.Add(n);
				SetAxisParams();
			}
		}

		/// <summary>
		/// Returns the stored series itself, or null for an index outside 0..Count-1; after
		/// changing its values or type call UpdateChart so SetAxisParams recounts types and range.
		/// </summary>
		public NetChartSeries GetSeries(int index)
		{
			NetChartSeries returnSeries = null;
			if(index >= 0 && index < series.Count)
				returnSeries = (NetChartSeries)series[index];
			return returnSeries;
		}

		public int GetSeriesNumber()
		{
			return series.Count;
		}

		/// <summary>
		/// Empties the list only; type counts and axis range keep their old values until
		/// SetAxisParams runs, for example through UpdateChart.
		/// </summary>
		public void ClearSeries()
		{
			series.Clear();
		}

		/// <summary>
		/// Renders into the shared buffer and writes it to a file: JPEG at quality 100, GIF after
		/// passing through the OctreeQuantizer, any other format through Bitmap.Save directly. The
		/// buffer stays owned by the control and is not disposed here.
		/// </summary>
		public void Save(string fileName, ImageFormat imageFormat)
		{
			Bitmap newImage = GetChartBitmap();

			// Encoder parameter for image quality 
			if(imageFormat == ImageFormat.Jpeg)
			{
				// Takes the encoder at index 1 of the list GDI+ returns.
				ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
				EncoderParameters param = new EncoderParameters(1);
				param.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality,(long)100);
				// Save the bitmap JPG format 
				newImage.Save(fileName,encoders[1],param);
			}
			else if(imageFormat == ImageFormat.Gif)
			{
				// The quantizer's returned bitmap is the one saved as GIF and is disposed once
				// written.
				ImageQuantization.OctreeQuantizer quantizer = new ImageQuantization.OctreeQuantizer(255, 8);
				Bitmap newImage2 = quantizer.Quantize(newImage);
				newImage2.Save(fileName,ImageFormat.Gif);
				newImage2.Dispose();
			}
			else
				// Save the bitmap in custom format
				newImage.Save(fileName,imageFormat);

		}

		/// <summary>
		/// Stores the page rectangle, renders the buffer and opens a non-modal print preview bound
		/// to printDocument1, whose PrintPage handler copies that buffer.
		/// </summary>
		public void Print(Rectangle customRectangle)
		{
			this.printRectangle = customRectangle;

			// Called only for its side effect of rendering into memoryImage, which the print
			// handler reads.
			GetChartBitmap();
			PrintPreviewDialog ppdlg = new PrintPreviewDialog();
			ppdlg.Document = printDocument1;
			ppdlg.Show();

		}

		/// <summary>
		/// Recomputes segment count, type counts and axis range from the current series; Refresh
		/// then invalidates and repaints at once.
		/// </summary>
		public void UpdateChart()
		{
			SetAxisParams();
			this.Refresh();
		}

		/// <summary>
		/// Hands the list to the axis; the display is not updated until UpdateChart or Refresh.
		/// </summary>
		public void SetAxisLabels(ArrayList xLabelsList)
		{
			axis.AxisXLabels = xLabelsList;
		}

		/// <summary>
		/// Renders the buffer, encodes it as BMP and writes it as the response body; Clear drops
		/// any output already buffered and End finishes the response, so code after this call in
		/// the request does not run.
		/// </summary>
		public void OutputAsBmp(HttpResponse httpResponse)
		{
			Bitmap newImage = GetChartBitmap();

			// The whole image is encoded into memory first and then copied to the output stream in
			// one write.
			MemoryStream memoryStream = new MemoryStream();
			newImage.Save(memoryStream, ImageFormat.Bmp);

			httpResponse.ContentType = "image/bmp";
			httpResponse.Clear();
			memoryStream.WriteTo(httpResponse.OutputStream);
			httpResponse.End();
		}

		/// <summary>
		/// Same as OutputAsBmp with PNG encoding and content type.
		/// </summary>
		public void OutputAsPng(HttpResponse httpResponse)
		{
			Bitmap newImage = GetChartBitmap();

			MemoryStream memoryStream = new MemoryStream();
			newImage.Save(memoryStream, ImageFormat.Png);

			httpResponse.ContentType = "image/png";
			httpResponse.Clear();
			memoryStream.WriteTo(httpResponse.OutputStream);
			httpResponse.End();
		}

		/// <summary>
		/// Encodes straight into the response stream with the encoder at index 1 of the GDI+ list
		/// and quality 100, then ends the response.
		/// </summary>
		public void OutputAsJpeg(HttpResponse httpResponse)
		{
			Bitmap newImage = GetChartBitmap();

			// Encoder parameter for image quality 
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
			EncoderParameters param = new EncoderParameters(1);
			param.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality,(long)100);
			// Save the bitmap JPG format 
			httpResponse.ContentType = "image/jpeg";
			httpResponse.Clear();
			newImage.Save(httpResponse.OutputStream,encoders[1],param);
			httpResponse.End();
		}

		/// <summary>
		/// Passes the buffer through the OctreeQuantizer and writes the result as GIF to the
		/// response, disposing the quantized bitmap before ending the response.
		/// </summary>
		public void OutputAsGif(HttpResponse httpResponse)
		{
			Bitmap newImage = GetChartBitmap();

			ImageQuantization.OctreeQuantizer quantizer = new ImageQuantization.OctreeQuantizer(255, 8);
			Bitmap newImage2 = quantizer.Quantize(newImage);

			httpResponse.ContentType = "image/gif";
			httpResponse.Clear();
			newImage2.Save(httpResponse.OutputStream,ImageFormat.Gif);
			newImage2.Dispose();
			httpResponse.End();
		}

		/// <summary>
		/// Writes the root NetChartControl with three children in fixed order: Global (Title,
		/// Subtitle, Background, Mode, Visibility, Other), Axis and SeriesCollection. LoadXML reads
		/// these by position and checks child counts, so adding, removing or reordering an element
		/// here must be mirrored there. Colors are stored as ToArgb integers, enums by name and
		/// booleans as True/False.
		/// </summary>
		public void SaveXML(string filename)
		{
			// No declaration node is created in the document, so the root element is its first
			// child, which LoadXML relies on.
			UTF8Encoding encoding = new UTF8Encoding();

			XmlDocument myXmlDoc = new XmlDocument();
			// Title
			XmlElement title = myXmlDoc.CreateElement("Title");
			XmlElement titleText = myXmlDoc.CreateElement("TitleText");
			XmlElement titleColor = myXmlDoc.CreateElement("TitleColor");
			// The local element names shadow the fields, so the fields are reached through this.
			titleText.InnerText = this.titleText;
			titleColor.InnerText = this.titleColor.ToArgb().ToString();
			title.AppendChild(titleText);
			title.AppendChild(titleColor);
			// Subtitle
			XmlElement subtitle = myXmlDoc.CreateElement("Subtitle");
			XmlElement subtitleText = myXmlDoc.CreateElement("SubtitleText");
			XmlElement subtitleColor = myXmlDoc.CreateElement("SubtitleColor");
			subtitleText.InnerText = this.subtitleText;
			subtitleColor.InnerText = this.subtitleColor.ToArgb().ToString();
			subtitle.AppendChild(subtitleText);
			subtitle.AppendChild(subtitleColor);
			// Background
			XmlElement background = myXmlDoc.CreateElement("Background");
			XmlElement transparentColor = myXmlDoc.CreateElement("TransparentColor");
			// ToArgb packs alpha and RGB into one signed int and Color.FromArgb(int) in LoadXML
			// unpacks it, so alpha survives the round trip.
			transparentColor.InnerText = this.transparentColor.ToArgb().ToString();
			background.AppendChild(transparentColor);
			XmlElement firstBgColor = myXmlDoc.CreateElement("FirstBgColor");
			firstBgColor.InnerText = this.firstBgColor.ToArgb().ToString();
			background.AppendChild(firstBgColor);
			XmlElement secondBgColor = myXmlDoc.CreateElement("SecondBgColor");
			secondBgColor.InnerText = this.secondBgColor.ToArgb().ToString();
			background.AppendChild(secondBgColor);
			XmlElement gradientAngle = myXmlDoc.CreateElement("GradientAngle");
			gradientAngle.InnerText = this.gradientAngle.ToString();
			background.AppendChild(gradientAngle);
			XmlElement backgroundBitmap = myXmlDoc.CreateElement("BackgroundBitmap");
			backgroundBitmap.InnerText = this.backgroundBitmap.ToString();
			background.AppendChild(backgroundBitmap);
			// Mode
			XmlElement mode = myXmlDoc.CreateElement("Mode");
			XmlElement backgroundMode = myXmlDoc.CreateElement("BackgroundMode");
			backgroundMode.InnerText = this.backgroundMode.ToString();
			mode.AppendChild(backgroundMode);
			XmlElement colorMode = myXmlDoc.CreateElement("ColorMode");
			colorMode.InnerText = this.colorMode.ToString();
			mode.AppendChild(colorMode);
			XmlElement seriesJoin = myXmlDoc.CreateElement("SeriesJoin");
			seriesJoin.InnerText = this.seriesJoin.ToString();
			mode.AppendChild(seriesJoin);
			XmlElement seriesExplode = myXmlDoc.CreateElement("SeriesExplode");
			seriesExplode.InnerText = this.seriesExplode.ToString();
			mode.AppendChild(seriesExplode);
			XmlElement graphicsMode = myXmlDoc.CreateElement("GraphicsMode");
			graphicsMode.InnerText = this.graphicsMode.ToString();
			mode.AppendChild(graphicsMode);
			XmlElement shadingMode = myXmlDoc.CreateElement("ShadingMode");
			shadingMode.InnerText = this.shadingMode.ToString();
			mode.AppendChild(shadingMode);
			// Visibility
			XmlElement globalVisibility = myXmlDoc.CreateElement("Visibility");
			XmlElement globalShowTitle = myXmlDoc.CreateElement("ShowTitle");
			globalShowTitle.InnerText = this.showTitle.ToString();
			globalVisibility.AppendChild(globalShowTitle);
			XmlElement globalShowLegend = myXmlDoc.CreateElement("ShowLegend");
			globalShowLegend.InnerText = this.showLegend.ToString();
			globalVisibility.AppendChild(globalShowLegend);
			XmlElement globalShowLabels = myXmlDoc.CreateElement("ShowLabels");
			globalShowLabels.InnerText = this.showLabels.ToString();
			globalVisibility.AppendChild(globalShowLabels);
			// Other
			XmlElement other = myXmlDoc.CreateElement("Other");
			XmlElement otherWidth = myXmlDoc.CreateElement("Width");
			// Client width and height; LoadXML feeds them back through Width and Height.
			otherWidth.InnerText = this.ClientRectangle.Width.ToString();
			other.AppendChild(otherWidth);
			XmlElement otherHeight = myXmlDoc.CreateElement("Height");
			otherHeight.InnerText = this.ClientRectangle.Height.ToString();
			other.AppendChild(otherHeight);
			// Global
			XmlElement optionsElement = myXmlDoc.CreateElement("Global");
			optionsElement.AppendChild(title);
			optionsElement.AppendChild(subtitle);
			optionsElement.AppendChild(background);
			optionsElement.AppendChild(mode);
			optionsElement.AppendChild(globalVisibility);
			optionsElement.AppendChild(other);

			XmlElement axisElement = myXmlDoc.CreateElement("Axis");
			XmlElement axisType = myXmlDoc.CreateElement("AxisType");
			axisType.InnerText = this.axis.AxisType.ToString();
			axisElement.AppendChild(axisType);
			XmlElement axisLabels = myXmlDoc.CreateElement("AxisLabels");
			// Each label is written with ToString, whatever the axis type is.
			for(int i=0; i<axis.AxisXLabels.Count;i++)
			{
				XmlElement labelElement = myXmlDoc.CreateElement("Label");
				labelElement.InnerText = this.axis.AxisXLabels[i].ToString();
				axisLabels.AppendChild(labelElement);
			}
			axisElement.AppendChild(axisLabels);
			XmlElement axisColor = myXmlDoc.CreateElement("AxisColor");
			axisColor.InnerText = this.axis.AxisColor.ToArgb().ToString();
			axisElement.AppendChild(axisColor);

			XmlElement seriesCollection = myXmlDoc.CreateElement("SeriesCollection");
			for(int i=0; i<series.Count;i++)
			{
				NetChartSeries ns = (NetChartSeries)series[i];
				XmlElement seriesElement = myXmlDoc.CreateElement("Series");
				XmlElement seriesName = myXmlDoc.CreateElement("SeriesName");
				seriesName.InnerText = ns.SeriesName;
				seriesElement.AppendChild(seriesName);
				XmlElement seriesColor = myXmlDoc.CreateElement("SeriesColor");
				seriesColor.InnerText = ns.SeriesColor.ToArgb().ToString();
				seriesElement.AppendChild(seriesColor);
				XmlElement seriesType = myXmlDoc.CreateElement("SeriesType");
				seriesType.InnerText = ns.SeriesType.ToString();
				seriesElement.AppendChild(seriesType);
				XmlElement seriesVisible = myXmlDoc.CreateElement("SeriesVisible");
				seriesVisible.InnerText = ns.Visible.ToString();
				seriesElement.AppendChild(seriesVisible);

				XmlElement valueCollection = myXmlDoc.CreateElement("ValuesCollection");
				for(int j=0; j< ns.Values.Count;j++)
				{
					XmlElement valueElement = myXmlDoc.CreateElement("Value");
					valueElement.InnerText = ns.Values[j].ToString();
					valueCollection.AppendChild(valueElement);
				}
				seriesElement.AppendChild(valueCollection);
				seriesCollection.AppendChild(seriesElement);
			}

			XmlElement rootNode = myXmlDoc.CreateElement("NetChartControl");
			rootNode.AppendChild(optionsElement);
			rootNode.AppendChild(axisElement);
			rootNode.AppendChild(seriesCollection);
			myXmlDoc.AppendChild(rootNode);
			// The using block disposes the writer, closing the file.
			using(XmlTextWriter xmlWriter = new XmlTextWriter(filename, encoding))
				myXmlDoc.WriteTo(xmlWriter);

		}

		/// <summary>
		/// Reads a file written by SaveXML and applies it, doing nothing if the file is missing.
		/// Each group is accepted only if its name and child count match, but fields inside a group
		/// are read by position, and one rejected group does not stop the others. UpdateChart runs
		/// at the end whenever the file exists, even if the root element did not match.
		/// </summary>
		public void LoadXML(string filename)
		{
			if(File.Exists(filename))
			{
				XmlDocument myXmlDoc = new XmlDocument();
				// With XmlResolver set to null, Load resolves no external resources the file
				// refers to.
				myXmlDoc.XmlResolver = null;
				myXmlDoc.Load(filename);
				// Expects the root element to be the first node, as SaveXML writes it; a leading
				// declaration or comment would make this cast fail.
				XmlElement rootElement = (XmlElement)myXmlDoc.FirstChild;
				if(rootElement.HasChildNodes && rootElement.Name == "NetChartControl")
				{
					XmlElement optionsElement = (XmlElement)rootElement.ChildNodes[0];
					// Global must have exactly six children in SaveXML's order; otherwise all
					// global settings are skipped.
					if(optionsElement.HasChildNodes && optionsElement.ChildNodes.Count == 6 && optionsElement.Name == "Global")
					{
						//Global.Title
						XmlElement globalTitle = (XmlElement)optionsElement.ChildNodes[0];
						if(globalTitle.HasChildNodes && globalTitle.ChildNodes.Count == 2 && globalTitle.Name == "Title")
						{
							XmlElement globalTitleText = (XmlElement)globalTitle.ChildNodes[0];
							this.titleText = globalTitleText.InnerText;
							XmlElement globalTitleColor = (XmlElement)globalTitle.ChildNodes[1];
							this.titleColor = Color.FromArgb(Convert.ToInt32(globalTitleColor.InnerText));
						}
						//Global.Subtitle
						XmlElement globalSubtitle = (XmlElement)optionsElement.ChildNodes[1];
						if(globalSubtitle.HasChildNodes && globalSubtitle.ChildNodes.Count == 2 && globalSubtitle.Name == "Subtitle")
						{
							XmlElement globalSubtitleText = (XmlElement)globalSubtitle.ChildNodes[0];
							this.subtitleText = globalSubtitleText.InnerText;
							XmlElement globalSubtitleColor = (XmlElement)globalSubtitle.ChildNodes[1];
							this.subtitleColor = Color.FromArgb(Convert.ToInt32(globalSubtitleColor.InnerText));
						}
						//Global.Background
						XmlElement globalBackground = (XmlElement)optionsElement.ChildNodes[2];
						// Background needs five children; the fifth is the image path.
						if(globalBackground.HasChildNodes && globalBackground.ChildNodes.Count == 5 && globalBackground.Name == "Background")
						{
							XmlElement globalTransparentColor = (XmlElement)globalBackground.ChildNodes[0];
							this.transparentColor = Color.FromArgb(Convert.ToInt32(globalTransparentColor.InnerText));
							XmlElement globalFirstBgColor = (XmlElement)globalBackground.ChildNodes[1];
							this.firstBgColor = Color.FromArgb(Convert.ToInt32(globalFirstBgColor.InnerText));
							XmlElement globalSecondBgColor = (XmlElement)globalBackground.ChildNodes[2];
							this.secondBgColor = Color.FromArgb(Convert.ToInt32(globalSecondBgColor.InnerText));
							XmlElement globalGradientAngle = (XmlElement)globalBackground.ChildNodes[3];
							this.gradientAngle = (float)Convert.ToDouble(globalGradientAngle.InnerText);
							XmlElement globalBackgroundBitmap = (XmlElement)globalBackground.ChildNodes[4];
							// Goes through the property so the background images are reloaded from
							// the stored path.
							this.BackgroundBitmap = globalBackgroundBitmap.InnerText;
						}
						//Global.Mode
						XmlElement globalMode = (XmlElement)optionsElement.ChildNodes[3];
						if(globalMode.HasChildNodes && globalMode.ChildNodes.Count == 6 && globalMode.Name == "Mode")
						{
							// Background Mode
							XmlElement globalBackgroundMode = (XmlElement)globalMode.ChildNodes[0];
							// Unrecognized text leaves the current value unchanged; the same holds
							// for the other enum switches below.
							switch(globalBackgroundMode.InnerText)
							{
								case "BackgroundModeDefault":
									this.backgroundMode = NetChartBackgroundMode.BackgroundModeDefault;
									break;
								case "BackgroundModeGradient":
									this.backgroundMode = NetChartBackgroundMode.BackgroundModeGradient;
									break;
								case "BackgroundModeImage":
									this.backgroundMode = NetChartBackgroundMode.BackgroundModeImage;
									break;
							}
							// Color Mode
							XmlElement globalColorMode = (XmlElement)globalMode.ChildNodes[1];
							switch(globalColorMode.InnerText)
							{
								case "ColorModeBW":
									this.colorMode = NetChartColorMode.ColorModeBW;
									break;
								case "ColorModeRGB":
									this.colorMode = NetChartColorMode.ColorModeRGB;
									break;
								case "ColorModeSepia":
									this.colorMode = NetChartColorMode.ColorModeSepia;
									break;
							}
							// Series Join
							XmlElement globalSeriesJoin = (XmlElement)globalMode.ChildNodes[2];
							switch(globalSeriesJoin.InnerText)
							{
								case "SeriesJoinGroup":
									this.seriesJoin = NetChartSeriesJoin.SeriesJoinGroup;
									break;
								case "SeriesJoinSingle":
									this.seriesJoin = NetChartSeriesJoin.SeriesJoinSingle;
									break;
							}
							// Series Explode
							XmlElement globalSeriesExplode = (XmlElement)globalMode.ChildNodes[3];
							switch(globalSeriesExplode.InnerText)
							{
								case "SeriesExplodeFar":
									this.seriesExplode = NetChartSeriesExplode.SeriesExplodeFar;
									break;
								case "SeriesExplodeNone":
									this.seriesExplode = NetChartSeriesExplode.SeriesExplodeNone;
									break;
							}
							// Graphics Mode
							XmlElement globalGraphicsMode = (XmlElement)globalMode.ChildNodes[4];
							switch(globalGraphicsMode.InnerText)
							{
								case "GraphicsMode2D":
									this.graphicsMode = NetChartGraphicsMode.GraphicsMode2D;
									break;
								case "GraphicsMode3D":
									this.graphicsMode = NetChartGraphicsMode.GraphicsMode3D;
									break;
							}
							// Shading Mode
							XmlElement globalShadingMode = (XmlElement)globalMode.ChildNodes[5];
							switch(globalShadingMode.InnerText)
							{
								case "ShadingMode0":
									this.shadingMode = NetChartShadingMode.ShadingMode0;
									break;
								case "ShadingMode1":
									this.shadingMode = NetChartShadingMode.ShadingMode1;
									break;
							}
						}
						//Global.Visibility
						XmlElement globalVisibility = (XmlElement)optionsElement.ChildNodes[4];
						if(globalVisibility.HasChildNodes && globalVisibility.ChildNodes.Count == 3 && globalVisibility.Name == "Visibility")
						{
							XmlElement showTitle = (XmlElement)globalVisibility.ChildNodes[0];
							// Only the exact text True enables a flag; any other text, lowercase
							// true included, turns it off.
							if(showTitle.InnerText == "True")
								this.showTitle = true;
							else
								this.showTitle = false;
							XmlElement showLegend = (XmlElement)globalVisibility.ChildNodes[1];
							if(showLegend.InnerText == "True")
								this.showLegend = true;
							else
								this.showLegend = false;
							XmlElement showLabels = (XmlElement)globalVisibility.ChildNodes[2];
							// Through the property so the axis gets the flag too.
							if(showLabels.InnerText == "True")
								this.ShowLabels = true;
							else
								this.ShowLabels = false;
						}

						//Global.Other
						XmlElement globalOther = (XmlElement)optionsElement.ChildNodes[5];
						if(globalOther.HasChildNodes && globalOther.ChildNodes.Count == 2 && globalOther.Name == "Other")
						{
							XmlElement otherWidth = (XmlElement)globalOther.ChildNodes[0];
							// Setting Width and Height raises Resize, which still enforces the
							// 300-pixel minimum and rebuilds the buffer.
							this.Width = Convert.ToInt32(otherWidth.InnerText);
							XmlElement otherHeight = (XmlElement)globalOther.ChildNodes[1];
							this.Height = Convert.ToInt32(otherHeight.InnerText);
						}
					}
					//Axis
					XmlElement axisElement = (XmlElement)rootElement.ChildNodes[1];
					// Axis needs exactly three children: type, labels and color.
					if(axisElement.HasChildNodes && axisElement.ChildNodes.Count == 3 && axisElement.Name == "Axis")
					{
						// Axis Type
						XmlElement axisType = (XmlElement)axisElement.ChildNodes[0];
						// The type is set on the axis directly, bypassing the AxisType property,
						// so the field is copied back afterwards and SetAxisParams runs later
						// through UpdateChart.
						switch(axisType.InnerText)
						{
							case "AxisType12Hours":
								this.axis.AxisType = NetChartAxisType.AxisType12Hours;
								break;
							case "AxisType24Hours":
								this.axis.AxisType = NetChartAxisType.AxisType24Hours;
								break;
							case "AxisTypeCustom":
								this.axis.AxisType =NetChartAxisType.AxisTypeCustom;
								break;
							case "AxisTypeMonths":
								this.axis.AxisType = NetChartAxisType.AxisTypeMonths;
								break;
							case "AxisTypeWeekdays":
								this.axis.AxisType = NetChartAxisType.AxisTypeWeekdays;
								break;
							case "AxisTypeWorkdays":
								this.axis.AxisType =NetChartAxisType.AxisTypeWorkdays;
								break;
						}
						this.axisType = this.axis.AxisType;
						// Axis Labels
						XmlElement axisLabels = (XmlElement)axisElement.ChildNodes[1];
						// Stored labels are applied only for AxisTypeCustom; for other types the
						// axis keeps the labels it has.
						if(axisLabels.HasChildNodes && axisLabels.ChildNodes.Count>0 && axisLabels.Name == "AxisLabels")
							if(this.axis.AxisType == NetChartAxisType.AxisTypeCustom)
							{
								ArrayList arr = new ArrayList();
								for(int i=0;i<axisLabels.ChildNodes.Count;i++)
								{
									XmlElement axisLabel = (XmlElement)axisLabels.ChildNodes[i];
									arr.Add(axisLabel.InnerText);
								}
								this.SetAxisLabels(arr);
							}
						// Axis Color
						XmlElement axisColor = (XmlElement)axisElement.ChildNodes[2];
						// Read as a signed ARGB integer, as SaveXML wrote it.
						this.axis.AxisColor = Color.FromArgb(Convert.ToInt32(axisColor.InnerText));
					}

					// SeriesCollection
					XmlElement seriesCollection = (XmlElement)rootElement.ChildNodes[2];
					if(seriesCollection.HasChildNodes && seriesCollection.ChildNodes.Count>0 && seriesCollection.Name == "SeriesCollection")
					{
						// Existing series are dropped only when the file holds at least one series
						// element; an empty collection keeps the current series.
						this.ClearSeries();
						// NetChartSeries
						for(int i=0;i<seriesCollection.ChildNodes.Count;i++)
						{
							XmlElement series = (XmlElement)seriesCollection.ChildNodes[i];
							// Series elements with other than five children are skipped.
							if(series.HasChildNodes && series.ChildNodes.Count == 5 && series.Name == "Series")
							{
								NetChartSeries ns = new NetChartSeries();

								XmlElement seriesName = (XmlElement)series.ChildNodes[0];
								ns.SeriesName = seriesName.InnerText;
								XmlElement seriesColor = (XmlElement)series.ChildNodes[1];
								ns.SeriesColor = Color.FromArgb(Convert.ToInt32(seriesColor.InnerText));
								// Type
								XmlElement seriesType = (XmlElement)series.ChildNodes[2];
								// An unknown type name leaves the type a new NetChartSeries starts
								// with.
								switch(seriesType.InnerText)
								{
									case "SeriesTypeArea":
										ns.SeriesType = NetChartSeriesType.SeriesTypeArea;
										break;
									case "SeriesTypeBar":
										ns.SeriesType = NetChartSeriesType.SeriesTypeBar;
										break;
									case "SeriesTypeBubble":
										ns.SeriesType = NetChartSeriesType.SeriesTypeBubble;
										break;
									case "SeriesTypeCone":
										ns.SeriesType = NetChartSeriesType.SeriesTypeCone;
										break;
									case "SeriesTypeCylinder":
										ns.SeriesType = NetChartSeriesType.SeriesTypeCylinder;
										break;
									case "SeriesTypeDoughnut":
										ns.SeriesType = NetChartSeriesType.SeriesTypeDoughnut;
										break;
									case "SeriesTypeLine":
										ns.SeriesType = NetChartSeriesType.SeriesTypeLine;
										break;
									case "SeriesTypePie":
										ns.SeriesType = NetChartSeriesType.SeriesTypePie;
										break;
									case "SeriesTypePyramid":
										ns.SeriesType = NetChartSeriesType.SeriesTypePyramid;
										break;
								}
								XmlElement seriesVisible = (XmlElement)series.ChildNodes[3];
								if(seriesVisible.InnerText == "True")
									ns.Visible = true;
								else
									ns.Visible = false;
								// Values Collection
								XmlElement seriesValues = (XmlElement)series.ChildNodes[4];
								if(seriesValues.HasChildNodes && seriesValues.ChildNodes.Count>0 && seriesValues.Name == "ValuesCollection")
								{
									for(int j=0;j<seriesValues.ChildNodes.Count;j++)
									{
										XmlElement v = (XmlElement)seriesValues.ChildNodes[j];
										// Values come back as doubles, whatever type they had when
										// saved.
										ns.Values.Add(Convert.ToDouble(v.InnerText));
									}
								}
								// AddSeries copies ns and reruns SetAxisParams for each series
								// added.
								this.AddSeries(ns);
							}
						}
					}

				}
				// Recomputes axis data from the loaded series and repaints.
				this.UpdateChart();
			}
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Derives axis data from the series: segment count, per-type counts and value range, with
		/// special series left out of the range. Run it after any change to series, their values or
		/// types, or seriesJoin, because every layout method reads the counts it leaves.
		/// </summary>
		private void SetAxisParams()
		{
			// Start at opposite extremes so the first value compared replaces each; if no value is
			// compared they stay there and the axis range is left untouched at the end.
			double maxVal = double.MinValue;
			double minVal = double.MaxValue;
			// Any count other than 0 from the axis is used as is; only for 0 does the longest
			// series decide, so series of 5, 12 and 7 values give 12 segments.
			int maxSegments = axis.GetNumberOfSegments();

			if(maxSegments == 0)
			{
				for(int i=0;i<series.Count;i++)
				{
					NetChartSeries s = (NetChartSeries)series[i];
					if(maxSegments < s.Values.Count)
						maxSegments = s.Values.Count;
				}
			}
			axis.NumSegments = maxSegments;

			// determining number of bar series (bar charts and pie,
			// doughnut, pyramid-charts with more than one series)
			int numberOfBarSeries = 0;
			// Local counts: the bar and cylinder numbers are needed only for the stacking decision
			// below.
			int numberOfCylinderSeries = 0;
			numberPieSeries = 0;
			numberDoughnutSeries = 0;
			numberPyramidSeries = 0;
			numberConeSeries = 0;
			for(int i=0;i<series.Count;i++)
			{
				NetChartSeries s = (NetChartSeries)series[i];
				// Bar and cylinder counts include only visible series; the special counts below
				// include all.
				if(s.SeriesType == NetChartSeriesType.SeriesTypeBar)
					if(s.Visible == true)
						numberOfBarSeries++;
				if(s.SeriesType == NetChartSeriesType.SeriesTypeCylinder)
					if(s.Visible == true)
						numberOfCylinderSeries++;
				if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
					numberPieSeries++;
				if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
					numberDoughnutSeries++;
				if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid)
					numberPyramidSeries++;
				if(s.SeriesType == NetChartSeriesType.SeriesTypeCone)
					numberConeSeries++;
			}

			// For each segment, widen the range by the values found there.
			for(int j=0;j<maxSegments;j++)
			{
				// Stacking
				if(seriesJoin == NetChartSeriesJoin.SeriesJoinGroup)
					if(numberOfBarSeries>1 || numberOfCylinderSeries>1)
					{
						// Stacking applies when more than one visible bar or cylinder series
						// exists: positive values of the stacked types add into localMax and
						// negative ones into localMin, bars and cylinders summed together. Bars of
						// 3, 4 and -2 at one segment give 7 and -2; as both start at 0, a stacked
						// range always includes zero.
						double localMax = 0;
						double localMin = 0;

						for(int i=0;i<series.Count;i++)
						{
							NetChartSeries s = (NetChartSeries)series[i];
							// The type test here does not look at Visible, so a hidden series of a
							// stacked type still adds to the sums.
							if(s.Values.Count>j)
								if((s.SeriesType == NetChartSeriesType.SeriesTypeBar && numberOfBarSeries>1) ||
									(s.SeriesType == NetChartSeriesType.SeriesTypeCylinder && numberOfCylinderSeries>1))
									if(System.Convert.ToDouble(s.Values[j])>=0)
										localMax += System.Convert.ToDouble(s.Values[j]);
									else
										localMin += System.Convert.ToDouble(s.Values[j]);
								else
									if(s.SeriesType != NetChartSeriesType.SeriesTypePie &&
										s.SeriesType != NetChartSeriesType.SeriesTypeDoughnut &&
										s.SeriesType != NetChartSeriesType.SeriesTypePyramid &&
										s.SeriesType != NetChartSeriesType.SeriesTypeCone)
									{
										// Other non-special series, and bars or cylinders of a
										// type with at most one visible series, widen the range by
										// their single values.
										if(maxVal<System.Convert.ToDouble(s.Values[j]))
											maxVal = System.Convert.ToDouble(s.Values[j]);
										if(minVal>System.Convert.ToDouble(s.Values[j]))
											minVal = System.Convert.ToDouble(s.Values[j]);
									}
						}
						// Stack totals are compared only after every series of the segment has
						// been seen.
						if(localMax>maxVal)
							maxVal = localMax;
						if(localMin<minVal)
							minVal = localMin;
					}
					else
					{
						// Grouped but with nothing to stack: the same single-value rule as the
						// ungrouped case.
						for(int i=0;i<series.Count;i++)
						{
							NetChartSeries s = (NetChartSeries)series[i];
							if(s.Values.Count>j)
								if(s.SeriesType != NetChartSeriesType.SeriesTypePie &&
									s.SeriesType != NetChartSeriesType.SeriesTypeDoughnut &&
									s.SeriesType != NetChartSeriesType.SeriesTypePyramid &&
									s.SeriesType != NetChartSeriesType.SeriesTypeCone)
								{
									if(maxVal<System.Convert.ToDouble(s.Values[j]))
										maxVal = System.Convert.ToDouble(s.Values[j]);
									if(minVal>System.Convert.ToDouble(s.Values[j]))
										minVal = System.Convert.ToDouble(s.Values[j]);
								}
						}		
					}
				else
				{
					for(int i=0;i<series.Count;i++)
					{
						NetChartSeries s = (NetChartSeries)series[i];
						if(s.Values.Count>j)
							if(s.SeriesType != NetChartSeriesType.SeriesTypePie &&
								s.SeriesType != NetChartSeriesType.SeriesTypeDoughnut &&
								s.SeriesType != NetChartSeriesType.SeriesTypePyramid &&
								s.SeriesType != NetChartSeriesType.SeriesTypeCone)
							{
								if(maxVal<System.Convert.ToDouble(s.Values[j]))
									maxVal = System.Convert.ToDouble(s.Values[j]);
								if(minVal>System.Convert.ToDouble(s.Values[j]))
									minVal = System.Convert.ToDouble(s.Values[j]);
							}
					}				
				}
			}

			// Updated only when something was found, so an empty chart keeps the range the axis
			// already had.
			if(minVal!=double.MaxValue)
				axis.MinValue = minVal;
			if(maxVal!=double.MinValue)
				axis.MaxValue = maxVal;
		}

		/// <summary>
		/// Loads backgroundBitmap from disk and builds grayscale and sepia copies with the same
		/// formulas as the color modes. If the file does not exist, bgImage ends up null and the
		/// previous grayscale and sepia copies are kept but not drawn, since DrawBackground checks
		/// bgImage first.
		/// </summary>
		private void CreateBitmaps()
		{
			if(this.backgroundBitmap!=null)
			{
				if(this.bgImage!=null)
						this.bgImage.Dispose();
				this.bgImage = null;
				if(File.Exists(this.backgroundBitmap))
				{
					// Bitmap(string) keeps the file open for the bitmap's lifetime, so the file
					// stays locked until this image is disposed on the next load or in Dispose.
					bgImage = new Bitmap(this.backgroundBitmap);

					if(this.bgImageBW != null)
						this.bgImageBW.Dispose();
					// Both copies start as full copies of the image, then every pixel is rewritten
					// below.
					this.bgImageBW = new Bitmap(bgImage);
					if(this.bgImageSepia != null)
						this.bgImageSepia.Dispose();
					this.bgImageSepia = new Bitmap(bgImage);

					int diff = 25;
					
					// One GetPixel and two SetPixel calls per pixel, so a 1000×1000 image means a
					// million reads; the converted pixels get full alpha, since FromArgb with
					// three values sets alpha to 255.
					for(int i=0;i<bgImage.Height;i++)
					{
						for(int j=0;j<bgImage.Width;j++)
						{
							Color orig = bgImage.GetPixel(j,i);
							int gDiff = (orig.R+orig.G+orig.B)/3;
							Color bw = Color.FromArgb(gDiff, gDiff, gDiff);
							Color sepia = Color.FromArgb(Math.Min((gDiff+2*diff),255), Math.Min((gDiff+diff),255), gDiff);
							this.bgImageBW.SetPixel(j,i,bw);
							this.bgImageSepia.SetPixel(j,i,sepia);
						}
					}
				}
			}
		}

		/// <summary>
		/// Renders the full chart into memoryImage in the same order as NetChart_Paint and returns
		/// that shared bitmap; callers must not dispose it, its content is overwritten by the next
		/// call, and NetChart_Resize replaces it.
		/// </summary>
		private Bitmap GetChartBitmap()
		{
			// Drawing
			DrawBackground(memoryGraphics);

			DrawTitle(memoryGraphics);

			DrawLegend(memoryGraphics);

			if(graphicsMode == NetChartGraphicsMode.GraphicsMode2D)
			{
				Draw2DAxisBackground(memoryGraphics);
				Draw2DSeries(memoryGraphics);
				Draw2DAxisForeground(memoryGraphics);
			}
			else
			{
				Draw3DAxisBackground(memoryGraphics);
				Draw3DNegativeSeries(memoryGraphics);
				Draw3DAxisForeground(memoryGraphics);
				Draw3DPositiveSeries(memoryGraphics);
			}
			return memoryImage;
		}

		#endregion

	}
}
