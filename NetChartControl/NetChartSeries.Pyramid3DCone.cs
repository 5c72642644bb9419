/*
 * Draws one series as a slice of a stacked pyramid, a 3D cone or a flat 2D cone, where each
 * slice's volume (or area in 2D) is proportional to the absolute first value of its series. Each
 * drawing method first walks the shared series list: once to total the first values and count
 * series of its own type, then again up to this series to stack the slices below it. The slice's
 * base width, top width and height come from solids similar to the whole body. The slice is then
 * filled with colors adjusted for the color mode, and a percentage label is placed beside it.
 * Every call draws only this series; the others are read only to find its share and position.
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
		/// Stacks pyramid series from the bottom in list order, so the first pyramid series in the
		/// list becomes the base slice and the last one becomes the tip. A zero or missing first
		/// value draws nothing. The slice's vertical place comes from the heights of the earlier
		/// pyramid series, so each call recomputes those heights from scratch.
		/// </summary>
		private void Draw3DPyramidSeries(System.Drawing.Graphics g, System.Drawing.Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesExplode pyramidExplode, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
		{
			// return if series is empty
			if (this.values.Count > 0)
			{
				// first value determines explode part
				if (Convert.ToDouble(this.values[0]) == 0) return;
			}
			else return;

			// calculate sum of series'
			double sum = 0;
			// n counts every pyramid series, including those with no values, so k == n-1 later
			// picks out the last pyramid series in list order.
			int n = 0;
			int i;
			NetChartSeries tmpSeries;
			for(i=0; i<series.Count; i++)
			{
				// process pyramid series only
				tmpSeries = (NetChartSeries)series[i];
				if (tmpSeries.SeriesType == NetChartSeriesType.SeriesTypePyramid)
				{
					// get first value only
					if (tmpSeries.Values.Count > 0)
						sum += Math.Abs(Convert.ToDouble(tmpSeries.Values[0]));

					n++;
				}
			}

			// explode value
			double depthAngle = 30;
			// The gap between exploded slices is 2% of the client height. It also moves the body
			// down by half of the (n-1) total gaps in the position below, so that the exploded
			// stack stays centered.
			float expFrac = clientRect.Height * 0.02F;
			if (pyramidExplode == NetChartSeriesExplode.SeriesExplodeNone)
				expFrac = 0;

			// 3D pyramid's height and base area
			float height = clientRect.Height * 0.4F, baseWidth = height * 0.9F, totalVolume = (float)(Math.Pow(baseWidth, 2) * height / 3);

			// depth of 3D pyramid base
			int baseDepth = (int)(baseWidth * 0.1);

			// position of 3D pyramid
			PointF pos = new PointF((clientRect.Left + clientRect.Right - baseDepth) / 2, (clientRect.Top + clientRect.Bottom) / 2 + height / 4F + (n-1) * expFrac / 2);
			// When the list holds only pyramid series, the base sits height/2 below the center
			// instead of height/4. The X position is shifted left by half the base depth, because
			// the depth faces extend to the right.
			if (series.Count == n)
				pos = new PointF((clientRect.Left + clientRect.Right - baseDepth) / 2, (clientRect.Top + clientRect.Bottom) / 2 + height / 2F + (n-1) * expFrac / 2);

			//
			// compute my bottom
			//
			int k = 0;
			// offset is how many pixels this slice's bottom edge sits above the base. It is the
			// sum of the heights of the earlier slices, plus one gap per earlier slice when
			// exploding Far.
			int offset = 0;
			// restHeight, mys1 and restVolume describe the pyramid still above the slices handled
			// so far: its height, its base width and its volume. All three start as the whole
			// body.
			float restHeight = height, mys1 = baseWidth, restVolume = totalVolume;
			for( i=0; i<series.Count; i++ )
			{
				// process pyramid series only
				tmpSeries = (NetChartSeries)series[i];

				// Only series before this one in the list lie below it, so the scan stops here.
				if (this == tmpSeries) break;

				if (tmpSeries.SeriesType == NetChartSeriesType.SeriesTypePyramid)
				{
					// k counts the earlier pyramid series, including any with no values, which add
					// no height.
					k++;
					if (tmpSeries.Values.Count > 0)
					{
						// compute volume of series
						float seriesVolume = Math.Abs((float)Convert.ToDouble(tmpSeries.Values[0])) / (float)sum * totalVolume;

						// compute volume of series + series under it
						float aboveVolume = restVolume - seriesVolume;
						// A pyramid similar to the remaining one keeps the ratio restHeight/mys1,
						// so V = w³·restHeight/(3·mys1), giving w = ∛(3V·mys1/restHeight).
						// Example: with a client height of 500, the body is 200 high with a 180
						// base and a volume of 2,160,000. A bottom series with value 1 out of a
						// sum of 4 removes 540,000, leaving 1,620,000. That gives ∛4,374,000 ≈
						// 163.
						int topWidth = (int)Math.Pow(3 * aboveVolume * mys1 / restHeight, (double)1 / 3);
						// Similarity scales the height like the width. In the example, 163/180·200
						// ≈ 181, so the bottom quarter of the volume is only 19 pixels tall.
						int aboveHeight = (int)((double)topWidth / mys1 * restHeight);
						int seriesHeight = (int)(restHeight - aboveHeight);

						// The remaining pyramid becomes the part above this slice for the next
						// iteration.
						restHeight = aboveHeight; mys1 = topWidth; restVolume = aboveVolume;

						// The heights are truncated to int, so a few pixels of rounding can pile
						// up over many slices.
						offset += seriesHeight;

						// add explosion
						if (pyramidExplode == NetChartSeriesExplode.SeriesExplodeFar)
							offset += (int)expFrac;
					}
				}
			}
		
			// This series repeats the loop's step for its own slice, using whatever pyramid
			// remains above the earlier slices.
			double volume = Math.Abs(Convert.ToDouble(this.values[0])) / sum * totalVolume;
			// The volume above is cast to int before the cube root. For the tip slice it is near
			// zero, so myTopWidth and myHeight stay close to 0 and the full remaining height.
			int myAboveVolume = (int)(restVolume - volume);
			int myTopWidth = (int)Math.Pow(3 * myAboveVolume * mys1 / restHeight, (double)1 / 3);
			int myAboveHeight = (int)((double)myTopWidth / mys1 * restHeight);
			int myHeight = (int)(restHeight - myAboveHeight);

			// prepare for drawing
			float bottomDepthX = mys1 * 0.2F, bottomDepthY = (float)(bottomDepthX * Math.Tan(depthAngle / 180 * Math.PI));
			// The receding faces are drawn at 30 degrees: the depth offset is 20% of the width,
			// and it rises by tan 30° ≈ 0.577 of that. The top offset shrinks with the top width.
			float topDepthX = myTopWidth * 0.2F, topDepthY = (float)(topDepthX * Math.Tan(depthAngle / 180 * Math.PI));

			Color colLight = this.seriesColor;
			// The dark shade halves each RGB channel, for example (200,100,50) → (100,50,25).
			Color colDark = Color.FromArgb((byte)(0.5 * this.seriesColor.R), (byte)(0.5 * this.seriesColor.G), (byte)(0.5 * this.seriesColor.B)) ;
			Color colAxis = axis.AxisColor;

			if (colorMode == NetChartColorMode.ColorModeRGB)
			{
				colLight = this.seriesColor;
				colDark = Color.FromArgb((byte)(0.5 * this.seriesColor.R), (byte)(0.5 * this.seriesColor.G), (byte)(0.5 * this.seriesColor.B));
				colAxis = axis.AxisColor;
			}
			else if (colorMode == NetChartColorMode.ColorModeBW)
			{
				// Black and white mode replaces each color by the plain average of its channels.
				int grayv = (colLight.R + colLight.G + colLight.B) / 3;
				colLight = Color.FromArgb(grayv, grayv, grayv);
				grayv = (colDark.R + colDark.G + colDark.B) / 3;
				colDark = Color.FromArgb(grayv, grayv, grayv);
				grayv = (colAxis.R + colAxis.G + colAxis.B) / 3;
				colAxis = Color.FromArgb(grayv, grayv, grayv);
			}
			else if (colorMode == NetChartColorMode.ColorModeSepia)
			{
				int grayv;
				int colMod = 25;
				grayv = (colLight.R + colLight.G + colLight.B) / 3;
				// Sepia adds 50 to red and 25 to green on top of the gray average, capped at 255.
				// A gray of 100 becomes (150,125,100).
				colLight = Color.FromArgb(Math.Min(grayv+2*colMod , 255), Math.Min(grayv+colMod , 255), grayv);
				grayv = (colDark.R + colDark.G + colDark.B) / 3;
				colDark = Color.FromArgb(Math.Min(grayv+2*colMod , 255), Math.Min(grayv+colMod , 255), grayv);
				grayv = (colAxis.R + colAxis.G + colAxis.B) / 3;
				colAxis = Color.FromArgb(Math.Min(grayv+2*colMod , 255), Math.Min(grayv+colMod , 255), grayv);
			}

			// The light shade is made partly transparent at alpha 192, and the dark shade at alpha
			// 240, so overlapping faces show through a little.
			Color colLighter2 = Color.FromArgb(192, colLight);
			Color colDarker2 = Color.FromArgb(240, colDark);

			System.Drawing.Drawing2D.LinearGradientBrush mybr = null;
			System.Drawing.Drawing2D.GraphicsPath myPath = null;

			// The label is drawn before the body, so the faces paint over the part of the
			// connector line that runs inside the pyramid. What stays visible is the line's left
			// end, 20 pixels outside the slice's bottom width and at half the slice's height.
			if (axis.ShowLabels)
			{
				// draw connected line
				g.DrawLine(new Pen(colAxis), new PointF(pos.X-mys1/2-20, pos.Y-myHeight/2-offset-bottomDepthY/4), new PointF(pos.X, pos.Y-myHeight/2-offset-bottomDepthY/4));

				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Far;

				// Only the height of the measured string is used, to center the percentage
				// vertically on the connector line.
				SizeF sz = g.MeasureString(Math.Abs(Convert.ToDouble(this.values[0])).ToString(), axis.AxisFont);
				// The percentage is this slice's share of the absolute first values of all pyramid
				// series. Far alignment makes the text end at the left end of the line.
				double perc = Math.Abs(Convert.ToDouble(this.values[0])) / sum * 100;

				// value
				g.DrawString(Math.Abs(perc).ToString("F")+"%", axis.AxisFont, new SolidBrush(colAxis), pos.X-mys1/2-20, pos.Y-myHeight/2-offset-sz.Height/2-bottomDepthY/4, sf);

				sf.Dispose();
			}

			// The last pyramid series is drawn as a tip running to the apex. Every other series is
			// drawn as a flat-topped frustum.
			if (k == n-1)
			{
				//
				// draw my base
				//
				PointF[] myPts;

				// front side
				myPts = new PointF[5]
							{ 
								new PointF(pos.X-mys1/2, pos.Y-offset),
								new PointF(pos.X+mys1/2, pos.Y-offset),
								new PointF(pos.X+mys1/2+bottomDepthX, pos.Y-offset-bottomDepthY),
								new PointF(pos.X-mys1/2+bottomDepthX, pos.Y-offset-bottomDepthY),
								new PointF(pos.X-mys1/2, pos.Y-offset)
							};
				// One path is reused for every face and Reset between them. Each face is outlined
				// in the dark shade and then filled.
				myPath = new System.Drawing.Drawing2D.GraphicsPath();
				myPath.AddPolygon(myPts);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				if (shadingMode == NetChartShadingMode.ShadingMode0)
					g.FillPath(new SolidBrush(colLighter2), myPath);
				else
					g.FillPath(new SolidBrush(colDarker2), myPath);

				// top side
				myPts = new PointF[4]
							{ 
								new PointF(pos.X-mys1/2, pos.Y-offset),
								new PointF(pos.X+mys1/2, pos.Y-offset),
								new PointF(pos.X, pos.Y-offset-myHeight),
								new PointF(pos.X-mys1/2, pos.Y-offset)
							};
				myPath.Reset();
				myPath.AddPolygon(myPts);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				if (shadingMode == NetChartShadingMode.ShadingMode0)
					g.FillPath(new SolidBrush(colLighter2), myPath);
				else
				{
					// Any shading mode other than ShadingMode0 fills the front face with a
					// horizontal dark-to-light gradient across the slice's bottom width.
					RectangleF rect = new RectangleF(pos.X-mys1/2, pos.Y-offset-myHeight, mys1, myHeight);
					mybr = new LinearGradientBrush(rect, colDarker2, colLighter2, 0.0F, false);
					g.FillPath(mybr, myPath);
					mybr.Dispose();
				}

				// right base
				myPts = new PointF[4]
							{ 
								new PointF(pos.X+mys1/2, pos.Y-offset),
								new PointF(pos.X+mys1/2+bottomDepthX, pos.Y-offset-bottomDepthY),
								new PointF(pos.X, pos.Y-offset-myHeight-topDepthY),
								new PointF(pos.X+mys1/2, pos.Y-offset)
							};
				// The right and left faces of the tip meet at the apex, raised by topDepthY, so
				// the point leans back with the depth.
				myPath.Reset();
				myPath.AddPolygon(myPts);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				g.FillPath(new SolidBrush(colLighter2), myPath);

				// left base
				myPts = new PointF[4]
							{ 
								new PointF(pos.X-mys1/2, pos.Y-offset),
								new PointF(pos.X-mys1/2+bottomDepthX, pos.Y-offset-bottomDepthY),
								new PointF(pos.X, pos.Y-offset-myHeight-topDepthY),
								new PointF(pos.X-mys1/2, pos.Y-offset)
							};
				myPath.Reset();
				myPath.AddPolygon(myPts);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				if (shadingMode == NetChartShadingMode.ShadingMode0)
					g.FillPath(new SolidBrush(colLighter2), myPath);
				else
					g.FillPath(new SolidBrush(colDarker2), myPath);

				myPath.Dispose();
			}
			else
			{
				// base
				PointF[] myPts;
				// Frustum faces are drawn back to front: the bottom parallelogram, the front
				// trapezoid, the right and left faces, and finally the top parallelogram.
				myPts = new PointF[5]
							{ 
								new PointF(pos.X-mys1/2, pos.Y-offset),
								new PointF(pos.X+mys1/2, pos.Y-offset),
								new PointF(pos.X+mys1/2+bottomDepthX, pos.Y-offset-bottomDepthY),
								new PointF(pos.X-mys1/2+bottomDepthX, pos.Y-offset-bottomDepthY),
								new PointF(pos.X-mys1/2, pos.Y-offset)
							};
				myPath = new System.Drawing.Drawing2D.GraphicsPath();
				myPath.AddPolygon(myPts);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				if (shadingMode == NetChartShadingMode.ShadingMode0)
					g.FillPath(new SolidBrush(colLighter2), myPath);
				else
					g.FillPath(new SolidBrush(colDarker2), myPath);

				// The front trapezoid narrows from the slice's bottom width (mys1) to myTopWidth.
				myPts = new PointF[5]
							{ 
								new PointF(pos.X-mys1/2, pos.Y-offset),
								new PointF(pos.X+mys1/2, pos.Y-offset),
								new PointF(pos.X+myTopWidth/2, pos.Y-offset-myHeight),
								new PointF(pos.X-myTopWidth/2, pos.Y-offset-myHeight),
								new PointF(pos.X-mys1/2, pos.Y-offset)
							};
				myPath.Reset();
				myPath.AddPolygon(myPts);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				if (shadingMode == NetChartShadingMode.ShadingMode0)
					g.FillPath(new SolidBrush(colLighter2), myPath);
				else
				{
					// Math.Max keeps the gradient rectangle at least 1 pixel tall when the slice's
					// height truncates to 0.
					RectangleF rect = new RectangleF(pos.X-mys1/2, pos.Y-offset-myHeight, mys1, Math.Max(myHeight, 1));
					mybr = new LinearGradientBrush(rect, colDarker2, colLighter2, 0.0F, false);
					g.FillPath(mybr, myPath);
					mybr.Dispose();
				}

				// The right face joins the front's right edge to the same edge pushed back by the
				// bottom and top depth offsets.
				myPts = new PointF[5]
							{ 
								new PointF(pos.X+mys1/2, pos.Y-offset),
								new PointF(pos.X+mys1/2+bottomDepthX, pos.Y-offset-bottomDepthY),
								new PointF(pos.X+myTopWidth/2+topDepthX, pos.Y-offset-myHeight-topDepthY),
								new PointF(pos.X+myTopWidth/2, pos.Y-offset-myHeight),
								new PointF(pos.X+mys1/2, pos.Y-offset)
							};
				myPath.Reset();
				myPath.AddPolygon(myPts);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				g.FillPath(new SolidBrush(colLighter2), myPath);

				// The left face uses the same offsets, so both side faces recede to the right.
				myPts = new PointF[5]
							{ 
								new PointF(pos.X-mys1/2, pos.Y-offset),
								new PointF(pos.X-mys1/2+bottomDepthX, pos.Y-offset-bottomDepthY),
								new PointF(pos.X-myTopWidth/2+topDepthX, pos.Y-offset-myHeight-topDepthY),
								new PointF(pos.X-myTopWidth/2, pos.Y-offset-myHeight),
								new PointF(pos.X-mys1/2, pos.Y-offset)
							};
				myPath.Reset();
				myPath.AddPolygon(myPts);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				if (shadingMode == NetChartShadingMode.ShadingMode0)
					g.FillPath(new SolidBrush(colLighter2), myPath);
				else
					g.FillPath(new SolidBrush(colDarker2), myPath);

				// The top face is drawn last, so it covers the upper edges of the faces drawn
				// before it.
				myPts = new PointF[5]
							{ 
								new PointF(pos.X-myTopWidth/2, pos.Y-offset-myHeight),
								new PointF(pos.X+myTopWidth/2, pos.Y-offset-myHeight),
								new PointF(pos.X+myTopWidth/2+topDepthX, pos.Y-offset-myHeight-topDepthY),
								new PointF(pos.X-myTopWidth/2+topDepthX, pos.Y-offset-myHeight-topDepthY),
								new PointF(pos.X-myTopWidth/2, pos.Y-offset-myHeight)
							};
				myPath.Reset();
				myPath.AddPolygon(myPts);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				g.FillPath(new SolidBrush(colLighter2), myPath);

				myPath.Dispose();
			}
		}

		/// <summary>
		/// Same stacking as the pyramid, but over cone series and with round rims. The volumes are
		/// still computed as w²h/3, which scales with the cube just as a cone's would, so the
		/// cube-root width formula gives the same similar-solid result.
		/// </summary>
		private void Draw3DConeSeries(System.Drawing.Graphics g, System.Drawing.Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesExplode coneExplode, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
		{
			// return if series is empty
			if (this.values.Count > 0)
			{
				// first value determines explode part
				if (Convert.ToDouble(this.values[0]) == 0) return;
			}
			else return;

			// calculate sum of series'
			double sum = 0;
			int n = 0;
			int i;
			NetChartSeries tmpSeries;
			for(i=0; i<series.Count; i++)
			{
				// process cone series only
				tmpSeries = (NetChartSeries)series[i];
				if (tmpSeries.SeriesType == NetChartSeriesType.SeriesTypeCone)
				{
					// get first value only
					if (tmpSeries.Values.Count > 0)
						sum += Math.Abs(Convert.ToDouble(tmpSeries.Values[0]));

					n++;
				}
			}

			// explode value
			double depthAngle = 30;
			// Gap per exploded slice is 2% of the client height, zeroed when explode is None.
			float expFrac = clientRect.Height * 0.02F;
			if (coneExplode == NetChartSeriesExplode.SeriesExplodeNone)
				expFrac = 0;

			// 3D cone's height, base diameter and volume (grows with the cube of the height, as the pyramid's)
			float height = clientRect.Height * 0.4F, baseWidth = height * 0.9F, totalVolume = (float)(Math.Pow(baseWidth, 2) * height / 3);

			// depth of 3D cone base
			int baseDepth = (int)(baseWidth * 0.1);

			// position of 3D cone
			PointF pos = new PointF((clientRect.Left + clientRect.Right - baseDepth) / 2, (clientRect.Top + clientRect.Bottom) / 2 + height / 4F + (n-1) * expFrac / 2);
			// As with the pyramid, the base drops from height/4 to height/2 below the center when
			// every series in the list is a cone.
			if (series.Count == n)
				pos = new PointF((clientRect.Left + clientRect.Right - baseDepth) / 2, (clientRect.Top + clientRect.Bottom) / 2 + height / 2F + (n-1) * expFrac / 2);

			//
			// compute my bottom
			//
			int k = 0;
			int offset = 0;
			float restHeight = height, mys1 = baseWidth, restVolume = totalVolume;
			for( i=0; i<series.Count; i++ )
			{
				// process cone series only
				tmpSeries = (NetChartSeries)series[i];

				if (this == tmpSeries) break;

				if (tmpSeries.SeriesType == NetChartSeriesType.SeriesTypeCone)
				{
					k++;
					if (tmpSeries.Values.Count > 0)
					{
						// compute volume of series
						float seriesVolume = Math.Abs((float)Convert.ToDouble(tmpSeries.Values[0])) / (float)sum * totalVolume;

						// compute volume of series + series under it
						float aboveVolume = restVolume - seriesVolume;
						// Cube root of 3V·mys1/restHeight, the same similar-solid step as the
						// pyramid's.
						int topWidth = (int)Math.Pow(3 * aboveVolume * mys1 / restHeight, (double)1 / 3);
						int aboveHeight = (int)((double)topWidth / mys1 * restHeight);
						int seriesHeight = (int)(restHeight - aboveHeight);

						restHeight = aboveHeight; mys1 = topWidth; restVolume = aboveVolume;

						offset += seriesHeight;

						// add explosion
						if (coneExplode == NetChartSeriesExplode.SeriesExplodeFar)
							offset += (int)expFrac;
					}
				}
			}
		
			double volume = Math.Abs(Convert.ToDouble(this.values[0])) / sum * totalVolume;
			int myAboveVolume = (int)(restVolume - volume);
			int myTopWidth = (int)Math.Pow(3 * myAboveVolume * mys1 / restHeight, (double)1 / 3);
			int myAboveHeight = (int)((double)myTopWidth / mys1 * restHeight);
			int myHeight = (int)(restHeight - myAboveHeight);

			// prepare for drawing: the heights of the bottom and top ellipses
			float height0 = Math.Max(mys1 * 0.2F, 1), v0 = (float)(height0 * Math.Tan(depthAngle / 180 * Math.PI));
			// The rim ellipses are 20% of their width tall, at least 1 pixel, so a near-zero top
			// width still yields a drawable ellipse.
			float height1 = Math.Max(myTopWidth * 0.2F, 1);

			// All three colors go through ModeColor with the color mode, rather than the inline
			// conversion used by the other two methods.
			Color colLight = ModeColor(this.seriesColor, colorMode);
			Color colDark = ModeColor(Color.FromArgb((byte)(0.5 * this.seriesColor.R), (byte)(0.5 * this.seriesColor.G), (byte)(0.5 * this.seriesColor.B)), colorMode);
			Color colAxis = ModeColor(axis.AxisColor, colorMode);

			Color colLighter2 = Color.FromArgb(192, colLight);
			Color colDarker2 = Color.FromArgb(240, colDark);

			// As with the pyramid, the label is drawn first and the body covers the inner part of
			// the connector line. v0 is the rim's rise at 30 degrees.
			if (axis.ShowLabels)
			{
				// draw connected line
				g.DrawLine(new Pen(colAxis), new PointF(pos.X-mys1/2-20, pos.Y-myHeight/2-offset-v0/4), new PointF(pos.X, pos.Y-myHeight/2-offset-v0/4));

				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Far;

				SizeF sz = g.MeasureString(Math.Abs(Convert.ToDouble(this.values[0])).ToString(), axis.AxisFont);
				double perc = Math.Abs(Convert.ToDouble(this.values[0])) / sum * 100;

				// value
				g.DrawString(Math.Abs(perc).ToString("F")+"%", axis.AxisFont, new SolidBrush(colAxis), pos.X-mys1/2-20, pos.Y-myHeight/2-offset-sz.Height/2-v0/4, sf);

				sf.Dispose();
			}

			// One path is reused for the bottom ellipse, the front side and the top ellipse, in
			// that order.
			System.Drawing.Drawing2D.GraphicsPath myPath = new System.Drawing.Drawing2D.GraphicsPath();

			// bottom
			myPath.AddEllipse(pos.X-mys1/2, pos.Y-offset-height0/2, mys1, height0);
			// The whole bottom ellipse is drawn first. The front side then paints over its front
			// half, leaving the back half of the rim visible.
			g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
			if (shadingMode == NetChartShadingMode.ShadingMode0)
				g.FillPath(new SolidBrush(colLighter2), myPath);
			else
				g.FillPath(new SolidBrush(colDarker2), myPath);

			// front side: the front arc of the bottom, up to the top's front arc, or to the tip for the top series
			myPath.Reset();
			// In GDI+, angles run clockwise from the +X axis with Y pointing down, so 0→180 traces
			// the front (lower) half of the bottom rim, from right to left.
			myPath.AddArc(pos.X-mys1/2, pos.Y-offset-height0/2, mys1, height0, 0, 180);
			// For the tip, a line runs from the rim's left end to the apex, and CloseFigure
			// returns to the right end.
			if (k == n-1)
				myPath.AddLine(pos.X-mys1/2, pos.Y-offset, pos.X, pos.Y-offset-myHeight);
			else
				myPath.AddArc(pos.X-Math.Max(myTopWidth, 1)/2F, pos.Y-offset-myHeight-height1/2, Math.Max(myTopWidth, 1), height1, 180, -180);
			// Closing the figure adds the right edge back to the start of the bottom arc.
			myPath.CloseFigure();
			g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
			if (shadingMode == NetChartShadingMode.ShadingMode0)
				g.FillPath(new SolidBrush(colLighter2), myPath);
			else
			{
				RectangleF rect = new RectangleF(pos.X-mys1/2, pos.Y-offset-myHeight, mys1, Math.Max(myHeight, 1));
				System.Drawing.Drawing2D.LinearGradientBrush mybr = new LinearGradientBrush(rect, colDarker2, colLighter2, 0.0F, false);
				// A triangular blend with focus 0.5 puts the light color in the middle and the
				// dark color at both sides, giving the cone a rounded look.
				mybr.SetBlendTriangularShape(0.5F, 1.0F); // smooth triangular shape
				g.FillPath(mybr, myPath);
				mybr.Dispose();
			}

			// top
			if (k != n-1)
			{
				myPath.Reset();
				// Only frustum slices get a top rim, drawn flat in the light shade over the front
				// side's upper edge.
				myPath.AddEllipse(pos.X-Math.Max(myTopWidth, 1)/2F, pos.Y-offset-myHeight-height1/2, Math.Max(myTopWidth, 1), height1);
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				g.FillPath(new SolidBrush(colLighter2), myPath);
			}

			myPath.Dispose();
		}
		/// <summary>
		/// Draws a flat cone: a triangle cut into stacked trapezoids whose areas, not volumes, are
		/// proportional to the absolute first values. The rims are 5-pixel-tall ellipses. Labels
		/// alternate between left and right, and they are drawn after the body, so they stay on
		/// top.
		/// </summary>
		private void Draw2DConeSeries(System.Drawing.Graphics g, System.Drawing.Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesExplode coneExplode, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
		{
			// return if series is empty
			if (this.values.Count > 0)
			{
				// first value determines explode part
				if (Convert.ToDouble(this.values[0]) == 0) return;
			}
			else return;

			// calculate sum of series'
			double sum = 0;
			int n = 0;
			int i;
			NetChartSeries tmpSeries;
			for(i=0; i<series.Count; i++)
			{
				// process cone series only
				tmpSeries = (NetChartSeries)series[i];
				if (tmpSeries.SeriesType == NetChartSeriesType.SeriesTypeCone)
				{
					// get first value only
					if (tmpSeries.Values.Count > 0)
						sum += Math.Abs(Convert.ToDouble(tmpSeries.Values[0]));

					n++;
				}
			}

			// explode value
			float expFrac = clientRect.Height * 0.03F;
			// The gap per exploded slice is 3% of the client height here. The body always sits
			// height/2 below the center, with no depth shift on X.
			if (coneExplode == NetChartSeriesExplode.SeriesExplodeNone)
				expFrac = 0;

			// 2D cone's height and base diameter
			float height = clientRect.Height * 0.5F, baseWidth = height * 0.9F, totalVolume = baseWidth * height / 2;

			// position of 2D cone
			PointF pos = new PointF((clientRect.Left + clientRect.Right) / 2, (clientRect.Top + clientRect.Bottom) / 2 + height / 2 + (n-1) * expFrac / 2);

			//
			// compute my bottom
			//
			int k = 0;
			int offset = 0;
			// Here restVolume is the area of the triangle still above the earlier slices, starting
			// at baseWidth·height/2.
			float restHeight = height, mys1 = baseWidth, restVolume = totalVolume;
			for (i=0; i<series.Count; i++)
			{
				// process cone series only
				tmpSeries = (NetChartSeries)series[i];

				if (this == tmpSeries) break;

				if (tmpSeries.SeriesType == NetChartSeriesType.SeriesTypeCone)
				{
					k++;
					if (tmpSeries.Values.Count > 0)
					{
						// compute volume of series
						float seriesVolume = Math.Abs((float)Convert.ToDouble(tmpSeries.Values[0])) / (float)sum * totalVolume;

						// compute volume of series + series under it
						float aboveVolume = restVolume-seriesVolume;
						// A similar triangle has area A = w²·restHeight/(2·mys1), so w =
						// √(2A·mys1/restHeight). Example: with a client height of 400, the body is
						// 200 high with a 180 base and an area of 18,000. Two equal series leave
						// 9,000 above the bottom slice, giving √16,200 ≈ 127. Its height is then
						// 127/180·200 ≈ 141, so the bottom slice is 59 tall.
						int topWidth = (int)Math.Sqrt(2 * aboveVolume * mys1 / restHeight);
						int aboveHeight = (int)((double)topWidth/mys1 * restHeight);
						int seriesHeight = (int)(restHeight - aboveHeight);

						restHeight = aboveHeight; mys1 = topWidth; restVolume = aboveVolume;

						offset += seriesHeight;

						// add explosion
						if (coneExplode == NetChartSeriesExplode.SeriesExplodeFar)
							offset += (int)expFrac;
					}
				}
			}
		
			double volume = Math.Abs(Convert.ToDouble(this.values[0])) / sum * totalVolume;
			// The area above is truncated to int before the square root, as in the 3D methods.
			int myAboveVolume = (int)(restVolume - volume);
			int myTopWidth = (int)Math.Sqrt(2 * myAboveVolume * mys1 / restHeight);
			int myAboveHeight = (int)((double)myTopWidth/mys1 * restHeight);
			int myHeight = (int)(restHeight - myAboveHeight);

			Color colLight = this.seriesColor;
			Color colDark = Color.FromArgb((byte)(0.5 * this.seriesColor.R), (byte)(0.5 * this.seriesColor.G), (byte)(0.5 * this.seriesColor.B)) ;
			Color colAxis = axis.AxisColor;

			if (colorMode == NetChartColorMode.ColorModeRGB)
			{
				colLight = this.seriesColor;
				colDark = Color.FromArgb((byte)(0.5 * this.seriesColor.R), (byte)(0.5 * this.seriesColor.G), (byte)(0.5 * this.seriesColor.B));
				colAxis = axis.AxisColor;
			}
			else if (colorMode == NetChartColorMode.ColorModeBW)
			{
				int grayv = (colLight.R + colLight.G + colLight.B) / 3;
				colLight = Color.FromArgb(grayv, grayv, grayv);
				grayv = (colDark.R + colDark.G + colDark.B) / 3;
				colDark = Color.FromArgb(grayv, grayv, grayv);
				grayv = (colAxis.R + colAxis.G + colAxis.B) / 3;
				colAxis = Color.FromArgb(grayv, grayv, grayv);
			}
			else if (colorMode == NetChartColorMode.ColorModeSepia)
			{
				int grayv;
				int colMod = 25;
				grayv = (colLight.R + colLight.G + colLight.B) / 3;
				colLight = Color.FromArgb(Math.Min(grayv+2*colMod , 255), Math.Min(grayv+colMod , 255), grayv);
				grayv = (colDark.R + colDark.G + colDark.B) / 3;
				colDark = Color.FromArgb(Math.Min(grayv+2*colMod , 255), Math.Min(grayv+colMod , 255), grayv);
				grayv = (colAxis.R + colAxis.G + colAxis.B) / 3;
				colAxis = Color.FromArgb(Math.Min(grayv+2*colMod , 255), Math.Min(grayv+colMod , 255), grayv);
			}

			Color colLighter2 = Color.FromArgb(192, colLight);
			Color colDarker2 = Color.FromArgb(240, colDark);

			System.Drawing.Drawing2D.LinearGradientBrush mybr = null;

			// The last cone series is drawn as a triangle to the apex. The others are drawn as
			// trapezoids with rim arcs.
			if (k == n-1)
			{
				//
				// draw my volume
				//
				System.Drawing.Drawing2D.GraphicsPath myPath = new System.Drawing.Drawing2D.GraphicsPath();
				// The lower half of a 5-pixel ellipse, whose bounding box starts at the slice's
				// bottom edge, forms the curved base.
				myPath.AddArc(pos.X-mys1/2, pos.Y-offset, mys1, 5, 0, 180);
				// Reversing the path makes its last point the arc's right end, so the next line
				// starts from the right side of the base.
				myPath.Reverse();
				// The line goes from the base's right end up to the apex, and CloseFigure returns
				// to the left end.
				myPath.AddLine(myPath.GetLastPoint().X, myPath.GetLastPoint().Y, pos.X, pos.Y-myHeight-offset);
				myPath.CloseFigure();
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				if (shadingMode == NetChartShadingMode.ShadingMode0)
					g.FillPath(new SolidBrush(colLighter2), myPath);
				else
				{
					RectangleF rect = new RectangleF(pos.X-mys1/2, pos.Y-myHeight-offset, mys1, myHeight);
					mybr = new LinearGradientBrush(rect, colDarker2, colLighter2, 0.0F, false);
					mybr.SetBlendTriangularShape(0.5F, 1.0F); // smooth triangular shape
					g.FillPath(mybr, myPath);
					mybr.Dispose();
				}

				myPath.Dispose();
			}
			else
			{
				//
				// draw my boundaries
				//
				System.Drawing.Drawing2D.GraphicsPath myPath = new System.Drawing.Drawing2D.GraphicsPath();
				myPath.AddArc(pos.X-mys1/2, pos.Y-offset, mys1, 5, 0, 180);
				myPath.Reverse();
				// The right edge rises to the top width's right end, 2 pixels below the slice's
				// top so that it meets the upper rim arc.
				myPath.AddLine(myPath.GetLastPoint().X, myPath.GetLastPoint().Y, pos.X+myTopWidth/2, pos.Y-myHeight-offset+2);
				// The upper rim arc runs from right to left through its lower half. Closing the
				// figure draws the left edge down to the base.
				myPath.AddArc(pos.X-myTopWidth/2, pos.Y-myHeight-offset, Math.Max(myTopWidth, 1), 5, 0, 180);
				myPath.CloseFigure();
				g.DrawPath(new System.Drawing.Pen(colDarker2), myPath);
				if (shadingMode == NetChartShadingMode.ShadingMode0)
					g.FillPath(new SolidBrush(colLighter2), myPath);
				else
				{
					// The gradient rectangle is kept at least 1 pixel tall, and the triangular
					// blend lightens the middle as in the 3D cone.
					RectangleF rect = new RectangleF(pos.X-mys1/2, pos.Y-myHeight-offset, mys1, Math.Max(myHeight, 1));
					mybr = new LinearGradientBrush(rect, colDarker2, colLighter2, 0.0F, false);
					mybr.SetBlendTriangularShape(0.5F, 1.0F); // smooth triangular shape
					g.FillPath(mybr, myPath);
					mybr.Dispose();
				}

				myPath.Dispose();
			}

			// Labels alternate sides by k, the count of earlier cone series: even counts go left
			// and odd counts go right, so neighboring labels do not collide.
			if (axis.ShowLabels)
			{
				// draw connected line
				if (k % 2 == 0)
					// even position: left
					g.DrawLine(new Pen(colAxis), new PointF(pos.X-mys1/2-20, pos.Y-myHeight/2-offset+2), new PointF(pos.X, pos.Y-myHeight/2-offset+2));
				else
					// odd position: right
					g.DrawLine(new Pen(colAxis), new PointF(pos.X+mys1/2+20, pos.Y-myHeight/2-offset+2), new PointF(pos.X, pos.Y-myHeight/2-offset+2));
				

				StringFormat sf = new StringFormat();
				// Far alignment makes a left label end at its line, and Near alignment makes a
				// right label start at its line.
				if (k % 2 == 0)
					// even position: left
					sf.Alignment = StringAlignment.Far;
				else  
					// odd position: right
					sf.Alignment = StringAlignment.Near;

				// Only the measured height is used, to center the percentage on the connector
				// line, which is shifted 2 pixels down like the rims.
				SizeF sz = g.MeasureString(Math.Abs(Convert.ToDouble(this.values[0])).ToString(), axis.AxisFont);
				double perc = Math.Abs(Convert.ToDouble(this.values[0])) / sum * 100;

				// value
				if (k % 2 == 0)
					// even position: left
					g.DrawString(Math.Abs(perc).ToString("F")+"%", axis.AxisFont, new SolidBrush(colAxis), pos.X-mys1/2-20, pos.Y-myHeight/2-offset-sz.Height/2+2, sf);
				else
					// odd position: right
					g.DrawString(Math.Abs(perc).ToString("F")+"%", axis.AxisFont, new SolidBrush(colAxis), pos.X+mys1/2+20, pos.Y-myHeight/2-offset-sz.Height/2+2, sf);

				sf.Dispose();
			}
		}
	}
}
