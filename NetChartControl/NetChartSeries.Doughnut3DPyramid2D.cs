namespace NetChartControl {
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public partial class NetChartSeries {
        void Draw3DDoughnutSeries(Graphics g, Rectangle clientRect, NetChartAxis axis, ArrayList series, NetChartSeriesExplode doughnutExplode, NetChartShadingMode shadingMode, NetChartColorMode colorMode) {
            if (values.Count > 0) {
                if (Convert.ToDouble(values[0]) == 0) return;
            }
            else return;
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
            float doughnutAngle = 0;
            for (int k = 0; k < series.Count; k++) {
                NetChartSeries s = (NetChartSeries)series[k];
                if (this != s) {
                    if(s.SeriesType == NetChartSeriesType.SeriesTypeDoughnut && s.Values.Count > 0)
                        doughnutAngle += (float)(Math.Abs(Convert.ToDouble(s.Values[0])) / totalValue * 360);
                }
                else {
                    break;
                }
            }
            float doughnutWidth = (float)(clientRect.Width * 0.4);
            if (doughnutCount == series.Count)
                doughnutWidth = (float)(clientRect.Height * 0.50);
            float doughnutHeight = (float)(doughnutWidth * 0.4);
            if (doughnutCount == series.Count)
                doughnutHeight = (float)(doughnutWidth * 0.6);
            float doughtnutDepth = (float)(doughnutHeight * 0.3);
            if (doughnutCount == series.Count)
                doughtnutDepth = (float)(doughnutHeight * 0.15);

            int innerDX = (int)(doughnutWidth * 0.25);
            int innerDY = (int)(doughnutHeight * 0.25);
            float doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0);
            float doughnutY = (float)((clientRect.Top + clientRect.Bottom - doughnutHeight) / 2.0 - doughtnutDepth);
            Point doughnutCenter = new Point((clientRect.Left + clientRect.Right) / 2, (clientRect.Top + clientRect.Bottom) / 2);
            float startAngle = doughnutAngle;
            float sweepAngle = (float)(Math.Abs(Convert.ToDouble(values[0])) / totalValue * 360);
            float endAngle = startAngle + sweepAngle;
            float arcAngle = endAngle - startAngle;

            double x1 = doughnutWidth / 2.0 * Math.Cos(-startAngle / 180.0 * Math.PI);
            double y1 = doughnutHeight / 2.0 * Math.Sin(-startAngle / 180.0 * Math.PI);

            double x2 = doughnutWidth / 2.0 * Math.Cos(-endAngle / 180.0 * Math.PI);
            double y2 = doughnutHeight / 2.0 * Math.Sin(-endAngle / 180.0 * Math.PI);

            float _startAngle = (float)((Math.Atan2(y1, x1) / Math.PI) * 180);
            float _endAngle = (float)((Math.Atan2(y2, x2) / Math.PI) * 180);
            float _arcAngle = _endAngle - _startAngle;
            if (_arcAngle > 0)
                _arcAngle -= 360;

            PointF bmp1 = new PointF();
            PointF bmp2 = new PointF();
            PointF bmp3 = new PointF();
            PointF bmp4 = new PointF();
            double Dx = clientRect.Width * 0.02 * Math.Cos(-(_startAngle + _endAngle) / 2 / 180.0 * Math.PI);
            double Dy = clientRect.Height * 0.02 * Math.Sin(-(_startAngle + _endAngle) / 2 / 180.0 * Math.PI);
            if (doughnutExplode == NetChartSeriesExplode.SeriesExplodeFar)
                if ((startAngle + endAngle) / 2 < 180) {
                    if ((startAngle + endAngle) / 2 < 90)
                        doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0 + Math.Abs(Dx));
                    else 
                        doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0 - Math.Abs(Dx));
                    doughnutY = (float)((clientRect.Top + clientRect.Bottom - doughnutHeight) / 2.0 - Math.Abs(Dy)) - doughtnutDepth;
                }
                else {
                    if ((startAngle + endAngle) / 2 < 270)
                        doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0 - Math.Abs(Dx));
                    else 
                        doughnutX = (float)((clientRect.Left + clientRect.Right - doughnutWidth) / 2.0 + Math.Abs(Dx));
                    doughnutY = (float)((clientRect.Top + clientRect.Bottom - doughnutHeight) / 2.0 + Math.Abs(Dy)) - doughtnutDepth;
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
                int cB = (color.R + color.G + color.B) / 3;
                color = Color.FromArgb(cB, cB, cB);
                int dcR = (darkerColor.R + darkerColor.G + darkerColor.B) / 3;
                darkerColor = Color.FromArgb(dcR, dcR, dcR);
                int axisColorR = (axisColor.R + axisColor.G + axisColor.B) / 3;
                axisColor = Color.FromArgb(axisColorR, axisColorR, axisColorR);
            }
            else if (colorMode == NetChartColorMode.ColorModeSepia) {
                int delta = 25;
                int cR = (color.R + color.G + color.B) / 3;
                color = Color.FromArgb(Math.Min(cR + 2 * delta, 255), Math.Min(cR + 1 * delta, 255), cR);
                int dcR = (darkerColor.R + darkerColor.G + darkerColor.B) / 3;
                darkerColor = Color.FromArgb(Math.Min(dcR + 2 * delta, 255), Math.Min(dcR + 1 * delta, 255), dcR);
                int axisColorR = (axisColor.R + axisColor.G + axisColor.B) / 3;
                axisColor = Color.FromArgb(Math.Min(axisColorR + 2 * delta, 255), Math.Min(axisColorR + 1 * delta, 255), axisColorR);
            }
            Color transparentColor = Color.FromArgb(64, color);
            Color alphaColor = Color.FromArgb(192, darkerColor);
            Color alphaColor2 = Color.FromArgb(128, color);
            GraphicsPath GPath = new GraphicsPath();
            if (doughnutCount > 1) {
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, _startAngle, _arcAngle);
                bmp2 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, _startAngle, _arcAngle);
                bmp1 = GPath.GetLastPoint();

                GraphicsPath reverseGPath = new GraphicsPath();
                reverseGPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, _startAngle, _arcAngle);
                reverseGPath.Reverse();
                bmp4 = reverseGPath.GetLastPoint();
                reverseGPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, _startAngle + _arcAngle, -_arcAngle);
                bmp3 = reverseGPath.GetLastPoint();
                reverseGPath.Dispose();
            }
            else {
                GPath.AddEllipse(doughnutX, doughnutY, doughnutWidth, doughnutHeight);
                bmp2 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddEllipse(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY);
                bmp1 = GPath.GetLastPoint();
            }
            GPath.CloseFigure();
            g.DrawPath(new Pen(alphaColor), GPath);
            if (shadingMode == NetChartShadingMode.ShadingMode0)
                g.FillPath(new SolidBrush(alphaColor2), GPath);
            else
                g.FillPath(new SolidBrush(alphaColor), GPath);
            if (doughnutCount > 1) {
                GPath.Reset();
                GPath.AddLine(bmp1.X, bmp1.Y - doughtnutDepth, bmp2.X, bmp2.Y - doughtnutDepth);
                GPath.AddLine(bmp2.X, bmp2.Y - doughtnutDepth, bmp2.X, bmp2.Y);
                GPath.AddLine(bmp2.X, bmp2.Y, bmp1.X, bmp1.Y);
                GPath.AddLine(bmp1.X, bmp1.Y, bmp1.X, bmp1.Y - doughtnutDepth);
                g.DrawPath(new Pen(alphaColor), GPath);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            if (doughnutCount > 1) {
                GPath.Reset();
                GPath.AddLine(bmp3.X, bmp3.Y - doughtnutDepth, bmp4.X, bmp4.Y - doughtnutDepth);
                GPath.AddLine(bmp4.X, bmp4.Y - doughtnutDepth, bmp4.X, bmp4.Y);
                GPath.AddLine(bmp4.X, bmp4.Y, bmp3.X, bmp3.Y);
                GPath.AddLine(bmp3.X, bmp3.Y, bmp3.X, bmp3.Y - doughtnutDepth);
                g.DrawPath(new Pen(alphaColor), GPath);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            if (doughnutCount > 1)
            if (startAngle < 180 && endAngle > 180 && endAngle <= 360) {
                PointF pbmp1 = new PointF();
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, _startAngle, -(180 + _startAngle));
                pbmp1 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, _startAngle, -(180 + _startAngle));
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, -180, 180 + _arcAngle + _startAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, -180, 180 + _arcAngle + _startAngle);
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                g.DrawLine(new Pen(alphaColor), pbmp1.X, pbmp1.Y, pbmp1.X, pbmp1.Y - doughtnutDepth);
            }
            else
            if (startAngle < 180 && endAngle > 360) {
                PointF pbmp1 = new PointF();
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, _startAngle, -(180 + _startAngle));
                pbmp1 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, _startAngle, -(180 + _startAngle));
                GPath.CloseFigure();
                g.FillPath(new SolidBrush(alphaColor2), GPath);
                g.DrawLine(new Pen(alphaColor), pbmp1.X, pbmp1.Y, pbmp1.X, pbmp1.Y - doughtnutDepth);
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, -180, -180);
                pbmp1 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, -180, -180);
                GPath.CloseFigure();
                g.FillPath(new SolidBrush(alphaColor2), GPath);
                g.DrawLine(new Pen(alphaColor), pbmp1.X, pbmp1.Y, pbmp1.X, pbmp1.Y - doughtnutDepth);
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, 0, 360 + _startAngle + _arcAngle);
                pbmp1 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, 0, 360 + _startAngle + _arcAngle);
                GPath.CloseFigure();
                g.FillPath(new SolidBrush(alphaColor2), GPath);
                g.DrawLine(new Pen(alphaColor), pbmp1.X, pbmp1.Y, pbmp1.X, pbmp1.Y - doughtnutDepth);
            }
            else
            if (startAngle < 360 && endAngle > 360) {
                PointF pbmp1 = new PointF();
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, _startAngle, -_startAngle);
                pbmp1 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, _startAngle, -_startAngle);
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, 0, _arcAngle + _startAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, 0, _arcAngle + _startAngle);
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                g.DrawLine(new Pen(alphaColor), pbmp1.X, pbmp1.Y, pbmp1.X, pbmp1.Y - doughtnutDepth);
            }
            else {
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, _startAngle, _arcAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, _startAngle, _arcAngle);
                GPath.CloseFigure();
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            else {
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, 0, -180);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, 0, -180);
                GPath.CloseFigure();
                g.DrawPath(new Pen(alphaColor), GPath);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                GPath.AddArc(doughnutX, doughnutY, doughnutWidth, doughnutHeight, 0, 180);
                GPath.Reverse();
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, 0, 180);
                GPath.CloseFigure();
                g.DrawPath(new Pen(alphaColor), GPath);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            if (doughnutCount > 1)
            if (startAngle < 180 && endAngle > 180 && endAngle <= 360) {
                PointF pbmp4 = new PointF();
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, _startAngle, -(180 + _startAngle));
                pbmp4 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughtnutDepth +innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, _startAngle, -(180 + _startAngle));
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, -180, 180 + _arcAngle + _startAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughtnutDepth + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, -180, 180 + _arcAngle + _startAngle);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                g.DrawLine(new Pen(alphaColor), pbmp4.X, pbmp4.Y, pbmp4.X, pbmp4.Y - doughtnutDepth);
            }
            else {
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, _startAngle, _arcAngle);
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughtnutDepth + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, _startAngle, _arcAngle);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            else {
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, 0, -180);
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughtnutDepth + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, 0, -180);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
                GPath.Reset();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, 0, 180);
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY - doughtnutDepth + innerDY, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, 0, 180);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor2), GPath);
                else
                    g.FillPath(new SolidBrush(transparentColor), GPath);
            }
            GPath.Reset();
            if (doughnutCount > 1) {
                GPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, _startAngle, _arcAngle);
                bmp2 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddArc(doughnutX + innerDX, doughnutY + innerDY - doughtnutDepth, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, _startAngle, _arcAngle);
                bmp1 = GPath.GetLastPoint();

                GraphicsPath reverseGPath = new GraphicsPath();
                reverseGPath.AddArc(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight, _startAngle, _arcAngle);
                reverseGPath.Reverse();
                bmp4 = reverseGPath.GetLastPoint();
                reverseGPath.AddArc(doughnutX + innerDX, doughnutY + innerDY - doughtnutDepth, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY, _startAngle + _arcAngle, -_arcAngle);
                bmp3 = reverseGPath.GetLastPoint();
                reverseGPath.Dispose();
            }
            else {
                GPath.AddEllipse(doughnutX, doughnutY - doughtnutDepth, doughnutWidth, doughnutHeight);
                bmp2 = GPath.GetLastPoint();
                GPath.Reverse();
                GPath.AddEllipse(doughnutX + innerDX, doughnutY + innerDY - doughtnutDepth, doughnutWidth - 2 * innerDX, doughnutHeight - 2 * innerDY);
                bmp1 = GPath.GetLastPoint();
            }
            g.DrawPath(new Pen(alphaColor), GPath);
            if (shadingMode == NetChartShadingMode.ShadingMode0)
                g.FillPath(new SolidBrush(alphaColor2), GPath);
            else {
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
            int y3 = doughnutCenter.Y + (int)((doughnutHeight / 2.0 + doughnutHeight * 0.3) * Math.Sin(-(startAngle + endAngle) / 2 / 180.0 * Math.PI)) - 3 * (int)doughtnutDepth / 2;
            int x4 = doughnutCenter.X + (int)(doughnutWidth / 2.0 * Math.Cos(-(startAngle + endAngle) / 2 / 180.0 * Math.PI));
            int y4 = doughnutCenter.Y + (int)(doughnutHeight / 2.0 * Math.Sin(-(startAngle + endAngle) / 2 / 180.0 * Math.PI)) - 3 * (int)doughtnutDepth / 2;
            if (doughnutCount == 1) {
                x3 = doughnutCenter.X + (int)(doughnutWidth / 2.0);
                y3 = doughnutCenter.Y - 3 * (int)doughtnutDepth / 2;
                x4 = doughnutCenter.X + (int)(doughnutWidth / 2.0);
                y4 = doughnutCenter.Y - 3 * (int)doughtnutDepth / 2;
            }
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
                SizeF ss = g.MeasureString(Math.Abs(Convert.ToDouble(values[0])).ToString(), axis.AxisFont);
                StringFormat sf = new StringFormat();
                Point pT;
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
            float pyramidExplodeLimit = clientRect.Height * 0.03F;
            if (pyramidExplode == NetChartSeriesExplode.SeriesExplodeNone)
                pyramidExplodeLimit = 0;
            float pyramidHeight = clientRect.Height * 0.5F;
            float pyramidTopWidth = pyramidHeight * 0.9F;
            PointF pyramidCenter = new PointF((float)((clientRect.Left + clientRect.Right) / 2), (clientRect.Top + clientRect.Bottom) / 2 + pyramidHeight / 2 + (pyramidCount - 1) * pyramidExplodeLimit / 2);
            float pyramidArea = pyramidTopWidth * pyramidHeight / 2;
            int pyramidSequrenceNo = 0;
            int dy = 0;
            float h = pyramidHeight;
            float a = pyramidTopWidth;
            float Sn = pyramidArea;
            for (int k = 0; k < series.Count; k++) {
                NetChartSeries s = (NetChartSeries)series[k];
                if (this != s) {
                    if(s.SeriesType == NetChartSeriesType.SeriesTypePyramid) {
                        pyramidSequrenceNo++;
                        if (s.Values.Count > 0) {
                            float Ssn = (float)Math.Abs((float)Convert.ToDouble(s.Values[0])) / (float)totalValue * pyramidArea;
                            float Sn_1 = Sn - Ssn;
                            int l = (int)Math.Sqrt(2 * Sn_1 * a / h);
                            int h_1 = (int)((double)l / (double)a * h);
                            int dh = (int)(h - h_1);
                            h = h_1;
                            a = l;
                            Sn = Sn_1;
                            dy += dh;
                            if (pyramidExplode == NetChartSeriesExplode.SeriesExplodeFar)
                                dy += (int)pyramidExplodeLimit;
                        }
                    }
                }
                else {
                    break;
                }
            }
            double SSn = Math.Abs(Convert.ToDouble(values[0])) / totalValue * pyramidArea;
            int S_n_1 = (int)(Sn - SSn);
            int l_1 = (int)Math.Sqrt(2*S_n_1*a/h);
            int h_1_1 = (int)((double)l_1 / (double)a * h);
            int dh_1 = (int)(h - h_1_1);
            Color color = seriesColor;
            Color darkerColor = Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B));
            Color axisColor = axis.AxisColor;
            if (colorMode == NetChartColorMode.ColorModeRGB) {
                color = seriesColor;
                darkerColor = Color.FromArgb((byte)(0.5 * seriesColor.R), (byte)(0.5 * seriesColor.G), (byte)(0.5 * seriesColor.B));
                axisColor = axis.AxisColor;
            }
            else if (colorMode == NetChartColorMode.ColorModeBW) {
                int cB = (color.R + color.G + color.B) / 3;
                color = Color.FromArgb(cB, cB, cB);
                int dcR = (darkerColor.R + darkerColor.G + darkerColor.B) / 3;
                darkerColor = Color.FromArgb(dcR, dcR, dcR);
                int axisColorR = (axisColor.R + axisColor.G + axisColor.B) / 3;
                axisColor = Color.FromArgb(axisColorR, axisColorR, axisColorR);
            }
            else if (colorMode == NetChartColorMode.ColorModeSepia) {
                int delta = 25;
                int cR = (color.R + color.G + color.B) / 3;
                color = Color.FromArgb(Math.Min(cR + 2 * delta, 255), Math.Min(cR + 1 * delta, 255), cR);
                int dcR = (darkerColor.R + darkerColor.G + darkerColor.B) / 3;
                darkerColor = Color.FromArgb(Math.Min(dcR + 2 * delta, 255), Math.Min(dcR + 1 * delta, 255), dcR);
                int axisColorR = (axisColor.R + axisColor.G + axisColor.B) / 3;
                axisColor = Color.FromArgb(Math.Min(axisColorR + 2 * delta, 255), Math.Min(axisColorR + 1 * delta, 255), axisColorR);
            }

            Color alphaColor = Color.FromArgb(192, color);
            Color alphaColor2 = Color.FromArgb(240, darkerColor);
            LinearGradientBrush gradientBrush = null;
            if (pyramidSequrenceNo == pyramidCount - 1) {
                PointF[] combinedBMP = { new PointF(pyramidCenter.X - a / 2, pyramidCenter.Y - dy),
                                         new PointF(pyramidCenter.X + a / 2, pyramidCenter.Y - dy),
                                         new PointF(pyramidCenter.X, pyramidCenter.Y - dh_1 - dy)};
                GraphicsPath gp = new GraphicsPath();
                gp.AddPolygon(combinedBMP);
                g.DrawPath(new Pen(alphaColor2), gp);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor), gp);
                else {
                    RectangleF rRect = new RectangleF(pyramidCenter.X - a/2, pyramidCenter.Y - dh_1 - dy, a, dh_1);
                    gradientBrush = new LinearGradientBrush(rRect, alphaColor2, alphaColor, 0F, false);
                    g.FillPath(gradientBrush, gp);
                    gradientBrush.Dispose();
                }
                gp.Dispose();
            }
            else {
                PointF[] combinedBMP = { new PointF(pyramidCenter.X - a / 2, pyramidCenter.Y - dy),
                                         new PointF(pyramidCenter.X + a / 2, pyramidCenter.Y - dy),
                                         new PointF(pyramidCenter.X + l_1 / 2, pyramidCenter.Y - dh_1 - dy),
                                         new PointF(pyramidCenter.X - l_1 / 2, pyramidCenter.Y - dh_1 - dy)};
                GraphicsPath gp = new GraphicsPath();
                gp.AddPolygon(combinedBMP);
                g.DrawPath(new Pen(alphaColor2), gp);
                if (shadingMode == NetChartShadingMode.ShadingMode0)
                    g.FillPath(new SolidBrush(alphaColor), gp);
                else {
                    RectangleF rRect = new RectangleF(pyramidCenter.X - a/2, pyramidCenter.Y - dh_1 - dy, a, Math.Max(dh_1, 1));
                    gradientBrush = new LinearGradientBrush(rRect, alphaColor2, alphaColor, 0F, false);
                    g.FillPath(gradientBrush, gp);
                    gradientBrush.Dispose();
                }
                gp.Dispose();
            }
            if (axis.ShowLabels) {
                if (pyramidSequrenceNo%2 == 0)
                g.DrawLine(new Pen(axisColor), new PointF(pyramidCenter.X - a/2 - 20, pyramidCenter.Y - dh_1/2 - dy), new PointF(pyramidCenter.X, pyramidCenter.Y - dh_1/2 - dy));
                else g.DrawLine(new Pen(axisColor), new PointF(pyramidCenter.X + a/2 + 20, pyramidCenter.Y - dh_1/2 - dy), new PointF(pyramidCenter.X, pyramidCenter.Y - dh_1/2 - dy));
                StringFormat sf = new StringFormat();
                if (pyramidSequrenceNo%2 == 0)
                sf.Alignment = StringAlignment.Far;
                else sf.Alignment = StringAlignment.Near;
                SizeF ss = g.MeasureString(Math.Abs(Convert.ToDouble(values[0])).ToString(), axis.AxisFont);
                double percentValue = Math.Abs(Convert.ToDouble(values[0])) / totalValue * 100;
                if (pyramidSequrenceNo%2 == 0)
                g.DrawString(Math.Abs(percentValue).ToString("F")+"%", axis.AxisFont, new SolidBrush(axisColor), pyramidCenter.X - a/2 - 20, pyramidCenter.Y - dh_1/2 - dy - ss.Height/2, sf);
                else 
                g.DrawString(Math.Abs(percentValue).ToString("F")+"%", axis.AxisFont, new SolidBrush(axisColor), pyramidCenter.X + a/2 + 20, pyramidCenter.Y - dh_1/2 - dy - ss.Height/2, sf);
                sf.Dispose();
            }
        }
    }
}
