namespace NetChartControl {
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public partial class NetChartSeries {
        /// <summary>
        /// Draws this series' first value as one slice of a 3D doughnut. The slice angle is its
        /// share of the absolute first values of all doughnut series.
        /// </summary>
        void Draw3DDoughnutSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesExplode doughnutExplode, NetChartShadingMode shadingMode, NetChartColorMode colorMode) {
            // With no values, or a first value of zero, neither slice nor label is drawn.
            if (values.Count > 0) {
                if (Convert.ToDouble(values[0]) == 0) return;
            }
            else return;
            // A doughnut series with no values still counts toward doughnutCount but adds nothing
            // to the total.
            double totalValue = 0;
            int doughnutCount = 0;
            for(int k = 0; k < series.Count; k++) {
                NetChartSeries s = (NetChartSeries)series[k];
                if (s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut) {
                    if (s.Values.Count > 0)
                        totalValue += Math.Abs(Convert.ToDouble(s.Values[0]));
                    doughnutCount++;
                }
            }
            // Earlier doughnut series in list order set where this slice begins, with angles
            // counter-clockwise from the right. For example, values 30, 10 and 60 give a third
            // slice that starts at 144° and sweeps 216°.
            float startAngle = 0;
            for (int k = 0; k < series.Count; k++) {
                NetChartSeries s = (NetChartSeries)series[k];
                if (this != s) {
                    if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut && s.Values.Count > 0)
                        startAngle += (float)(Math.Abs(Convert.ToDouble(s.Values[0])) / totalValue * 360);
                }
                else {
                    break;
                }
            }
            // Size is 40% of the client width, or 50% of the client height when only doughnuts are
            // shown. In that case a 400x300 area gives width 150, height 90 and depth 13.5.
            float doughnutWidth = (float)(clientRect.Width * 0.4);
            if (doughnutCount == series.Count)
                doughnutWidth = (float)(clientRect.Height * 0.50);
            float doughnutHeight = (float)(doughnutWidth * 0.4);
            if (doughnutCount == series.Count)
                doughnutHeight = (float)(doughnutWidth * 0.6);
            float doughnutDepth = (float)(doughnutHeight * 0.3);
            if (doughnutCount == series.Count)
                doughnutDepth = (float)(doughnutHeight * 0.15);

            // The hole is inset by a quarter of the size on every side, so the inner ellipse is
            // half the outer one.
            int innerDX = (int)(doughnutWidth * 0.25);
            int innerDY = (int)(doughnutHeight * 0.25);
            float doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0);
            // The base is lifted by the depth so that base and top face together stay centred.
            float doughnutY = (float)((clientRect.Top + clientRect.Bottom - doughnutHeight) / 2.0 - doughnutDepth);
            Point doughnutCenter = new Point((clientRect.Left + clientRect.Right) / 2, (clientRect.Top + clientRect.Bottom) / 2);
            float sweepAngle = (float)(Math.Abs(Convert.ToDouble(values[0])) / totalValue * 360);
            float endAngle = startAngle + sweepAngle;

            // The slice angles are negated because screen Y grows downward. Each angle is turned
            // into its point on the flattened ellipse and converted back with Atan2, so the angle
            // given to AddArc points at that point. For example, 45° on a 150x90 ellipse becomes
            // about -31°.
            double x1 = doughnutWidth / 2.0 * Math.Cos(-startAngle / 180.0 * Math.PI);
            double y1 = doughnutHeight / 2.0 * Math.Sin(-startAngle / 180.0 * Math.PI);

            double x2 = doughnutWidth / 2.0 * Math.Cos(-endAngle / 180.0 * Math.PI);
            double y2 = doughnutHeight / 2.0 * Math.Sin(-endAngle / 180.0 * Math.PI);

            float ellipseStartAngle = (float)((Math.Atan2(y1, x1) / Math.PI) * 180);
            float ellipseEndAngle = (float)((Math.Atan2(y2, x2) / Math.PI) * 180);
            float ellipseArcAngle = ellipseEndAngle - ellipseStartAngle;
            // The sweep is always zero or negative, so the arc runs counter-clockwise on screen.
            // If the end wraps past ±180, e.g. start -170 and end 170, the raw 340 becomes -20.
            if (ellipseArcAngle > 0)
                ellipseArcAngle -= 360;

            PointF innerEndPoint = new PointF();
            PointF outerEndPoint = new PointF();
            PointF innerStartPoint = new PointF();
            PointF outerStartPoint = new PointF();
            // The explode offset is 2% of the client size in the direction of the slice's middle.
            double Dx = clientRect.Width * 0.02 * Math.Cos(-(ellipseStartAngle + ellipseEndAngle) / 2 / 180.0 * Math.PI);
            double Dy = clientRect.Height * 0.02 * Math.Sin(-(ellipseStartAngle + ellipseEndAngle) / 2 / 180.0 * Math.PI);
            // Far explode moves the whole slice toward the quadrant of its middle angle: up for
            // the upper half, right for the first and fourth quadrants.
            if (doughnutExplode == NetChartSeriesExplode.SeriesExplodeFar)
                if ((startAngle + endAngle) / 2 < 180) {
                    if ((startAngle + endAngle) / 2 < 90)
                        doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0 + Math.Abs(Dx));
                    else 
                        doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0 - Math.Abs(Dx));
                    doughnutY = (float)((clientRect.Top + clientRect.Bottom - doughnutHeight) / 2.0 - Math.Abs(Dy)) - doughnutDepth;
                }
                else {
                    if ((startAngle + endAngle) / 2 < 270)
                        doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0 - Math.Abs(Dx));
                    else 
                        doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0 + Math.Abs(Dx));
                    doughnutY = (float)((clientRect.Top + clientRect.Bottom - doughnutHeight) / 2.0 + Math.Abs(Dy)) - doughnutDepth;
                }
            Color color = seriesColor;
            Color darkerColor = Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B));
            Color axisColor = axis.AxisColor;
            if (colorMode == NetChartColorMode.ColorModeRGB) {
                color = seriesColor;
                darkerColor = Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B));
                axisColor = axis.AxisColor;
            }
            else if (colorMode == NetChartColorMode.ColorModeBW) {
                int colorGrey = (color.R + color.G + color.B) / 3;
                color = Color.FromArgb(colorGrey, colorGrey, colorGrey);
                int darkerGrey = (darkerColor.R + darkerColor.G + darkerColor.B) / 3;
                darkerColor = Color.FromArgb(darkerGrey, darkerGrey, darkerGrey);
                int axisGrey = (axisColor.R + axisColor.G + axisColor.B) / 3;
                axisColor = Color.FromArgb(axisGrey, axisGrey, axisGrey);
            }
            else if (colorMode == NetChartColorMode.ColorModeSepia) {
                int delta = 25;
                int colorGrey = (color.R + color.G + color.B) / 3;
                color = Color.FromArgb(Math.Min(colorGrey + 2 * delta, 255), Math.Min(colorGrey + 1 * delta, 255), colorGrey);
                int darkerGrey = (darkerColor.R + darkerColor.G + darkerColor.B) / 3;
                darkerColor = Color.FromArgb(Math.Min(darkerGrey + 2 * delta, 255), Math.Min(darkerGrey + 1 * delta, 255), darkerGrey);
                int axisGrey = (axisColor.R + axisColor.G + axisColor.B) / 3;
                axisColor = Color.FromArgb(Math.Min(axisGrey + 2 * delta, 255), Math.Min(axisGrey + 1 * delta, 255), axisGrey);
            }
            // Shading mode 0 fills every face with colour at alpha 128. Otherwise the bottom face
            // uses the darker colour at alpha 192, and the walls and top use alpha 64.
            Color transparentColor = Color.FromArgb(64, color);
            Color alphaColor = Color.FromArgb(192, darkerColor);
            Color alphaColor2 = Color.FromArgb(128, color);
            GraphicsPath GPath = new GraphicsPath();
            // The bottom face is drawn first. The outer arc is reversed so the path runs from the
            // outer end back to the outer start, then along the inner arc to the inner end,
            // closing into a ring sector. The outer end point is read before the reverse, while it
            // is still the last point.
            if (doughnutCount > 1) {
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, ellipseStartAngle, ellipseArcAngle);
                outerEndPoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, ellipseStartAngle, ellipseArcAngle);
                innerEndPoint = GPath.GetLastPoint();

                // This path only finds the start points. After the reverse its last point is the
                // outer start, and the inner arc is then traced backwards to end at the inner
                // start.
                GraphicsPath reverseGPath = new GraphicsPath();
                reverseGPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, ellipseStartAngle, ellipseArcAngle);
                reverseGPath.Reverse();
                outerStartPoint = reverseGPath.GetLastPoint();
                reverseGPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, ellipseStartAngle + ellipseArcAngle, -ellipseArcAngle);
                innerStartPoint = reverseGPath.GetLastPoint();
                reverseGPath.Dispose();
            }
            else {
                // A single doughnut is a full ring. Under the path's default alternate fill mode,
                // the inner ellipse stays unfilled.
                GPath.AddEllipse(doughnutX, doughnutY, doughnutWidth, doughnutHeight);
                outerEndPoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddEllipse(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY);
                innerEndPoint = GPath.GetLastPoint();
            }
            GPath.CloseFigure();
            g.DrawPath(new Pen(alphaColor), GPath);
            if (shadingMode == NetChartShadingMode.ShadingMode0)
                g.FillPath(new SolidBrush(alphaColor2), GPath);
            else
                g.FillPath(new SolidBrush(alphaColor), GPath);
            // The end cap joins the inner and outer end points at the base and at the top face,
            // which is the depth higher.
            if (doughnutCount > 1) {
                GPath.Reset();
                GPath.AddLine(innerEndPoint.X, innerEndPoint.Y - doughnutDepth, outerEndPoint.X, outerEndPoint.Y - doughnutDepth);
                GPath.AddLine(outerEndPoint.X, outerEndPoint.Y - doughnutDepth, outerEndPoint.X, outerEndPoint.Y);
                GPath.AddLine(outerEndPoint.X, outerEndPoint.Y, innerEndPoint.X, innerEndPoint.Y);
                GPath.AddLine(innerEndPoint.X, innerEndPoint.Y, innerEndPoint.X, innerEndPoint.Y - doughnutDepth);
                g.DrawPath(new Pen(alphaColor), GPath);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            // The same wall at the start edge of the slice.
            if (doughnutCount > 1) {
                GPath.Reset();
                GPath.AddLine(innerStartPoint.X, innerStartPoint.Y - doughnutDepth, outerStartPoint.X, outerStartPoint.Y - doughnutDepth);
                GPath.AddLine(outerStartPoint.X, outerStartPoint.Y - doughnutDepth, outerStartPoint.X, outerStartPoint.Y);
                GPath.AddLine(outerStartPoint.X, outerStartPoint.Y, innerStartPoint.X, innerStartPoint.Y);
                GPath.AddLine(innerStartPoint.X, innerStartPoint.Y, innerStartPoint.X, innerStartPoint.Y - doughnutDepth);
                g.DrawPath(new Pen(alphaColor), GPath);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            // The outer wall is the band between the rim arc and a copy raised by the depth. Where
            // the slice passes the leftmost (180°) or rightmost (360°) point, the band is split
            // there. This keeps each piece running one way in x, so it does not fold over itself.
            // A vertical line marks each split as the silhouette edge.
            if (doughnutCount > 1)
            if (startAngle < 180 && endAngle > 180 && endAngle <= 360) {
                PointF outerEdgePoint = new PointF();
                GPath.Reset();
                // The sweep -(180 + start) ends exactly at the leftmost point, -180.
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, ellipseStartAngle, -(180 + ellipseStartAngle));
                outerEdgePoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, ellipseStartAngle, -(180 + ellipseStartAngle));
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                // Start plus arc is the unwrapped end angle, so this piece runs from the leftmost
                // point to the slice end.
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, -180, 180 + ellipseArcAngle + ellipseStartAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, -180, 180 + ellipseArcAngle + ellipseStartAngle);
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                g.DrawLine(new Pen(alphaColor), outerEdgePoint.X, outerEdgePoint.Y, outerEdgePoint.X, outerEdgePoint.Y - doughnutDepth);
            }
            else
            if (startAngle < 180 && endAngle > 360) {
                PointF outerEdgePoint = new PointF();
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, ellipseStartAngle, -(180 + ellipseStartAngle));
                outerEdgePoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, ellipseStartAngle, -(180 + ellipseStartAngle));
                GPath.CloseFigure();
                g.FillPath(new SolidBrush(alphaColor2), GPath);
                g.DrawLine(new Pen(alphaColor), outerEdgePoint.X, outerEdgePoint.Y, outerEdgePoint.X, outerEdgePoint.Y - doughnutDepth);
                GPath.Reset();
                // The middle piece is the whole lower half, from the leftmost point to the
                // rightmost.
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, -180, -180);
                outerEdgePoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, -180, -180);
                GPath.CloseFigure();
                g.FillPath(new SolidBrush(alphaColor2), GPath);
                g.DrawLine(new Pen(alphaColor), outerEdgePoint.X, outerEdgePoint.Y, outerEdgePoint.X, outerEdgePoint.Y - doughnutDepth);
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, 0, 360 + ellipseStartAngle + ellipseArcAngle);
                outerEdgePoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, 0, 360 + ellipseStartAngle + ellipseArcAngle);
                GPath.CloseFigure();
                g.FillPath(new SolidBrush(alphaColor2), GPath);
                g.DrawLine(new Pen(alphaColor), outerEdgePoint.X, outerEdgePoint.Y, outerEdgePoint.X, outerEdgePoint.Y - doughnutDepth);
            }
            else
            if (startAngle < 360 && endAngle > 360) {
                PointF outerEdgePoint = new PointF();
                GPath.Reset();
                // Here the split is at the rightmost point, angle 0.
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, ellipseStartAngle, -ellipseStartAngle);
                outerEdgePoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, ellipseStartAngle, -ellipseStartAngle);
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, 0, ellipseArcAngle + ellipseStartAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, 0, ellipseArcAngle + ellipseStartAngle);
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                g.DrawLine(new Pen(alphaColor), outerEdgePoint.X, outerEdgePoint.Y, outerEdgePoint.X, outerEdgePoint.Y - doughnutDepth);
            }
            else {
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, ellipseStartAngle, ellipseArcAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, ellipseStartAngle, ellipseArcAngle);
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            else {
                // A single doughnut draws its outer wall as the upper and lower halves.
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, 0, -180);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, 0, -180);
                GPath.CloseFigure();
                g.DrawPath(new Pen(alphaColor), GPath);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, 0, 180);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, 0, 180);
                GPath.CloseFigure();
                g.DrawPath(new Pen(alphaColor), GPath);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            // The inner wall splits only at the leftmost point; every other multi-slice case uses
            // one band.
            if (doughnutCount > 1)
            if (startAngle < 180 && endAngle > 180 && endAngle <= 360) {
                PointF innerEdgePoint = new PointF();
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, ellipseStartAngle, -(180 + ellipseStartAngle));
                innerEdgePoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughnutDepth +innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, ellipseStartAngle, -(180 + ellipseStartAngle));
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, -180, 180 + ellipseArcAngle + ellipseStartAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughnutDepth + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, -180, 180 + ellipseArcAngle + ellipseStartAngle);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                g.DrawLine(new Pen(alphaColor), innerEdgePoint.X, innerEdgePoint.Y, innerEdgePoint.X, innerEdgePoint.Y - doughnutDepth);
            }
            else {
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, ellipseStartAngle, ellipseArcAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughnutDepth + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, ellipseStartAngle, ellipseArcAngle);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            else {
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, 0, -180);
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughnutDepth + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, 0, -180);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, 0, 180);
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughnutDepth + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, 0, 180);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            // The top face is drawn last, at depth height, so it covers the walls beneath it.
            GPath.Reset();
            if (doughnutCount > 1) {
                GPath.AddArc(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight, ellipseStartAngle, ellipseArcAngle);
                outerEndPoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY - doughnutDepth, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, ellipseStartAngle, ellipseArcAngle);
                innerEndPoint = GPath.GetLastPoint();
            }
            else {
                GPath.AddEllipse(doughnutX, doughnutY - doughnutDepth, doughnutWidth, doughnutHeight);
                outerEndPoint = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddEllipse(doughnutX + innerDX, doughnutY + innerDY - doughnutDepth, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY);
                innerEndPoint = GPath.GetLastPoint();
            }
            g.DrawPath(new Pen(alphaColor), GPath);
            if (shadingMode == NetChartShadingMode.ShadingMode0)
                g.FillPath(new SolidBrush(alphaColor2), GPath);
            else {
                // In the shaded mode the top face goes from the faint slice colour at its centre
                // to the darker colour at its outline.
                PathGradientBrush pathGradBrush = new PathGradientBrush(GPath);
                pathGradBrush.CenterColor = transparentColor;
                Color[] colors = {alphaColor};
                pathGradBrush.SurroundColors = colors;
                pathGradBrush.SetBlendTriangularShape(0.1f, 1.0f);
                g.FillPath(pathGradBrush, GPath);
                pathGradBrush.Dispose();
            }
            GPath.Dispose();

            //DrawLeaderLine
            int x3 = doughnutCenter.X + (int)((doughnutWidth / 2.0 + doughnutWidth * 0.1) * Math.Cos(-(startAngle + endAngle) / 2 / 180.0 * Math.PI));
            // The rim point (x4,y4) sits on the outer edge at the slice's middle angle. The elbow
            // (x3,y3) is 10% further out horizontally and 30% vertically. Both are lifted by 1.5
            // depths to the level of the top face, using whole pixels: a depth of 13.5 gives
            // 3*13/2 = 19.
            int y3 = doughnutCenter.Y + (int)((doughnutHeight / 2.0 + doughnutHeight * 0.3) * Math.Sin(-(startAngle + endAngle) / 2 / 180.0 * Math.PI)) - 3 * (int)doughnutDepth / 2;
            int x4 = doughnutCenter.X + (int)(doughnutWidth / 2.0 * Math.Cos(-(startAngle + endAngle) / 2 / 180.0 * Math.PI));
            int y4 = doughnutCenter.Y + (int)(doughnutHeight / 2.0 * Math.Sin(-(startAngle + endAngle) / 2 / 180.0 * Math.PI)) - 3 * (int)doughnutDepth / 2;
            // A single doughnut has no middle angle, so the label goes at the rightmost rim point
            // and the leader line has zero length.
            if (doughnutCount == 1) {
                x3 = doughnutCenter.X + (int)(doughnutWidth / 2.0);
                y3 = doughnutCenter.Y - 3 * (int)doughnutDepth / 2;
                x4 = doughnutCenter.X + (int)(doughnutWidth / 2.0);
                y4 = doughnutCenter.Y - 3 * (int)doughnutDepth / 2;
            }
                // Far explode moves only the rim end of the leader with the slice; the elbow and
                // label stay put.
                if (doughnutExplode == NetChartSeriesExplode.SeriesExplodeFar)
                    if ((startAngle + endAngle) / 2 < 180) {
                        if ((startAngle + endAngle) / 2 < 90)
                            x4 += (int)Math.Abs(Dx);
                        else
                            x4 -= (int)Math.Abs(Dx);
                            y4 -= (int)Math.Abs(Dy);
                    }
                    else {
                        if ((startAngle + endAngle) / 2 < 270)
                            x4 -= (int)Math.Abs(Dx);
                        else 
                            x4 += (int)Math.Abs(Dx);
                            y4 += (int)Math.Abs(Dy);
                    }
            if (axis.ShowLabels) {
                // Only the height of this measurement is used, to centre the label on the leader.
                SizeF ss = g.MeasureString(Math.Abs(Convert.ToDouble(values[0])).ToString(), axis.AxisFont);
                StringFormat sf = new StringFormat();
                Point pT;
                // Labels on the right half run right and align left; the others run left and align
                // right. The horizontal tick is 5% of the client width and stops 2 px short of the
                // text.
                if ((startAngle + endAngle) / 2 < 90 || (startAngle + endAngle) / 2 > 270) {
                    pT = new Point(x3 + (int)(clientRect.Width * 0.05), y3);
                    g.DrawLine(new Pen(axisColor), new Point(x4, y4), new Point(x3, y3));
                    g.DrawLine(new Pen(axisColor), new Point(x3, y3), new Point(pT.X - 2, pT.Y));
                    sf.Alignment = StringAlignment.Near;
                }
                else {
                    pT = new Point(x3 - (int)(clientRect.Width * 0.05), y3);
                    g.DrawLine(new Pen(axisColor), new Point(x4, y4), new Point(x3, y3));
                    g.DrawLine(new Pen(axisColor), new Point(x3, y3), new Point(pT.X + 2, pT.Y));
                    sf.Alignment = StringAlignment.Far;
                }
                // The percentage is printed as an absolute value in fixed-point format with the
                // culture's default decimal digits, e.g. 25.00% for 30 of 120.
                double percentValue = Convert.ToDouble(values[0]) / totalValue * 100;
                if (doughnutCount > 1)
                    g.DrawString(Math.Abs(percentValue).ToString("F")+"%", axis.AxisFont, new SolidBrush(axisColor), pT.X, pT.Y - ss.Height / 2, sf);
                else {
                    sf.Alignment = StringAlignment.Near;
                    g.DrawString(Math.Abs(percentValue).ToString("F")+"%", axis.AxisFont, new SolidBrush(axisColor), x3 + 3, y3 - ss.Height / 2, sf);
                }
                sf.Dispose();
            }
        }
        /// <summary>
        /// Draws this series' first value as one horizontal band of a 2D pyramid. Bands stack from
        /// the base upward in list order, and each band's area is its share of the triangle.
        /// </summary>
        void Draw2DPyramidSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesExplode pyramidExplode, NetChartShadingMode shadingMode, NetChartColorMode colorMode) {
            if (values.Count > 0) {
                if (Convert.ToDouble(values[0]) == 0) return;
            }
            else return;
            double totalValue = 0;
            int pyramidCount = 0;
            for(int k = 0; k < series.Count; k++) {
                NetChartSeries s = (NetChartSeries)series[k];
                if (s.SeriesType == NetChartSeriesType.SeriesTypePyramid) {
                    if (s.Values.Count > 0)
                        totalValue += Math.Abs(Convert.ToDouble(s.Values[0]));
                    pyramidCount++;
                }
            }
            // Far explode leaves a gap of 3% of the client height between bands. Any mode other
            // than None shifts the centre by half the total gap, but only Far adds the gap to the
            // band offset.
            float pyramidExplodeLimit = clientRect.Height * 0.03F;
            if (pyramidExplode == NetChartSeriesExplode.SeriesExplodeNone)
                pyramidExplodeLimit = 0;
            // For a client height of 400 the pyramid is 200 high with a 180 base and area 18000.
            float pyramidHeight = clientRect.Height * 0.5F;
            float pyramidBaseWidth = pyramidHeight * 0.9F;
            // The reference point is the middle of the base, placed so the triangle and its gaps
            // are centred vertically.
            PointF pyramidCenter = new PointF((clientRect.Left + clientRect.Right) / 2, (clientRect.Top + clientRect.Bottom) / 2 + pyramidHeight / 2 + (pyramidCount - 1) * pyramidExplodeLimit / 2);
            float pyramidArea = pyramidBaseWidth * pyramidHeight / 2;
            int pyramidSequenceNo = 0;
            int dy = 0;
            float remainingHeight = pyramidHeight;
            float remainingWidth = pyramidBaseWidth;
            float remainingArea = pyramidArea;
            // Earlier pyramid series are stacked to find where this band begins. A series with no
            // values still advances the sequence number but adds no band.
            for (int k = 0; k < series.Count; k++) {
                NetChartSeries s = (NetChartSeries)series[k];
                if (this != s) {
                    if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid) {
                        pyramidSequenceNo++;
                        if (s.Values.Count > 0) {
                            float seriesArea = Math.Abs((float)Convert.ToDouble(s.Values[0])) / (float)totalValue * pyramidArea;
                            float areaAbove = remainingArea - seriesArea;
                            // What is left above is a similar triangle. From area = w*h/2 and h =
                            // w*H/W, the width is w = sqrt(2*area*W/H). For W 180, H 200, a first
                            // band of half the area leaves 9000: w = sqrt(16200) ≈ 127, h = 141,
                            // band height 59. Sizes are truncated to whole pixels, so each later
                            // band inherits the rounding.
                            int widthAbove = (int)Math.Sqrt(2 * areaAbove * remainingWidth / remainingHeight);
                            int heightAbove = (int)((double)widthAbove / remainingWidth * remainingHeight);
                            int seriesHeight = (int)(remainingHeight - heightAbove);
                            remainingHeight = heightAbove;
                            remainingWidth = widthAbove;
                            remainingArea = areaAbove;
                            dy += seriesHeight;
                            if (pyramidExplode == NetChartSeriesExplode.SeriesExplodeFar)
                                dy += (int)pyramidExplodeLimit;
                        }
                    }
                }
                else {
                    break;
                }
            }
            // The same split applied to this series gives the width at the top of its band.
            double sliceArea = Math.Abs(Convert.ToDouble(values[0])) / totalValue * pyramidArea;
            int sliceAreaAbove = (int)(remainingArea - sliceArea);
            int sliceTopWidth = (int)Math.Sqrt(2*sliceAreaAbove*remainingWidth/remainingHeight);
            int sliceHeightAbove = (int)((double)sliceTopWidth / remainingWidth * remainingHeight);
            int sliceHeight = (int)(remainingHeight - sliceHeightAbove);
            Color color = seriesColor;
            Color darkerColor = Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B));
            Color axisColor = axis.AxisColor;
            if (colorMode == NetChartColorMode.ColorModeRGB) {
                color = seriesColor;
                darkerColor = Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B));
                axisColor = axis.AxisColor;
            }
            else if (colorMode == NetChartColorMode.ColorModeBW) {
                int colorGrey = (color.R + color.G + color.B) / 3;
                color = Color.FromArgb(colorGrey, colorGrey, colorGrey);
                int darkerGrey = (darkerColor.R + darkerColor.G + darkerColor.B) / 3;
                darkerColor = Color.FromArgb(darkerGrey, darkerGrey, darkerGrey);
                int axisGrey = (axisColor.R + axisColor.G + axisColor.B) / 3;
                axisColor = Color.FromArgb(axisGrey, axisGrey, axisGrey);
            }
            else if (colorMode == NetChartColorMode.ColorModeSepia) {
                int delta = 25;
                int colorGrey = (color.R + color.G + color.B) / 3;
                color = Color.FromArgb(Math.Min(colorGrey + 2 * delta, 255), Math.Min(colorGrey + 1 * delta, 255), colorGrey);
                int darkerGrey = (darkerColor.R + darkerColor.G + darkerColor.B) / 3;
                darkerColor = Color.FromArgb(Math.Min(darkerGrey + 2 * delta, 255), Math.Min(darkerGrey + 1 * delta, 255), darkerGrey);
                int axisGrey = (axisColor.R + axisColor.G + axisColor.B) / 3;
                axisColor = Color.FromArgb(Math.Min(axisGrey + 2 * delta, 255), Math.Min(axisGrey + 1 * delta, 255), axisGrey);
            }

            Color alphaColor = Color.FromArgb(192, color);
            Color alphaColor2 = Color.FromArgb(240, darkerColor);
            LinearGradientBrush gradientBrush = null;
            // The last pyramid series in the list ends in the apex as a triangle; all others are
            // trapezoids.
            if (pyramidSequenceNo == pyramidCount - 1) {
                PointF[] slicePoints = { new PointF(pyramidCenter.X - remainingWidth / 2, pyramidCenter.Y - dy),
                                         new PointF(pyramidCenter.X + remainingWidth / 2, pyramidCenter.Y - dy),
                                         new PointF(pyramidCenter.X, pyramidCenter.Y - sliceHeight - dy)};
                GraphicsPath gp = new GraphicsPath();
                gp.AddPolygon(slicePoints);
                g.DrawPath(new Pen(alphaColor2), gp);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor), gp);
                else {
                    RectangleF rRect = new RectangleF(pyramidCenter.X - remainingWidth/2, pyramidCenter.Y - sliceHeight - dy, remainingWidth, sliceHeight);
                    // Angle 0 makes the gradient horizontal, from the darker colour on the left to
                    // the main colour on the right.
                    gradientBrush = new LinearGradientBrush(rRect, alphaColor2, alphaColor, 0F, false);
                    g.FillPath(gradientBrush, gp);
                    gradientBrush.Dispose();
                }
                gp.Dispose();
            }
            else {
                PointF[] slicePoints = { new PointF(pyramidCenter.X - remainingWidth / 2, pyramidCenter.Y - dy),
                                         new PointF(pyramidCenter.X + remainingWidth / 2, pyramidCenter.Y - dy),
                                         new PointF(pyramidCenter.X + sliceTopWidth / 2, pyramidCenter.Y - sliceHeight - dy),
                                         new PointF(pyramidCenter.X - sliceTopWidth / 2, pyramidCenter.Y - sliceHeight - dy)};
                GraphicsPath gp = new GraphicsPath();
                gp.AddPolygon(slicePoints);
                g.DrawPath(new Pen(alphaColor2), gp);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor), gp);
                else {
                    // The gradient rectangle is kept at least 1 px high, because
                    // LinearGradientBrush does not accept an empty rectangle.
                    RectangleF rRect = new RectangleF(pyramidCenter.X - remainingWidth/2, pyramidCenter.Y - sliceHeight - dy, remainingWidth, Math.Max(sliceHeight, 1));
                    gradientBrush = new LinearGradientBrush(rRect, alphaColor2, alphaColor, 0F, false);
                    g.FillPath(gradientBrush, gp);
                    gradientBrush.Dispose();
                }
                gp.Dispose();
            }
            if (axis.ShowLabels) {
                // Labels alternate sides by sequence number: even to the left, odd to the right.
                // The leader ends 20 px beyond the band's bottom edge, at the band's mid height.
                if (pyramidSequenceNo%2 == 0)
                g.DrawLine(new Pen(axisColor), new PointF(pyramidCenter.X - remainingWidth/2 - 20, pyramidCenter.Y - sliceHeight/2 - dy), new PointF(pyramidCenter.X, pyramidCenter.Y - sliceHeight/2 - dy));
                else g.DrawLine(new Pen(axisColor), new PointF(pyramidCenter.X + remainingWidth/2 + 20, pyramidCenter.Y - sliceHeight/2 - dy), new PointF(pyramidCenter.X, pyramidCenter.Y - sliceHeight/2 - dy));
                StringFormat sf = new StringFormat();
                if (pyramidSequenceNo%2 == 0)
                sf.Alignment = StringAlignment.Far;
                else sf.Alignment = StringAlignment.Near;
                SizeF ss = g.MeasureString(Math.Abs(Convert.ToDouble(values[0])).ToString(), axis.AxisFont);
                // The percentage is the band's share of the total of absolute first values.
                double percentValue = Math.Abs(Convert.ToDouble(values[0])) / totalValue * 100;
                if (pyramidSequenceNo%2 == 0)
                g.DrawString(Math.Abs(percentValue).ToString("F")+"%", axis.AxisFont, new SolidBrush(axisColor), pyramidCenter.X - remainingWidth/2 - 20, pyramidCenter.Y - sliceHeight/2 - dy - ss.Height/2, sf);
                else 
                g.DrawString(Math.Abs(percentValue).ToString("F")+"%", axis.AxisFont, new SolidBrush(axisColor), pyramidCenter.X + remainingWidth/2 + 20, pyramidCenter.Y - sliceHeight/2 - dy - ss.Height/2, sf);
                sf.Dispose();
            }
        }
    }
}
