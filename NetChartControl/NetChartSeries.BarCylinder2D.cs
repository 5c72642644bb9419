/*
 * Draws one series' values as flat 2D bars or as rounded-corner "cylinder" bars, one bar per axis
 * segment, either stacked on earlier series (group join) or placed side by side. Each method
 * splits the axis X span into equal segments and scans the series list up to this instance to find
 * how far to stack or shift its bar. It then scales the value to a pixel height against the axis
 * range and fills the bar with a solid or gradient brush. The instance's values and seriesColor
 * supply the data and colour, and the order of the series list fixes stacking and placement.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
namespace NetChartControl
{
	public partial class NetChartSeries
	{
		/// <summary>
		/// Renders this series as cylinders, using only the other cylinder series in the list for
		/// layout.
		/// </summary>
		private void Draw2DCylinderSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesJoin seriesJoin, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
		{
			// The cylinder count sets the side-by-side bar width and decides whether every series
			// in the list is a cylinder.
			int cylinderCount = 0;
			for (int index = 0; index < series.Count; index++)
			{
				NetChartSeries current = (NetChartSeries)series[index];
				if (current.SeriesType == NetChartSeriesType.SeriesTypeCylinder)
					cylinderCount++;
			}

			// Example: with XPoint.X - OrgPoint.X = 403 and 4 segments, segmentWidth = 398 / 4 =
			// 99, and the 2 leftover pixels give marginX = 1, which centres the segments.
			int segmentWidth = (axis.XPoint.X - axis.OrgPoint.X - 5) / axis.NumSegments;
			int marginX = (axis.XPoint.X - axis.OrgPoint.X - 5 - segmentWidth * axis.NumSegments) / 2;
			// When every series is a cylinder the fills use higher alpha; mixed charts keep them
			// more transparent.
			bool allCylinders = cylinderCount == series.Count;

			if (seriesJoin == NetChartSeriesJoin.SeriesJoinGroup)
			{
				// Used instead of MaxValue when the axis goes negative, so the larger of the two
				// extents maps to the full plot height; with MinValue -80 and MaxValue 50 it is
				// 80.
				double maxAbsValue = Math.Max(axis.MaxValue, Math.Abs(axis.MinValue));
				for (int segment = 0; segment < axis.NumSegments; segment++)
				{
					// Segments beyond this series' value count draw nothing.
					if (values.Count <= segment)
						continue;

					// Pixel heights already taken above and below the origin by earlier cylinder
					// series in this segment.
					int negativeOffset = 0;
					int positiveOffset = 0;
					for (int index = 0; index < series.Count; index++)
					{
						NetChartSeries other = (NetChartSeries)series[index];
						// Only series that come before this one in the list are counted, so list
						// order is stacking order, working outward from the origin.
						if (other == this)
							break;
						if (other.Values.Count > segment && other.SeriesType == NetChartSeriesType.SeriesTypeCylinder)
						{
							double otherValue = Convert.ToDouble(other.Values[segment]);
							int otherHeight;
							// Example: plot span OrgPoint.Y - YPoint.Y = 210 leaves 200 px after
							// the 10 px reserve, so a value of 25 on a 0..50 axis gives 100 px; on
							// a -80..50 axis it gives (int)(25 / 80 * 200) = 62 px.
							if (axis.MinValue >= 0d)
								otherHeight = (int)(Math.Abs(otherValue) / axis.MaxValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10));
							else
								otherHeight = (int)(Math.Abs(otherValue) / maxAbsValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10));
							if (otherValue >= 0d)
								positiveOffset += otherHeight;
							else
								negativeOffset += otherHeight;
						}
					}

					double value = Convert.ToDouble(values[segment]);
					int barHeight;
					if (axis.MinValue >= 0d)
						barHeight = (int)(Math.Abs(value) / axis.MaxValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10));
					else
						barHeight = (int)(Math.Abs(value) / maxAbsValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10));

					// Every stacked bar starts 2 px inside its segment and is segmentWidth - 5
					// wide, so stacked bars share one column.
					int barLeft = axis.OrgPoint.X + segment * segmentWidth + marginX + 2;
					Rectangle bar;
					// Positive bars grow upward from 2 px above the origin, on top of earlier
					// positive bars; negative bars grow downward from 2 px below it, under earlier
					// negative bars.
					if (value >= 0d)
						bar = new Rectangle(barLeft, axis.OrgPoint.Y - barHeight - 2 - positiveOffset, segmentWidth - 5, barHeight);
					else
						bar = new Rectangle(barLeft, axis.OrgPoint.Y + negativeOffset + 2, segmentWidth - 5, barHeight);

					// Zero-height or zero-width bars, for example a value of 0, are skipped.
					if (bar.Width <= 0 || bar.Height <= 0)
						continue;

					if (shadingMode == NetChartShadingMode.ShadingMode0)
					{
						// Black-and-white mode replaces the colour with the plain average of its
						// channels.
						Color baseColor = seriesColor;
						if (colorMode == NetChartColorMode.ColorModeBW)
						{
							int grey = (baseColor.R + baseColor.G + baseColor.B) / 3;
							baseColor = Color.FromArgb(grey, grey, grey);
						}
						else if (colorMode == NetChartColorMode.ColorModeSepia)
						{
							// Sepia tints the grey average warmer: a grey of 100 becomes (150,
							// 125, 100), and red and green are capped at 255.
							int sepiaStep = 25;
							int grey = (baseColor.R + baseColor.G + baseColor.B) / 3;
							baseColor = Color.FromArgb(Math.Min(grey + 2 * sepiaStep, 255), Math.Min(grey + sepiaStep, 255), grey);
						}

						Pen outlinePen = new Pen(Color.FromArgb(100, Color.Black));
						// Bars taller than 4 px get a rounded outline; shorter ones are drawn as
						// plain rectangles.
						if (bar.Height > 4)
						{
							// Alpha 128 for mixed charts, 192 when all series are cylinders.
							Color fillColor = Color.FromArgb(128, baseColor);
							if (allCylinders)
								fillColor = Color.FromArgb(192, baseColor);
							Brush fillBrush = new SolidBrush(fillColor);
							GraphicsPath path = new GraphicsPath();
							// The outline runs up the left edge, round the top-left 4x4 corner
							// arc, along the top, and then clockwise round the other three corners
							// before closing.
							path.AddLine(bar.Left, bar.Bottom - 4, bar.Left, bar.Top + 4);
							path.AddArc(bar.Left, bar.Top, 4, 4, -180f, 90f);
							path.AddLine(bar.Left + 4, bar.Top, bar.Right - 4, bar.Top);
							path.AddArc(bar.Right - 4, bar.Top, 4, 4, -90f, 90f);
							path.AddLine(bar.Right, bar.Top + 4, bar.Right, bar.Bottom - 4);
							path.AddArc(bar.Right - 4, bar.Bottom - 4, 4, 4, 0f, 90f);
							path.AddLine(bar.Right - 4, bar.Bottom, bar.Left + 4, bar.Bottom);
							path.AddArc(bar.Left, bar.Bottom - 4, 4, 4, -270f, 90f);
							path.CloseFigure();
							// The outline is drawn first, so the semi-transparent fill is painted
							// over it.
							g.DrawPath(outlinePen, path);
							g.FillPath(fillBrush, path);
							path.Dispose();
							fillBrush.Dispose();
						}
						else
						{
							GraphicsPath path = new GraphicsPath();
							path.AddRectangle(bar);
							Color fillColor = Color.FromArgb(128, baseColor);
							if (allCylinders)
								fillColor = Color.FromArgb(192, baseColor);
							g.DrawPath(outlinePen, path);
							Brush fillBrush = new SolidBrush(fillColor);
							g.FillPath(fillBrush, path);
							fillBrush.Dispose();
							path.Dispose();
						}
						outlinePen.Dispose();
					}
					else if (shadingMode == NetChartShadingMode.ShadingMode1)
					{
						Color lightColor = seriesColor;
						// The dark shade halves each channel: (200, 100, 50) becomes (100, 50,
						// 25).
						Color darkColor = Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B));
						if (colorMode == NetChartColorMode.ColorModeBW)
						{
							int lightGrey = (lightColor.R + lightColor.G + lightColor.B) / 3;
							lightColor = Color.FromArgb(lightGrey, lightGrey, lightGrey);
							int darkGrey = (darkColor.R + darkColor.G + darkColor.B) / 3;
							darkColor = Color.FromArgb(darkGrey, darkGrey, darkGrey);
						}
						else if (colorMode == NetChartColorMode.ColorModeSepia)
						{
							int sepiaStep = 25;
							int lightGrey = (lightColor.R + lightColor.G + lightColor.B) / 3;
							lightColor = Color.FromArgb(Math.Min(lightGrey + 2 * sepiaStep, 255), Math.Min(lightGrey + sepiaStep, 255), lightGrey);
							int darkGrey = (darkColor.R + darkColor.G + darkColor.B) / 3;
							darkColor = Color.FromArgb(Math.Min(darkGrey + 2 * sepiaStep, 255), Math.Min(darkGrey + sepiaStep, 255), darkGrey);
						}

						Pen outlinePen = new Pen(Color.FromArgb(100, Color.Black));
						Color lightFill = Color.FromArgb(128, lightColor);
						Color darkFill = Color.FromArgb(128, darkColor);
						if (allCylinders)
						{
							lightFill = Color.FromArgb(192, lightColor);
							darkFill = Color.FromArgb(240, darkColor);
						}
						// A horizontal gradient goes from the dark shade at the left edge to the
						// light shade 2 px past the right edge.
						LinearGradientBrush gradientBrush = new LinearGradientBrush(new PointF(bar.Left, bar.Bottom), new PointF(bar.Right + 2, bar.Bottom), darkFill, lightFill);
						if (bar.Height > 4)
						{
							// A bell focus of 1 puts the lightest point at the right end, so the
							// bar darkens toward the left like a lit cylinder.
							gradientBrush.SetSigmaBellShape(1f, 1f);
							GraphicsPath path = new GraphicsPath();
							path.AddLine(bar.Left, bar.Bottom - 4, bar.Left, bar.Top + 4);
							path.AddArc(bar.Left, bar.Top, 4, 4, -180f, 90f);
							path.AddLine(bar.Left + 4, bar.Top, bar.Right - 4, bar.Top);
							path.AddArc(bar.Right - 4, bar.Top, 4, 4, -90f, 90f);
							path.AddLine(bar.Right, bar.Top + 4, bar.Right, bar.Bottom - 4);
							path.AddArc(bar.Right - 4, bar.Bottom - 4, 4, 4, 0f, 90f);
							path.AddLine(bar.Right - 4, bar.Bottom, bar.Left + 4, bar.Bottom);
							path.AddArc(bar.Left, bar.Bottom - 4, 4, 4, -270f, 90f);
							path.CloseFigure();
							g.DrawPath(outlinePen, path);
							g.FillPath(gradientBrush, path);
							path.Dispose();
						}
						else
						{
							// For short bars a focus of 0.5 puts the light shade in the middle,
							// dark at both sides.
							gradientBrush.SetSigmaBellShape(0.5f, 1f);
							GraphicsPath path = new GraphicsPath();
							path.AddRectangle(bar);
							g.DrawPath(outlinePen, path);
							g.FillPath(gradientBrush, path);
							path.Dispose();
						}
						gradientBrush.Dispose();
						outlinePen.Dispose();
					}
				}
			}
			else
			{
				// Side by side: each segment is shared among all cylinder series. Example:
				// segmentWidth 100 and 3 cylinders give barWidth 32 and barMargin (98 - 96) / 2 =
				// 1.
				int barWidth = (segmentWidth - 2) / cylinderCount;
				int barMargin = (segmentWidth - 2 - barWidth * cylinderCount) / 2;
				for (int segment = 0; segment < axis.NumSegments; segment++)
				{
					if (values.Count <= segment)
						continue;

					// Each earlier cylinder series that has a value in this segment moves this bar
					// right by one barWidth.
					int barShift = 0;
					for (int index = 0; index < series.Count; index++)
					{
						NetChartSeries other = (NetChartSeries)series[index];
						if (other == this)
							break;
						if (other.Values.Count > segment && other.SeriesType == NetChartSeriesType.SeriesTypeCylinder)
							barShift += barWidth;
					}

					double value = Convert.ToDouble(values[segment]);
					// Heights are scaled the same way as in the stacked layout, but bars are not
					// offset by other series.
					double maxAbsValue = Math.Max(axis.MaxValue, Math.Abs(axis.MinValue));
					int barHeight;
					if (axis.MinValue >= 0d)
						barHeight = (int)(value / axis.MaxValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10));
					else
						barHeight = (int)(Math.Abs(value) / maxAbsValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10));

					// The left edge adds the segment start, the centring margins, the 2 px inset
					// and this series' slot.
					int barLeft = axis.OrgPoint.X + segment * segmentWidth + marginX + 2 + barShift + barMargin;
					Rectangle bar;
					// Without stacking, every bar starts 2 px from the origin line; bars are
					// barWidth - 1 wide, which leaves a 1 px gap between neighbours.
					if (value >= 0d)
						bar = new Rectangle(barLeft, axis.OrgPoint.Y - barHeight - 2, barWidth - 1, barHeight);
					else
						bar = new Rectangle(barLeft, axis.OrgPoint.Y + 2, barWidth - 1, barHeight);

					if (bar.Width <= 0 || bar.Height <= 0)
						continue;

					if (shadingMode == NetChartShadingMode.ShadingMode0)
					{
						Color baseColor = seriesColor;
						if (colorMode == NetChartColorMode.ColorModeBW)
						{
							int grey = (baseColor.R + baseColor.G + baseColor.B) / 3;
							baseColor = Color.FromArgb(grey, grey, grey);
						}
						else if (colorMode == NetChartColorMode.ColorModeSepia)
						{
							int sepiaStep = 25;
							int grey = (baseColor.R + baseColor.G + baseColor.B) / 3;
							baseColor = Color.FromArgb(Math.Min(grey + 2 * sepiaStep, 255), Math.Min(grey + sepiaStep, 255), grey);
						}

						Pen outlinePen = new Pen(Color.FromArgb(100, Color.Black));
						// Same rounded path as the stacked layout, used only for bars taller than
						// 4 px.
						if (bar.Height > 4)
						{
							GraphicsPath path = new GraphicsPath();
							path.AddLine(bar.Left, bar.Bottom - 4, bar.Left, bar.Top + 4);
							path.AddArc(bar.Left, bar.Top, 4, 4, -180f, 90f);
							path.AddLine(bar.Left + 4, bar.Top, bar.Right - 4, bar.Top);
							path.AddArc(bar.Right - 4, bar.Top, 4, 4, -90f, 90f);
							path.AddLine(bar.Right, bar.Top + 4, bar.Right, bar.Bottom - 4);
							path.AddArc(bar.Right - 4, bar.Bottom - 4, 4, 4, 0f, 90f);
							path.AddLine(bar.Right - 4, bar.Bottom, bar.Left + 4, bar.Bottom);
							path.AddArc(bar.Left, bar.Bottom - 4, 4, 4, -270f, 90f);
							path.CloseFigure();
							Color fillColor = Color.FromArgb(128, baseColor);
							if (allCylinders)
								fillColor = Color.FromArgb(192, baseColor);
							g.DrawPath(outlinePen, path);
							Brush fillBrush = new SolidBrush(fillColor);
							g.FillPath(fillBrush, path);
							fillBrush.Dispose();
							path.Dispose();
						}
						else
						{
							GraphicsPath path = new GraphicsPath();
							path.AddRectangle(bar);
							Color fillColor = Color.FromArgb(128, baseColor);
							if (allCylinders)
								fillColor = Color.FromArgb(192, baseColor);
							g.DrawPath(outlinePen, path);
							Brush fillBrush = new SolidBrush(fillColor);
							g.FillPath(fillBrush, path);
							fillBrush.Dispose();
							path.Dispose();
						}
						outlinePen.Dispose();
					}
					else if (shadingMode == NetChartShadingMode.ShadingMode1)
					{
						Color lightColor = seriesColor;
						Color darkColor = Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B));
						if (colorMode == NetChartColorMode.ColorModeBW)
						{
							int lightGrey = (lightColor.R + lightColor.G + lightColor.B) / 3;
							lightColor = Color.FromArgb(lightGrey, lightGrey, lightGrey);
							int darkGrey = (darkColor.R + darkColor.G + darkColor.B) / 3;
							darkColor = Color.FromArgb(darkGrey, darkGrey, darkGrey);
						}
						else if (colorMode == NetChartColorMode.ColorModeSepia)
						{
							int sepiaStep = 25;
							int lightGrey = (lightColor.R + lightColor.G + lightColor.B) / 3;
							lightColor = Color.FromArgb(Math.Min(lightGrey + 2 * sepiaStep, 255), Math.Min(lightGrey + sepiaStep, 255), lightGrey);
							int darkGrey = (darkColor.R + darkColor.G + darkColor.B) / 3;
							darkColor = Color.FromArgb(Math.Min(darkGrey + 2 * sepiaStep, 255), Math.Min(darkGrey + sepiaStep, 255), darkGrey);
						}

						Pen outlinePen = new Pen(Color.FromArgb(100, Color.Black));
						Color lightFill = Color.FromArgb(128, lightColor);
						Color darkFill = Color.FromArgb(128, darkColor);
						if (allCylinders)
						{
							lightFill = Color.FromArgb(192, lightColor);
							darkFill = Color.FromArgb(240, darkColor);
						}
						// Same dark-to-light horizontal gradient and bell shaping as in the
						// stacked layout.
						LinearGradientBrush gradientBrush = new LinearGradientBrush(new Point(bar.Left, bar.Bottom), new Point(bar.Right + 2, bar.Bottom), darkFill, lightFill);
						if (bar.Height > 4)
						{
							gradientBrush.SetSigmaBellShape(1f, 1f);
							GraphicsPath path = new GraphicsPath();
							path.AddLine(bar.Left, bar.Bottom - 4, bar.Left, bar.Top + 4);
							path.AddArc(bar.Left, bar.Top, 4, 4, -180f, 90f);
							path.AddLine(bar.Left + 4, bar.Top, bar.Right - 4, bar.Top);
							path.AddArc(bar.Right - 4, bar.Top, 4, 4, -90f, 90f);
							path.AddLine(bar.Right, bar.Top + 4, bar.Right, bar.Bottom - 4);
							path.AddArc(bar.Right - 4, bar.Bottom - 4, 4, 4, 0f, 90f);
							path.AddLine(bar.Right - 4, bar.Bottom, bar.Left + 4, bar.Bottom);
							path.AddArc(bar.Left, bar.Bottom - 4, 4, 4, -270f, 90f);
							path.CloseFigure();
							g.DrawPath(outlinePen, path);
							g.FillPath(gradientBrush, path);
							path.Dispose();
						}
						else
						{
							gradientBrush.SetSigmaBellShape(0.5f, 1f);
							GraphicsPath path = new GraphicsPath();
							path.AddRectangle(bar);
							g.DrawPath(outlinePen, path);
							g.FillPath(gradientBrush, path);
							path.Dispose();
						}
						gradientBrush.Dispose();
						outlinePen.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Renders this series as flat rectangular bars, using only the other bar series for
		/// layout; both join modes share one loop.
		/// </summary>
		private void Draw2DBarSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesJoin seriesJoin, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
		{
			// The bar-series count sets both the side-by-side width and whether all series are
			// bars.
			int barCount = 0;
			for (int index = 0; index < series.Count; index++)
			{
				NetChartSeries current = (NetChartSeries)series[index];
				if (current.SeriesType == NetChartSeriesType.SeriesTypeBar)
					barCount++;
			}

			int segmentWidth = (axis.XPoint.X - axis.OrgPoint.X - 5) / axis.NumSegments;
			int marginX = (axis.XPoint.X - axis.OrgPoint.X - 5 - segmentWidth * axis.NumSegments) / 2;
			bool allBars = barCount == series.Count;
			// Each bar series gets an equal slot in every segment; leftover pixels are split into
			// barMargin on each side.
			int barWidth = (segmentWidth - 2) / barCount;
			int barMargin = (segmentWidth - 2 - barWidth * barCount) / 2;
			double maxAbsValue = Math.Max(axis.MaxValue, Math.Abs(axis.MinValue));
			// The vertical pixel range a value of maxAbsValue, or of MaxValue on a non-negative
			// axis, reaches; 10 px of the axis height is held back.
			int plotHeight = axis.OrgPoint.Y - axis.YPoint.Y - 10;

			for (int segment = 0; segment < axis.NumSegments; segment++)
			{
				if (values.Count <= segment)
					continue;

				int negativeOffset = 0;
				int positiveOffset = 0;
				int barShift = 0;
				// One pass over earlier bar series gathers both the stacking offsets and the
				// side-by-side shift, and the join mode picks which one to use below.
				for (int index = 0; index < series.Count; index++)
				{
					NetChartSeries other = (NetChartSeries)series[index];
					if (other == this)
						break;
					if (other.Values.Count > segment && other.SeriesType == NetChartSeriesType.SeriesTypeBar)
					{
						double otherValue = Convert.ToDouble(other.Values[segment]);
						int otherHeight;
						if (axis.MinValue >= 0d)
							otherHeight = (int)(Math.Abs(otherValue) / axis.MaxValue * plotHeight);
						else
							otherHeight = (int)(Math.Abs(otherValue) / maxAbsValue * plotHeight);
						if (otherValue >= 0d)
							positiveOffset += otherHeight;
						else
							negativeOffset += otherHeight;
						// The shift grows by one slot for each earlier bar series that has a value
						// in this segment.
						barShift += barWidth;
					}
				}

				double value = Convert.ToDouble(values[segment]);
				int barHeight;
				if (axis.MinValue >= 0d)
					barHeight = (int)(Math.Abs(value) / axis.MaxValue * plotHeight);
				else
					barHeight = (int)(Math.Abs(value) / maxAbsValue * plotHeight);

				int barLeft = axis.OrgPoint.X + segment * segmentWidth + marginX + 2;
				Rectangle bar;
				// Group join stacks full-width bars on earlier ones; any other join places narrow
				// bars side by side from the origin.
				if (seriesJoin == NetChartSeriesJoin.SeriesJoinGroup)
				{
					if (value >= 0d)
						bar = new Rectangle(barLeft, axis.OrgPoint.Y - barHeight - 2 - positiveOffset, segmentWidth - 5, barHeight);
					else
						bar = new Rectangle(barLeft, axis.OrgPoint.Y + negativeOffset + 2, segmentWidth - 5, barHeight);
				}
				else
				{
					if (value >= 0d)
						bar = new Rectangle(barLeft + barShift + barMargin, axis.OrgPoint.Y - barHeight - 2, barWidth - 1, barHeight);
					else
						bar = new Rectangle(barLeft + barShift + barMargin, axis.OrgPoint.Y + 2, barWidth - 1, barHeight);
				}

				// Empty bars, such as zero values or slots too narrow for one pixel, are skipped.
				if (bar.Width <= 0 || bar.Height <= 0)
					continue;

				// Both shades are passed through ModeColor with the colour mode, in place of the
				// inline grey and sepia steps used for cylinders.
				Color lightColor = ModeColor(seriesColor, colorMode);
				Color darkColor = ModeColor(Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B)), colorMode);

				Pen outlinePen = new Pen(Color.FromArgb(100, Color.Black));
				// One rectangle path serves for both the outline and the fill.
				GraphicsPath path = new GraphicsPath();
				path.AddRectangle(bar);
				g.DrawPath(outlinePen, path);
				// Shading mode 0 fills solid at alpha 128, or 192 when all series are bars.
				if (shadingMode == NetChartShadingMode.ShadingMode0)
				{
					Color fillColor = Color.FromArgb(128, lightColor);
					if (allBars)
						fillColor = Color.FromArgb(192, lightColor);
					Brush fillBrush = new SolidBrush(fillColor);
					g.FillPath(fillBrush, path);
					fillBrush.Dispose();
				}
				else if (shadingMode == NetChartShadingMode.ShadingMode1)
				{
					// The dark shade reaches alpha 240 when all series are bars, so the gradient's
					// dark side stays nearly opaque.
					Color lightFill = Color.FromArgb(128, lightColor);
					Color darkFill = Color.FromArgb(128, darkColor);
					if (allBars)
					{
						lightFill = Color.FromArgb(192, lightColor);
						darkFill = Color.FromArgb(240, darkColor);
					}
					LinearGradientBrush gradientBrush = new LinearGradientBrush(new Point(bar.Left, bar.Bottom), new Point(bar.Right + 2, bar.Bottom), darkFill, lightFill);
					// Bars taller than 4 px are shaded with the light shade at the right end;
					// shorter ones have it centred.
					if (bar.Height > 4)
						gradientBrush.SetSigmaBellShape(1f, 1f);
					else
						gradientBrush.SetSigmaBellShape(0.5f, 1f);
					g.FillPath(gradientBrush, path);
					gradientBrush.Dispose();
				}
				path.Dispose();
				outlinePen.Dispose();
			}
		}
	}
}
