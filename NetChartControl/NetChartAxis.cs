/*
 * Lays out and paints the axes of a chart with GDI+. The horizontal category axis takes its labels
 * from a built-in list or from a caller's list. The vertical value axis has a symmetric scale from
 * zero to the larger of MaxValue and the magnitude of MinValue. Each paint needs a background call
 * (Draw2DAxisBackground or Draw3DAxisBackground) first, because only those run SetAxisPoints,
 * which measures the labels and fits the origin and both axis ends inside the client rectangle.
 * The matching foreground call then draws ticks, labels, arrows and markers at those points,
 * mirrored below the origin for a negative MinValue.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace NetChartControl
{
	public class NetChartAxis
	{
		/// <summary>
		/// Picks the built-in label set; the constructor runs SetAxisLabels with this default, so
		/// both label lists start with the seven weekday names.
		/// </summary>
		private NetChartAxisType axisType = NetChartAxisType.AxisTypeWeekdays;
		/// <summary>
		/// Only the sign of minValue and the larger of maxValue and the magnitude of minValue shape
		/// the drawn scale: a negative minValue mirrors the value axis below the origin.
		/// </summary>
		private double minValue = 0;
		private double maxValue = 100;
		private bool showLabels = true;
		private Color axisColor = Color.Green;
		private Color shadowColor = Color.DarkGray;

		/// <summary>
		/// Origin, end of the horizontal axis and top of the vertical axis, in client pixels; only
		/// SetAxisPoints sets them, so they are default or stale until a background draw has run.
		/// </summary>
		private System.Drawing.Point orgPoint;
		private System.Drawing.Point xPoint;
		private System.Drawing.Point yPoint;

		/// <summary>
		/// Labels actually drawn, one per segment; axisXLabels is the list exposed through
		/// AxisXLabels, a mirror of the built-in names or, for the custom type, the source copied
		/// into axisLabels.
		/// </summary>
		private ArrayList axisLabels = null;
		private ArrayList axisXLabels = null;
		
		/// <summary>
		/// Not tied to the label count; while labels are shown it must not exceed axisLabels.Count,
		/// because the foreground loops read axisLabels[0] to axisLabels[numSegments - 1].
		/// </summary>
		private int numSegments = 7;

		/// <summary>
		/// SetAxisPoints and both foreground methods replace this with a freshly sized Arial font,
		/// disposing the previous one first.
		/// </summary>
		private Font axisFont = null;

		public NetChartAxis()
		{
			// The first draw replaces this 8 point font with one sized to the client height.
			axisFont = new Font( "Arial", 8, FontStyle.Bold);
			SetAxisLabels();
		}

		public NetChartAxisType AxisType
		{
			get
			{
				return(axisType);
			}
			set
			{
				axisType = value;
				// Rebuilds both label lists at once, so the new type is drawn on the next paint.
				SetAxisLabels();
			}
		}

		public ArrayList AxisXLabels
		{
			get
			{
				return(axisXLabels);
			}
			set
			{
				// The list is stored by reference, not copied. For the custom type it is copied
				// into axisLabels at once; for another type it waits, and a later change of type
				// makes SetAxisLabels clear this same list object and refill it with built-in
				// names.
				axisXLabels = value;				
				if(axisType == NetChartAxisType.AxisTypeCustom)
					SetAxisLabels();
			}
		}

		public Font AxisFont
		{
			get
			{
				return(axisFont);
			}
			set
			{
				// A font set here is disposed and replaced by the next draw call.
				axisFont = value;
			}
		}

		/// <summary>
		/// A new value reaches the layout only at the next background draw, which runs
		/// SetAxisPoints.
		/// </summary>
		public double MinValue
		{
			get
			{
				return(minValue);
			}
			set
			{
				minValue = value;
			}
		}

		public double MaxValue
		{
			get
			{
				return(maxValue);
			}
			set
			{
				maxValue = value;
			}
		}

		public bool ShowLabels
		{
			get{return(showLabels);}
			set{showLabels = value;}
		}

		public Color AxisColor
		{
			get{return(axisColor);}
			set{axisColor = value;}
		}

		public Color ShadowColor
		{
			get{return(shadowColor);}
			set{shadowColor = value;}
		}

		/// <summary>
		/// Read-only copies of the layout points computed by SetAxisPoints.
		/// </summary>
		public Point OrgPoint
		{
			get{return(orgPoint);}
		}

		public Point XPoint
		{
			get{return(xPoint);}
		}

		public Point YPoint
		{
			get{return(yPoint);}
		}

		public int NumSegments
		{
			get{return(numSegments);}
			set{numSegments = value;}
		}

		/// <summary>
		/// Lays out the axes for this client rectangle, then draws faint grid lines (alpha 64); it
		/// must run before Draw2DAxisForeground in each paint because only it refreshes the axis
		/// points.
		/// </summary>
		public void Draw2DAxisBackground(Graphics g, Rectangle clientRect, NetChartColorMode colorMode)
		{
			SetAxisPoints(g, clientRect);

			g.SmoothingMode = SmoothingMode.AntiAlias;

			Color colorAxis = GetAxisColor(colorMode);

			// The top 10 pixels under yPoint stay free for the arrow head. Example: orgPoint.Y 300
			// and yPoint.Y 50 give 240, so lines fall at y 239, 179, 119 and 59.
			int valuesHeight = orgPoint.Y - yPoint.Y - 10;

			System.Drawing.Pen gridPen = new Pen(Color.FromArgb(64, colorAxis), 1);

			//	Grid lines at a quarter, half, three quarters and the top of the value range
			for(int i=1;i<=4;i++)
			{
				g.DrawLine(gridPen, orgPoint.X + 1, orgPoint.Y - i * valuesHeight / 4 - 1, xPoint.X - 5, orgPoint.Y - i * valuesHeight / 4 - 1);
				// With a negative minimum the same spacing is mirrored below the origin, without
				// the one-pixel lift.
				if(minValue < 0)
					g.DrawLine(gridPen, orgPoint.X + 1, orgPoint.Y + i * valuesHeight / 4, xPoint.X - 5, orgPoint.Y + i * valuesHeight / 4);
			}

			gridPen.Dispose();

			// Resets smoothing to Default, not to whatever value it had before the call.
			g.SmoothingMode = SmoothingMode.Default;
		}

		/// <summary>
		/// Draws ticks and rotated category labels, value ticks and labels, both axis arrows and
		/// the x and y markers, at the points left by the last Draw2DAxisBackground call.
		/// </summary>
		public void Draw2DAxisForeground(Graphics g, Rectangle clientRect, NetChartColorMode colorMode)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = TextRenderingHint.AntiAlias;

			// Text is 2.5 percent of the client height, so a 400 pixel tall area gives a 10 point
			// font.
			float textSize = (float)(clientRect.Height * 0.025);

			if(axisFont != null)
				axisFont.Dispose();
			axisFont = new Font( "Arial", textSize, FontStyle.Bold);

			Color colorAxis = GetAxisColor(colorMode);
			SolidBrush textBrush = new SolidBrush(colorAxis);

			System.Drawing.Pen axisPen = new Pen(colorAxis, 1);
			// The square anchor marks the origin end and the arrow anchor the far end of every
			// axis line drawn with this pen.
			axisPen.StartCap = LineCap.SquareAnchor;
			axisPen.EndCap = LineCap.ArrowAnchor;

			//	Horizontal coord axis
			int segmentLength = (xPoint.X - orgPoint.X - 5) / numSegments;

			// Spreads the pixels left over by integer division evenly at both ends. Example: 500
			// pixels over 7 segments give segmentLength 71 and 3 spare pixels, so diff is 1 and
			// ticks sit at orgPoint.X + 72, 143, 214 and on.
			int diff = ((xPoint.X - orgPoint.X - 5) - segmentLength * numSegments) / 2;

			System.Drawing.Pen scalePen = new Pen(colorAxis, 1);

			for(int i=1;i<=numSegments;i++)
			{
				g.DrawLine(scalePen, orgPoint.X + i * segmentLength + diff, orgPoint.Y - 2, orgPoint.X + i * segmentLength + diff, orgPoint.Y + 2);
				System.Drawing.Drawing2D.Matrix labelMatrix = new System.Drawing.Drawing2D.Matrix();
				// Each label is anchored at the middle of its segment just under the axis, or
				// under the mirrored negative half; a 60 degree rotation turns the text down to
				// the right, and it starts 3 pixels along its own baseline.
				if(minValue >= 0)
					labelMatrix.Translate(orgPoint.X + (i - 1) * segmentLength + diff + segmentLength / 2, orgPoint.Y - 2);
				else
					labelMatrix.Translate(orgPoint.X + (i - 1) * segmentLength + diff + segmentLength / 2, orgPoint.Y + (orgPoint.Y - yPoint.Y));
				labelMatrix.Rotate(60);
				g.Transform = labelMatrix;
				if(showLabels)
					g.DrawString(axisLabels[i - 1].ToString(), axisFont, textBrush, 3, 0);

				// Resetting keeps the rotation off the ticks and later drawing, which use plain
				// client coordinates.
				g.ResetTransform();
				labelMatrix.Dispose();
			}

			//	Vertical little scales
			int valuesHeight = orgPoint.Y - yPoint.Y - 10;

			// The scale is symmetric around zero. Example: maxValue 80 and minValue -120 give maxV
			// 120, so labels read 30.00 to 120.00 above and -30.00 to -120.00 below the origin.
			double maxV = Math.Max(maxValue, Math.Abs(minValue));

			StringFormat formatStr = new StringFormat();
			// Far alignment right-aligns the value labels so they end 5 pixels left of the
			// vertical axis.
			formatStr.Alignment = StringAlignment.Far;

			// Only the height of this sample is used, to center each value label on its tick.
			SizeF valuesSize = g.MeasureString((maxV / 2).ToString("F"), axisFont);

			if(showLabels)
				g.DrawString("0.00", axisFont, textBrush, orgPoint.X - 5, orgPoint.Y - valuesSize.Height / 2 + 1, formatStr);

			for(int i=1;i<=4;i++)
			{
				double value = i * maxV / 4;

				// Ticks use the same y formula as the grid lines of Draw2DAxisBackground, so each
				// value label lines up with one grid line.
				g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - i * valuesHeight / 4 - 1, orgPoint.X + 2, orgPoint.Y - i * valuesHeight / 4 - 1);
				if(showLabels)
					g.DrawString(value.ToString("F"), axisFont, textBrush, orgPoint.X - 5, orgPoint.Y - i * valuesHeight / 4 - 1 - valuesSize.Height / 2, formatStr);

				if(minValue < 0)
				{
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y + i * valuesHeight / 4, orgPoint.X + 2, orgPoint.Y + i * valuesHeight / 4);
					if(showLabels)
						g.DrawString((-value).ToString("F"), axisFont, textBrush, orgPoint.X - 5, orgPoint.Y + i * valuesHeight / 4 - valuesSize.Height / 2, formatStr);
				}
			}

			formatStr.Dispose();
			scalePen.Dispose();

			// Horisontal axis
			g.DrawLine(axisPen, orgPoint, xPoint);

			//	Vertical axis
			g.DrawLine(axisPen, orgPoint, yPoint);
			// The downward line ends at the mirror of yPoint and gets its own arrow head.
			if(minValue < 0)
				g.DrawLine(axisPen, orgPoint.X, orgPoint.Y, yPoint.X, orgPoint.Y + (orgPoint.Y - yPoint.Y));

			// Both markers are placed by the size of a capital X.
			SizeF xMarkerSize = g.MeasureString("X", axisFont);
			SizeF yMarkerSize = g.MeasureString("X", axisFont);

			// Far alignment makes the x marker end half a glyph right of the arrow tip, just above
			// the axis.
			StringFormat axisFormat = new StringFormat();
			axisFormat.Alignment=StringAlignment.Far;

			//	Horizontal crord
			g.DrawString("x", axisFont, textBrush, xPoint.X + xMarkerSize.Width / 2, xPoint.Y - xMarkerSize.Height - 1, axisFormat);

			//	Vertical coord
			axisFormat.Alignment = StringAlignment.Near;
			// Near alignment puts the y marker's left edge half a glyph right of the top of the
			// vertical axis, beside its arrow.
			g.DrawString("y", axisFont, textBrush, yPoint.X + yMarkerSize.Width / 2 - 1, yPoint.Y - yMarkerSize.Height / 2, axisFormat);

			axisFormat.Dispose();

			axisPen.Dispose();
			textBrush.Dispose();

			g.TextRenderingHint = TextRenderingHint.SystemDefault;
			g.SmoothingMode = SmoothingMode.Default;
		}

		/// <summary>
		/// Lays out the axes as the 2D version does, then paints shaded back and left walls, with
		/// grid lines running from the front edge across the left wall and along the back wall.
		/// </summary>
		public void Draw3DAxisBackground(Graphics g, Rectangle clientRect, NetChartColorMode colorMode)
		{
			SetAxisPoints(g, clientRect);

			g.SmoothingMode = SmoothingMode.AntiAlias;

			Color colorAxis = GetAxisColor(colorMode);

			//	The depth of the floor that Draw3DAxisForeground draws
			double angle = 30;
			// height1 is the horizontal depth of the scene and height2 its vertical rise at 30
			// degrees. Example: a 400 pixel tall area gives height1 40 and height2 (int)(40 *
			// 0.577) = 23.
			int height1 = (int)(clientRect.Height * 0.1);

			int height2 = (int)(height1 * Math.Tan(angle / 180 * Math.PI));

			// Segments share the width left after the depth; Draw3DAxisForeground uses the same
			// formula, so the walls and the floor meet.
			int segmentLength = (xPoint.X - orgPoint.X - 5 - height1) / numSegments;

			int diff = ((xPoint.X - orgPoint.X - 5 - height1) - segmentLength * numSegments) / 2;

			//	Value range on the front plane: from orgPoint.Y up to yPoint.Y + 10 + height2
			int valuesHeight = orgPoint.Y - yPoint.Y - 10 - height2;

			// The back wall is the front plane moved height1 right and height2 up: wallTop works
			// out to yPoint.Y + 10 and wallBottom to orgPoint.Y - height2, or to the mirrored
			// bottom moved up by height2 for a negative minimum.
			int wallLeft = orgPoint.X + height1;
			int wallRight = orgPoint.X + numSegments * segmentLength + diff + height1;
			int wallTop = orgPoint.Y - valuesHeight - height2;
			int wallBottom = orgPoint.Y - height2;
			if(minValue < 0)
				wallBottom = orgPoint.Y + valuesHeight - height2;

			Color colorTop = Color.FromArgb(48, colorAxis);
			// Both colors are translucent; the lower one halves each channel of the axis color.
			Color colorBottom = Color.FromArgb(48, (byte)(0.5 * colorAxis.R), (byte)(0.5 * colorAxis.G), (byte)(0.5 * colorAxis.B));

			//	Back wall
			GraphicsPath pth = new GraphicsPath();
			pth.AddLine(wallLeft, wallBottom, wallLeft, wallTop);
			pth.AddLine(wallLeft, wallTop, wallRight, wallTop);
			pth.AddLine(wallRight, wallTop, wallRight, wallBottom);
			pth.CloseFigure();

			LinearGradientBrush br = new LinearGradientBrush(new Point(wallLeft, wallBottom + 1), new Point(wallRight, wallTop - 1), colorBottom, colorTop);
			// With focus 0.5 the brighter colorTop peaks at the middle of the diagonal and fades
			// to colorBottom at both corners.
			br.SetSigmaBellShape(0.5f, 1.0f);
			g.FillPath(br, pth);
			br.Dispose();
			pth.Dispose();

			//	Left wall
			pth = new GraphicsPath();
			// The left wall is a parallelogram between the vertical axis at orgPoint.X and the
			// back wall's left edge, shifted down by height2 at the front.
			pth.AddLine(orgPoint.X, wallBottom + height2, orgPoint.X, wallTop + height2);
			pth.AddLine(orgPoint.X, wallTop + height2, wallLeft, wallTop);
			pth.AddLine(wallLeft, wallTop, wallLeft, wallBottom);
			pth.CloseFigure();

			br = new LinearGradientBrush(new Point(orgPoint.X - 1, wallBottom + height2), new Point(wallLeft + 1, wallTop), colorBottom, colorTop);
			g.FillPath(br, pth);
			br.Dispose();
			pth.Dispose();

			System.Drawing.Pen gridPen = new Pen(Color.FromArgb(96, colorAxis), 1);

			//	Corner and edges of the walls
			g.DrawLine(gridPen, wallLeft, wallBottom, wallLeft, wallTop);
			g.DrawLine(gridPen, wallRight, wallBottom, wallRight, wallTop);
			// Bottom edges are outlined only for a negative minimum; otherwise the back edge of
			// the floor drawn by Draw3DAxisForeground lies along wallBottom.
			if(minValue < 0)
			{
				g.DrawLine(gridPen, orgPoint.X, wallBottom + height2, wallLeft, wallBottom);
				g.DrawLine(gridPen, wallLeft, wallBottom, wallRight, wallBottom);
			}

			//	Grid lines at a quarter, half, three quarters and the top of the value range
			for(int i=1;i<=4;i++)
			{
				// Each grid line starts at its value on the vertical axis, climbs to the back edge
				// of the left wall and then runs across the back wall, height2 higher.
				int y = orgPoint.Y - i * valuesHeight / 4 - 1;

				g.DrawLine(gridPen, orgPoint.X, y, wallLeft, y - height2);
				g.DrawLine(gridPen, wallLeft, y - height2, wallRight, y - height2);

				if(minValue < 0)
				{
					y = orgPoint.Y + i * valuesHeight / 4;

					g.DrawLine(gridPen, orgPoint.X, y, wallLeft, y - height2);
					g.DrawLine(gridPen, wallLeft, y - height2, wallRight, y - height2);
				}
			}

			gridPen.Dispose();

			g.SmoothingMode = SmoothingMode.Default;
		}

		/// <summary>
		/// Fills a translucent floor, then draws ticks, labels, arrows and markers as in 2D, at the
		/// points left by the last Draw3DAxisBackground call.
		/// </summary>
		public void Draw3DAxisForeground(Graphics g, Rectangle clientRect, NetChartColorMode colorMode)
		{
			g.SmoothingMode = SmoothingMode.AntiAlias;
			g.TextRenderingHint = TextRenderingHint.AntiAlias;

			float textSize = (float)(clientRect.Height * 0.025);

			if(axisFont != null)
				axisFont.Dispose();
			axisFont = new Font( "Arial", textSize, FontStyle.Bold);

			// The same color-mode mapping as GetAxisColor.
			Color colorAxis = axisColor;

			if(colorMode == NetChartColorMode.ColorModeRGB)
			{
				colorAxis = axisColor;
			}
			else if(colorMode == NetChartColorMode.ColorModeBW)
			{
				int gray = (axisColor.R + axisColor.G + axisColor.B) / 3;
				colorAxis = Color.FromArgb(gray, gray, gray);				
			}
			else if(colorMode == NetChartColorMode.ColorModeSepia)
			{
				int step = 25;
				int gray = (axisColor.R + axisColor.G + axisColor.B) / 3;
				colorAxis = Color.FromArgb(Math.Min(gray + step * 2, 255), Math.Min(gray + step * 1, 255), gray);				
			}

			System.Drawing.Pen axisPen = new Pen(colorAxis, 1);
			axisPen.StartCap = LineCap.SquareAnchor;
			axisPen.EndCap = LineCap.ArrowAnchor;
			
			//	Horizontal coord axis
			double angle = 30;
			int height1 = (int)(clientRect.Height * 0.1);

			int height2 = (int)(height1 * Math.Tan(angle / 180 * Math.PI));

			int segmentLength = (xPoint.X - orgPoint.X - 5 - height1) / numSegments;

			int diff = ((xPoint.X - orgPoint.X - 5 - height1) - segmentLength * numSegments) / 2;
			
			// The floor uses alpha 128, denser than the walls' 48.
			Color colorTop = Color.FromArgb(128, colorAxis);
			Color colorBottom = Color.FromArgb(128, (byte)(0.5 * colorAxis.R), (byte)(0.5 * colorAxis.G), (byte)(0.5 * colorAxis.B));

			GraphicsPath pth = new GraphicsPath();
			// The floor spans the segments along the horizontal axis and reaches height1 right and
			// height2 up to meet the bottom of the back wall.
			pth.AddLine(orgPoint.X, orgPoint.Y, orgPoint.X +  numSegments * segmentLength + diff, orgPoint.Y);
			pth.AddLine(orgPoint.X +  numSegments * segmentLength + diff, orgPoint.Y, orgPoint.X +  numSegments * segmentLength + diff + height1, orgPoint.Y - height2);
			pth.AddLine(orgPoint.X +  numSegments * segmentLength + diff + height1, orgPoint.Y - height2, orgPoint.X + height1, orgPoint.Y - height2);
			pth.AddLine(orgPoint.X + height1, orgPoint.Y - height2, orgPoint.X, orgPoint.Y);


			LinearGradientBrush br = new LinearGradientBrush(new Point(orgPoint.X, orgPoint.Y), new Point(orgPoint.X +  numSegments * segmentLength + diff + height1, orgPoint.Y - height2), colorBottom, colorTop);
			br.SetSigmaBellShape(0.5f, 1.0f);
			g.FillPath(br, pth);
			br.Dispose();
			pth.Dispose();

			System.Drawing.Pen scalePen = new Pen(colorAxis, 1);

			for(int i=1;i<=numSegments;i++)
			{
				g.DrawLine(scalePen, orgPoint.X + i * segmentLength + diff, orgPoint.Y - 2, orgPoint.X + i * segmentLength + diff, orgPoint.Y + 2);
				System.Drawing.Drawing2D.Matrix labelMatrix = new System.Drawing.Drawing2D.Matrix();
				// Labels sit on the front edge with the same anchoring as in 2D; the floor's depth
				// does not move them.
				if(minValue >= 0)
					labelMatrix.Translate(orgPoint.X + (i - 1) * segmentLength + diff + segmentLength / 2, orgPoint.Y - 2);
				else
					labelMatrix.Translate(orgPoint.X + (i - 1) * segmentLength + diff + segmentLength / 2, orgPoint.Y + (orgPoint.Y - yPoint.Y));
				labelMatrix.Rotate(60);
				g.Transform = labelMatrix;
				if(showLabels)
					g.DrawString(axisLabels[i - 1].ToString(), axisFont, new SolidBrush(colorAxis), 3, 0);

				g.ResetTransform();
				labelMatrix.Dispose();

				
			}			
			
			//	Horizontal little scales

			if(showLabels)
			{
				StringFormat formatStr = new StringFormat();
				formatStr.Alignment=StringAlignment.Far;

				// Values follow the 2D scale, but positions use the front range orgPoint.Y -
				// yPoint.Y - 10 - height2, the grid height of Draw3DAxisBackground, and the top
				// label sits at yPoint.Y + 9 + height2, where the top grid line leaves the axis.
				double maxV = Math.Max(maxValue, Math.Abs(minValue));
				double midV = maxV / 2;
				double midvlow = maxV / 4;
				double midvhi = 3 * maxV / 4;

				SizeF valuesSize = g.MeasureString(midV.ToString("F"), axisFont);

				if(minValue >= 0)
				{
					g.DrawString("0.00", axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y - valuesSize.Height / 2 + 1, formatStr);
					g.DrawString(maxV.ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, yPoint.Y + 9 - valuesSize.Height / 2 + height2, formatStr);
					// Example: orgPoint.Y 300, yPoint.Y 50 and height2 23 give a range of 217, so
					// midV is centered on y 300 - 108 - 1 = 191.
					g.DrawString(midV.ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 2 - valuesSize.Height / 2 - 1, formatStr);
					g.DrawString(midvlow.ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - valuesSize.Height / 2 - 1, formatStr);
					g.DrawString(midvhi.ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - valuesSize.Height / 2 - 1, formatStr);

					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 2 - 1, orgPoint.X + 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 2 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1, orgPoint.X + 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1, orgPoint.X + 2, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, yPoint.Y + 9 + height2, orgPoint.X + 2, yPoint.Y + 9 + height2);
				}
				else
				{
					g.DrawString("0.00", axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y - valuesSize.Height / 2 + 1, formatStr);
					g.DrawString(maxV.ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, yPoint.Y + 9 - valuesSize.Height / 2 + height2, formatStr);
					g.DrawString(midV.ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10- height2) / 2 - valuesSize.Height / 2 - 1, formatStr);
					g.DrawString(midvlow.ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - valuesSize.Height / 2 - 1, formatStr);
					g.DrawString(midvhi.ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - valuesSize.Height / 2 - 1, formatStr);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 2 - 1, orgPoint.X + 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 2 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1, orgPoint.X + 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1, orgPoint.X + 2, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, yPoint.Y + 9 + height2, orgPoint.X + 2 , yPoint.Y + 9 + height2);

					// Negative labels mirror the positive ones below the origin in the same
					// quarter steps.
					g.DrawString((-maxV).ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y + (orgPoint.Y - yPoint.Y - 8 - height2) - valuesSize.Height / 2, formatStr);										
					g.DrawString((-midV).ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y + (orgPoint.Y - yPoint.Y - 8 - height2) / 2 - valuesSize.Height / 2, formatStr);
					g.DrawString((-midvlow).ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y + (orgPoint.Y - yPoint.Y - 8 - height2) / 4 - valuesSize.Height / 2, formatStr);
					g.DrawString((-midvhi).ToString("F"), axisFont, new SolidBrush(colorAxis), orgPoint.X - 5, orgPoint.Y + 3 * (orgPoint.Y - yPoint.Y - 8 - height2) / 4 - valuesSize.Height / 2, formatStr);

					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) / 2, orgPoint.X + 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) / 2);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) / 4, orgPoint.X + 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) / 4);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y + 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 + 1, orgPoint.X + 2, orgPoint.Y + 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 + 1);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) + 1, orgPoint.X + 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) + 1);
				}

				formatStr.Dispose();
			}
			else
			{
				double maxV = Math.Max(maxValue, Math.Abs(minValue));
				double midV = maxV / 2;
				double midvlow = maxV / 4;
				double midvhi = 3 * maxV / 4;				

				SizeF valuesSize = g.MeasureString(midV.ToString("F"), axisFont);

				// With labels hidden the ticks still mark the quarters, mirrored below the origin
				// for a negative minimum.
				if(minValue >= 0)
				{
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 2 - 1, orgPoint.X + 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 2 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1, orgPoint.X + 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1, orgPoint.X + 2, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, yPoint.Y + 9 + height2, orgPoint.X + 2, yPoint.Y + 9 + height2);
				}
				else
				{
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 2 - 1, orgPoint.X + 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 2 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1, orgPoint.X + 2, orgPoint.Y - (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1, orgPoint.X + 2, orgPoint.Y - 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4 - 1);
					g.DrawLine(scalePen, orgPoint.X - 2, yPoint.Y + 9 + height2, orgPoint.X + 2 , yPoint.Y + 9 + height2);

					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) / 2, orgPoint.X + 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) / 2);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) / 4, orgPoint.X + 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) / 4);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y + 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4, orgPoint.X + 2, orgPoint.Y + 3 * (orgPoint.Y - yPoint.Y - 10 - height2) / 4);
					g.DrawLine(scalePen, orgPoint.X - 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) + 1, orgPoint.X + 2, orgPoint.Y + (orgPoint.Y - yPoint.Y - 10 - height2) + 1);
				}
			}

			scalePen.Dispose();
			// Both branches draw the same upward and rightward axes; a negative minimum adds the
			// downward half ending at the mirror of yPoint.
			if(minValue >= 0)
			{
				// Horisontal axis
				g.DrawLine(axisPen, orgPoint, xPoint);
				
				//	Vertical axis
				g.DrawLine(axisPen, orgPoint, yPoint);
			}
			else
			{
				// Horisontal axis
				g.DrawLine(axisPen, orgPoint.X, orgPoint.Y, xPoint.X, xPoint.Y);
				
				//	Vertical axis
				g.DrawLine(axisPen, orgPoint.X, orgPoint.Y, yPoint.X, yPoint.Y);
				g.DrawLine(axisPen, orgPoint.X, orgPoint.Y, yPoint.X, orgPoint.Y + (orgPoint.Y - yPoint.Y));
			}


			SizeF xMarkerSize = g.MeasureString("X", axisFont);
			SizeF yMarkerSize = g.MeasureString("X", axisFont);

			StringFormat axisFormat = new StringFormat();
			axisFormat.Alignment=StringAlignment.Far;

			//	Horizontal crord
			g.DrawString("x", axisFont, new SolidBrush(colorAxis), xPoint.X + xMarkerSize.Width / 2, xPoint.Y - xMarkerSize.Height - 1, axisFormat);

			//	Vertical coord
			axisFormat.Alignment = StringAlignment.Near;
			g.DrawString("y", axisFont, new SolidBrush(colorAxis), yPoint.X + yMarkerSize.Width / 2 - 1, yPoint.Y - yMarkerSize.Height / 2, axisFormat);

			axisFormat.Dispose();

			axisPen.Dispose();

			g.TextRenderingHint = TextRenderingHint.SystemDefault;
			g.SmoothingMode = SmoothingMode.Default;
		}

		/// <summary>
		/// Rebuilds axisLabels from the axis type. Built-in types also clear axisXLabels and copy
		/// the names there, so AxisXLabels reports what is drawn; the custom type leaves
		/// axisXLabels alone and copies it into axisLabels, so it must not be null, since
		/// ArrayList.AddRange throws on null.
		/// </summary>
		private void SetAxisLabels()
		{
			if(axisLabels == null)
				axisLabels = new ArrayList();
			else
				axisLabels.Clear();

			if(axisType != NetChartAxisType.AxisTypeCustom)
			{
				if(axisXLabels == null)
					axisXLabels = new ArrayList();
				else
					axisXLabels.Clear();
			}
			switch(axisType)
			{
				case NetChartAxisType.AxisTypeMonths:
					axisLabels.Add("January");
					axisLabels.Add("February");
					axisLabels.Add("March");
					axisLabels.Add("April");
					axisLabels.Add("May");
					axisLabels.Add("June");
					axisLabels.Add("July");
					axisLabels.Add("August");
					axisLabels.Add("September");
					axisLabels.Add("October");
					axisLabels.Add("November");
					axisLabels.Add("December");
					
					// The two lists hold the same strings but stay separate, so a later change to
					// one does not reach the other.
					axisXLabels.AddRange(axisLabels);

					break;
				case NetChartAxisType.AxisTypeWeekdays:
					axisLabels.Add("Monday");
					axisLabels.Add("Tuesday");
					axisLabels.Add("Wednesday");
					axisLabels.Add("Thursday");
					axisLabels.Add("Friday");
					axisLabels.Add("Saturday");
					axisLabels.Add("Sunday");

					axisXLabels.AddRange(axisLabels);

					break;
				case NetChartAxisType.AxisTypeWorkdays:
					axisLabels.Add("Monday");
					axisLabels.Add("Tuesday");
					axisLabels.Add("Wednesday");
					axisLabels.Add("Thursday");
					axisLabels.Add("Friday");

					axisXLabels.AddRange(axisLabels);

					break;
				case NetChartAxisType.AxisType12Hours:
					axisLabels.Add("01:00");
					axisLabels.Add("02:00");
					axisLabels.Add("03:00");
					axisLabels.Add("04:00");
					axisLabels.Add("05:00");
					axisLabels.Add("06:00");
					axisLabels.Add("07:00");
					axisLabels.Add("08:00");
					axisLabels.Add("09:00");
					axisLabels.Add("10:00");
					axisLabels.Add("11:00");
					axisLabels.Add("12:00");

					axisXLabels.AddRange(axisLabels);

					break;
				case NetChartAxisType.AxisType24Hours:
					axisLabels.Add("01:00");
					axisLabels.Add("02:00");
					axisLabels.Add("03:00");
					axisLabels.Add("04:00");
					axisLabels.Add("05:00");
					axisLabels.Add("06:00");
					axisLabels.Add("07:00");
					axisLabels.Add("08:00");
					axisLabels.Add("09:00");
					axisLabels.Add("10:00");
					axisLabels.Add("11:00");
					axisLabels.Add("12:00");
					axisLabels.Add("13:00");
					axisLabels.Add("14:00");
					axisLabels.Add("15:00");
					axisLabels.Add("16:00");
					axisLabels.Add("17:00");
					axisLabels.Add("18:00");
					axisLabels.Add("19:00");
					axisLabels.Add("20:00");
					axisLabels.Add("21:00");
					axisLabels.Add("22:00");
					axisLabels.Add("23:00");
					axisLabels.Add("24:00");

					axisXLabels.AddRange(axisLabels);

					break;
				case NetChartAxisType.AxisTypeCustom:					
					axisLabels.AddRange(axisXLabels);			

					break;				

				// An unknown type leaves axisLabels empty, and axisXLabels too, since it was
				// cleared above.
				default:
					break;
			}
		}

		/// <summary>
		/// Reports the segments the current type needs: fixed counts for built-in types, the label
		/// count for custom, 0 for an unknown type; numSegments is left unchanged.
		/// </summary>
		public int GetNumberOfSegments()
		{
			int numSegs = 1;
			switch (axisType)
			{
				case NetChartAxisType.AxisTypeMonths:
				case NetChartAxisType.AxisType12Hours:
					numSegs = 12;
					break;
				case NetChartAxisType.AxisTypeWeekdays:
					numSegs = 7;
					break;
				case NetChartAxisType.AxisTypeWorkdays:
					numSegs = 5;
					break;
				case NetChartAxisType.AxisType24Hours:
					numSegs = 24;
					break;
				case NetChartAxisType.AxisTypeCustom:
					// Counts axisLabels, so it reflects the custom list as it stood at the last
					// rebuild.
					numSegs = axisLabels.Count;
					break;
				default:
					numSegs = 0;
					break;
			}

			return numSegs;
		}

		/// <summary>
		/// Returns the left margin for value labels: the widest of five formatted values plus 15
		/// pixels. A non-negative minimum measures both ends and the quarter points between them (0
		/// and 100 give 25, 50, 75); a negative one measures both ends and the quarters of the
		/// symmetric scale.
		/// </summary>
		private int CalculateValuesOffset(Graphics g, Font font)
		{
			int calcOffset = 0;

			if(minValue >= 0)
			{
				double midV = (maxValue + minValue) / 2;
				double midvlow = (midV + minValue) / 2;
				double midvhi = (midV + maxValue) / 2;

				SizeF minValSize = g.MeasureString(minValue.ToString("F"), font);
				SizeF maxValSize = g.MeasureString(maxValue.ToString("F"), font);
				SizeF midvSize = g.MeasureString(midV.ToString("F"), font);
				SizeF midvlowSize = g.MeasureString(midvlow.ToString("F"), font);
				SizeF midvhiSize = g.MeasureString(midvhi.ToString("F"), font);

				calcOffset = 15 + (int)(Math.Max(midvSize.Width, Math.Max(Math.Max(midvlowSize.Width, midvhiSize.Width), Math.Max(minValSize.Width, maxValSize.Width))));
			}
			else
			{
				double maxV = Math.Max(maxValue, Math.Abs(minValue));
				double midvMax = maxV / 2;
				double midvlowMax = maxV / 4;
				double midvhiMax = 3 * maxV / 4;

				SizeF minValSize = g.MeasureString(minValue.ToString("F"), font);
				SizeF maxValSize = g.MeasureString(maxValue.ToString("F"), font);
				SizeF midvSize = g.MeasureString(midvMax.ToString("F"), font);
				SizeF midvlowSize = g.MeasureString(midvlowMax.ToString("F"), font);
				SizeF midvhiSize = g.MeasureString(midvhiMax.ToString("F"), font);

				calcOffset = 15 + (int)(Math.Max(midvSize.Width, Math.Max(Math.Max(midvlowSize.Width, midvhiSize.Width), Math.Max(minValSize.Width, maxValSize.Width))));
			}

			return calcOffset;
		}

		/// <summary>
		/// Returns room under the axis for labels rotated 60 degrees, which reach down by about
		/// width times sin 60, equal to cos 30. Example: a 60 pixel label gives (int)51.96 = 51,
		/// plus 10 is 61; an empty list gives 10.
		/// </summary>
		private int CalculateLabelsOffset(Graphics g, Font font)
		{
			int maxWidth = 0;
			int calcMax;


			for(int i=0;i<axisLabels.Count;i++)
			{
				calcMax = (int)(g.MeasureString(axisLabels[i].ToString(), font).Width * Math.Cos(Math.PI / 6));
				if(maxWidth < calcMax)
					maxWidth = calcMax;
			}

			return maxWidth + 10;
		}

		/// <summary>
		/// Sizes the font to the client height, measures the margins the labels need and fixes the
		/// three axis points inside clientRect; with labels hidden both label margins stay at 10
		/// pixels.
		/// </summary>
		private void SetAxisPoints(Graphics g, Rectangle clientRect)
		{
			float textSize = (float)(clientRect.Height * 0.025);

			if(axisFont != null)
				axisFont.Dispose();
			axisFont = new Font( "Arial", textSize, FontStyle.Bold);

			int valuesOffset = 10;
			int labelsOffset = 10;

			if(showLabels)
			{
				valuesOffset = CalculateValuesOffset(g, axisFont);
				labelsOffset = CalculateLabelsOffset(g, axisFont);
			}

			//	Room above the vertical axis for its arrow and the "y" marker,
			//	right of the horizontal axis for its arrow and the "x" marker
			SizeF markerSize = g.MeasureString("X", axisFont);
			int topOffset = (int)markerSize.Height;
			int rightOffset = (int)markerSize.Width + 5;

			//	CalculateLabelsOffset leaves 10 pixels for the height of the rotated x labels:
			//	they need half the font height and their offset, and the frame some pixels
			int bottomOffset = labelsOffset;
			if(showLabels)
				bottomOffset = Math.Max(labelsOffset, labelsOffset - 10 + (int)(markerSize.Height / 2) + 6);

			int orgX = clientRect.Left + valuesOffset;
			int topY = clientRect.Top + topOffset;
			int orgY;

			// Example for a negative minimum: Top 0, Bottom 400, topY 16 and bottomOffset 65 give
			// orgY (335 + 16) / 2 = 175, so the lower half ends at 334.
			if(minValue >= 0)
				orgY = clientRect.Bottom - bottomOffset;
			else
			{
				//	The negative half reaches down to orgY + (orgY - topY), the x labels are drawn under it
				orgY = (clientRect.Bottom - bottomOffset + topY) / 2;
			}

			int rightX = clientRect.Right - rightOffset;

			//	The x labels are rotated by 60 degrees: the last one reaches half its width
			//	right of the middle of the last segment
			if(showLabels && numSegments > 0)
			{
				// Recovers the unrotated width of the widest label, since a label rotated 60
				// degrees reaches right by half its width. Example: labelsOffset 61 gives (int)(51
				// / 0.866) = 58.
				int labelWidth = (int)((labelsOffset - 10) / Math.Cos(Math.PI / 6));
				int segmentLength = (rightX - orgX - 5) / numSegments;
				// The last label starts 3 pixels past the middle of the last segment; past 5
				// pixels inside the client edge, rightX is pulled left by the overshoot. Example:
				// Right 600, rightX 585, orgX 60, 7 segments give 74 and 585 - 5 - 37 + 3 + 29 =
				// 575, so nothing moves.
				int labelsRight = rightX - 5 - segmentLength / 2 + 3 + labelWidth / 2;

				if(labelsRight > clientRect.Right - 5)
					rightX -= labelsRight - (clientRect.Right - 5);
			}

			orgPoint = new Point(orgX, orgY);
			xPoint = new Point(rightX, orgY);
			yPoint = new Point(orgX, topY);
		}

		/// <summary>
		/// Maps axisColor for a color mode: RGB and unknown modes keep it, BW uses the channel
		/// average, Sepia adds 50 to red and 25 to green of that average, capped at 255, both with
		/// alpha 255. Example: Color.Green (0, 128, 0) averages 42, giving (42, 42, 42) or (92, 67,
		/// 42).
		/// </summary>
		private Color GetAxisColor(NetChartColorMode colorMode)
		{
			Color colorAxis = axisColor;

			if(colorMode == NetChartColorMode.ColorModeRGB)
			{
				colorAxis = axisColor;
			}
			else if(colorMode == NetChartColorMode.ColorModeBW)
			{
				int gray = (axisColor.R + axisColor.G + axisColor.B) / 3;
				colorAxis = Color.FromArgb(gray, gray, gray);
			}
			else if(colorMode == NetChartColorMode.ColorModeSepia)
			{
				int step = 25;
				int gray = (axisColor.R + axisColor.G + axisColor.B) / 3;
				colorAxis = Color.FromArgb(Math.Min(gray + step * 2, 255), Math.Min(gray + step * 1, 255), gray);
			}

			return colorAxis;
		}
	}
}
