/*
 * Draws one bar of a series as a pseudo-3D box. The box has a front face, plus a right side face
 * and a top face projected up and to the right by a depth offset. That offset comes from the
 * client height and from how many area, line and bubble series share the chart, so the box is
 * shifted back one depth slice per line and bubble series. Each call draws at most the bar for the
 * given segment. With group join it stacks on earlier bar series; with any other join it sits
 * beside them. Box edges are stroked first in translucent gray, then the faces are filled over
 * them.
 */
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
        /// Only series placed before this one in the series list, compared by reference, affect
        /// stacking height or slot position. The axis supplies the origin, the ends of both axes,
        /// the segment count and the value range; this series supplies its own values and color.
        /// </summary>
        private void Draw3DBarSeries(
            Graphics g,
            Rectangle clientRect,
            NetChartAxis axis,
            ArrayList series,
            NetChartSeriesJoin seriesJoin,
            int segmentNumber,
            NetChartShadingMode shadingMode,
            NetChartColorMode colorMode)
        {
            // The depth axis is cut into slices: one for the bar box plus one per area, line and
            // bubble series counted below.
            int numCategories = 1; //1 stands for background
            int numAreaSeries = 0;
            int numLineSeries = 0;
            int numBubbleSeries = 0;
            int i;
            for (i = 0; i < series.Count; i++)
            {
                NetChartSeries ser = (NetChartSeries)series[i];
                if (ser.SeriesType == NetChartSeriesType.SeriesTypeArea) numAreaSeries++;
                else if (ser.SeriesType == NetChartSeriesType.SeriesTypeLine) numLineSeries++;
                else if (ser.SeriesType == NetChartSeriesType.SeriesTypeBubble) numBubbleSeries++;
            }
            // Line and bubble slices together give how far the bar is pushed back before its own
            // slice starts.
            int zNumSegments = numCategories + numAreaSeries + numLineSeries + numBubbleSeries;
            int zIncHeight = numLineSeries + numBubbleSeries;
            double depthAngle = 30;
            // Depth offset is 10% of the client height, raised at 30 degrees; for a height of 400,
            // dx is 40 and dy is (int)(40 * 0.577) = 23.
            int dx = (int)(clientRect.Height * 0.1);
            int dy = (int)(dx * Math.Tan(depthAngle / 180 * Math.PI));
            // Slice size is divided out before multiplying, so truncation happens per slice; with
            // one area and one line series, zNumSegments is 3, a slice is 13 by 7, and bdx, bdy
            // are 13, 7.
            int bdx = zIncHeight * (dx / (zNumSegments));
            int bdy = zIncHeight * (dy / (zNumSegments));
            // The slice count here reduces to numCategories, so the box is one slice deep: 13 by 7
            // in the same example.
            int adx = (zNumSegments - zIncHeight - numAreaSeries) * (dx / (zNumSegments));
            int ady = (zNumSegments - zIncHeight - numAreaSeries) * (dy / (zNumSegments));

            // Width per category slot along the x axis, after keeping 5 pixels and the depth
            // offset free at the right end; for an axis 500 wide with dx 40 and 4 segments, (500 -
            // 5 - 40) / 4 = 113.
            int dz = (axis.XPoint.X - axis.OrgPoint.X - 5 - dx) / axis.NumSegments;
            // Half the leftover pixels centers the slots; in the example 455 - 452 = 3, so ddz is
            // 1.
            int ddz = (axis.XPoint.X - axis.OrgPoint.X - 5 - dx - dz * axis.NumSegments) / 2;

            // Group join stacks this bar on the bars of earlier series in the same segment.
            if (seriesJoin == NetChartSeriesJoin.SeriesJoinGroup)
            {
                // With negative values on the axis, both directions share one scale set by the
                // larger magnitude.
                double maxValue = Math.Max(axis.MaxValue, Math.Abs(axis.MinValue));
                for (i = 0; i < axis.NumSegments; i++)
                {
                    // All segments are walked, but only the requested one is drawn, and only if
                    // this series has a value there.
                    if (values.Count > i && segmentNumber == i)
                    {
                        int negativeHeight = 0;
                        int positiveHeight = 0;
                        // Heights of earlier bar series are added separately for positive and
                        // negative values, each truncated on its own, so the stack uses the same
                        // integer heights those bars were drawn with.
                        for (int j = 0; j < series.Count; j++)
                        {
                            NetChartSeries ser = (NetChartSeries)series[j];
                            if (this == ser)
                            {
                                // Series after this one are not counted; they stack on top of it.
                                break;
                            }
                            if (ser.Values.Count > i && ser.SeriesType == NetChartSeriesType.SeriesTypeBar)
                            {
                                double v = Convert.ToDouble(ser.Values[i]);
                                int h;
                                // The usable plot height leaves 10 pixels and the depth rise dy
                                // for the top face; with origin y 400, axis top 50 and dy 23 that
                                // is 317, so a value of 50 against a maximum of 100 gives 158
                                // pixels.
                                if (axis.MinValue >= 0)
                                    h = (int)(Math.Abs(v) / axis.MaxValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - dy));
                                else
                                    h = (int)(Math.Abs(v) / maxValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - dy));
                                if (v >= 0) positiveHeight += h;
                                else negativeHeight += h;
                            }
                        }
                        // Own height uses the same scale and absolute value as the earlier bars,
                        // so direction comes only from the sign test below.
                        double value = Convert.ToDouble(values[i]);
                        int height;
                        if (axis.MinValue >= 0)
                            height = (int)(Math.Abs(value) / axis.MaxValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - dy));
                        else
                            height = (int)(Math.Abs(value) / maxValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - dy));

                        Rectangle rArea;
                        // Positive bars rise from the origin above earlier positive bars; negative
                        // ones hang below it under earlier negative bars. The +2 and -4 leave a
                        // 2-pixel gap on each side of the slot.
                        if (value >= 0)
                            rArea = new Rectangle(axis.OrgPoint.X + i * dz + ddz + 2, axis.OrgPoint.Y - height - positiveHeight, dz - 4, height);
                        else
                            rArea = new Rectangle(axis.OrgPoint.X + i * dz + ddz + 2, axis.OrgPoint.Y + negativeHeight + 1, dz - 4, height);
                        // Bars that truncate to zero height, or slots 4 pixels wide or less, are
                        // skipped.
                        if (rArea.Width > 0 && rArea.Height > 0)
                        {
                            GraphicsPath path = null;
                            LinearGradientBrush lgb = null;
                            Pen p = null;
                            Color highlight = this.seriesColor;
                            // The dark side halves each channel; the three-argument FromArgb makes
                            // both colors opaque before alpha is applied below.
                            Color darkside = Color.FromArgb((byte)(0.5 * this.seriesColor.R), (byte)(0.5 * this.seriesColor.G), (byte)(0.5 * this.seriesColor.B));
                            // RGB mode repeats the defaults; any mode not matched here keeps them
                            // too.
                            if (colorMode == NetChartColorMode.ColorModeRGB)
                            {
                                highlight = this.seriesColor;
                                darkside = Color.FromArgb((byte)(0.5 * this.seriesColor.R), (byte)(0.5 * this.seriesColor.G), (byte)(0.5 * this.seriesColor.B));
                            }
                            else if (colorMode == NetChartColorMode.ColorModeBW)
                            {
                                // Black-and-white mode uses the channel average as a gray level
                                // for both colors.
                                int hval = (highlight.R + highlight.G + highlight.B) / 3;
                                highlight = Color.FromArgb(hval, hval, hval);
                                int dval = (darkside.R + darkside.G + darkside.B) / 3;
                                darkside = Color.FromArgb(dval, dval, dval);
                            }
                            else if (colorMode == NetChartColorMode.ColorModeSepia)
                            {
                                // Sepia adds 50 to red and 25 to green on the gray level, clamped
                                // at 255; a color of (200, 100, 0) averages 100 and becomes (150,
                                // 125, 100).
                                int diff = 25;
                                int hval = (highlight.R + highlight.G + highlight.B) / 3;
                                highlight = Color.FromArgb(Math.Min(hval + 2 * diff, 255),
                                    Math.Min(hval + diff, 255), hval);
                                int dval = (darkside.R + darkside.G + darkside.B) / 3;
                                darkside = Color.FromArgb(Math.Min(dval + 2 * diff, 255),
                                    Math.Min(dval + diff, 255), dval);
                            }
                            // Faces are translucent, so the gray back edges drawn first remain
                            // faintly visible through them.
                            Color topFilterColor = Color.FromArgb(192, highlight);
                            Color bottomFilterColor = Color.FromArgb(240, darkside);

                            // Six edges are stroked, all shifted by bdx, bdy: the lower-left depth
                            // edge, back bottom, back left vertical, front top, upper-right depth
                            // edge and front right vertical.
                            p = new Pen(Color.FromArgb(164, Color.DarkGray));
                            g.DrawLine(p, rArea.Left + 1 + bdx, rArea.Bottom - 1 - bdy,
                                        rArea.Left + 1 + adx + bdx, rArea.Bottom - 1 - ady - bdy);
                            g.DrawLine(p, rArea.Left + adx + 1 + bdx, rArea.Bottom - 1 - ady - bdy,
                                        rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Bottom - 1 - ady - bdy);
                            g.DrawLine(p, rArea.Left + adx + 1 + bdx, rArea.Bottom - 1 - ady - bdy,
                                        rArea.Left + 1 + adx + bdx, rArea.Top - ady - bdy);
                            g.DrawLine(p, rArea.Left + 1 + bdx, rArea.Top - bdy,
                                        rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy);
                            g.DrawLine(p, rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy,
                                        rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy);
                            g.DrawLine(p, rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy,
                                        rArea.Left + rArea.Width - 1 + bdx, rArea.Bottom - 1 - bdy);
                            p.Dispose();
                            path = new GraphicsPath();
                            // Front face, one pixel inset on the left and one pixel smaller each
                            // way, so it sits inside the stroked edges.
                            path.AddRectangle(new Rectangle(rArea.Left + 1 + bdx, rArea.Top - bdy, rArea.Width - 1, rArea.Height - 1));
                            g.DrawPath(new Pen(Color.FromArgb(64, Color.DarkGray)), path);
                            // ShadingMode1 fills the front with the dark color; every other mode
                            // uses the highlight.
                            if (shadingMode == NetChartShadingMode.ShadingMode1)
                                g.FillPath(new SolidBrush(bottomFilterColor), path);
                            else
                                g.FillPath(new SolidBrush(topFilterColor), path);
                            // Right side face runs from the front bottom-right corner to the back
                            // one, up the back edge, and down the front edge.
                            path.Reset();
                            path.AddLine(rArea.Left + rArea.Width - 1 + bdx, rArea.Bottom - 1 - bdy, rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Bottom - 1 - ady - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Bottom - 1 - ady - bdy, rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy,
                                rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy, rArea.Left + rArea.Width - 1 + bdx, rArea.Bottom - 1 - bdy);
                            // Gradient runs from the front bottom-right to the back top-right
                            // corner; the bell shape with focus 1.0 places the highlight at that
                            // far corner.
                            lgb = new LinearGradientBrush(
                                new Point(rArea.Left + rArea.Width - 1 + bdx, rArea.Bottom - 1 - bdy),
                                new Point(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy),
                                bottomFilterColor, topFilterColor);
                            lgb.GammaCorrection = true;
                            lgb.SetSigmaBellShape(1.0f, 1.0f);
                            g.DrawPath(new Pen(Color.FromArgb(64, Color.DarkGray)), path);
                            if (shadingMode == NetChartShadingMode.ShadingMode1)
                                g.FillPath(lgb, path);
                            else
                                g.FillPath(new SolidBrush(topFilterColor), path);
                            lgb.Dispose();
                            path.Reset();

                            // Top face: front top edge, right depth edge, back top edge, and back
                            // down the left depth edge.
                            path.AddLine(rArea.Left + 1 + bdx, rArea.Top - bdy, rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy, rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy, rArea.Left + 1 + adx + bdx, rArea.Top - ady - bdy);
                            path.AddLine(rArea.Left + 1 + adx + bdx, rArea.Top - ady - bdy, rArea.Left + 1 + bdx, rArea.Top - bdy);
                            // Top gradient runs diagonally from front-left to back-right, dark to
                            // highlight.
                            lgb = new LinearGradientBrush(
                                new Point(rArea.Left + 1 + bdx, rArea.Top - bdy),
                                new Point(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy),
                                bottomFilterColor, topFilterColor);
                            lgb.GammaCorrection = true;
                            lgb.SetSigmaBellShape(1.0f, 1.0f);
                            g.DrawPath(new Pen(Color.FromArgb(64, Color.DarkGray)), path);
                            if (shadingMode == NetChartShadingMode.ShadingMode1)
                                g.FillPath(lgb, path);
                            else
                                g.FillPath(new SolidBrush(topFilterColor), path);
                            path.Dispose();
                            lgb.Dispose();
                        }
                    }
                }
            }
            else
            {
                // Any other join places bars side by side, with one sub-slot in each segment per
                // bar series in the list.
                int numSeriesBar = 0;
                for (int i1 = 0; i1 < series.Count; i1++)
                {
                    NetChartSeries ser = (NetChartSeries)series[i1];
                    if (ser.SeriesType == NetChartSeriesType.SeriesTypeBar) numSeriesBar++;
                }
                // For dz 113 and 3 bar series, each sub-slot is (113 - 8) / 3 = 35 wide and the
                // group is shifted right by (111 - 105) / 2 = 3 to center it.
                int dwidth = (dz - 8) / numSeriesBar;
                int dstart = (dz - 2 - dwidth * numSeriesBar) / 2;
                for (i = 0; i < axis.NumSegments; i++)
                {
                    if (values.Count > i && segmentNumber == i)
                    {
                        // Each earlier bar series with a value in this segment moves this bar
                        // right by one sub-slot.
                        int start = 0;
                        for (int j = 0; j < series.Count; j++)
                        {
                            NetChartSeries ser = (NetChartSeries)series[j];
                            if (this == ser)
                            {
                                break;
                            }
                            if (ser.Values.Count > i && ser.SeriesType == NetChartSeriesType.SeriesTypeBar) start += dwidth;
                        }
                        double value = Convert.ToDouble(values[i]);
                        double maxValue = Math.Max(axis.MaxValue, Math.Abs(axis.MinValue));
                        int height;
                        // On an all-positive axis the signed value is used, so a negative value
                        // gives a non-positive height and the size check below skips the bar.
                        if (axis.MinValue >= 0)
                            height = (int)(value / axis.MaxValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - dy));
                        else
                            height = (int)(Math.Abs(value) / maxValue * (axis.OrgPoint.Y - axis.YPoint.Y - 10 - dy));
                        Rectangle rArea;
                        // Positive bars grow up from one pixel above the origin and negative bars
                        // down from one pixel below it; width and height each lose one pixel to
                        // leave a gap between neighbouring bars.
                        if (value >= 0)
                            rArea = new Rectangle(axis.OrgPoint.X + i * dz + ddz + 2 + start + dstart, axis.OrgPoint.Y - height + 1, dwidth - 1, height - 1);
                        else
                            rArea = new Rectangle(axis.OrgPoint.X + i * dz + ddz + 2 + start + dstart, axis.OrgPoint.Y + 1, dwidth - 1, height - 1);
                        if (rArea.Width > 0 && rArea.Height > 0)
                        {
                            GraphicsPath path = null;
                            LinearGradientBrush lgb = null;
                            Pen p = null;

                            // Highlight and dark colors are derived exactly as in the group case
                            // above.
                            Color highlight = this.seriesColor;
                            Color darkside = Color.FromArgb((byte)(0.5 * this.seriesColor.R), (byte)(0.5 * this.seriesColor.G), (byte)(0.5 * this.seriesColor.B));
                            if (colorMode == NetChartColorMode.ColorModeRGB)
                            {
                                highlight = this.seriesColor;
                                darkside = Color.FromArgb((byte)(0.5 * this.seriesColor.R), (byte)(0.5 * this.seriesColor.G), (byte)(0.5 * this.seriesColor.B));
                            }
                            else if (colorMode == NetChartColorMode.ColorModeBW)
                            {
                                int hval = (highlight.R + highlight.G + highlight.B) / 3;
                                highlight = Color.FromArgb(hval, hval, hval);
                                int dval = (darkside.R + darkside.G + darkside.B) / 3;
                                darkside = Color.FromArgb(dval, dval, dval);
                            }
                            else if (colorMode == NetChartColorMode.ColorModeSepia)
                            {
                                int diff = 25;
                                int hval = (highlight.R + highlight.G + highlight.B) / 3;
                                highlight = Color.FromArgb(Math.Min(hval + 2 * diff, 255),
                                    Math.Min(hval + diff, 255), hval);
                                int dval = (darkside.R + darkside.G + darkside.B) / 3;
                                darkside = Color.FromArgb(Math.Min(dval + 2 * diff, 255),
                                    Math.Min(dval + diff, 255), dval);
                            }
                            Color topFilterColor = Color.FromArgb(192, highlight);
                            Color bottomFilterColor = Color.FromArgb(240, darkside);
                            // Side color has the same value as the top color and is the flat fill
                            // used when shading is not ShadingMode1.
                            Color sideFilterColor = Color.FromArgb(192, highlight);

                            // Same six edges as in the group case, stroked before the faces for
                            // the same reason.
                            p = new Pen(Color.FromArgb(164, Color.DarkGray));
                            g.DrawLine(p, rArea.Left + 1 + bdx, rArea.Bottom - 1 - bdy,
                                        rArea.Left + 1 + adx + bdx, rArea.Bottom - 1 - ady - bdy);
                            g.DrawLine(p, rArea.Left + adx + 1 + bdx, rArea.Bottom - 1 - ady - bdy,
                                        rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Bottom - 1 - ady - bdy);
                            g.DrawLine(p, rArea.Left + adx + 1 + bdx, rArea.Bottom - 1 - ady - bdy,
                                        rArea.Left + 1 + adx + bdx, rArea.Top - ady - bdy);
                            g.DrawLine(p, rArea.Left + 1 + bdx, rArea.Top - bdy,
                                        rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy);
                            g.DrawLine(p, rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy,
                                        rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy);
                            g.DrawLine(p, rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy,
                                        rArea.Left + rArea.Width - 1 + bdx, rArea.Bottom - 1 - bdy);
                            p.Dispose();
                            path = new GraphicsPath();
                            // Front face; ShadingMode1 fills it dark, other modes use the side
                            // color.
                            path.AddRectangle(new Rectangle(rArea.Left + 1 + bdx, rArea.Top - bdy, rArea.Width - 1, rArea.Height - 1));
                            g.DrawPath(new Pen(Color.FromArgb(64, Color.DarkGray)), path);
                            if (shadingMode == NetChartShadingMode.ShadingMode1)
                                g.FillPath(new SolidBrush(bottomFilterColor), path);
                            else
                                g.FillPath(new SolidBrush(sideFilterColor), path);
                            path.Reset();
                            // Right side face, shaded with the same front-to-back gradient as in
                            // the group case.
                            path.AddLine(rArea.Left + rArea.Width - 1 + bdx, rArea.Bottom - 1 - bdy, rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Bottom - 1 - ady - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Bottom - 1 - ady - bdy, rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy,
                                rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy, rArea.Left + rArea.Width - 1 + bdx, rArea.Bottom - 1 - bdy);
                            lgb = new LinearGradientBrush(
                                new Point(rArea.Left + rArea.Width - 1 + bdx, rArea.Bottom - 1 - bdy),
                                new Point(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy),
                                bottomFilterColor, topFilterColor);
                            lgb.GammaCorrection = true;
                            lgb.SetSigmaBellShape(1.0f, 1.0f);
                            g.DrawPath(new Pen(Color.FromArgb(64, Color.DarkGray)), path);
                            if (shadingMode == NetChartShadingMode.ShadingMode1)
                                g.FillPath(lgb, path);
                            else
                                g.FillPath(new SolidBrush(sideFilterColor), path);
                            lgb.Dispose();
                            path.Reset();

                            // Top face with its diagonal gradient; the path and last brush are
                            // disposed after this final fill.
                            path.AddLine(rArea.Left + 1 + bdx, rArea.Top - bdy, rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + bdx, rArea.Top - bdy, rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy);
                            path.AddLine(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy, rArea.Left + 1 + adx + bdx, rArea.Top - ady - bdy);
                            path.AddLine(rArea.Left + 1 + adx + bdx, rArea.Top - ady - bdy, rArea.Left + 1 + bdx, rArea.Top - bdy);
                            lgb = new LinearGradientBrush(
                                new Point(rArea.Left + 1 + bdx, rArea.Top - bdy),
                                new Point(rArea.Left + rArea.Width - 1 + adx + bdx, rArea.Top - ady - bdy),
                                bottomFilterColor, topFilterColor);
                            lgb.GammaCorrection = true;
                            lgb.SetSigmaBellShape(1.0f, 1.0f);
                            g.DrawPath(new Pen(Color.FromArgb(64, Color.DarkGray)), path);
                            if (shadingMode == NetChartShadingMode.ShadingMode1)
                                g.FillPath(lgb, path);
                            else
                                g.FillPath(new SolidBrush(sideFilterColor), path);
                            path.Dispose();
                            lgb.Dispose();
                        }
                    }
                }
            }
        }
    }
}
