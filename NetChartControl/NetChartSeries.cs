using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NetChartControl
{
	public partial class NetChartSeries

	{
		/// <summary>
		/// Data points in segment order: in the renderers below, entry i is drawn in segment i, and
		/// entries past the axis segment count are never drawn.
		/// </summary>
		private ArrayList values = new ArrayList();
		private Color seriesColor = Color.Blue;
		private string seriesName = "Series";
		private NetChartSeriesType seriesType = NetChartSeriesType.SeriesTypeBar;
		private bool visible = true;

		public NetChartSeries()
		{
			
		}

		/// <summary>
		/// There is no setter, so callers fill a series by adding to the list this returns.
		/// </summary>
		public ArrayList Values
		{
			get{return(values);}
		}

		public Color SeriesColor
		{
			get{return(seriesColor);}
			set{seriesColor = value;}
		}

		public string SeriesName
		{
			get{return(seriesName);}
			set{seriesName = value;}
		}

		public NetChartSeriesType SeriesType
		{
			get{return(seriesType);}
			set{seriesType = value;}
		}

		public bool Visible
		{
			get{return(visible);}
			set{visible = value;}
		}

		/// <summary>
		/// Returns at once for a hidden series. Any graphics mode other than 2D takes the 3D
		/// branch, and a series type with no case draws nothing. Only the 3D bar, cylinder, line,
		/// bubble and area renderers receive segmentNumber; the pie, doughnut, pyramid and cone
		/// renderers get the explode setting instead of the join setting.
		/// </summary>
		public void Draw(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesJoin seriesJoin, NetChartSeriesExplode seriesExplode, NetChartGraphicsMode graphicsMode, int segmentNumber, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
		{
			if(!visible)
				return;

			if(graphicsMode == NetChartGraphicsMode.GraphicsMode2D)
			{
				switch(seriesType)
				{
					case NetChartSeriesType.SeriesTypeBar:
						Draw2DBarSeries(g, clientRect, axis, series, seriesJoin, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeCylinder:
						Draw2DCylinderSeries(g, clientRect, axis, series, seriesJoin, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeLine:
						Draw2DLineSeries(g, clientRect, axis, series, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeBubble:
						Draw2DBubbleSeries(g, clientRect, axis, series, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeArea:
						Draw2DAreaSeries(g, clientRect, axis, series, seriesJoin, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypePie:
						Draw2DPieSeries(g, clientRect, axis, series, seriesExplode, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeDoughnut:
						Draw2DDoughnutSeries(g, clientRect, axis, series, seriesExplode, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypePyramid:
						Draw2DPyramidSeries(g, clientRect, axis, series, seriesExplode, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeCone:
						Draw2DConeSeries(g, clientRect, axis, series, seriesExplode, shadingMode, colorMode);
						break;
				}
			}
			else
			{
				switch(seriesType)
				{
					case NetChartSeriesType.SeriesTypeBar:
						Draw3DBarSeries(g, clientRect, axis, series, seriesJoin, segmentNumber, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeCylinder:
						Draw3DCylinderSeries(g, clientRect, axis, series, seriesJoin, segmentNumber, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeLine:
						Draw3DLineSeries(g, clientRect, axis, series, segmentNumber, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeBubble:
						Draw3DBubbleSeries(g, clientRect, axis, series, segmentNumber, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeArea:
						Draw3DAreaSeries(g, clientRect, axis, series, seriesJoin, segmentNumber, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypePie:
						Draw3DPieSeries(g, clientRect, axis, series, seriesExplode, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeDoughnut:
						Draw3DDoughnutSeries(g, clientRect, axis, series, seriesExplode, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypePyramid:
						Draw3DPyramidSeries(g, clientRect, axis, series, seriesExplode, shadingMode, colorMode);
						break;
					case NetChartSeriesType.SeriesTypeCone:
						Draw3DConeSeries(g, clientRect, axis, series, seriesExplode, shadingMode, colorMode);
						break;
				}
			}
		}

		// The colour as the colour mode draws it: itself, its grey, or its sepia tone
		private static Color ModeColor(Color color, NetChartColorMode colorMode)
		{
			// Example: (200, 100, 0) averages to 100, giving grey (100, 100, 100) or sepia (150,
			// 125, 100). Sepia red and green are capped at 255, and any other mode returns the
			// colour unchanged.
			int average = (color.R + color.G + color.B) / 3;
			if (colorMode == NetChartColorMode.ColorModeBW)
				return Color.FromArgb(average, average, average);
			if (colorMode == NetChartColorMode.ColorModeSepia)
				return Color.FromArgb(Math.Min(average + 50, 255), Math.Min(average + 25, 255), average);
			return color;
		}

		/// <summary>
		/// Draws this series' cylinder for one segment only, either stacked on earlier cylinder
		/// series (group join) or placed beside them. Each cylinder is a bottom ellipse, a shaded
		/// body and a top ellipse, drawn in that order.
		/// </summary>
		private void Draw3DCylinderSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesJoin seriesJoin, int segmentNumber, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
		{
			int					cylinderCount = 0;
			double				depthAngle;
			int					cylinderEllipseSize;
			int					segmentHeight;
			int					index;
			NetChartSeries		currentSeries;

			// Counts cylinder series across the whole list, not just the visible ones. The count
			// decides the side-by-side width and whether the cylinders are drawn more opaque.
			for (index = 0; index < series.Count; index++)
			{
				currentSeries  = (NetChartSeries)series[index];
			
				if (currentSeries.SeriesType == NetChartSeriesType.SeriesTypeCylinder)
					cylinderCount++;			
			}

			depthAngle = 30;
			
			cylinderEllipseSize = (int)(clientRect.Height * 0.10);
			// Depth is the ellipse size times tan 30°. Example: a client height of 400 gives an
			// ellipse size of 40 and a segmentHeight of (int)(40 × 0.577) = 23.
			segmentHeight = (int)(cylinderEllipseSize * Math.Tan(depthAngle / 180 * Math.PI));
			
			int segmentStep;
			
			// Splits the x axis into equal segment slots after reserving 5 pixels plus one ellipse
			// size for the depth offset. Example: XPoint.X 500, OrgPoint.X 50, size 40 and 4
			// segments give (500 − 50 − 5 − 40) / 4 = 101.
			segmentStep = (axis.XPoint.X - axis.OrgPoint.X - 5 - cylinderEllipseSize) / axis.NumSegments;
			int startIndent;
			
			// Centres the pixels left over by the integer division. With the numbers above, (405 −
			// 404) / 2 = 0.
			startIndent = (axis.XPoint.X - axis.OrgPoint.X - 5 - cylinderEllipseSize - segmentStep * axis.NumSegments) / 2;

			double	maximumValue;
			
			if (seriesJoin == NetChartSeriesJoin.SeriesJoinGroup)
			{
				// With negative values on the axis, heights scale against the larger magnitude, so
				// positive and negative bars share one scale.
				maximumValue = Math.Max(axis.MaxValue, Math.Abs(axis.MinValue));
				
				for (int segment = 0; segment < axis.NumSegments; segment++)
				{
					// The loop only locates segmentNumber, and nothing is drawn if this series has
					// no value there, so each call draws at most one cylinder.
					if ( (values.Count > segment) && (segmentNumber == segment))
					{					
						int		negativeTopValue = 0;
						int		positiveTopValue = 0;
					
						// Sums the pixel heights of cylinder series that come before this one in
						// the list and have a value in this segment. Positives and negatives are
						// summed apart, so each stack grows away from the origin. Series after
						// this one are ignored because the loop stops at this.
						for (index = 0; index < series.Count; index++)
						{
							currentSeries  = (NetChartSeries)series[index];
			
							if (this == currentSeries)
								break;
							
							if ((currentSeries.Values.Count > segment) && (currentSeries.SeriesType == NetChartSeriesType.SeriesTypeCylinder))
							{
								double sValue;
								
								sValue = Convert.ToDouble(currentSeries.Values[segment]);
	
								int		sValueHeight;
				
								// Usable height is the axis height less 10 pixels and the depth.
								// Example: OrgPoint.Y 400, YPoint.Y 50 and depth 23 give 317
								// pixels, so a value of 50 against a maximum of 100 is 158 pixels
								// high.
								if (axis.MinValue >= 0)
									sValueHeight = (int)((Math.Abs(sValue) / axis.MaxValue) * 
										(axis.OrgPoint.Y - axis.YPoint.Y - 10 - segmentHeight));
								else
									sValueHeight = (int)((Math.Abs(sValue) / maximumValue) * 
										(axis.OrgPoint.Y - axis.YPoint.Y - 10 - segmentHeight));
							
								if (sValue >= 0)
									positiveTopValue += sValueHeight;
								else
									negativeTopValue += sValueHeight;
							}
						}
					
						double	value;
						
						value = Convert.ToDouble(values[segment]);
	
						int		valueHeight;
					
						if (axis.MinValue >= 0)
							valueHeight = (int)((Math.Abs(value) / axis.MaxValue) * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - segmentHeight));	
						else
							valueHeight = (int)((Math.Abs(value) / maximumValue) * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - segmentHeight));
		
						Rectangle	ellipseRect;
						
						// A positive cylinder rises from the origin on top of the earlier
						// positives. A negative one hangs 3 pixels below the origin, under the
						// earlier negatives.
						if (value >= 0)
							ellipseRect = new Rectangle(axis.OrgPoint.X + segment * segmentStep + startIndent + 2,
								axis.OrgPoint.Y - valueHeight - positiveTopValue,
								segmentStep - 5,
								valueHeight);
						else
							ellipseRect = new Rectangle(axis.OrgPoint.X + segment * segmentStep + startIndent + 2,
								axis.OrgPoint.Y + negativeTopValue + 3,
								segmentStep - 5,
								valueHeight);

						// A value that scales to zero pixels, or a slot 5 pixels wide or less,
						// draws nothing.
						if ((ellipseRect.Width > 0) && (ellipseRect.Height > 0))
						{
							GraphicsPath	path;
							LinearGradientBrush	lineargrad = null;

							path = new GraphicsPath();
			
							Color	drawColor;
							Color	drawColor1;

							drawColor = seriesColor; 
							// The side colour is the series colour at half brightness in each
							// channel, e.g. (200, 100, 0) becomes (100, 50, 0).
							drawColor1 = Color.FromArgb((byte)(0.50 * seriesColor.R), (byte)(0.50 * seriesColor.G), (byte)(0.50 * seriesColor.B));

							// This applies the same grey or sepia conversion as ModeColor, once to
							// the top colour and once to the side colour.
							if (colorMode == NetChartColorMode.ColorModeRGB)
							{
								drawColor = seriesColor; 
								drawColor1 = Color.FromArgb((byte)(0.50 * seriesColor.R), (byte)(0.50 * seriesColor.G), (byte)(0.50 * seriesColor.B));
							}
							else if (colorMode == NetChartColorMode.ColorModeBW)
							{
								int		average;
								
								average = (drawColor.R + drawColor.G + drawColor.B) / 3;
								drawColor = Color.FromArgb(average, average, average);

								average = (drawColor1.R + drawColor1.G + drawColor1.B) / 3;
								drawColor1 = Color.FromArgb(average, average, average);
							}
							else if (colorMode == NetChartColorMode.ColorModeSepia)
							{
								int		sepiaFactor;
								int		average;
								
								sepiaFactor = 25;
								
								average = (drawColor.R + drawColor.G + drawColor.B) / 3;
								drawColor = Color.FromArgb(Math.Min(average + 2 * sepiaFactor, 255), Math.Min(average + 1 * sepiaFactor, 255), average);

								average = (drawColor1.R + drawColor1.G + drawColor1.B) / 3;
								drawColor1 = Color.FromArgb(Math.Min(average + 2 * sepiaFactor, 255), Math.Min(average + 1 * sepiaFactor, 255), average);
							}
							
							Color	topColor = Color.FromArgb(128, drawColor);
							Color	sideColor  = Color.FromArgb(128, drawColor1);

							// Both colours are half transparent unless every series in the list is
							// a cylinder. In that case nothing else shows through, so they are
							// drawn more opaque.
							if (cylinderCount == series.Count)
							{
								topColor	=  Color.FromArgb(192, drawColor);
								sideColor	=  Color.FromArgb(240, drawColor1);
							}

							float	ellipseWidth;
							float	ellipseHeight;
							
							ellipseWidth = ellipseRect.Width;
							// Caps are half the depth tall, e.g. 11.5 pixels when the depth is 23.
							ellipseHeight = (float)( segmentHeight * 0.50);
							
							// The cap is centred half an ellipse size to the right of the
							// rectangle's centre. The same centre is used for the body, gradient
							// and top cap so they line up.
							path.AddEllipse((ellipseRect.Left +ellipseRect.Right + cylinderEllipseSize) / 2 - ellipseWidth / 2, ellipseRect.Bottom - segmentHeight / 2  - ellipseHeight / 2  - 1, ellipseWidth - 1, ellipseHeight);
						
							if (shadingMode == NetChartShadingMode.ShadingMode1)						
								g.FillPath(new SolidBrush(sideColor), path);
							else
								g.FillPath(new SolidBrush(topColor), path);
						
							path.Reset();
								
							// The body outline starts with the lower half of the bottom ellipse
							// (0° to 180°), then runs a line straight up from its left end by the
							// cylinder height.
							path.AddArc((ellipseRect.Left +ellipseRect.Right + cylinderEllipseSize) / 2 - ellipseWidth / 2, ellipseRect.Bottom - segmentHeight / 2  - ellipseHeight / 2 - 1, ellipseWidth, ellipseHeight, 0, 180);
							path.AddLine(path.GetLastPoint().X, path.GetLastPoint().Y, path.GetLastPoint().X, ellipseRect.Bottom - segmentHeight / 2 - ellipseHeight / 2 - ellipseRect.Height);
							// Reversing makes the path end at the right end of the bottom arc, so
							// the next line builds the right side from there, followed by the top
							// half-arc.
							path.Reverse();

							path.AddLine(path.GetLastPoint().X, path.GetLastPoint().Y, path.GetLastPoint().X, ellipseRect.Bottom - segmentHeight / 2 - ellipseHeight / 2 - ellipseRect.Height);
							path.AddArc(path.GetLastPoint().X -   ellipseWidth, path.GetLastPoint().Y - 2, ellipseWidth, ellipseHeight, 0, 180);

							// The gradient runs horizontally from the body's left edge to its
							// right edge, so shading varies across the width rather than the
							// height. It is only used in ShadingMode1.
							lineargrad = new LinearGradientBrush(
								new PointF((ellipseRect.Left +ellipseRect.Right + cylinderEllipseSize) / 2 - ellipseWidth / 2, ellipseRect.Bottom - 1),
								new PointF((ellipseRect.Left + ellipseRect.Right + cylinderEllipseSize) / 2 + ellipseWidth / 2, ellipseRect.Bottom - 1),
								sideColor,
								topColor);

							// Create a Sigma bell-shaped blend of three colors.
							lineargrad.SetSigmaBellShape(1,1);
            
							if (shadingMode == NetChartShadingMode.ShadingMode1)						
								g.FillPath(lineargrad, path);
							else
								g.FillPath(new SolidBrush(topColor), path);

							lineargrad.Dispose();
						
							path.Reset();
						
							// The top cap is drawn last so it covers the upper end of the body; it
							// sits one cylinder height above the bottom cap, less 2 pixels.
							path.AddEllipse((ellipseRect.Left +ellipseRect.Right + cylinderEllipseSize) / 2 - ellipseWidth / 2, ellipseRect.Bottom - segmentHeight / 2 - ellipseHeight / 2 - ellipseRect.Height - 2, ellipseWidth, ellipseHeight);
							g.FillPath(new SolidBrush(topColor), path);
							path.Dispose();
						}
					}
				}
			}
			else
			{
				int		seriesStep;
				int		startSerieIndent;
				
				// Each cylinder series gets an equal share of the slot less 8 pixels, and the
				// remainder is centred. Example: slot 101 and 3 cylinder series give a width of 93
				// / 3 = 31 and an indent of (101 − 2 − 93) / 2 = 3.
				seriesStep = (segmentStep - 8) / cylinderCount;
				startSerieIndent = (segmentStep - 2 - seriesStep * cylinderCount)/2;
				
				for (int segment = 0; segment < axis.NumSegments; segment++)
				{
					if ( (values.Count > segment) && (segmentNumber == segment))
					{					

						int	 valueIndent = 0;
 
						// Moves right one share for each earlier cylinder series with a value in
						// this segment, so cylinders sit side by side in list order.
						for (index = 0; index < series.Count; index++)
						{
							NetChartSeries		currentSerieInList  = (NetChartSeries)series[index];
			
							if (this == currentSerieInList)
								break;
							
							if ((currentSerieInList.Values.Count > segment) && (currentSerieInList.SeriesType == NetChartSeriesType.SeriesTypeCylinder))
								valueIndent += seriesStep;
						}
					
						double	value;
						
						value = Convert.ToDouble(values[segment]);
					
						int	 valueHeight;

						double	maxMinValue;
						maxMinValue = Math.Max(axis.MaxValue, Math.Abs(axis.MinValue));
						
						// With no negatives on the axis, the value scales against MaxValue alone,
						// without taking its magnitude.
						if (axis.MinValue >= 0)
							valueHeight = (int)((value / axis.MaxValue) * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - segmentHeight));	
						else
							valueHeight = (int)((Math.Abs(value) / maxMinValue) * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - segmentHeight));
						
					
						Rectangle	ellipseRect;
						
						// Positive cylinders rise from 2 pixels below the origin line and negative
						// ones start 3 pixels under it. Both are 1 pixel narrower and shorter than
						// their share.
						if (value >= 0)
							ellipseRect = new Rectangle(axis.OrgPoint.X + segment * segmentStep + startIndent + 2 + valueIndent + startSerieIndent,
								axis.OrgPoint.Y - valueHeight + 2,
								seriesStep - 1,
								valueHeight - 1);
						else
							ellipseRect = new Rectangle(axis.OrgPoint.X + segment * segmentStep + 
								startIndent + 2 + valueIndent + startSerieIndent,
								axis.OrgPoint.Y + 3,
								seriesStep - 1,
								valueHeight - 1);

						if ((ellipseRect.Width > 0) && (ellipseRect.Height > 0))
						{
							GraphicsPath	path;
							LinearGradientBrush	lineargrad = null;

							path = new GraphicsPath();
						
							Color	drawColor;
							Color	drawColor1;

							drawColor = seriesColor; 
							drawColor1 = Color.FromArgb((byte)(0.50 * seriesColor.R), (byte)(0.50 * seriesColor.G), (byte)(0.50 * seriesColor.B));
							
							if (colorMode == NetChartColorMode.ColorModeRGB)
							{
								drawColor = seriesColor; 
								drawColor1 = Color.FromArgb((byte)(0.50 * seriesColor.R), (byte)(0.50 * seriesColor.G), (byte)(0.50 * seriesColor.B));
							}
							else if (colorMode == NetChartColorMode.ColorModeBW)
							{
								int		average;
								
								average = (drawColor.R + drawColor.G + drawColor.B) / 3;
								drawColor = Color.FromArgb(average, average, average);

								average = (drawColor1.R + drawColor1.G + drawColor1.B) / 3;
								drawColor1 = Color.FromArgb(average, average, average);
							}
							else if (colorMode == NetChartColorMode.ColorModeSepia)
							{
								int		sepiaFactor;
								int		average;
								
								sepiaFactor = 25;
								
								average = (drawColor.R + drawColor.G + drawColor.B) / 3;
								drawColor = Color.FromArgb(Math.Min(average + 2 * sepiaFactor, 255), Math.Min(average + 1 * sepiaFactor, 255), average);

								average = (drawColor1.R + drawColor1.G + drawColor1.B) / 3;
								drawColor1 = Color.FromArgb(Math.Min(average + 2 * sepiaFactor, 255), Math.Min(average + 1 * sepiaFactor, 255), average);
							}
							
							Color	topColor	=  Color.FromArgb(128, drawColor);
							Color	sideColor  = Color.FromArgb(128, drawColor1);

							if (cylinderCount == series.Count)
							{
								topColor	=  Color.FromArgb(192, drawColor);
								sideColor	=  Color.FromArgb(240, drawColor1);
							}

							float	ellipseWidth;
							float	ellipseHeight;
							
							ellipseWidth = ellipseRect.Width;
							// Side-by-side caps are a quarter of the depth tall, flatter than the
							// half-depth caps of stacked cylinders.
							ellipseHeight = (float)( segmentHeight * 0.25);

							path.AddEllipse((ellipseRect.Left + ellipseRect.Right + cylinderEllipseSize) / 2 - ellipseWidth / 2, ellipseRect.Bottom - segmentHeight / 2  - ellipseHeight / 2 - 1, ellipseWidth - 1, ellipseHeight);
			
							if (shadingMode == NetChartShadingMode.ShadingMode1)
								g.FillPath(new SolidBrush(sideColor), path);
							else
								g.FillPath(new SolidBrush(topColor), path);
						
							path.Reset();
								
							path.AddArc((ellipseRect.Left + ellipseRect.Right + cylinderEllipseSize) / 2 - ellipseWidth / 2, ellipseRect.Bottom - segmentHeight / 2  - ellipseHeight / 2 - 1, ellipseWidth, ellipseHeight, 0, 180);
							path.AddLine(path.GetLastPoint().X, path.GetLastPoint().Y, path.GetLastPoint().X, ellipseRect.Bottom - segmentHeight / 2 - ellipseHeight / 2 - ellipseRect.Height);
							path.Reverse();

							path.AddLine(path.GetLastPoint().X, path.GetLastPoint().Y, path.GetLastPoint().X, ellipseRect.Bottom - segmentHeight / 2 - ellipseHeight / 2 - ellipseRect.Height);
							path.AddArc(path.GetLastPoint().X -   ellipseWidth, path.GetLastPoint().Y - 2, ellipseWidth, ellipseHeight, 0, 180);

							lineargrad = new LinearGradientBrush(
								new PointF((ellipseRect.Left + ellipseRect.Right + cylinderEllipseSize) / 2 - ellipseWidth / 2, ellipseRect.Bottom - 1),
								new PointF((ellipseRect.Left + ellipseRect.Right + cylinderEllipseSize) / 2 + ellipseWidth / 2, ellipseRect.Bottom - 1),
								sideColor,
								topColor);
								
							// Create a Sigma bell-shaped blend of three colors.
							lineargrad.SetSigmaBellShape(1,1);
            
							if (shadingMode == NetChartShadingMode.ShadingMode1)						
								g.FillPath(lineargrad, path);
							else
								g.FillPath(new SolidBrush(topColor), path);
						
							lineargrad.Dispose();
						
							path.Reset();
						
							path.AddEllipse((ellipseRect.Left + ellipseRect.Right + cylinderEllipseSize) / 2 - ellipseWidth / 2, ellipseRect.Bottom - segmentHeight / 2 - ellipseHeight / 2 - ellipseRect.Height - 2, ellipseWidth, ellipseHeight);

							g.FillPath(new SolidBrush(topColor), path);
							path.Dispose();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Joins this series' points, segment by segment, with semi-transparent round-capped lines;
		/// no markers are drawn.
		/// </summary>
		private void Draw2DLineSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartColorMode colorMode)
		{
			int	segmentStep;
			
			segmentStep = (axis.XPoint.X - axis.OrgPoint.X - 5) / axis.NumSegments;
			int startIndent;
			
			startIndent = (axis.XPoint.X - axis.OrgPoint.X - 5 - segmentStep * axis.NumSegments) / 2;

			int		ellipseSize;
			
			// The marker size is a fifth of the slot, never under 4 pixels, e.g. (int)(101 × 0.2)
			// = 20. Here it only offsets where points sit.
			ellipseSize = (int)(segmentStep * 0.2);
			if (ellipseSize < 4)
				ellipseSize = 4;
			
			Point	prevPoint = new Point();
			Point	point;
			// Counts placed points. The first point is only stored, and each later point draws a
			// line from the previous one.
			int		pointsAvail = 0;
			
			// The loop stops drawing once the values run out, so a short series ends early instead
			// of dropping to zero.
			for (int segment = 0; segment < axis.NumSegments; segment++)
			{
				if (values.Count > segment)
				{
					double value;
					
					value = Convert.ToDouble(values[segment]);
			
					int	valueHeight;
				
					double	maximumValue;
					maximumValue = Math.Max(axis.MaxValue, Math.Abs(axis.MinValue));
						
					if (axis.MinValue >= 0)
						valueHeight = (int)((value / axis.MaxValue) * (axis.OrgPoint.Y - axis.YPoint.Y - 10));	
					else
						valueHeight = (int)((Math.Abs(value) / maximumValue) * (axis.OrgPoint.Y - axis.YPoint.Y - 10));
				
					Rectangle	ellipseRect;
				
					if (value >= 0)
						ellipseRect = new Rectangle(axis.OrgPoint.X + segment * segmentStep + startIndent + segmentStep / 2,
							axis.OrgPoint.Y - valueHeight - 1,
							ellipseSize,
							ellipseSize);
					else
						ellipseRect = new Rectangle(axis.OrgPoint.X + segment * segmentStep + startIndent +segmentStep / 2,
							axis.OrgPoint.Y + valueHeight,
							ellipseSize,
							ellipseSize);
					
					if ((ellipseRect.Width > 0) && (ellipseRect.Height > 0))
					{
						pointsAvail++;
						if (pointsAvail > 1)
						{
							// The line end is the marker rectangle's top-left corner rather than
							// its centre, so lines sit up and to the left of the marker position
							// used by bubbles.
							point = new Point(ellipseRect.X, ellipseRect.Y);
					
							Color	drawColor;
							
							drawColor = seriesColor; 
						
							if (colorMode == NetChartColorMode.ColorModeRGB)
							{
								drawColor = seriesColor; 
							}
							else if (colorMode == NetChartColorMode.ColorModeBW)
							{
								int		average;
								
								average = (drawColor.R + drawColor.G + drawColor.B) / 3;
								drawColor = Color.FromArgb(average, average, average);
							}
							else if (colorMode == NetChartColorMode.ColorModeSepia)
							{
								int		sepiaFactor;
								int		average;
								
								sepiaFactor = 25;
								
								average = (drawColor.R + drawColor.G + drawColor.B) / 3;
								drawColor = Color.FromArgb(Math.Min(average + 2 * sepiaFactor, 255), Math.Min(average + 1 * sepiaFactor, 255), average);
							}
							
							// The pen is 5% of the slot wide, e.g. (int)(101 × 0.05) = 5. A slot
							// under 20 pixels makes it 0 wide, which GDI+ draws as its thinnest
							// line.
							Pen		drawPen = new Pen(Color.FromArgb(192, drawColor), (int)(segmentStep * 0.05));

							drawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
							drawPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;						
						
							g.DrawLine(drawPen, prevPoint, point);
							
							drawPen.Dispose();
							
							prevPoint = point;

						}
						else
							prevPoint = new Point(ellipseRect.X, ellipseRect.Y);
					}
				}
			}
		}

		/// <summary>
		/// Draws one filled circle per value, at the same positions and size the line renderer
		/// computes.
		/// </summary>
		private void Draw2DBubbleSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
		{
			int	segmentStep;
			
			segmentStep = (axis.XPoint.X - axis.OrgPoint.X - 5) / axis.NumSegments;
			int startIndent;
			
			startIndent = (axis.XPoint.X - axis.OrgPoint.X - 5 - segmentStep * axis.NumSegments) / 2;

			int		ellipseSize;
			
			ellipseSize = (int)(segmentStep * 0.2);
			if (ellipseSize < 4)
				ellipseSize = 4;

			// Both colours are worked out once, before the loop. The dark colour halves each
			// channel first and is then converted to grey or sepia.
			Color	drawColor = ModeColor(seriesColor, colorMode);
			Color	darkColor = ModeColor(Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B)), colorMode);
			
			for (int segment = 0; segment < axis.NumSegments; segment++)
			{
				if (values.Count > segment)
				{
					double value;
					
					value = Convert.ToDouble(values[segment]);
			
					int	valueHeight;
				
					double	maximumValue;
					maximumValue = Math.Max(axis.MaxValue, Math.Abs(axis.MinValue));
						
					if (axis.MinValue >= 0)
						valueHeight = (int)((value / axis.MaxValue) * (axis.OrgPoint.Y - axis.YPoint.Y - 10));	
					else
						valueHeight = (int)((Math.Abs(value) / maximumValue) * (axis.OrgPoint.Y - axis.YPoint.Y - 10));
				
					Rectangle	ellipseRect;
				
					if (value >= 0)
						ellipseRect = new Rectangle(axis.OrgPoint.X + segment * segmentStep + startIndent + segmentStep / 2,
							axis.OrgPoint.Y - valueHeight - 1,
							ellipseSize,
							ellipseSize);
					else
						ellipseRect = new Rectangle(axis.OrgPoint.X + segment * segmentStep + startIndent +segmentStep / 2,
							axis.OrgPoint.Y + valueHeight,
							ellipseSize,
							ellipseSize);
					
					GraphicsPath	path = new GraphicsPath();
					
					path.AddEllipse(ellipseRect);
					
					// ShadingMode1 fades from the series colour at the centre to the dark colour
					// at the rim. Other modes fill with the plain colour at alpha 192.
					if (shadingMode == NetChartShadingMode.ShadingMode1)
					{
						PathGradientBrush	gradientBrush = new PathGradientBrush(path);
						
						gradientBrush.CenterColor = Color.FromArgb(192, drawColor);
						gradientBrush.SurroundColors = new Color[] {Color.FromArgb(240, darkColor)};
						g.FillPath(gradientBrush, path);
						gradientBrush.Dispose();
					}
					else
					{
						SolidBrush	fillBrush = new SolidBrush(Color.FromArgb(192, drawColor));
						g.FillPath(fillBrush, path);
						fillBrush.Dispose();
					}
					
					// Every bubble gets a semi-transparent dark grey outline, whatever the shading
					// mode.
					Pen		drawPen = new Pen(Color.FromArgb(164, Color.DarkGray));
					
					g.DrawPath(drawPen, path);
					drawPen.Dispose();
					path.Dispose();
				}
			}
		}
		
	}
}
