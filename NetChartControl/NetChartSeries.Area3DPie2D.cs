/*
 * Renders one series of the chart, either as an extruded area band in a pseudo-3D view or as one
 * slice of a flat pie with a leader line and percentage label. Both methods read the whole series
 * collection to find their place. The area method counts series types and the area series listed
 * before this one to pick its depth slab. The pie method sums the first value of every pie series
 * and the angles of the pies before this one. Both draw straight onto the given Graphics using the
 * axis geometry, and both map the color mode to gradient colors in the same way.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Collections;
using System.Windows.Forms;

namespace NetChartControl
{
	public partial class NetChartSeries
	{
		/// <summary>
		/// Draws an area series with a 3D effect to  the specified <see cref="Graphics" />.
		/// </summary>
		/// <param name="g">Graphics object to use for drawing.</param>
		/// <param name="clientRect">The the area of the control.</param>
		/// <param name="axis">Chart axis.</param>
		/// <param name="series">Chart series collection.</param>
		/// <param name="seriesJoin">Series joining mode to use.</param>
		/// <param name="segmentNumber">Segment number.</param>
		/// <param name="shadingMode">Shading mode to use.</param>
		/// <param name="colorMode">Color mode to use.</param>
		private void Draw3DAreaSeries(Graphics g,Rectangle clientRect,NetChartAxis axis,
			ArrayList series,NetChartSeriesJoin seriesJoin,
			int segmentNumber,NetChartShadingMode shadingMode,NetChartColorMode colorMode)
		{
			// A band needs at least two points, so a series with zero or one value draws nothing.
			if(values.Count < 2)
				return;

			int nBars = 0;
			int nAreas = 0;
			int nLines = 0;
			int nBubbles = 0;

			// Counts series by type so the depth can be split into one slab per bar, area, line or
			// bubble series; other types are not counted.
			for(int i=0;i < series.Count;i++)
			{
				NetChartSeries s = (NetChartSeries)series[i];
				if(s.SeriesType == NetChartSeriesType.SeriesTypeBar)
					nBars++;
				else if(s.SeriesType == NetChartSeriesType.SeriesTypeArea)
					nAreas++;
				else if(s.SeriesType == NetChartSeriesType.SeriesTypeLine)
					nLines++;
				else if(s.SeriesType == NetChartSeriesType.SeriesTypeBubble)
					nBubbles++;
			}
			
			/// Calculate number of stacks (Z values) and number of segments (X values)
			int nStacks = nBars + nAreas + nLines + nBubbles;
			// Non-area series take the first nStacks2D slabs, which the stacking offsets below
			// skip before placing area bands.
			int nStacks2D = nBars + nLines + nBubbles;
			// The last drawn point has index nSegments - 1. That is either the axis's last segment
			// or the last value if the series is shorter, and it closes the band down to the axis.
			int nSegments = Math.Min(axis.NumSegments,values.Count);

			/// Calculate dimensions of 3D bars and generate all 3D bars for all stacks
			#region Calculate dimensions of 3D bars
			double depthAngle = 30; // 3D affect pitch angle
			// Total depth is 10% of the control height, and its other component comes from the
			// 30-degree pitch. For example, a height of 400 gives zMax = 40 and xMax = (int)(40 *
			// 0.577) = 23.
			int zMax = (int)(clientRect.Height * 0.1);
			int xMax = (int)(zMax * Math.Tan((depthAngle/180) * Math.PI));
			// One slab's share: with four stacked series, dX = 23 / 4 = 5 and dY = 40 / 4 = 10. To
			// reach the back of a slab, points move right by dY and up by dX.
			int dX = xMax / nStacks;
			int dY = zMax / nStacks;
			#endregion

			/// Calculate segment dimensions and starting point
			int segmentWidth = (axis.XPoint.X - axis.OrgPoint.X - 5 - zMax)/axis.NumSegments;
			int segmentStart = (axis.XPoint.X - axis.OrgPoint.X - 5 - zMax - segmentWidth * axis.NumSegments)/2;

			#region Calculate individiual bar dimensions (areas + lines)
			// Size of the marker rectangle whose top-left corner becomes the data point: 20% of a
			// segment, never under 4 pixels.
			int barX = (int)(segmentWidth * 0.2);
			if(barX<4) barX = 4;
			#endregion

			/// Create point <see cref="Point" /> structures to keep track of each line segment
			Point ptStart = new Point();
			Point ptEnd = new Point();

			/// Create stacking values
			ArrayList slicePoints = new ArrayList();
			// slicePoints holds the outline of the band being built: an axis point, the data
			// points of one run of same-signed values, and a closing axis point. xMode is set once
			// a point falls outside the run, so the next crossing uses ptStart as it stands.
			bool xMode = false;
			LinearGradientBrush br = null;
			// Depth offset for this series: it starts behind all nStacks2D slabs and adds one slab
			// per earlier area series. For example, with 2 non-area series, 4 stacks, xMax 23 and
			// zMax 40, the second area series gets sX = 10 + 5 = 15 and sY = 20 + 10 = 30. sY is
			// added to X and sX is subtracted from Y.
			int sX = nStacks2D * (xMax / nStacks);
			int sY = nStacks2D * (zMax / nStacks);
			#region Create stacking values
			for(int i=0;i < series.Count;i++)
			{
				NetChartSeries s = (NetChartSeries)series[i];
				// The loop stops at this series, so only earlier area series push it deeper. If
				// this series is not in the list, every area series is counted.
				if(s != this)
				{
					if(s.SeriesType == NetChartSeriesType.SeriesTypeArea)
					{
						sX = sX + xMax / nStacks;
						sY = sY + zMax / nStacks;
					}
				}
				else
					break;
			}
			#endregion

			/// Draw individual bars
			for(int j=0;j<axis.NumSegments;j++)
				if(values.Count > j)
				{
					/// Calculate area dimensions and starting point
					double val = Convert.ToDouble(values[j]);
					// When the axis reaches below zero, heights scale by the larger magnitude of
					// its two ends, so positive and negative runs share one scale.
					double maxData = Math.Max(axis.MaxValue,Math.Abs(axis.MinValue));

					int barH;
					// The usable height leaves 10 pixels and the depth xMax free at the top. For
					// example, OrgPoint.Y - YPoint.Y = 333, xMax = 23, MaxValue 100 and val 50
					// give barH = (int)(0.5 * 300) = 150.
					if(axis.MinValue >= 0)
						barH = (int)((val/axis.MaxValue) * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - xMax));
					else
						barH = (int)((Math.Abs(val)/maxData) * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - xMax));

					Rectangle areaRect;
					// Positive values sit barH pixels above the origin line (plus one pixel), and
					// negative ones sit barH below it; X is the segment's center.
					if(val >= 0)
						areaRect = new Rectangle(axis.OrgPoint.X + j * segmentWidth + segmentStart + segmentWidth/2,
							axis.OrgPoint.Y - barH - 1,barX,barX);
					else
						areaRect = new Rectangle(axis.OrgPoint.X + j * segmentWidth + segmentStart + segmentWidth/2,
							axis.OrgPoint.Y + barH,barX,barX);

					if(areaRect.Width > 0 && areaRect.Height > 0)
					{

						Pen penSolid = new Pen(Color.FromArgb(164,Color.DarkGray));
						#region Set Drawing colors
						// Starts from the series color and a half-brightness copy. BW replaces
						// each with the mean of its channels, and Sepia tints that grey by +50 red
						// and +25 green, capped at 255. For example, RGB(200,100,0) gives grey 100
						// and sepia (150,125,100).
						Color brushColor1 = seriesColor;
						Color brushColor2 = Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));

						if(colorMode == NetChartColorMode.ColorModeRGB)
						{
							brushColor1 = seriesColor;
							brushColor2 = Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));
						}
						else if(colorMode == NetChartColorMode.ColorModeBW)
						{
							int grey1 = (brushColor1.R + brushColor1.G + brushColor1.B)/3;
							brushColor1 = Color.FromArgb(grey1,grey1,grey1);

							int grey2 = (brushColor2.R + brushColor2.G + brushColor2.B)/3;
							brushColor2 = Color.FromArgb(grey2,grey2,grey2);
						}
						else if(colorMode == NetChartColorMode.ColorModeSepia)
						{
							int adj = 25;
							int grey1 = (brushColor1.R + brushColor1.G + brushColor1.B)/3;
							brushColor1 = Color.FromArgb(Math.Min(grey1 + 2 * adj,255),Math.Min(grey1 + adj,255),grey1);
							
							int grey2 = (brushColor2.R + brushColor2.G + brushColor2.B)/3;
							brushColor2 = Color.FromArgb(Math.Min(grey2 + 2 * adj,255),Math.Min(grey2 + adj,255),grey2);
						}

						// Fills use alpha 192 and 240, so they are partly transparent over what is
						// already drawn.
						Color c1 = Color.FromArgb(192,brushColor1);
						Color c2 = Color.FromArgb(240,brushColor2);
						#endregion

						ptEnd = new Point(areaRect.X,areaRect.Y);

						// A point joins the open run only when val has the same sign as
						// segmentNumber. A positive segmentNumber builds bands above the axis and
						// a negative one builds them below; a zero value never joins a run.
						if(segmentNumber*val > 0)
						{
							if(j == 0)
							{
								Point pt2 = new Point(ptEnd.X,axis.OrgPoint.Y);
								slicePoints.Add(pt2);
								slicePoints.Add(ptEnd);
							}
							else if(j == nSegments - 1)
							{
								/// If all the area segments are zero, draw from the origin
								if(slicePoints.Count == 0)
								{
									// The run opened after a point outside it, so the band starts
									// where the line from ptStart to this point meets the axis.
									// For example, ptStart (100,300), ptEnd (165,200) and the axis
									// at Y 250 give slope -1.538, intercept 300 + 153 = 453, and
									// crossing X = (250 - 453) / -1.538 = 131.
									double slopeX = (double)(ptEnd.Y - ptStart.Y)/(double)(ptEnd.X - ptStart.X);
									int yIntercept = ptStart.Y - (int)(slopeX * ptStart.X);
									int axisZeroX = (int)((axis.OrgPoint.Y - yIntercept)/slopeX); 

									Point pt0 = new Point(axisZeroX,axis.OrgPoint.Y);
									slicePoints.Add(pt0);
								}

								slicePoints.Add(ptEnd);

								// The last value closes the band with a foot straight to the axis;
								// the band is then drawn after the loop.
								Point pt2 = new Point(ptEnd.X,axis.OrgPoint.Y);
								slicePoints.Add(pt2);
							}
							else
							{
								/// If all the area segments are zero, draw from the origin
								if(slicePoints.Count == 0)
								{
									double slopeX = (double)(ptEnd.Y - ptStart.Y)/(double)(ptEnd.X - ptStart.X);
									int yIntercept = ptStart.Y - (int)(slopeX * ptStart.X);
									int axisZeroX = (int)((axis.OrgPoint.Y - yIntercept)/slopeX); 

									Point pt0 = new Point(axisZeroX,axis.OrgPoint.Y);
									slicePoints.Add(pt0);
								}

								slicePoints.Add(ptEnd);
							}

							xMode = false;
						}
						else if(slicePoints.Count > 0)
						{
							// Normally the crossing runs from the last stored run point to this
							// point outside the run.
							if(!xMode)
								ptStart = (Point)slicePoints[slicePoints.Count - 1];

							double slopeX = (double)(ptEnd.Y - ptStart.Y)/(double)(ptEnd.X - ptStart.X);
							int yIntercept = ptStart.Y - (int)(slopeX * ptStart.X);
							int axisZeroX = (int)((axis.OrgPoint.Y - yIntercept)/slopeX); 

							Point pt1 = new Point(axisZeroX,axis.OrgPoint.Y);
							slicePoints.Add(pt1);

							// If the run ends at the last value, a foot under this outside point
							// is also added.
							if(j==nSegments - 1)
							{
								Point pt2 = new Point(ptEnd.X,axis.OrgPoint.Y);
								slicePoints.Add(pt2);
							}

							GraphicsPath path;

							path = new GraphicsPath();
							// Floor face: a parallelogram that joins the first and last outline
							// points (both on the axis) at the front depth, then goes one slab
							// back and returns.
							path.AddLine((((Point)slicePoints[0]).X+sY),(((Point)slicePoints[0]).Y-sX),(((Point)slicePoints[slicePoints.Count-1]).X+sY),(((Point)slicePoints[slicePoints.Count-1]).Y-sX));
							path.AddLine((((Point)slicePoints[slicePoints.Count-1]).X+sY),(((Point)slicePoints[slicePoints.Count-1]).Y-sX),(((Point)slicePoints[slicePoints.Count-1]).X + dY + sY),(((Point)slicePoints[slicePoints.Count-1]).Y - dX - sX));
							path.AddLine((((Point)slicePoints[slicePoints.Count-1]).X + dY + sY),(((Point)slicePoints[slicePoints.Count-1]).Y - dX - sX),(((Point)slicePoints[0]).X + dY + sY),(((Point)slicePoints[0]).Y - dX - sX));
							path.AddLine((((Point)slicePoints[0]).X + dY + sY),(((Point)slicePoints[0]).Y - dX - sX),(((Point)slicePoints[0]).X+sY),(((Point)slicePoints[0]).Y-sX));
							
							g.DrawPath(penSolid,path);

							// The gradient runs from the darker c2 at the front corner to c1 at
							// the far back corner, with a bell-shaped blend peaking midway. Other
							// shading modes fill with plain c1.
							br = new LinearGradientBrush(new Point((((Point)slicePoints[0]).X+sY),(((Point)slicePoints[0]).Y-sX)),
								new Point((((Point)slicePoints[slicePoints.Count-1]).X + dY + sY),(((Point)slicePoints[slicePoints.Count-1]).Y - dX - sX)),c2,c1);
							br.SetSigmaBellShape(0.5f,1);

							if(shadingMode == NetChartShadingMode.ShadingMode1)
								g.FillPath(br,path);
							else
								g.FillPath(new SolidBrush(c1),path);

							br.Dispose();

							path.Dispose();

							// path2 gathers the front edges of the outline into the front face,
							// which is filled after the floor and side faces.
							GraphicsPath path2 = new GraphicsPath();

							// Each pair of neighboring outline points becomes one side face, made
							// of its front edge, the same edge one slab deeper, and the two joins.
							for(int k=0;k<slicePoints.Count-1;k++)
							{
								Point ptSeg1 = (Point)slicePoints[k];
								Point ptSeg2 = (Point)slicePoints[k+1];

								GraphicsPath path3 = new GraphicsPath();
								path3.AddLine((ptSeg1.X+sY),(ptSeg1.Y-sX),(ptSeg2.X+sY),(ptSeg2.Y-sX));
								path3.AddLine((ptSeg2.X+sY),(ptSeg2.Y-sX),(ptSeg2.X + dY + sY),(ptSeg2.Y - dX - sX));
								path3.AddLine((ptSeg2.X + dY + sY),(ptSeg2.Y - dX - sX),(ptSeg1.X + dY + sY),(ptSeg1.Y - dX - sX));
								path3.AddLine((ptSeg1.X + dY + sY),(ptSeg1.Y - dX - sX),(ptSeg1.X+sY),(ptSeg1.Y-sX));

								g.DrawPath(penSolid,path3);

								br = new LinearGradientBrush(new Point((ptSeg1.X+sY),(ptSeg1.Y-sX)),
									new Point((ptSeg2.X + dY + sY),(ptSeg2.Y - dX - sX)),c2,c1);
								br.SetSigmaBellShape(0.5f,1);

								if(shadingMode == NetChartShadingMode.ShadingMode1)
									g.FillPath(br,path3);
								else
									g.FillPath(new SolidBrush(c1),path3);

								br.Dispose();

								path3.Dispose();

								path2.AddLine((ptSeg1.X+sY),(ptSeg1.Y-sX),(ptSeg2.X+sY),(ptSeg2.Y-sX));
							}

							// The front face uses one horizontal gradient spanning the control
							// rectangle, so a given X gets the same shade in every band.
							br = new LinearGradientBrush(clientRect,c2,c1,0,false);
							br.SetSigmaBellShape(0.5f,1);

							if(shadingMode == NetChartShadingMode.ShadingMode1)
								g.FillPath(br,path2);
							else
								g.FillPath(new SolidBrush(c1),path2);

							br.Dispose();

							path2.Dispose();

							// Clearing lets the next run start, and ptStart keeps this outside
							// point for that run's axis crossing.
							slicePoints.Clear();

							ptStart = ptEnd;
							xMode = true;
						}
						else
						{
							// Outside any run, the point is remembered so a later run can compute
							// its axis crossing from it.
							ptStart = ptEnd;
							xMode = true;
						}

						penSolid.Dispose();
					}
				}

			// A run still open here ended at the last value, whose foot was already added, and it
			// is drawn with the same three faces.
			if(slicePoints.Count > 0)
			{
				Pen penSolid = new Pen(Color.FromArgb(164,Color.DarkGray));

				Color brushColor1 = seriesColor;
				Color brushColor2 = Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));

				if(colorMode == NetChartColorMode.ColorModeRGB)
				{
					brushColor1 = seriesColor;
					brushColor2 = Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));
				}
				else if(colorMode == NetChartColorMode.ColorModeBW)
				{
					int grey1 = (brushColor1.R + brushColor1.G + brushColor1.B)/3;
					brushColor1 = Color.FromArgb(grey1,grey1,grey1);

					int grey2 = (brushColor2.R + brushColor2.G + brushColor2.B)/3;
					brushColor2 = Color.FromArgb(grey2,grey2,grey2);
				}
				else if(colorMode == NetChartColorMode.ColorModeSepia)
				{
					int adj = 25;
					int grey1 = (brushColor1.R + brushColor1.G + brushColor1.B)/3;
					brushColor1 = Color.FromArgb(Math.Min(grey1 + 2 * adj,255),Math.Min(grey1 + adj,255),grey1);
							
					int grey2 = (brushColor2.R + brushColor2.G + brushColor2.B)/3;
					brushColor2 = Color.FromArgb(Math.Min(grey2 + 2 * adj,255),Math.Min(grey2 + adj,255),grey2);
				}

				Color c1 = Color.FromArgb(192,brushColor1);
				Color c2 = Color.FromArgb(240,brushColor2);
				
				GraphicsPath path = new GraphicsPath();
				path.AddLine((((Point)slicePoints[0]).X+sY),(((Point)slicePoints[0]).Y-sX),(((Point)slicePoints[slicePoints.Count-1]).X+sY),(((Point)slicePoints[slicePoints.Count-1]).Y-sX));
				path.AddLine((((Point)slicePoints[slicePoints.Count-1]).X+sY),(((Point)slicePoints[slicePoints.Count-1]).Y-sX),(((Point)slicePoints[slicePoints.Count-1]).X + dY + sY),(((Point)slicePoints[slicePoints.Count-1]).Y - dX - sX));
				path.AddLine((((Point)slicePoints[slicePoints.Count-1]).X + dY + sY),(((Point)slicePoints[slicePoints.Count-1]).Y - dX - sX),(((Point)slicePoints[0]).X + dY + sY),(((Point)slicePoints[0]).Y - dX - sX));
				path.AddLine((((Point)slicePoints[0]).X + dY + sY),(((Point)slicePoints[0]).Y - dX - sX),(((Point)slicePoints[0]).X+sY),(((Point)slicePoints[0]).Y-sX));
						
				g.DrawPath(penSolid,path);

				br = new LinearGradientBrush(new Point((((Point)slicePoints[0]).X+sY),(((Point)slicePoints[0]).Y-sX)),
					new Point((((Point)slicePoints[slicePoints.Count-1]).X + dY + sY),(((Point)slicePoints[slicePoints.Count-1]).Y - dX - sX)),c2,c1);
				br.SetSigmaBellShape(0.5f,1);

				if(shadingMode == NetChartShadingMode.ShadingMode1)
					g.FillPath(br,path);
				else
					g.FillPath(new SolidBrush(c1),path);

				br.Dispose();

				path.Dispose();

				GraphicsPath path2 = new GraphicsPath();

				for(int k=0;k<slicePoints.Count-1;k++)
				{
					Point ptSeg1 = (Point)slicePoints[k];
					Point ptSeg2 = (Point)slicePoints[k+1];

					GraphicsPath path3 = new GraphicsPath();
					path3.AddLine((ptSeg1.X+sY),(ptSeg1.Y-sX),(ptSeg2.X+sY),(ptSeg2.Y-sX));
					path3.AddLine((ptSeg2.X+sY),(ptSeg2.Y-sX),(ptSeg2.X + dY + sY),(ptSeg2.Y - dX - sX));
					path3.AddLine((ptSeg2.X + dY + sY),(ptSeg2.Y - dX - sX),(ptSeg1.X + dY + sY),(ptSeg1.Y - dX - sX));
					path3.AddLine((ptSeg1.X + dY + sY),(ptSeg1.Y - dX - sX),(ptSeg1.X+sY),(ptSeg1.Y-sX));

					g.DrawPath(penSolid,path3);

					br = new LinearGradientBrush(new Point((ptSeg1.X+sY),(ptSeg1.Y-sX)),
						new Point((ptSeg2.X + dY + sY),(ptSeg2.Y - dX - sX)),c2,c1);
					br.SetSigmaBellShape(0.5f,1);

					if(shadingMode == NetChartShadingMode.ShadingMode1)
						g.FillPath(br,path3);
					else
						g.FillPath(new SolidBrush(c1),path3);

					br.Dispose();

					path3.Dispose();

					path2.AddLine((ptSeg1.X+sY),(ptSeg1.Y-sX),(ptSeg2.X+sY),(ptSeg2.Y-sX));
				}

				br = new LinearGradientBrush(clientRect,c2,c1,0,false);
				br.SetSigmaBellShape(0.5f,1);

				if(shadingMode == NetChartShadingMode.ShadingMode1)
					g.FillPath(br,path2);
				else
					g.FillPath(new SolidBrush(c1),path2);

				br.Dispose();

				path2.Dispose();

				penSolid.Dispose();
			}
		}

		/// <summary>
		/// Draws a pie series with a 2D effect to  the specified <see cref="Graphics" />.
		/// </summary>
		/// <param name="g">Graphics object to use for drawing.</param>
		/// <param name="clientRect">The the area of the control.</param>
		/// <param name="axis">Chart axis.</param>
		/// <param name="series">Chart series collection.</param>
		/// <param name="pieExplode">Pie explode mode.</param>
		/// <param name="shadingMode">Shading mode to use.</param>
		/// <param name="colorMode">Color mode to use.</param>
		private void Draw2DPieSeries(Graphics g,Rectangle clientRect,NetChartAxis axis,ArrayList series,NetChartSeriesExplode pieExplode,
			NetChartShadingMode shadingMode,NetChartColorMode colorMode)
		{
			/// Return if values are empty of contain zero as first value
			if(values.Count > 0)
			{
				// Only the first value is used as the slice value, and a zero first value draws no
				// slice or label.
				if(Convert.ToDouble(values[0]) == 0)
					return;
			}
			else
				return;
			
			/// Determine total sum of pie values
			double total = 0;
			// pieSeries counts every pie series, even one with no values, and total sums the
			// absolute first values. For example, pies of 10, -30 and 60 give a total of 100.
			int pieSeries = 0;
			for(int i=0;i < series.Count;i++)
			{
				NetChartSeries s = (NetChartSeries)series[i];
				if(s.SeriesType == NetChartSeriesType.SeriesTypePie)
				{
					if(s.Values.Count > 0)
						total = total + Math.Abs(Convert.ToDouble(s.Values[0]));
					pieSeries++;
				}
			}

			/// Accumulate any pie angles up to me
			float accumAngle = 0f;
			// Earlier pie series set where this slice starts. For the third pie above, the start
			// is 36 + 108 = 144 degrees, and its own share adds 216, ending at 360.
			for(int i=0;i < series.Count;i++)
			{
				NetChartSeries s = (NetChartSeries)series[i];
				if(this != s)
				{
					if(s.SeriesType == NetChartSeriesType.SeriesTypePie && s.Values.Count > 0)
					{
						accumAngle = accumAngle + (float)(Math.Abs(Convert.ToDouble(s.Values[0]))/total * 360);
					}
				}
				else
					break;
			}

			/// Calculate pie center point
			Point origin = new Point((clientRect.Left + clientRect.Right)/2,(clientRect.Top + clientRect.Bottom)/2);

			/// Calculate starting pie angle and ending pie angle
			float sAngle = accumAngle; // in degrees
			float endAngle = sAngle + (float)(Math.Abs(Convert.ToDouble(values[0]))/total * 360); // in degrees

			// Quarter margins leave the ellipse in the middle half of the control; for example,
			// 400x200 gives semi-axes of 100 and 50.
			double xMargin = clientRect.Width * 0.25;
			double yMargin = clientRect.Height * 0.25;

			// An exploded slice moves 2% of the control size outward along the slice's middle
			// direction. Angles are negated because screen Y grows downward, so slices run
			// counterclockwise from 3 o'clock.
			double xShift = clientRect.Width * 0.02 * Math.Cos(-(sAngle + endAngle)/2 / 180 * Math.PI);
			double yShift = clientRect.Height * 0.02 * Math.Sin(-(sAngle + endAngle)/2 / 180 * Math.PI);

			double xStart = (clientRect.Width/2.0 - xMargin) * Math.Cos(-sAngle / 180 * Math.PI);
			double yStart = (clientRect.Height/2.0 - yMargin) * Math.Sin(-sAngle / 180 * Math.PI);
			double xFinish = (clientRect.Width/2.0 - xMargin) * Math.Cos(-endAngle / 180 * Math.PI);
			double yFinish = (clientRect.Height/2.0 - yMargin) * Math.Sin(-endAngle / 180 * Math.PI);
			// Atan2 of each scaled point turns a parametric angle into the angle of that point as
			// seen from the ellipse center. For 400x200 and 0..90 degrees, this gives angle1 = 0
			// and angle2 = -90.
			float angle1 = (float)(Math.Atan2(yStart,xStart) / Math.PI * 180);
			float angle2 = (float)(Math.Atan2(yFinish,xFinish) / Math.PI * 180);
			float sweepAngle = angle2 - angle1;
			// The sweep is kept negative so a slice crossing 180 still sweeps the short way round.
			// For example, 170..200 degrees gives angle1 -170 and angle2 160, so 330 becomes -30.
			if(sweepAngle > 0)
				sweepAngle = sweepAngle - 360;

			/// Draw pie slice
			Color brushColor1 = seriesColor;
			Color brushColor2 = Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));
			// The axis color goes through the same BW or Sepia mapping and colors the leader lines
			// and label text.
			Color brushColor3 = axis.AxisColor;

			if(colorMode == NetChartColorMode.ColorModeRGB)
			{
				brushColor1 = seriesColor;
				brushColor2 = Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));
				brushColor3 = axis.AxisColor;
			}
			else if(colorMode == NetChartColorMode.ColorModeBW)
			{
				int grey1 = (brushColor1.R + brushColor1.G + brushColor1.B)/3;
				brushColor1 = Color.FromArgb(grey1,grey1,grey1);

				int grey2 = (brushColor2.R + brushColor2.G + brushColor2.B)/3;
				brushColor2 = Color.FromArgb(grey2,grey2,grey2);

				int grey3 = (brushColor3.R + brushColor3.G + brushColor3.B)/3;
				brushColor3 = Color.FromArgb(grey3,grey3,grey3);
			}
			else if(colorMode == NetChartColorMode.ColorModeSepia)
			{
				int adj = 25;
				int grey1 = (brushColor1.R + brushColor1.G + brushColor1.B)/3;
				brushColor1 = Color.FromArgb(Math.Min(grey1 + 2 * adj,255),Math.Min(grey1 + adj,255),grey1);
				
				int grey2 = (brushColor2.R + brushColor2.G + brushColor2.B)/3;
				brushColor2 = Color.FromArgb(Math.Min(grey2 + 2 * adj,255),Math.Min(grey2 + adj,255),grey2);

				int grey3 = (brushColor3.R + brushColor3.G + brushColor3.B)/3;
				brushColor3 = Color.FromArgb(Math.Min(grey3 + 2 * adj,255),Math.Min(grey3 + adj,255),grey3);
			}

			Color b1 = Color.FromArgb(192,brushColor1);
			Color b2 = Color.FromArgb(240,brushColor2);
			// b3 repeats b1 and is the solid fill used outside ShadingMode1.
			Color b3 = Color.FromArgb(192,brushColor1);

			GraphicsPath myPath = new GraphicsPath();
			// With several pies the slice is a wedge, moved by the shift in any explode mode other
			// than none. A single pie series is a whole ellipse and is never moved.
			if(pieSeries > 1)
				if(pieExplode == NetChartSeriesExplode.SeriesExplodeNone)
					myPath.AddPie((int)(clientRect.Left + xMargin),(int)(clientRect.Top + yMargin),
						(int)(clientRect.Width - 2 * xMargin),(int)(clientRect.Height - 2 * yMargin),
						angle1,sweepAngle);
				else
					myPath.AddPie((int)(clientRect.Left + xMargin + xShift),(int)(clientRect.Top + yMargin + yShift),
						(int)(clientRect.Width - 2 * xMargin),(int)(clientRect.Height - 2 * yMargin),
						angle1,sweepAngle);
			else
				myPath.AddEllipse((int)(clientRect.Left + xMargin),clientRect.Top+(int)yMargin,
					(int)(clientRect.Width - 2 * xMargin),(int)(clientRect.Height - 2 * yMargin));

			// The gradient is centered on the control center rather than the wedge, with b1 there
			// fading to b2 at the edge. The border is drawn first, and the fill lies over it.
			PathGradientBrush pgBrush = new PathGradientBrush(myPath);
			pgBrush.CenterColor = b1;
			Color[] colors = {b2};
			pgBrush.SurroundColors = colors;
			pgBrush.CenterPoint = origin;
			Pen borderPen = new Pen(b2);
			g.DrawPath(borderPen,myPath);
			if(shadingMode == NetChartShadingMode.ShadingMode1)
			{
				pgBrush.SetBlendTriangularShape(0.075f,1);
				g.FillPath(pgBrush,myPath);
			}
			else
				g.FillPath(new SolidBrush(b3),myPath);

			pgBrush.Dispose();
			borderPen.Dispose();
			myPath.Dispose();

			// The label anchor sits 0.325 of the width out along the slice's middle direction,
			// beyond the ellipse edge at 0.25 where the leader starts. For width 400, that is 130
			// versus 100 pixels.
			int strX = origin.X + (int)((clientRect.Width/2.0 - 0.7*xMargin) * Math.Cos(-(sAngle + endAngle)/2 / 180 * Math.PI));
			int strY = origin.Y + (int)((clientRect.Height/2.0 - 0.7*yMargin) * Math.Sin(-(sAngle + endAngle)/2 / 180 * Math.PI));
			int lnX = origin.X + (int)((clientRect.Width/2.0 - xMargin) * Math.Cos(-(sAngle + endAngle)/2 / 180 * Math.PI));
			int lnY = origin.Y + (int)((clientRect.Height/2.0 - yMargin) * Math.Sin(-(sAngle + endAngle)/2 / 180 * Math.PI));
			
			// For a single pie, the anchor and leader start are fixed at 3 o'clock, with the
			// anchor at 0.3 of the width (120 for width 400).
			if(pieSeries == 1)
			{
				strX = origin.X + (int)(clientRect.Width/2.0 - 0.8*xMargin);
				strY = origin.Y;
				lnX = origin.X + (int)(clientRect.Width/2.0 - xMargin);
				lnY = origin.Y;
			}

			// Only SeriesExplodeFar moves the leader start with the slice. Other non-none modes
			// move the wedge but not the leader.
			if(pieExplode == NetChartSeriesExplode.SeriesExplodeFar)
			{
				lnX = lnX + (int)xShift;
				lnY = lnY + (int)yShift;
			}

			/// Draw pie label
			if(axis.ShowLabels)
			{
				// Only the height of this measure is used, to center the label vertically on the
				// leader.
				SizeF drawSize = g.MeasureString(Math.Abs(Convert.ToDouble(values[0])).ToString(),axis.AxisFont);
				StringFormat drawFormat = new StringFormat();
				Point strP;
				// A middle angle below 90 or above 270 puts the text on the right, starting 5% of
				// the width past the anchor and left-aligned. Otherwise the text ends there,
				// right-aligned. The horizontal leader stops 2 pixels short of the text.
				if((sAngle + endAngle)/2 < 90 || (sAngle + endAngle)/2 > 270)
				{
					strP = new Point(strX + (int)(clientRect.Width * 0.05),strY);
					g.DrawLine(new Pen(brushColor3),
						new Point(lnX,lnY),new Point(strX,strY));
					g.DrawLine(new Pen(brushColor3),
						new Point(strX,strY),new Point(strP.X - 2,strP.Y));
					drawFormat.Alignment = StringAlignment.Near;
				}
				else
				{
					strP = new Point(strX - (int)(clientRect.Width * 0.05),strY);
					g.DrawLine(new Pen(brushColor3),
						new Point(lnX,lnY),new Point(strX,strY));
					g.DrawLine(new Pen(brushColor3),
						new Point(strX,strY),new Point(strP.X + 2,strP.Y));
					drawFormat.Alignment = StringAlignment.Far;
				}
			
				// The share of the sum of absolute first values, shown as an absolute value in
				// fixed-point format.
				double percent = (Convert.ToDouble(values[0])/total) * 100;

				if(pieSeries>1)
					g.DrawString(Math.Abs(percent).ToString("F") + "%",axis.AxisFont,new SolidBrush(brushColor3),
						strP.X ,strP.Y - drawSize.Height/2,drawFormat);
				else
				{
					// For a single pie, the text starts 3 pixels right of the anchor,
					// left-aligned, whichever side was chosen above.
					drawFormat.Alignment = StringAlignment.Near;
					g.DrawString(Math.Abs(percent).ToString("F") + "%",axis.AxisFont,new SolidBrush(brushColor3),
						strX + 3,strY - drawSize.Height/2,drawFormat);
				}

				drawFormat.Dispose();
			}
		}
	}
}
