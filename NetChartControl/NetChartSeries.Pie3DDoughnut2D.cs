/*
 * Draws the slice for this series' first value, either as a 3D pie or as a 2D doughnut ring
 * segment. The slice's size is its share of the absolute first values of all series of the same
 * type in the list, and it starts where the same-type series listed before it end. Both methods
 * run in the same order: exit when the value is missing or zero, compute the total and the start
 * and end angles, and turn these into screen arc angles. They then adjust colors for the color
 * mode, build and fill GraphicsPath shapes by shading mode, and optionally draw a leader line and
 * percentage label. The pie draws a lower face, two edge walls, a curved rim and a raised top face
 * in that order, so later shapes cover earlier ones.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace NetChartControl
{
    /// <summary>
	/// Represents a data series in the chart.
	/// </summary>
	public partial class NetChartSeries
	{
        // Draw Pie Series (3D)
        private void Draw3DPieSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesExplode pieExplode, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
        {

            // Exit if no values. //
            if (values.Count > 0)
                { if (Convert.ToDouble(values[0]) == 0 ) return; } else return;
            // Calculate the total. //
            double total = 0;
            // pieSeries counts every pie series in the list, including ones with no values, while
            // total adds only the absolute first value of those that have one. A negative value
            // therefore takes a slice by its magnitude. Example: pie values 10, -30 and 60 give a
            // total of 100.
            int pieSeries = 0;
            for (int i=0; i<series.Count; i++ )
            {
                NetChartSeries thisSeries=(NetChartSeries)series[i];
                if ( thisSeries.SeriesType == NetChartSeriesType.SeriesTypePie)
                    {
                        if (thisSeries.Values.Count > 0 ) total += Math.Abs(Convert.ToDouble(thisSeries.Values[0]) );
                        pieSeries++;
                    }
            }
            // Calculate start angle. //
            float startAngle=0;
            // The start angle is the sum, in degrees, of the shares of pie series placed before
            // this one in the list. The loop stops on reaching this instance, so list order sets
            // slice order. Example: values 10, 30 and 60 of total 100 give the third series a
            // start of 36+108 = 144 and, below, an end of 144+216 = 360.
            for (int i=0; i<series.Count; i++ )
            {
                NetChartSeries thisSeries=(NetChartSeries)series[i];
                if ( this!=thisSeries )
                { 
                    if ( thisSeries.SeriesType == NetChartSeriesType.SeriesTypePie)
                    {
                        if (thisSeries.Values.Count > 0 ) 
                            startAngle+=(float)(Math.Abs(Convert.ToDouble(thisSeries.Values[0]) ) / total * 360.0 );
                    }
                }
                else
                    break;
            }

            // Put the variables into easy names and possibly change the width based on the number of series. //
            float ovalWidth=(float)(clientRect.Width * 0.40);
            float ovalHeight=(float)(ovalWidth * 0.40);
            // When every series in the list is a pie, the oval is sized from the client height
            // (width half the height, height 60% of that) instead of 40% of the client width and
            // 40% of that. Example: a 400 by 300 area gives 160 by 64 with mixed series and 150 by
            // 90 with only pies.
            if ( pieSeries == series.Count )
            {
                ovalWidth=(float)(clientRect.Height * 0.5);
                ovalHeight=(float)(ovalWidth * 0.6);
            }
            // depth is the vertical thickness of the 3D rim: 30% of the oval height, or 15% when
            // all series are pies. That gives 19.2 and 13.5 for the two ovals in the example
            // above.
            float depth=(float)(ovalHeight * 0.3);
            if ( pieSeries == series.Count )
                depth=(float)(ovalHeight * 0.15 );
            float ovalRectX=(clientRect.Left+clientRect.Right - ovalWidth)/2;
            // The oval rectangle is centered in the client area and then raised by depth. This
            // rectangle holds the lower face, and the top face is drawn one more depth above it,
            // so the walls and rim span between the two.
            float ovalRectY=(clientRect.Top+clientRect.Bottom - ovalHeight)/2 - depth;
            // centerPoint stays at the client center and ignores explosion and depth; the label
            // line ends below are measured from it.
            Point	centerPoint = new Point((clientRect.Left+clientRect.Right)/2, (clientRect.Top+clientRect.Bottom)/2 );
            // Calculate the start and sweep angles of this slice. //
            float endAngle = startAngle+(float)(Math.Abs(Convert.ToDouble(values[0]) ) / total * 360.0 );
            // Get the points for the end of each angle of this slice. //
            double X1=(ovalWidth/2.0)*(Math.Cos((-startAngle)/180.0*Math.PI ));
            // X1,Y1 and X2,Y2 are the slice's two edge points on the oval, relative to its center.
            // Angles are negated because screen y grows downward, so data angles turn
            // counterclockwise on screen. Example: data angle 90 gives X about 0 and Y =
            // -ovalHeight/2, the top of the oval.
            double Y1=(ovalHeight/2.0)*(Math.Sin((-startAngle)/180.0*Math.PI ));
            double X2=(ovalWidth/2.0)*(Math.Cos((-endAngle)/180.0*Math.PI ));
            double Y2=(ovalHeight/2.0)*(Math.Sin((-endAngle)/180.0*Math.PI ));
            // Calculate the angle of the slice right edge, the angle of the slice left edge, and the difference between the two. //
            float angle1=(float)((Math.Atan2(Y1, X1))/Math.PI*180.0);
            // angle1 and angle2 turn the edge points back into Atan2 degrees in the range -180 to
            // 180, the form passed to AddPie and AddArc. Examples: start 0 and end 90 give angle1
            // 0 and angle2 -90; start 90 and end 270 give -90 and 90.
            float angle2=(float)((Math.Atan2(Y2, X2))/Math.PI*180.0);
            float realAngle=angle2-angle1;
            // The sweep is kept at zero or below so every arc runs the same way as the negated
            // angles: -90 - 0 stays -90, while 90 - (-90) = 180 becomes -180. A slice covering the
            // whole circle gives equal edge angles and a sweep of 0, which is why a single pie
            // series uses a full ellipse below.
            if ( realAngle > 0 ) realAngle-=360; 
            // Calculate the offset from the clientRect center the slice is to be moved. // 
            double offsetX=clientRect.Width*0.02*(Math.Cos((-(angle2+angle1)/2f)/180*Math.PI ));
            // offsetX and offsetY are 2% of the client size along the mid direction of angle1 and
            // angle2. Explosion below uses only their magnitudes and picks each sign from the
            // quadrant of the data mid angle.
            double offsetY=clientRect.Height*0.02*(Math.Sin((-(angle2+angle1)/2f)/180*Math.PI ));
            // Offset the clientRect center if the slice is exploded. //
            if ( pieExplode == NetChartSeriesExplode.SeriesExplodeFar )
                if ( ((startAngle+endAngle)/2 ) < 180 )
                {
                    // For SeriesExplodeFar the oval moves by the quadrant of the data mid angle
                    // (startAngle+endAngle)/2: under 90 right and up, 90 to 180 left and up, 180
                    // to 270 left and down, otherwise right and down. Example: a slice from 0 to
                    // 60 has mid angle 30 and moves right and up.
                    if ( ((startAngle+endAngle)/2 ) < 90 )
                        ovalRectX=(float)((clientRect.Left+clientRect.Right - ovalWidth)/2 + Math.Abs(offsetX));
                    else
                        ovalRectX=(float)((clientRect.Left+clientRect.Right - ovalWidth)/2 - Math.Abs(offsetX));
                    ovalRectY=(float)((clientRect.Top+clientRect.Bottom - ovalHeight)/2 - Math.Abs(offsetY)) - depth;
                }
                else
                {
                    if ( ((startAngle+endAngle)/2 ) < 270 )
                        ovalRectX=(float)((clientRect.Left+clientRect.Right - ovalWidth)/2 - Math.Abs(offsetX));
                    else
                        ovalRectX=(float)((clientRect.Left+clientRect.Right - ovalWidth)/2 + Math.Abs(offsetX));
                    ovalRectY=(float)((clientRect.Top+clientRect.Bottom - ovalHeight)/2 + Math.Abs(offsetY)) - depth;
                }
            // Determine the base colors to use for the various aspects of the Pie. //
            Color baseColor=seriesColor;
            // frontColor is the series color at half intensity per channel with full alpha; it
            // outlines every shape and shades some fills. Example: (200, 100, 0) becomes (100, 50,
            // 0).
            Color frontColor=Color.FromArgb((byte)(0.5*seriesColor.R ), (byte)(0.5*seriesColor.G ), (byte)(0.5*seriesColor.B ));
            Color textColor=axis.AxisColor;
            // The RGB branch assigns the same values as the defaults above, so RGB and any mode
            // not tested here draw the plain colors.
            if ( colorMode == NetChartColorMode.ColorModeRGB )
            {
                baseColor=seriesColor;
                frontColor=Color.FromArgb((byte)(0.5*seriesColor.R ), (byte)(0.5*seriesColor.G ), (byte)(0.5*seriesColor.B ));
                textColor=axis.AxisColor;
            }
            else
            if ( colorMode == NetChartColorMode.ColorModeBW )
            {
                // Black and white mode replaces each color by the integer mean of its channels,
                // with full alpha. Example: (200, 100, 0) becomes gray 100.
                int Average=(baseColor.R+baseColor.G+baseColor.B)/3;
                baseColor=Color.FromArgb(Average, Average, Average );
                Average=(frontColor.R+frontColor.G+frontColor.B)/3;
                frontColor=Color.FromArgb(Average, Average, Average );
                Average=(textColor.R+textColor.G+textColor.B)/3;
                textColor=Color.FromArgb(Average, Average, Average );
            }
            else
            if ( colorMode == NetChartColorMode.ColorModeSepia )
            { 
                // Sepia mode keeps the channel mean as blue, adds 25 for green and 50 for red, and
                // caps each at 255. Example: mean 100 gives (150, 125, 100); mean 240 gives (255,
                // 255, 240).
                int sepiaDepth=25;
                int Average=(baseColor.R+baseColor.G+baseColor.B)/3;
                baseColor=Color.FromArgb(Math.Min(Average+2*sepiaDepth, 255), Math.Min(Average+sepiaDepth, 255), Average);
                Average=(frontColor.R+frontColor.G+frontColor.B)/3;
                frontColor=Color.FromArgb(Math.Min(Average+2*sepiaDepth, 255), Math.Min(Average+sepiaDepth, 255), Average);
                Average=(textColor.R+textColor.G+textColor.B)/3;
                textColor=Color.FromArgb(Math.Min(Average+2*sepiaDepth, 255), Math.Min(Average+sepiaDepth, 255), Average);
            }
            // The three derived colors keep the mode-adjusted RGB but set alpha to 64, 192 and
            // 128, so the overlapping faces, walls and rim blend with what is already drawn.
            Color	baseColor64=Color.FromArgb(64, baseColor);
            Color	frontColor192=Color.FromArgb(192, frontColor);
            Color	baseColor128=Color.FromArgb(128, baseColor);
            // Create a GraphicsPath to paint the slice. //
            GraphicsPath paintPath =new GraphicsPath();
            // Add the pie slice to the path. //
            if ( pieSeries > 1 )
                paintPath.AddPie(ovalRectX, ovalRectY, ovalWidth,ovalHeight, angle1, realAngle);
            else
                paintPath.AddEllipse(ovalRectX, ovalRectY, ovalWidth,ovalHeight);
            // Draw the pie slice first time. //
            g.DrawPath( new Pen(frontColor192), paintPath );
            // The first shape is the lower face at the unraised rectangle. It is drawn before the
            // walls, rim and top face, which all paint over it. ShadingMode1 fills it with the
            // 128-alpha base color, and any other mode uses the 192-alpha front color.
            if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                g.FillPath(new SolidBrush(baseColor128), paintPath); 
            else
                g.FillPath(new SolidBrush(frontColor192), paintPath); 
            // Draw the sides of the slices. //
            if ( pieSeries > 1 )
            {
                // The end-edge wall is a quadrilateral: from the oval center to the X2,Y2 rim
                // point, straight up by depth, back to the raised center and down again. It is
                // drawn only with more than one pie series, since a whole ellipse has no cut
                // edges.
                paintPath.Reset();
                paintPath.AddLine(ovalRectX + ovalWidth/2, ovalRectY + ovalHeight/2, 
                    (float)(ovalRectX + ovalWidth/2 + X2), (float)(ovalRectY + ovalHeight/2+ Y2));
                paintPath.AddLine((float)(ovalRectX + ovalWidth/2 + X2), (float)(ovalRectY + ovalHeight/2 + Y2), 
                    (float)(ovalRectX + ovalWidth/2 + X2), (float)(ovalRectY + ovalHeight/2-depth + Y2));
                paintPath.AddLine((float)(ovalRectX + ovalWidth/2 + X2), (float)(ovalRectY + ovalHeight/2-depth + Y2), 
                    ovalRectX + ovalWidth/2, ovalRectY + ovalHeight/2-depth);
                paintPath.AddLine(ovalRectX + ovalWidth/2, ovalRectY + ovalHeight/2-depth, 
                    ovalRectX + ovalWidth/2, ovalRectY + ovalHeight/2);
                g.DrawPath( new Pen(frontColor192), paintPath );
                if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                    g.FillPath(new SolidBrush(baseColor128), paintPath); 
                else
                    g.FillPath(new SolidBrush(baseColor64), paintPath); 
            }
            if ( pieSeries > 1 )
            {
                // The start-edge wall repeats the same four lines with the X1,Y1 rim point. The
                // Reset is needed because paintPath is reused; without it the new lines would join
                // the previous wall.
                paintPath.Reset();
                paintPath.AddLine(ovalRectX + ovalWidth/2, ovalRectY + ovalHeight/2, 
                    (float)(ovalRectX + ovalWidth/2 + X1), (float)(ovalRectY + ovalHeight/2+ Y1));
                paintPath.AddLine((float)(ovalRectX + ovalWidth/2 + X1), (float)(ovalRectY + ovalHeight/2 + Y1), 
                    (float)(ovalRectX + ovalWidth/2 + X1), (float)(ovalRectY + ovalHeight/2-depth + Y1));
                paintPath.AddLine((float)(ovalRectX + ovalWidth/2 + X1), (float)(ovalRectY + ovalHeight/2-depth + Y1), 
                    ovalRectX + ovalWidth/2, ovalRectY + ovalHeight/2-depth);
                paintPath.AddLine(ovalRectX + ovalWidth/2, ovalRectY + ovalHeight/2-depth, 
                    ovalRectX + ovalWidth/2, ovalRectY + ovalHeight/2);
                g.DrawPath( new Pen(frontColor192), paintPath );
                if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                    g.FillPath(new SolidBrush(baseColor128), paintPath); 
                else
                    g.FillPath(new SolidBrush(baseColor64), paintPath); 
            }
            // Draw the bottom shadowed portion and it's sides if necessary. //
            PointF	startPoint;
            PointF	sweepPoint;
            PointF	endPoint;
            // The curved rim is built as bands between the lower arc and the same arc raised by
            // depth. The branch depends on where the data angles lie relative to 180 and 360. The
            // sweep is split at the oval's leftmost or rightmost point, and a vertical edge line
            // is drawn at the split.
            if ( pieSeries > 1 )
            {
                if ( startAngle < 180 && endAngle > 180 && endAngle <= 360 )
                {
                    startPoint = new PointF();
                    paintPath.Reset();
                    // Each band is built the same way: add the lower arc, Reverse it, add the
                    // raised arc from the same start angle, then CloseFigure. Without Reverse the
                    // raised arc would join the wrong end and the figure would cross itself. This
                    // first band runs from angle1 to -180, the leftmost point; GetLastPoint is
                    // read before Reverse, so startPoint is that split point.
                    paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, angle1, -(180+angle1));
                    startPoint=paintPath.GetLastPoint();
                    paintPath.Reverse();
                    paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, angle1, -(180+angle1));
                    paintPath.CloseFigure();
                    if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                        g.FillPath(new SolidBrush(baseColor128), paintPath); 
                    else
                        g.FillPath(new SolidBrush(baseColor64), paintPath); 
                    paintPath.Reset();
                    // The second band covers the rest of the sweep from -180. Example: start 90
                    // and end 270 give angle1 -90 and realAngle -180. The first band sweeps -90,
                    // this one sweeps 180-180-90 = -90 from -180, and together they make the full
                    // -180.
                    paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, -180, 180 + realAngle + angle1);
                    paintPath.Reverse();
                    paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, -180, 180 + realAngle + angle1);
                    paintPath.CloseFigure();
                    if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                        g.FillPath(new SolidBrush(baseColor128), paintPath); 
                    else
                        g.FillPath(new SolidBrush(baseColor64), paintPath); 
                    // The vertical line marks the split at the leftmost point, joining the lower
                    // rim to the raised one.
                    g.DrawLine(new Pen(frontColor192), startPoint.X, startPoint.Y, startPoint.X, startPoint.Y-depth);
                }
                else
                if ( startAngle < 180 && endAngle > 360 )
                {
                    // When endAngle is past 360 the rim is split into three bands: angle1 to the
                    // leftmost point, a -180 sweep from -180, and the remainder from 0 sweeping
                    // 360 + angle1 + realAngle. A vertical line follows each band at its end
                    // point, and these bands use the 128-alpha base color whatever the shading
                    // mode.
                    sweepPoint = new PointF();
                    paintPath.Reset();
                    paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, angle1, -(180+angle1));
                    sweepPoint=paintPath.GetLastPoint();
                    paintPath.Reverse();
                    paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, angle1, -(180+angle1));
                    paintPath.CloseFigure();
                    g.FillPath(new SolidBrush(baseColor128), paintPath); 
                    g.DrawLine(new Pen(frontColor192), sweepPoint.X, sweepPoint.Y, sweepPoint.X, sweepPoint.Y-depth);
                    paintPath.Reset();
                    paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, -180, -180);
                    sweepPoint=paintPath.GetLastPoint();
                    paintPath.Reverse();
                    paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, -180, -180);
                    paintPath.CloseFigure();
                    g.FillPath(new SolidBrush(baseColor128), paintPath); 
                    g.DrawLine(new Pen(frontColor192), sweepPoint.X, sweepPoint.Y, sweepPoint.X, sweepPoint.Y-depth);
                    paintPath.Reset();
                    paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, 0, 360 + angle1 + realAngle);
                    sweepPoint=paintPath.GetLastPoint();
                    paintPath.Reverse();
                    paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, 0, 360 + angle1 + realAngle);
                    paintPath.CloseFigure();
                    g.FillPath(new SolidBrush(baseColor128), paintPath); 
                    g.DrawLine(new Pen(frontColor192), sweepPoint.X, sweepPoint.Y, sweepPoint.X, sweepPoint.Y-depth);
                }
                else
                if ( startAngle < 360 && endAngle > 360 )
                {
                    // For a slice that starts before 360 and ends past it, the rim is split at the
                    // rightmost point. The first band sweeps -angle1 from angle1 to 0, the second
                    // sweeps realAngle + angle1 from 0, and endPoint, the end of the first band,
                    // gets the vertical line.
                    endPoint = new PointF();
                    paintPath.Reset();
                    paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, angle1, -angle1);
                    endPoint=paintPath.GetLastPoint();
                    paintPath.Reverse();
                    paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, angle1, -angle1);
                    paintPath.CloseFigure();
                    if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                        g.FillPath(new SolidBrush(baseColor128), paintPath); 
                    else
                        g.FillPath(new SolidBrush(baseColor64), paintPath); 
                    paintPath.Reset();
                    paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, 0, realAngle + angle1);
                    paintPath.Reverse();
                    paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, 0, realAngle + angle1);
                    paintPath.CloseFigure();
                    if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                        g.FillPath(new SolidBrush(baseColor128), paintPath); 
                    else
                        g.FillPath(new SolidBrush(baseColor64), paintPath); 
                    g.DrawLine(new Pen(frontColor192), endPoint.X, endPoint.Y, endPoint.X, endPoint.Y-depth);
                }
                else
                {
                    // Otherwise the slice crosses no split point, so one band follows its whole
                    // arc and no vertical line is drawn.
                    paintPath.Reset();
                    paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, angle1, realAngle);
                    paintPath.Reverse();
                    paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, angle1, realAngle);
                    paintPath.CloseFigure();
                    if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                        g.FillPath(new SolidBrush(baseColor128), paintPath); 
                    else
                        g.FillPath(new SolidBrush(baseColor64), paintPath); 
                }
            }
            else
            {
                // A single pie series draws the rim as two half bands, 0 to -180 and 0 to 180,
                // that together cover the whole ellipse; each is outlined as well as filled.
                paintPath.Reset();
                paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, 0, -180);
                paintPath.Reverse();
                paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, 0, -180);
                paintPath.CloseFigure();
                g.DrawPath(new Pen(frontColor192), paintPath );
                if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                    g.FillPath(new SolidBrush(baseColor128), paintPath); 
                else
                    g.FillPath(new SolidBrush(baseColor64), paintPath); 
                paintPath.Reset();
                paintPath.AddArc(ovalRectX, ovalRectY, ovalWidth,ovalHeight, 0, 180);
                paintPath.Reverse();
                paintPath.AddArc(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, 0, 180);
                paintPath.CloseFigure();
                g.DrawPath(new Pen(frontColor192), paintPath );
                if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                    g.FillPath(new SolidBrush(baseColor128), paintPath); 
                else
                    g.FillPath(new SolidBrush(baseColor64), paintPath); 
            }
            // Draw the second pass to smooth things out. //
            paintPath.Reset();
            // The top face is drawn last, raised by depth, so it covers the tops of the walls and
            // rim. The choice between pie and ellipse matches the lower face.
            if ( pieSeries > 1 )
                paintPath.AddPie(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight, angle1, realAngle);
            else
                paintPath.AddEllipse(ovalRectX, ovalRectY-depth, ovalWidth,ovalHeight);
            g.DrawPath( new Pen(frontColor192), paintPath );
            // ShadingMode1 uses the flat 128-alpha fill. Other modes use a path gradient whose
            // center is the 64-alpha base color and whose boundary is the 192-alpha front color,
            // shaped by a triangular blend.
            if ( shadingMode == NetChartShadingMode.ShadingMode1 )
                g.FillPath(new SolidBrush(baseColor128), paintPath); 
            else
            {
                PathGradientBrush PGB;
                Color[]	blend_colors;
                PGB=new PathGradientBrush(paintPath);
                PGB.CenterColor=baseColor64;
                blend_colors=new Color[] {frontColor192 };
                PGB.SurroundColors=blend_colors;
                PGB.SetBlendTriangularShape(.1f, 1f);
                g.FillPath(PGB, paintPath);
                PGB.Dispose();
            }
            paintPath.Dispose();
            // Calculate the point to draw the label line to start. //
            int point1X = centerPoint.X + (int)((ovalWidth/2 + ovalWidth*0.1)*(Math.Cos((-(startAngle+endAngle)/2f)/180*Math.PI )));
            // point2 sits on the oval outline at the data mid angle, and point1 lies beyond it at
            // 1.2 times the half width and 1.3 times the half height. Both are relative to
            // centerPoint and lifted by 3*(int)depth/2, where the division truncates: depth 19.2
            // gives 19, then 57/2 = 28 pixels.
            int point1Y = centerPoint.Y + (int)((ovalHeight/2 + ovalHeight*0.3)*(Math.Sin((-(startAngle+endAngle)/2f)/180*Math.PI ))) - 3*(int)depth/2;
            int point2X = centerPoint.X + (int)((ovalWidth/2 )*(Math.Cos((-(startAngle+endAngle)/2f)/180*Math.PI )));
            int point2Y = centerPoint.Y + (int)((ovalHeight/2 )*(Math.Sin((-(startAngle+endAngle)/2f)/180*Math.PI ))) - 3*(int)depth/2;
            // If only one slice, then the label line should start at the bottom. But the midpoint of the slice is more to the top right. So, the height & width calced above must be set for the bottom and left. //
            if ( pieSeries == 1 )
            {
                // With one pie series both ends collapse to the right edge of the oval at the
                // lifted center height. The slanted segment then has zero length, and the text is
                // placed just right of that point below.
                point1X = centerPoint.X + (int)(ovalWidth/2 );
                point1Y = centerPoint.Y - 3*(int)depth/2;
                point2X = centerPoint.X + (int)(ovalWidth/2 );
                point2Y = centerPoint.Y - 3*(int)depth/2;
            }
            // Compensate for being exploded. //
            if ( pieExplode == NetChartSeriesExplode.SeriesExplodeFar )
                if ( ((startAngle+endAngle)/2 ) < 180 )
                {
                    // Only the inner end point2 follows an exploded slice, by the same quadrant
                    // rules and offset magnitudes as the oval; point1 and the label stay where
                    // they are.
                    if ( ((startAngle+endAngle)/2 ) < 90 )
                        point2X+=(int)Math.Abs(offsetX);
                    else
                        point2X-=(int)Math.Abs(offsetX);
                    point2Y-=(int)Math.Abs(offsetY);
                }
                else
                {
                    if ( ((startAngle+endAngle)/2 ) < 270 )
                        point2X-=(int)Math.Abs(offsetX);
                    else
                        point2X+=(int)Math.Abs(offsetX);
                    point2Y+=(int)Math.Abs(offsetY);
                }
            // textSize measures the absolute value's text, not the percentage string that is
            // drawn. Only its height is used, to center the text vertically on the label line.
            if ( axis.ShowLabels )
            {
                SizeF	textSize=g.MeasureString(Math.Abs(Convert.ToDouble(values[0] )).ToString(), axis.AxisFont);
                // Position the Label //
                StringFormat	stringFF = new StringFormat();
                Point	labelPoint;
                // A mid angle under 90 or over 270 puts the label on the right, left-aligned and
                // starting 5% of the client width right of point1, with the line stopping 2 pixels
                // short of it. Otherwise the label is right-aligned, ending 5% left of point1.
                // Example: mid 30 goes right, mid 180 goes left.
                if ( ((startAngle+endAngle)/2 ) < 90 || ((startAngle+endAngle)/2 ) > 270 )
                {
                    labelPoint = new Point(point1X+(int)(clientRect.Width*0.05), point1Y);
                    g.DrawLine(new Pen(textColor), new Point(point2X, point2Y), new Point(point1X, point1Y) );
                    g.DrawLine(new Pen(textColor), new Point(point1X, point1Y), new Point(labelPoint.X-2, labelPoint.Y) );
                    stringFF.Alignment = StringAlignment.Near;
                }
                else
                {
                    labelPoint = new Point(point1X-(int)(clientRect.Width*0.05), point1Y);
                    g.DrawLine(new Pen(textColor), new Point(point2X, point2Y), new Point(point1X, point1Y) );
                    g.DrawLine(new Pen(textColor), new Point(point1X, point1Y), new Point(labelPoint.X+2, labelPoint.Y) );
                    stringFF.Alignment = StringAlignment.Far;
                }
                // The percentage uses the signed value but is shown by magnitude with the "F"
                // format, which is fixed-point with the culture's default number of decimals.
                // Example: 30 of total 100 gives 30.00% where that default is two.
                double percentage=(Convert.ToDouble(values[0] )/total*100.0);
                if (pieSeries > 1 )
                    g.DrawString(Math.Abs(percentage).ToString("F")+"%", axis.AxisFont, new SolidBrush(textColor), (float)labelPoint.X, labelPoint.Y-textSize.Height/2, stringFF);
                else
                {
                    // With one pie series the text is left-aligned 3 pixels right of point1,
                    // overriding the alignment chosen above.
                    stringFF.Alignment = StringAlignment.Near;
                    g.DrawString(Math.Abs(percentage).ToString("F")+"%", axis.AxisFont, new SolidBrush(textColor), (float)(point1X+3), point1Y-textSize.Height/2, stringFF);
                }
                stringFF.Dispose();
            }
        }

        // Draw Doughnut Series (2D)
        private void Draw2DDoughnutSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesExplode doughnutExplode, NetChartShadingMode shadingMode, NetChartColorMode colorMode)
        {
            // Exit if no values. //
            if (values.Count > 0)
                { if (Convert.ToDouble(values[0]) == 0 ) return; } else return;
            // Calculate the total. //
            double total=0;
            // Totals mirror the pie method but count only doughnut series: doughnutSeries includes
            // series without values, while total adds only the absolute first values.
            int doughnutSeries=0;
            for (int i=0; i<series.Count; i++ )
            {
                NetChartSeries thisSeries=(NetChartSeries)series[i];
                if ( thisSeries.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
                {
                    if (thisSeries.Values.Count > 0) total+=Math.Abs(Convert.ToDouble(thisSeries.Values[0] ));
                    doughnutSeries++;
                }
            }
            // Calculate start angle. //
            float	startAngle=0;
            // startAngle sums the shares of doughnut series listed before this one. Here Math.Abs
            // wraps the whole share, which gives the same result because total is not negative.
            for (int i=0; i<series.Count; i++ )
            {
                NetChartSeries thisSeries=(NetChartSeries)series[i];
                if ( this!=thisSeries )
                {
                    if ( thisSeries.SeriesType == NetChartSeriesType.SeriesTypeDoughnut)
                    {
                        if (thisSeries.Values.Count > 0) startAngle+=(float)(Math.Abs(Convert.ToDouble(thisSeries.Values[0] ) / total * 360.0 ));
                    }
                }
                else
                    break;
            }

            // Determine the size of the doughnut. //
            Point	centerPoint = new Point((clientRect.Left+clientRect.Right)/2, (clientRect.Top+clientRect.Bottom)/2);
            // The edge points lie on the ring's outer ellipse, whose half axes are a quarter of
            // the client width and height. This matches the outer rectangle inset by 25% on each
            // side. angle1, angle2 and the non-positive realAngle are derived as in the pie
            // method.
            float endAngle=startAngle+(float)(Math.Abs(Convert.ToDouble(values[0] )) / total * 360.0 );
            double offsetX1=(clientRect.Width/2.0-clientRect.Width*0.25)*(Math.Cos(-startAngle/180.0*Math.PI ));
            double offsetY1=(clientRect.Height/2.0-clientRect.Height*0.25)*(Math.Sin(-startAngle/180.0*Math.PI ));
            double offsetX2=(clientRect.Width/2.0-clientRect.Width*0.25)*(Math.Cos(-endAngle/180.0*Math.PI ));
            double offsetY2=(clientRect.Height/2.0-clientRect.Height*0.25)*(Math.Sin(-endAngle/180.0*Math.PI ));
            float angle1=(float)((Math.Atan2(offsetY1, offsetX1))/Math.PI*180.0);
            float angle2=(float)((Math.Atan2(offsetY2, offsetX2))/Math.PI*180.0);
            float realAngle=angle2-angle1;
            if ( realAngle > 0 ) realAngle-=360; 
            // width and height are the ring thickness, 15% of the client size, and the inner
            // ellipse is the outer rectangle inset further by them. Example: a 400 by 300 area at
            // the origin gives outer rectangle (100, 75, 200, 150) and inner (160, 120, 80, 60).
            int width=(int)(clientRect.Width*0.15);
            int height=(int)(clientRect.Height*0.15);
            // Calculate the center offset for explosion. //
            double offsetX=clientRect.Width*0.02*(Math.Cos((-(startAngle+endAngle)/2f)/180*Math.PI ));
            double offsetY=clientRect.Height*0.02*(Math.Sin((-(startAngle+endAngle)/2f)/180*Math.PI ));
            // Determine the base colors to use for the various aspects of the Pie. //
            Color	baseColor=seriesColor;
            // pathColor is the half-intensity series color, used for the outline and the gradient
            // boundary.
            Color	pathColor=Color.FromArgb((byte)(0.5*seriesColor.R ), (byte)(0.5*seriesColor.G ), (byte)(0.5*seriesColor.B ));
            Color	textColor=axis.AxisColor;
            // The color modes transform the base, path and text colors with the same averaging and
            // sepia rules as the pie method.
            if ( colorMode == NetChartColorMode.ColorModeRGB )
            {
                baseColor=seriesColor;
                pathColor=Color.FromArgb((byte)(0.5*seriesColor.R ), (byte)(0.5*seriesColor.G ), (byte)(0.5*seriesColor.B ));
                textColor=axis.AxisColor;
            }
            else
            if ( colorMode == NetChartColorMode.ColorModeBW )
            {
                int Average=(baseColor.R+baseColor.G+baseColor.B)/3;
                baseColor=Color.FromArgb(Average, Average, Average );
                Average=(pathColor.R+pathColor.G+pathColor.B)/3;
                pathColor=Color.FromArgb(Average, Average, Average );
                Average=(textColor.R+textColor.G+textColor.B)/3;
                textColor=Color.FromArgb(Average, Average, Average );
            }
            else
            if ( colorMode == NetChartColorMode.ColorModeSepia )
            { 
                int sepiaDepth=25;
                int Average=(baseColor.R+baseColor.G+baseColor.B)/3;
                baseColor=Color.FromArgb(Math.Min(Average+2*sepiaDepth, 255), Math.Min(Average+sepiaDepth, 255), Average);
                Average=(pathColor.R+pathColor.G+pathColor.B)/3;
                pathColor=Color.FromArgb(Math.Min(Average+2*sepiaDepth, 255), Math.Min(Average+sepiaDepth, 255), Average);
                Average=(textColor.R+textColor.G+textColor.B)/3;
                textColor=Color.FromArgb(Math.Min(Average+2*sepiaDepth, 255), Math.Min(Average+sepiaDepth, 255), Average);
            }
            // Alpha 192 is used for the fills, and alpha 240 for the outline and the gradient
            // boundary.
            Color	baseColor192=Color.FromArgb(192, baseColor);
            Color	pathColor240=Color.FromArgb(240, pathColor);
            // Create a path with the doughnut slice and use it to create a gradient. //
            GraphicsPath	createPath=new GraphicsPath();
            // With several doughnut series the slice is a ring sector: the outer arc, Reverse,
            // then the inner arc with the same angles. The figure thus runs along one arc and back
            // along the other, and filling closes it implicitly.
            if ( doughnutSeries > 1 )
            {
                if ( doughnutExplode == NetChartSeriesExplode.SeriesExplodeNone )
                {
                    createPath.AddArc((int)(clientRect.Left + clientRect.Width*0.25), (int)(clientRect.Top + clientRect.Height*0.25), (int)(clientRect.Width-2*(clientRect.Width*0.25)), (int)(clientRect.Height-2*(clientRect.Height*0.25)), angle1, realAngle);
                    createPath.Reverse();
                    createPath.AddArc((int)(clientRect.Left + clientRect.Width*0.25 + width), (int)(clientRect.Top + clientRect.Height*0.25 + height), (int)(clientRect.Width-2*(clientRect.Width*0.25 +width )), (int)(clientRect.Height-2*(clientRect.Height*0.25 + height)), angle1, realAngle);
                }
                else
                {
                    createPath.AddArc((int)(clientRect.Left + clientRect.Width*0.25 + offsetX), (int)(clientRect.Top + clientRect.Height*0.25 + offsetY), (int)(clientRect.Width-2*(clientRect.Width*0.25)), (int)(clientRect.Height-2*(clientRect.Height*0.25)), angle1, realAngle);
                    createPath.Reverse();
                    createPath.AddArc((int)(clientRect.Left + clientRect.Width*0.25 + width + offsetX), (int)(clientRect.Top + clientRect.Height*0.25 + height + offsetY), (int)(clientRect.Width-2*(clientRect.Width*0.25 +width )), (int)(clientRect.Height-2*(clientRect.Height*0.25 + height)), angle1, realAngle);
                }
            }
            else
            {
                // A single doughnut series puts two whole ellipses in one path. Under the path's
                // default alternate fill mode the inner one is left unfilled, which gives a ring.
                createPath.AddEllipse((int)(clientRect.Left + clientRect.Width*0.25), (int)(clientRect.Top + clientRect.Height*0.25), (int)(clientRect.Width-2*(clientRect.Width*0.25)), (int)(clientRect.Height-2*(clientRect.Height*0.25)));
                createPath.AddEllipse((int)(clientRect.Left + clientRect.Width*0.25 + width), (int)(clientRect.Top + clientRect.Height*0.25 + height), (int)(clientRect.Width-2*(clientRect.Width*0.25 +width )), (int)(clientRect.Height-2*(clientRect.Height*0.25 + height)));
            }

            // The gradient brush takes its shape from the slice path, but its center is pinned to
            // the client center, not the exploded position. It is built in every shading mode but
            // used only for ShadingMode1; other modes fill flat with the 192-alpha base color.
            PathGradientBrush	dropGradient = new PathGradientBrush(createPath);
            dropGradient.CenterColor = baseColor192;
            Color[]	blend_colors=new Color[] {pathColor240 };
            dropGradient.SurroundColors=blend_colors;
            dropGradient.CenterPoint = centerPoint;
            g.DrawPath(new Pen(pathColor240), createPath );
            if ( shadingMode == NetChartShadingMode.ShadingMode1 )  
            {
                dropGradient.SetBlendTriangularShape(.25f, 1f);
                g.FillPath(dropGradient, createPath); 
            }
            else
                g.FillPath(new SolidBrush(baseColor192), createPath); 
            dropGradient.Dispose();
            // Create and Calculate the label line into two points. //
            createPath.Dispose();
            // point2 is on the outer ring ellipse at the data mid angle, and point1 is 0.3 of the
            // client size out, 1.2 times as far. Example: width 400 and mid angle 0 put point2 100
            // and point1 120 pixels right of center. Explosion does not move these points.
            int point1X = centerPoint.X + (int)((clientRect.Width/2.0-clientRect.Width*0.25*0.8)*(Math.Cos((-(startAngle+endAngle)/2f)/180*Math.PI )));
            int point1Y = centerPoint.Y + (int)((clientRect.Height/2.0-clientRect.Height*0.25*0.8)*(Math.Sin((-(startAngle+endAngle)/2f)/180*Math.PI )));
            int point2X = centerPoint.X + (int)((clientRect.Width/2.0-clientRect.Width*0.25)*(Math.Cos((-(startAngle+endAngle)/2f)/180*Math.PI )));
            int point2Y = centerPoint.Y + (int)((clientRect.Height/2.0-clientRect.Height*0.25)*(Math.Sin((-(startAngle+endAngle)/2f)/180*Math.PI )));
            if ( doughnutSeries == 1 )
            {
                // A single doughnut series places both points on the horizontal center line to the
                // right, with point1 at 0.3 and point2 at 0.25 of the client width from center.
                point1X = centerPoint.X + (int)((clientRect.Width/2.0-clientRect.Width*0.25*0.8));
                point1Y = centerPoint.Y;
                point2X = centerPoint.X + (int)((clientRect.Width/2.0-clientRect.Width*0.25));
                point2Y = centerPoint.Y;
            }
            // Label placement follows the pie method: right side for mid angles under 90 or over
            // 270, left side otherwise. When only one doughnut series exists, the text is
            // left-aligned at point1 plus 3.
            if ( axis.ShowLabels )
            {
                // Obtain the dimension data for the formatted string of text. //
                SizeF	textSize=g.MeasureString(Math.Abs(Convert.ToDouble(values[0] )).ToString(), axis.AxisFont);
                // Position the Label //
                StringFormat	stringFF = new StringFormat();
                Point	labelPoint;
                if ( ((startAngle+endAngle)/2 ) < 90 || ((startAngle+endAngle)/2 ) > 270 )
                {
                    labelPoint = new Point(point1X+(int)(clientRect.Width*0.05), point1Y);
                    g.DrawLine(new Pen(textColor), new Point(point2X, point2Y), new Point(point1X, point1Y) );
                    g.DrawLine(new Pen(textColor), new Point(point1X, point1Y), new Point(labelPoint.X-2, labelPoint.Y) );
                    stringFF.Alignment = StringAlignment.Near;
                }
                else
                {
                    labelPoint = new Point(point1X-(int)(clientRect.Width*0.05), point1Y);
                    g.DrawLine(new Pen(textColor), new Point(point2X, point2Y), new Point(point1X, point1Y) );
                    g.DrawLine(new Pen(textColor), new Point(point1X, point1Y), new Point(labelPoint.X+2, labelPoint.Y) );
                    stringFF.Alignment = StringAlignment.Far;
                }
                // Example: a value of -25 with total 100 gives percentage -25, shown as 25.00%
                // where the culture's default is two decimals.
                double percentage=(Convert.ToDouble(values[0] )/total*100.0);
                if (doughnutSeries > 1 )
                    g.DrawString(Math.Abs(percentage).ToString("F")+"%", axis.AxisFont, new SolidBrush(textColor), (float)labelPoint.X, labelPoint.Y-textSize.Height/2, stringFF);
                else
                {
                    stringFF.Alignment = StringAlignment.Near;
                    g.DrawString(Math.Abs(percentage).ToString("F")+"%", axis.AxisFont, new SolidBrush(textColor), (float)(point1X+3), point1Y-textSize.Height/2, stringFF);
                }
                stringFF.Dispose();
            }
        }
    }
}
