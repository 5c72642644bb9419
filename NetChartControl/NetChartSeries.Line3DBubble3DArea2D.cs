/*
 * Draws one series of a chart in three styles: a 3D ribbon for a line series, a 3D bubble, and a
 * flat 2D filled area. The two 3D methods count every series in the list by type and reserve a
 * depth band of one tenth of the client height. They split that band into one slot per counted
 * series and shift this series into its slot: bubble series take the front slots in list order,
 * and line series follow after all bubbles. Both 3D methods draw only the part belonging to
 * segmentNumber on each call, while the area method walks every value at once. All three map a
 * value to pixels the same way and derive their fill colours from seriesColor according to the
 * colour mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace NetChartControl
{
	/// <summary>
	/// NetChartSeries
	/// </summary>
	public partial class NetChartSeries 
	{
		/// <summary>
		/// Draws the part of this line series that touches segmentNumber as a slanted ribbon. The
		/// front edge follows the data points and the back edge is the same line moved one depth
		/// slot right and up. The first point draws the ribbon to the next point, the last point
		/// draws the ribbon from the previous one, and every point in between draws both. A ribbon
		/// that crosses the axis origin line is split at the crossing, and each half is drawn by
		/// the call for the point on its side.
		/// </summary>
		private void Draw3DLineSeries(Graphics g,Rectangle clientRect,NetChartAxis axis,ArrayList series,int segmentNumber,
			NetChartShadingMode shadingMode,NetChartColorMode colorMode) {
			// Counts the series of each drawable type; their sum sets how many depth slots the
			// band is split into.
			int			countBar=0,countArea=0,countLine=0,countBubble=0;

			for(int i=0;i<series.Count;i++) {
				NetChartSeries serie=(NetChartSeries)series[i];

				if(serie.SeriesType==NetChartSeriesType.SeriesTypeBar) countBar++;
				else if(serie.SeriesType==NetChartSeriesType.SeriesTypeArea) countArea++;
				else if(serie.SeriesType==NetChartSeriesType.SeriesTypeLine) countLine++;
				else if(serie.SeriesType==NetChartSeriesType.SeriesTypeBubble) countBubble++;
			}

			int			allCount=countBar+countArea+countLine+countBubble;

			// Limits the branches below to segments that exist both on the axis and in values, so
			// that the last drawn point uses the end branch.
			int			segmentCount=Math.Min(axis.NumSegments,values.Count);

			double		depthAngle=30;

			// Depth band: with a client height of 400, regionDistance is 40 and offsetY is
			// (int)(40*tan 30°) = 23, so the back edge rises 23 pixels across the full band.
			int			regionDistance=(int)(clientRect.Height*0.1);
			int			offsetY=(int)(regionDistance*Math.Tan(depthAngle/180*Math.PI));
			// Width and rise of one slot: with 4 series in all, 40/4 = 10 pixels across and 23/4 =
			// 5 pixels up.
			int			pixelDistanceX=regionDistance/allCount;
			int			pixelOffsetY=offsetY/allCount;

			// Plot width less the 5-pixel margin and the depth band, shared evenly between
			// segments; the integer remainder is halved into offsetX to centre the points. For
			// example, with 545 pixels between OrgPoint and XPoint and 7 segments, (545-5-40)/7 =
			// 71, the remainder 500-497 = 3 gives offsetX 1, and bubbleSize is 14.
			int			width=(axis.XPoint.X-axis.OrgPoint.X-5-regionDistance)/axis.NumSegments;
			int			offsetX=(axis.XPoint.X-axis.OrgPoint.X-5-regionDistance-width*axis.NumSegments)/2;
			int			bubbleSize=(int)(width*0.2);
			if(bubbleSize<4) bubbleSize=4;

			Point		cPoint=new Point();
			Point		tPoint=new Point();

			// Line ribbons sit behind all bubble slots, so the shift starts after countBubble
			// slots.
			int			movedPixelDistanceX=countBubble*(regionDistance/allCount);
			int			movedPixelDistanceY=countBubble*(offsetY/allCount);

			// Adds one slot for each line series listed before this one and stops on reaching this
			// series. For example, with Bar, Bubble, Line and then this line, the shift is 2
			// slots; with allCount 4 that is 20 pixels right and 10 up.
			for(int i=0;i<series.Count;i++) {
				NetChartSeries serie=(NetChartSeries)series[i];

				if(serie!=this) {
					if(serie.SeriesType==NetChartSeriesType.SeriesTypeLine) {
						movedPixelDistanceX+=regionDistance/allCount;
						movedPixelDistanceY+=offsetY/allCount;
					}
				}
				else break;
			}

			// Runs through all segments, but only the one equal to segmentNumber draws anything,
			// and only if values holds an entry for it.
			for(int i=0;i<axis.NumSegments;i++) {
				if(values.Count>i) {
					if(segmentNumber==i) {

						double	vValue=Convert.ToDouble(values[i]);
						// Scale used when negatives are allowed, so that values above and below
						// the origin share one pixel scale.
						double	aValue=Math.Max(axis.MaxValue,Math.Abs(axis.MinValue));
						int		pixelHeight;

						// Usable height is the plot height less a 10-pixel margin and the depth
						// rise. With OrgPoint.Y 300, YPoint.Y 50 and offsetY 23 that is 217
						// pixels, so a value of 50 against a MaxValue of 100 gives 108. When
						// MinValue is below zero, the magnitude is scaled by aValue instead, and
						// -25 with aValue 100 gives 54.
						if(axis.MinValue>=0) pixelHeight=(int)(vValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
						else pixelHeight=(int)(Math.Abs(vValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));

						Rectangle	pointRect;

						// A positive value's point goes above the origin at Y = 300-108-1 = 191; a
						// negative value's point goes below it at Y = 300+54 = 354. Only the
						// rectangle's top-left corner is used later, as the ribbon vertex.
						if(vValue>=0) pointRect=new Rectangle(
							axis.OrgPoint.X+i*width+offsetX+width/2,
							axis.OrgPoint.Y-pixelHeight-1,
							bubbleSize,bubbleSize);
						else pointRect=new Rectangle(
							axis.OrgPoint.X+i*width+offsetX+width/2,
							axis.OrgPoint.Y+pixelHeight,
							bubbleSize,bubbleSize);
						
						if(pointRect.Width>0 && pointRect.Height>0) {
							// Half-transparent grey outline for every ribbon face drawn in this
							// call; it is disposed once after the branches below.
							Pen borderPen=new Pen(Color.FromArgb(164,Color.DarkGray));

							// newColor2 is the series colour at half strength, used as the darker
							// end of each fill.
							Color	newColor=seriesColor;
							Color	newColor2=Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));

							if(colorMode==NetChartColorMode.ColorModeRGB) {
								newColor=seriesColor;
								newColor2=Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));
							}
							else if(colorMode==NetChartColorMode.ColorModeBW) {
								// Black-and-white mode turns both colours grey by averaging their
								// channels: (200,100,0) becomes (100,100,100), and its half shade
								// (100,50,0) becomes (50,50,50).
								int		avg=(newColor.R+newColor.G+newColor.B)/3;
								newColor=Color.FromArgb(avg,avg,avg);
								int		avg2=(newColor2.R+newColor2.G+newColor2.B)/3;
								newColor2=Color.FromArgb(avg2,avg2,avg2);
							}
							else if(colorMode==NetChartColorMode.ColorModeSepia) {
								// Sepia mode takes the same grey average and raises red by 50 and
								// green by 25, capped at 255: (200,100,0) gives (150,125,100), and
								// its half shade gives (100,75,50).
								int		offset=25;
								int		avg=(newColor.R+newColor.G+newColor.B)/3;
								newColor=Color.FromArgb(Math.Min(avg+2*offset,255),Math.Min(avg+1*offset,255),avg);
								int		avg2=(newColor2.R+newColor2.G+newColor2.B)/3;
								newColor2=Color.FromArgb(Math.Min(avg2+2*offset,255),Math.Min(avg2+1*offset,255),avg2);
							}

							// Both fill colours are partly transparent (alpha 192 and 240), so
							// overlapping ribbons and the grid behind them stay visible.
							Color		topColor=Color.FromArgb(192,newColor);
							Color		bottomColor=Color.FromArgb(240,newColor2);

							// The first point has no previous neighbour, so it only draws toward
							// the next point, and it draws nothing when values holds just one
							// entry.
							if(i==0) {
								if(values.Count>i+1) {
									double	nextValue=Convert.ToDouble(values[i+1]);
									int		nextPixelHeight;

									if(axis.MinValue>=0) nextPixelHeight=(int)(nextValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
									else nextPixelHeight=(int)(Math.Abs(nextValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));

									Rectangle	nextRect;

									if(nextValue>=0) nextRect=new Rectangle(
												axis.OrgPoint.X+(i+1)*width+offsetX+width/2,
												axis.OrgPoint.Y-nextPixelHeight-1,
												bubbleSize,bubbleSize);
									else nextRect=new Rectangle(
												axis.OrgPoint.X+(i+1)*width+offsetX+width/2,
												axis.OrgPoint.Y+nextPixelHeight,
												bubbleSize,bubbleSize);

									// Ribbon vertices are the top-left corners of the point
									// rectangles of this point and the next one.
									cPoint=new Point(pointRect.X,pointRect.Y);
									tPoint=new Point(nextRect.X,nextRect.Y);

									// The two points lie strictly on opposite sides of the origin
									// line. A point exactly on the line does not count as a
									// crossing.
									if((tPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y) ||
										(tPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {
										// cross smoothing
										double			slope=(double)(tPoint.Y-cPoint.Y)/(double)(tPoint.X-cPoint.X);
										// Crossing of the segment with the origin line, from y =
										// slope*x + intercept. For example, with cPoint (100,150),
										// tPoint (140,250) and OrgPoint.Y 200, the slope is 2.5,
										// the intercept is -100, and crossX = (200+100)/2.5 = 120.
										int				intercept=cPoint.Y-(int)(slope*cPoint.X);
										int				crossX=(int)((axis.OrgPoint.Y-intercept)/slope);
										Point			crossPoint=new Point(crossX,axis.OrgPoint.Y);

										GraphicsPath	nPath=new GraphicsPath();

										// Four edges, front along the data line, then the slant to
										// the back edge, the back edge itself and the slant back
										// to the start, form one closed parallelogram face.
										nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
											crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY);
										nPath.AddLine(crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY,
											crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY);
										nPath.AddLine(crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY,
											cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
										nPath.AddLine(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
											cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);

										// The outline is drawn before the fill, so the translucent
										// fill lies over the border.
										g.DrawPath(borderPen,nPath);

										// The gradient runs diagonally from the front of this
										// point to the back of the far end of the face.
										LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY),
											new Point(crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
										// A bell blend centred at 0.5 puts topColor in the middle
										// of the gradient and fades back to bottomColor at both
										// ends.
										lGradientBrush.SetSigmaBellShape(0.5f,1);

										// Only ShadingMode1 uses the gradient; every other mode
										// fills with flat topColor.
										if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
										else g.FillPath(new SolidBrush(topColor),nPath);

										lGradientBrush.Dispose();
										nPath.Dispose();
									}
									else {

										// No crossing: the face spans the whole step from this
										// point to the next one.
										GraphicsPath	nPath=new GraphicsPath();

										nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
												tPoint.X+movedPixelDistanceX,tPoint.Y-movedPixelDistanceY);
										nPath.AddLine(tPoint.X+movedPixelDistanceX,tPoint.Y-movedPixelDistanceY,
												tPoint.X+pixelDistanceX+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY);
										nPath.AddLine(tPoint.X+pixelDistanceX+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY,
											cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
										nPath.AddLine(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
											cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);

										g.DrawPath(borderPen,nPath);

										LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY),
													new Point(tPoint.X+pixelDistanceX+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
										lGradientBrush.SetSigmaBellShape(0.5f,1);

										if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
										else g.FillPath(new SolidBrush(topColor),nPath);

										lGradientBrush.Dispose();
										nPath.Dispose();
									}
								}
							}
							else if(i<segmentCount-1) {
								// middle
								double	nextValue=Convert.ToDouble(values[i+1]);
								// An inner point draws both of its neighbouring faces, the one
								// toward the next point and the one from the previous point.
								double	prevValue=Convert.ToDouble(values[i-1]);
								int		nextPixelHeight,prevPixelHeight;

								if(axis.MinValue>=0) {
									nextPixelHeight=(int)(nextValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
									prevPixelHeight=(int)(prevValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
								}
								else {
									nextPixelHeight=(int)(Math.Abs(nextValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
									prevPixelHeight=(int)(Math.Abs(prevValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
								}

								Rectangle	nextRect;

								if(nextValue>=0) nextRect=new Rectangle(
												axis.OrgPoint.X+(i+1)*width+offsetX+width/2,
												axis.OrgPoint.Y-nextPixelHeight-1,
												bubbleSize,bubbleSize);
								else nextRect=new Rectangle(
												axis.OrgPoint.X+(i+1)*width+offsetX+width/2,
												axis.OrgPoint.Y+nextPixelHeight,
												bubbleSize,bubbleSize);

								Rectangle	prevRect;

								if(prevValue>=0) prevRect=new Rectangle(
													axis.OrgPoint.X+(i-1)*width+offsetX+width/2,
													axis.OrgPoint.Y-prevPixelHeight-1,
													bubbleSize,bubbleSize);
								else prevRect=new Rectangle(
													axis.OrgPoint.X+(i-1)*width+offsetX+width/2,
													axis.OrgPoint.Y+prevPixelHeight,
													bubbleSize,bubbleSize);

								// The scaling and vertex rules match the first-point case; only
								// the neighbours differ.
								cPoint=new Point(pointRect.X,pointRect.Y);

								Point		nextPoint=new Point(nextRect.X,nextRect.Y);
								Point		prevPoint=new Point(prevRect.X,prevRect.Y);

								// Face toward the next point, cut at the origin line when the two
								// points lie on opposite sides of it.
								if((nextPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y) ||
									(nextPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {
									// cross smoothing
									double			slope=(double)(nextPoint.Y-cPoint.Y)/(double)(nextPoint.X-cPoint.X);
									int				intercept=cPoint.Y-(int)(slope*cPoint.X);
									int				crossX=(int)((axis.OrgPoint.Y-intercept)/slope);
									Point			crossPoint=new Point(crossX,axis.OrgPoint.Y);

									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY);
									nPath.AddLine(crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY,
										crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY,
										cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY),
										new Point(crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();
								}
								else {

									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY);
									nPath.AddLine(nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY,
										nextPoint.X+pixelDistanceX+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(nextPoint.X+pixelDistanceX+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY,
										cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();

								}

								// Face from the previous point. When the previous point lies
								// across the origin line, only the part from the crossing to this
								// point is drawn; the other part belongs to the previous point's
								// call.
								if((prevPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y) ||
									(prevPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {
									// cross smoothing
									double			slope=(double)(prevPoint.Y-cPoint.Y)/(double)(prevPoint.X-cPoint.X);
									int				intercept=cPoint.Y-(int)(slope*cPoint.X);
									int				crossX=(int)((axis.OrgPoint.Y-intercept)/slope);
									Point			crossPoint=new Point(crossX,axis.OrgPoint.Y);

									GraphicsPath	nPath=new GraphicsPath();

									// The face is traced from the crossing forward to this point,
									// so the front edge keeps the same left-to-right direction as
									// the other faces.
									nPath.AddLine(crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY,
										crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();
								}
								else {
									// No crossing: the face spans the whole step from the previous
									// point to this one.
									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(prevPoint.X+movedPixelDistanceX,prevPoint.Y-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										prevPoint.X+pixelDistanceX+movedPixelDistanceX,prevPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(prevPoint.X+pixelDistanceX+movedPixelDistanceX,prevPoint.Y-pixelOffsetY-movedPixelDistanceY,
										prevPoint.X+movedPixelDistanceX,prevPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(prevPoint.X+movedPixelDistanceX,prevPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();
								}
							}
							else if(i==segmentCount-1) {
								// end
								double	prevValue=Convert.ToDouble(values[i-1]);
								// Last point, reached only when segmentCount is greater than 1,
								// because the first point is handled above. It only draws the face
								// from the previous point.
								int		prevPixelHeight;

								if(axis.MinValue>=0) prevPixelHeight=(int)(prevValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
								else prevPixelHeight=(int)(Math.Abs(prevValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));

								Rectangle	prevRect;

								if(prevValue>=0) prevRect=new Rectangle(
									axis.OrgPoint.X+(i-1)*width+offsetX+width/2,
									axis.OrgPoint.Y-prevPixelHeight-1,
									bubbleSize,bubbleSize);
								else prevRect=new Rectangle(
									axis.OrgPoint.X+(i-1)*width+offsetX+width/2,
									axis.OrgPoint.Y+prevPixelHeight,
									bubbleSize,bubbleSize);				
							
								cPoint=new Point(pointRect.X,pointRect.Y);

								tPoint=new Point(prevRect.X,prevRect.Y);

								// The crossing test and the split match the previous-point face in
								// the middle case.
								if((tPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y) ||
									(tPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {
									// cross smoothing
									double			slope=(double)(tPoint.Y-cPoint.Y)/(double)(tPoint.X-cPoint.X);
									int				intercept=cPoint.Y-(int)(slope*cPoint.X);
									int				crossX=(int)((axis.OrgPoint.Y-intercept)/slope);
									Point			crossPoint=new Point(crossX,axis.OrgPoint.Y);

									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(crossPoint.X+pixelDistanceX+movedPixelDistanceX,crossPoint.Y-pixelOffsetY-movedPixelDistanceY,
										crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(crossPoint.X+movedPixelDistanceX,crossPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();
								}
								else {
									// no cross smoothing
									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(tPoint.X+movedPixelDistanceX,tPoint.Y-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										tPoint.X+pixelDistanceX+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(tPoint.X+pixelDistanceX+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY,
										tPoint.X+movedPixelDistanceX,tPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(tPoint.X+movedPixelDistanceX,tPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceX+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();
								}
							}
							// Disposed only when a point rectangle was built for the requested
							// segment.
							borderPen.Dispose();
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the bubble of this series at segmentNumber as a shaded ellipse placed in this
		/// series' depth slot. It uses the same segment width, depth band and value scale as the
		/// line ribbons.
		/// </summary>
		private void Draw3DBubbleSeries(Graphics g,Rectangle clientRect,NetChartAxis axis,ArrayList series,int segmentNumber,
			NetChartShadingMode shadingMode,NetChartColorMode colorMode) {
			int			countBar=0,countArea=0,countLine=0,countBubble=0;

			for(int i=0;i<series.Count;i++) {
				NetChartSeries serie=(NetChartSeries)series[i];

				if(serie.SeriesType==NetChartSeriesType.SeriesTypeBar) countBar++;
				else if(serie.SeriesType==NetChartSeriesType.SeriesTypeArea) countArea++;
				else if(serie.SeriesType==NetChartSeriesType.SeriesTypeLine) countLine++;
				else if(serie.SeriesType==NetChartSeriesType.SeriesTypeBubble) countBubble++;
			}

			int			allCount=countBar+countArea+countLine+countBubble;

			double		depthAngle=30;

			int			regionDistance=(int)(clientRect.Height*0.1);
			int			offsetY=(int)(regionDistance*Math.Tan(depthAngle/180*Math.PI));

			// Same horizontal layout as the line ribbons, so bubbles line up with the ribbon
			// vertices of the same segment.
			int			width=(axis.XPoint.X-axis.OrgPoint.X-5-regionDistance)/axis.NumSegments;
			int			offsetX=(axis.XPoint.X-axis.OrgPoint.X-5-regionDistance-width*axis.NumSegments)/2;
			int			bubbleSize=(int)(width*0.2);
			if(bubbleSize<4) bubbleSize=4;

			// bubbles hold the front slots, one per bubble series in series order
			int			movedPixelDistanceX=0;
			// The shift starts at the front of the band and grows by one slot for each bubble
			// series listed before this one.
			int			movedPixelDistanceY=0;

			for(int i=0;i<series.Count;i++) {
				NetChartSeries serie=(NetChartSeries)series[i];

				if(serie!=this) {
					if(serie.SeriesType==NetChartSeriesType.SeriesTypeBubble) {
						movedPixelDistanceX+=regionDistance/allCount;
						movedPixelDistanceY+=offsetY/allCount;
					}
				}
				else break;
			}

			// Nothing is drawn for a segment index below zero or past the shorter of the axis
			// segments and the values.
			if(segmentNumber<0 || segmentNumber>=Math.Min(axis.NumSegments,values.Count)) return;

			double	vValue=Convert.ToDouble(values[segmentNumber]);
			double	aValue=Math.Max(axis.MaxValue,Math.Abs(axis.MinValue));
			int		pixelHeight;

			// Value-to-pixel scaling matches the line ribbons: a fraction of the plot height less
			// the 10-pixel margin and the depth rise.
			if(axis.MinValue>=0) pixelHeight=(int)(vValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
			else pixelHeight=(int)(Math.Abs(vValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));

			Rectangle	pointRect;

			// The slot shift is applied to the rectangle itself, so the bubble moves right and up
			// by its depth slot. The rectangle's top-left corner sits at the data point, and the
			// ellipse extends right and down from it.
			if(vValue>=0) pointRect=new Rectangle(
				axis.OrgPoint.X+segmentNumber*width+offsetX+width/2+movedPixelDistanceX,
				axis.OrgPoint.Y-pixelHeight-1-movedPixelDistanceY,
				bubbleSize,bubbleSize);
			else pointRect=new Rectangle(
				axis.OrgPoint.X+segmentNumber*width+offsetX+width/2+movedPixelDistanceX,
				axis.OrgPoint.Y+pixelHeight-movedPixelDistanceY,
				bubbleSize,bubbleSize);

			// Both colours are passed through ModeColor together with the colour mode; the second
			// starts from the series colour at half strength.
			Color	newColor=ModeColor(seriesColor,colorMode);
			Color	newColor2=ModeColor(Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B)),colorMode);

			Color		topColor=Color.FromArgb(192,newColor);
			Color		bottomColor=Color.FromArgb(240,newColor2);

			GraphicsPath	nPath=new GraphicsPath();
			nPath.AddEllipse(pointRect);

			// ShadingMode1 shades the bubble radially, from topColor at its centre to bottomColor
			// at its rim; other modes fill it flat with topColor.
			if(shadingMode==NetChartShadingMode.ShadingMode1) {
				PathGradientBrush		gBrush=new PathGradientBrush(nPath);
				gBrush.CenterColor=topColor;
				gBrush.SurroundColors=new Color[] {bottomColor};
				g.FillPath(gBrush,nPath);
				gBrush.Dispose();
			}
			else {
				SolidBrush	sBrush=new SolidBrush(topColor);
				g.FillPath(sBrush,nPath);
				sBrush.Dispose();
			}

			// Here the border is drawn after the fill, so it stays on top of the bubble.
			Pen borderPen=new Pen(Color.FromArgb(164,Color.DarkGray));
			g.DrawPath(borderPen,nPath);
			borderPen.Dispose();
			nPath.Dispose();
		}

		/// <summary>
		/// Fills the area between this series' line and the axis origin line in 2D, without depth.
		/// Points are collected into an outline that starts on the origin line. Each time the line
		/// crosses the origin, the outline so far is closed at the crossing, filled, and a new
		/// outline starts from the crossing, so the parts above and below the origin are filled as
		/// separate shapes.
		/// </summary>
		private void Draw2DAreaSeries(Graphics g,Rectangle clientRect,NetChartAxis axis,ArrayList series,
			NetChartSeriesJoin seriesJoin,NetChartShadingMode shadingMode,NetChartColorMode colorMode) {
			// Without a depth band the whole plot width less 5 pixels is shared between segments:
			// 540/7 = 77, leaving offsetX 0.
			int			width=(axis.XPoint.X-axis.OrgPoint.X-5)/axis.NumSegments;
			int			offsetX=(axis.XPoint.X-axis.OrgPoint.X-5-width*axis.NumSegments)/2;
			int			bubbleSize=(int)(width*0.2);
			if(bubbleSize<4) bubbleSize=4;

			Point		cPoint=new Point();
			Point		tPoint=new Point();
			// Vertices of the outline still open, starting with a point on the origin line.
			ArrayList	pointArray=new ArrayList();
			// Counts the points placed so far; the first one only starts the outline.
			int			pointCount=0;

			for(int i=0;i<axis.NumSegments;i++) {
				if(values.Count>i) {
					double	vValue=Convert.ToDouble(values[i]);
					double	aValue=Math.Max(axis.MaxValue,Math.Abs(axis.MinValue));
					int		pixelHeight;

					// Without depth the usable height is the plot height less 10 pixels, for
					// example 300-50-10 = 240.
					if(axis.MinValue>=0) pixelHeight=(int)(vValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10));
					else pixelHeight=(int)(Math.Abs(vValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10));

					Rectangle	pointRect;

					if(vValue>=0) pointRect=new Rectangle(
											axis.OrgPoint.X+i*width+offsetX+width/2,
											axis.OrgPoint.Y-pixelHeight-1,
											bubbleSize,bubbleSize);
					else pointRect=new Rectangle(
											axis.OrgPoint.X+i*width+offsetX+width/2,
											axis.OrgPoint.Y+pixelHeight,
											bubbleSize,bubbleSize);
						
					if(pointRect.Width>0 && pointRect.Height>0) {
						pointCount++;

						// From the second point on, each new point (tPoint) is joined to the
						// previous one (cPoint).
						if(pointCount>1) {
							tPoint=new Point(pointRect.X,pointRect.Y);

							// Consecutive points strictly on opposite sides of the origin line end
							// the current outline at their crossing.
							if((tPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y)
								|| (tPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {

								// Colour mode rules match the 3D line ribbons: the series colour
								// with its half shade, grey averages, or sepia with red +50 and
								// green +25.
								Color	newColor=seriesColor;
								Color	newColor2=Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));

								if(colorMode==NetChartColorMode.ColorModeRGB) {
									newColor=seriesColor;
									newColor2=Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));
								}
								else if(colorMode==NetChartColorMode.ColorModeBW) {
									int		avg=(newColor.R+newColor.G+newColor.B)/3;
									newColor=Color.FromArgb(avg,avg,avg);
									int		avg2=(newColor2.R+newColor2.G+newColor2.B)/3;
									newColor2=Color.FromArgb(avg2,avg2,avg2);
								}
								else if(colorMode==NetChartColorMode.ColorModeSepia) {
									int		offset=25;
									int		avg=(newColor.R+newColor.G+newColor.B)/3;
									newColor=Color.FromArgb(Math.Min(avg+2*offset,255),Math.Min(avg+1*offset,255),avg);
									int		avg2=(newColor2.R+newColor2.G+newColor2.B)/3;
									newColor2=Color.FromArgb(Math.Min(avg2+2*offset,255),Math.Min(avg2+1*offset,255),avg2);
								}

								Color		topColor=Color.FromArgb(192,newColor);
								Color		bottomColor=Color.FromArgb(240,newColor2);

								// cross smoothing
								double			slope=(double)(tPoint.Y-cPoint.Y)/(double)(tPoint.X-cPoint.X);
								// Same crossing formula as the 3D ribbons: cPoint (100,150) and
								// tPoint (140,250) across an origin line at 200 meet it at X 120.
								int				intercept=cPoint.Y-(int)(slope*cPoint.X);
								int				crossX=(int)((axis.OrgPoint.Y-intercept)/slope);
								Point			crossPoint=new Point(crossX,axis.OrgPoint.Y);

								GraphicsPath	nPath=new GraphicsPath();

								// Rebuilds the outline so far as joined lines between the stored
								// vertices.
								for(int j=0;j<pointArray.Count-1;j++) {
									Point	nPoint1=(Point)pointArray[j];
									Point	nPoint2=(Point)pointArray[j+1];

									nPath.AddLine(nPoint1,nPoint2);
								}

								// Extends the outline from the last point before the crossing down
								// to the crossing. Filling closes the figure back to its first
								// vertex, which lies on the origin line.
								nPath.AddLine(cPoint.X,cPoint.Y,crossPoint.X,crossPoint.Y);
								nPath.AddLine(cPoint.X,crossPoint.Y,crossPoint.X,crossPoint.Y);

								// A path with no area is skipped; a lone point and its base point
								// share one X, so their bounds have zero width.
								RectangleF	pBound=nPath.GetBounds();

								if(pBound.Width>0 && pBound.Height>0) {
									// ShadingMode0 fills with flat topColor, and ShadingMode1 with
									// a radial blend from bottomColor in the middle to topColor at
									// the edge; both also stroke the outline in bottomColor. Any
									// other mode draws nothing for this shape.
									if(shadingMode==NetChartShadingMode.ShadingMode0) {
										g.DrawPath(new Pen(bottomColor),nPath);
										g.FillPath(new SolidBrush(topColor),nPath);
									}
									else if(shadingMode==NetChartShadingMode.ShadingMode1) {
										PathGradientBrush		gBrush=new PathGradientBrush(nPath);

										gBrush.CenterColor=bottomColor;
										Color[]	gColors=new Color[] {topColor};
										gBrush.SurroundColors=gColors;

										g.DrawPath(new Pen(bottomColor),nPath);
										g.FillPath(gBrush,nPath);

										gBrush.Dispose();
									}
								}

								nPath.Dispose();

								// The next outline begins at the crossing, which lies on the
								// origin line, followed by the point past it.
								pointArray.Clear();
								pointArray.Add(crossPoint);
								pointArray.Add(tPoint);
							}
							else {
								// No crossing: the step from cPoint to tPoint joins the open
								// outline.
								pointArray.Add(cPoint);
								pointArray.Add(tPoint);
							}

							// The new point becomes the previous point for the next step.
							cPoint=tPoint;
						}
						else {
							// The first placed point opens the outline with a base vertex straight
							// below or above it on the origin line.
							cPoint=new Point(pointRect.X,pointRect.Y);
							Point		basePoint=new Point(cPoint.X,axis.OrgPoint.Y);

							pointArray.Add(basePoint);
							pointArray.Add(cPoint);
						}
					}
				}
			}

			// Closes and fills whatever outline is still open after the last value, including the
			// whole area when the line never crosses the origin.
			if(pointArray.Count!=0) {

				Color	newColor=seriesColor;
				Color	newColor2=Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));

				if(colorMode==NetChartColorMode.ColorModeRGB) {
					newColor=seriesColor;
					newColor2=Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B));
				}
				else if(colorMode==NetChartColorMode.ColorModeBW) {
					int		avg=(newColor.R+newColor.G+newColor.B)/3;
					newColor=Color.FromArgb(avg,avg,avg);
					int		avg2=(newColor2.R+newColor2.G+newColor2.B)/3;
					newColor2=Color.FromArgb(avg2,avg2,avg2);
				}
				else if(colorMode==NetChartColorMode.ColorModeSepia) {
					int		offset=25;
					int		avg=(newColor.R+newColor.G+newColor.B)/3;
					newColor=Color.FromArgb(Math.Min(avg+2*offset,255),Math.Min(avg+1*offset,255),avg);
					int		avg2=(newColor2.R+newColor2.G+newColor2.B)/3;
					newColor2=Color.FromArgb(Math.Min(avg2+2*offset,255),Math.Min(avg2+1*offset,255),avg2);
				}

				Color		topColor=Color.FromArgb(192,newColor);
				Color		bottomColor=Color.FromArgb(240,newColor2);

				GraphicsPath	nPath=new GraphicsPath();
				// The first vertex is always either the base point or a crossing, so fPoint.Y
				// equals the origin line.
				Point			fPoint=(Point)pointArray[0];
				Point			lPoint=(Point)pointArray[pointArray.Count-1];

				for(int j=0;j<pointArray.Count-1;j++) {
					Point	nPoint1=(Point)pointArray[j];
					Point	nPoint2=(Point)pointArray[j+1];

					nPath.AddLine(nPoint1,nPoint2);
				}

				// Drops from the last point straight to the origin line and runs back along it to
				// the first vertex, closing the shape.
				nPath.AddLine(lPoint.X,lPoint.Y,lPoint.X,fPoint.Y);
				nPath.AddLine(lPoint.X,axis.OrgPoint.Y,fPoint.X,fPoint.Y);

				// The same zero-area check and shading modes as the shapes closed at crossings.
				RectangleF	pBound=nPath.GetBounds();

				if(pBound.Width>0 && pBound.Height>0) {
					if(shadingMode==NetChartShadingMode.ShadingMode0) {
						g.DrawPath(new Pen(bottomColor),nPath);
						g.FillPath(new SolidBrush(topColor),nPath);
					}
					else if(shadingMode==NetChartShadingMode.ShadingMode1) {
						PathGradientBrush		gBrush=new PathGradientBrush(nPath);

						gBrush.CenterColor=bottomColor;
						Color[]	gColors=new Color[] {topColor};
						gBrush.SurroundColors=gColors;

						g.DrawPath(new Pen(bottomColor),nPath);
						g.FillPath(gBrush,nPath);

						gBrush.Dispose();
					}

					nPath.Dispose();
				}
				else nPath.Dispose();

				// Empties the outline so that no vertices remain after drawing.
				pointArray.Clear();
			}
		}
	
	}
}
