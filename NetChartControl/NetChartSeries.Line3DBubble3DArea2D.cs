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
		private void Draw3DLineSeries(Graphics g,Rectangle clientRect,NetChartAxis axis,ArrayList series,int segmentNumber,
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

			int			segmentCount=Math.Min(axis.NumSegments,values.Count);

			double		angle=30;

			int			regionDistance=(int)(clientRect.Height*0.1);
			int			offsetY=(int)(regionDistance*Math.Tan(angle/180*Math.PI));
			int			pixelDistanceY=regionDistance/allCount;
			int			pixelOffsetY=offsetY/allCount;

			int			width=(axis.XPoint.X-axis.OrgPoint.X-5-regionDistance)/axis.NumSegments;
			int			offsetX=(axis.XPoint.X-axis.OrgPoint.X-5-regionDistance-width*axis.NumSegments)/2;
			int			bubbleSize=(int)(width*0.2);
			if(bubbleSize<4) bubbleSize=4;

			Point		cPoint=new Point();
			Point		tPoint=new Point();

			int			movedPixelDistanceX=countBubble*(regionDistance/allCount);
			int			movedPixelDistanceY=countBubble*(offsetY/allCount);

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

			for(int i=0;i<axis.NumSegments;i++) {
				if(values.Count>i) {
					if(segmentNumber==i) {

						double	vValue=Convert.ToDouble(values[i]);
						double	aValue=Math.Max(axis.MaxValue,Math.Abs(axis.MinValue));
						int		pixelHeight;

						if(axis.MinValue>=0) pixelHeight=(int)(vValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
						else pixelHeight=(int)(Math.Abs(vValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));

						Rectangle	nPoint;

						if(vValue>=0) nPoint=new Rectangle(
							axis.OrgPoint.X+i*width+offsetX+width/2,
							axis.OrgPoint.Y-pixelHeight-1,
							bubbleSize,bubbleSize);
						else nPoint=new Rectangle(
							axis.OrgPoint.X+i*width+offsetX+width/2,
							axis.OrgPoint.Y+pixelHeight,
							bubbleSize,bubbleSize);
						
						if(nPoint.Width>0 && nPoint.Height>0) {
							Pen borderPen=new Pen(Color.FromArgb(164,Color.DarkGray));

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

							if(i==0) {
								if(values.Count>i+1) {
									double	fValue=Convert.ToDouble(values[i+1]);
									int		pixelHeight2;

									if(axis.MinValue>=0) pixelHeight2=(int)(fValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
									else pixelHeight2=(int)(Math.Abs(fValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));

									Rectangle	nPoint2;

									if(fValue>=0) nPoint2=new Rectangle(
												axis.OrgPoint.X+(i+1)*width+offsetX+width/2,
												axis.OrgPoint.Y-pixelHeight2-1,
												bubbleSize,bubbleSize);
									else nPoint2=new Rectangle(
												axis.OrgPoint.X+(i+1)*width+offsetX+width/2,
												axis.OrgPoint.Y+pixelHeight2,
												bubbleSize,bubbleSize);

									cPoint=new Point(nPoint.X,nPoint.Y);
									tPoint=new Point(nPoint2.X,nPoint2.Y);

									if((tPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y) ||
										(tPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {
										// cross smoothing
										double			slope=(double)(tPoint.Y-cPoint.Y)/(double)(tPoint.X-cPoint.X);
										int				step=cPoint.Y-(int)(slope*cPoint.X);
										int				nextX=(int)((axis.OrgPoint.Y-step)/slope);
										Point			nextPoint=new Point(nextX,axis.OrgPoint.Y);

										GraphicsPath	nPath=new GraphicsPath();

										nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
											nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY);
										nPath.AddLine(nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY,
											nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY);
										nPath.AddLine(nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY,
											cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
										nPath.AddLine(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
											cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);

										g.DrawPath(borderPen,nPath);

										LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY),
											new Point(nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
										lGradientBrush.SetSigmaBellShape(0.5f,1);

										if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
										else g.FillPath(new SolidBrush(topColor),nPath);

										lGradientBrush.Dispose();
										nPath.Dispose();
									}
									else {

										GraphicsPath	nPath=new GraphicsPath();

										nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
												tPoint.X+movedPixelDistanceX,tPoint.Y-movedPixelDistanceY);
										nPath.AddLine(tPoint.X+movedPixelDistanceX,tPoint.Y-movedPixelDistanceY,
												tPoint.X+pixelDistanceY+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY);
										nPath.AddLine(tPoint.X+pixelDistanceY+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY,
											cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
										nPath.AddLine(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
											cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);

										g.DrawPath(borderPen,nPath);

										LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY),
													new Point(tPoint.X+pixelDistanceY+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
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
								double	sValue=Convert.ToDouble(values[i+1]);
								double	fValue=Convert.ToDouble(values[i-1]);
								int		pixelHeight2,pixelHeight3;

								if(axis.MinValue>=0) {
									pixelHeight2=(int)(sValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
									pixelHeight3=(int)(fValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
								}
								else {
									pixelHeight2=(int)(Math.Abs(sValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
									pixelHeight3=(int)(Math.Abs(fValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
								}

								Rectangle	nPoint2;

								if(sValue>=0) nPoint2=new Rectangle(
												axis.OrgPoint.X+(i+1)*width+offsetX+width/2,
												axis.OrgPoint.Y-pixelHeight2-1,
												bubbleSize,bubbleSize);
								else nPoint2=new Rectangle(
												axis.OrgPoint.X+(i+1)*width+offsetX+width/2,
												axis.OrgPoint.Y+pixelHeight2,
												bubbleSize,bubbleSize);

								Rectangle	nPoint3;

								if(fValue>=0) nPoint3=new Rectangle(
													axis.OrgPoint.X+(i-1)*width+offsetX+width/2,
													axis.OrgPoint.Y-pixelHeight3-1,
													bubbleSize,bubbleSize);
								else nPoint3=new Rectangle(
													axis.OrgPoint.X+(i-1)*width+offsetX+width/2,
													axis.OrgPoint.Y+pixelHeight3,
													bubbleSize,bubbleSize);

								cPoint=new Point(nPoint.X,nPoint.Y);

								Point		fPoint=new Point(nPoint2.X,nPoint2.Y);
								Point		sPoint=new Point(nPoint3.X,nPoint3.Y);

								if((fPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y) ||
									(fPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {
									// cross smoothing
									double			slope=(double)(fPoint.Y-cPoint.Y)/(double)(fPoint.X-cPoint.X);
									int				step=cPoint.Y-(int)(slope*cPoint.X);
									int				nextX=(int)((axis.OrgPoint.Y-step)/slope);
									Point			nextPoint=new Point(nextX,axis.OrgPoint.Y);

									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY);
									nPath.AddLine(nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY,
										nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY,
										cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY),
										new Point(nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();
								}
								else {

									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										fPoint.X+movedPixelDistanceX,fPoint.Y-movedPixelDistanceY);
									nPath.AddLine(fPoint.X+movedPixelDistanceX,fPoint.Y-movedPixelDistanceY,
										fPoint.X+pixelDistanceY+movedPixelDistanceX,fPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(fPoint.X+pixelDistanceY+movedPixelDistanceX,fPoint.Y-pixelOffsetY-movedPixelDistanceY,
										cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(fPoint.X+movedPixelDistanceX,fPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();

								}

								if((sPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y) ||
									(sPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {
									// cross smoothing
									double			slope=(double)(sPoint.Y-cPoint.Y)/(double)(sPoint.X-cPoint.X);
									int				step=cPoint.Y-(int)(slope*cPoint.X);
									int				nextX=(int)((axis.OrgPoint.Y-step)/slope);
									Point			nextPoint=new Point(nextX,axis.OrgPoint.Y);

									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY,
										nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();
								}
								else {
									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(sPoint.X+movedPixelDistanceX,sPoint.Y-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										sPoint.X+pixelDistanceY+movedPixelDistanceX,sPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(sPoint.X+pixelDistanceY+movedPixelDistanceX,sPoint.Y-pixelOffsetY-movedPixelDistanceY,
										sPoint.X+movedPixelDistanceX,sPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(sPoint.X+movedPixelDistanceX,sPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();
								}
							}
							else if(i==segmentCount-1) {
								// end
								double	fValue=Convert.ToDouble(values[i-1]);
								int		pixelHeight2;

								if(axis.MinValue>=0) pixelHeight2=(int)(fValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
								else pixelHeight2=(int)(Math.Abs(fValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));

								Rectangle	nPoint2;

								if(fValue>=0) nPoint2=new Rectangle(
									axis.OrgPoint.X+(i-1)*width+offsetX+width/2,
									axis.OrgPoint.Y-pixelHeight2-1,
									bubbleSize,bubbleSize);
								else nPoint2=new Rectangle(
									axis.OrgPoint.X+(i-1)*width+offsetX+width/2,
									axis.OrgPoint.Y+pixelHeight2,
									bubbleSize,bubbleSize);				
							
								cPoint=new Point(nPoint.X,nPoint.Y);

								tPoint=new Point(nPoint2.X,nPoint2.Y);

								if((tPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y) ||
									(tPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {
									// cross smoothing
									double			slope=(double)(tPoint.Y-cPoint.Y)/(double)(tPoint.X-cPoint.X);
									int				step=cPoint.Y-(int)(slope*cPoint.X);
									int				nextX=(int)((axis.OrgPoint.Y-step)/slope);
									Point			nextPoint=new Point(nextX,axis.OrgPoint.Y);

									GraphicsPath	nPath=new GraphicsPath();

									nPath.AddLine(nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY,
										cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+movedPixelDistanceX,cPoint.Y-movedPixelDistanceY,
										cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(nextPoint.X+pixelDistanceY+movedPixelDistanceX,nextPoint.Y-pixelOffsetY-movedPixelDistanceY,
										nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(nextPoint.X+movedPixelDistanceX,nextPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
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
										cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY,
										tPoint.X+pixelDistanceY+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY);
									nPath.AddLine(tPoint.X+pixelDistanceY+movedPixelDistanceX,tPoint.Y-pixelOffsetY-movedPixelDistanceY,
										tPoint.X+movedPixelDistanceX,tPoint.Y-movedPixelDistanceY);

									g.DrawPath(borderPen,nPath);

									LinearGradientBrush	lGradientBrush=new LinearGradientBrush(new Point(tPoint.X+movedPixelDistanceX,tPoint.Y-movedPixelDistanceY),
										new Point(cPoint.X+pixelDistanceY+movedPixelDistanceX,cPoint.Y-pixelOffsetY-movedPixelDistanceY),bottomColor,topColor);
									lGradientBrush.SetSigmaBellShape(0.5f,1);

									if(shadingMode==NetChartShadingMode.ShadingMode1) g.FillPath(lGradientBrush,nPath);
									else g.FillPath(new SolidBrush(topColor),nPath);

									lGradientBrush.Dispose();
									nPath.Dispose();
								}
							}
							borderPen.Dispose();
						}
					}
				}
			}
		}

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

			double		angle=30;

			int			regionDistance=(int)(clientRect.Height*0.1);
			int			offsetY=(int)(regionDistance*Math.Tan(angle/180*Math.PI));

			int			width=(axis.XPoint.X-axis.OrgPoint.X-5-regionDistance)/axis.NumSegments;
			int			offsetX=(axis.XPoint.X-axis.OrgPoint.X-5-regionDistance-width*axis.NumSegments)/2;
			int			bubbleSize=(int)(width*0.2);
			if(bubbleSize<4) bubbleSize=4;

			// bubbles hold the front slots, one per bubble series in series order
			int			movedPixelDistanceX=0;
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

			if(segmentNumber<0 || segmentNumber>=Math.Min(axis.NumSegments,values.Count)) return;

			double	vValue=Convert.ToDouble(values[segmentNumber]);
			double	aValue=Math.Max(axis.MaxValue,Math.Abs(axis.MinValue));
			int		pixelHeight;

			if(axis.MinValue>=0) pixelHeight=(int)(vValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));
			else pixelHeight=(int)(Math.Abs(vValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10-offsetY));

			Rectangle	nPoint;

			if(vValue>=0) nPoint=new Rectangle(
				axis.OrgPoint.X+segmentNumber*width+offsetX+width/2+movedPixelDistanceX,
				axis.OrgPoint.Y-pixelHeight-1-movedPixelDistanceY,
				bubbleSize,bubbleSize);
			else nPoint=new Rectangle(
				axis.OrgPoint.X+segmentNumber*width+offsetX+width/2+movedPixelDistanceX,
				axis.OrgPoint.Y+pixelHeight-movedPixelDistanceY,
				bubbleSize,bubbleSize);

			Color	newColor=ModeColor(seriesColor,colorMode);
			Color	newColor2=ModeColor(Color.FromArgb((byte)(0.5*seriesColor.R),(byte)(0.5*seriesColor.G),(byte)(0.5*seriesColor.B)),colorMode);

			Color		topColor=Color.FromArgb(192,newColor);
			Color		bottomColor=Color.FromArgb(240,newColor2);

			GraphicsPath	nPath=new GraphicsPath();
			nPath.AddEllipse(nPoint);

			if(shadingMode==NetChartShadingMode.ShadingMode1) {
				PathGradientBrush		gBrush=new PathGradientBrush(nPath);
				gBrush.CenterColor=topColor;
				gBrush.SurroundColors=new Color[] {bottomColor};
				g.FillPath(gBrush,nPath);
				gBrush.Dispose();
			}
			else g.FillPath(new SolidBrush(topColor),nPath);

			Pen borderPen=new Pen(Color.FromArgb(164,Color.DarkGray));
			g.DrawPath(borderPen,nPath);
			borderPen.Dispose();
			nPath.Dispose();
		}

		private void Draw2DAreaSeries(Graphics g,Rectangle clientRect,NetChartAxis axis,ArrayList series,
			NetChartSeriesJoin seriesJoin,NetChartShadingMode shadingMode,NetChartColorMode colorMode) {
			int			width=(axis.XPoint.X-axis.OrgPoint.X-5)/axis.NumSegments;
			int			offsetX=(axis.XPoint.X-axis.OrgPoint.X-5-width*axis.NumSegments)/2;
			int			bubbleSize=(int)(width*0.2);
			if(bubbleSize<4) bubbleSize=4;

			Point		cPoint=new Point();
			Point		tPoint=new Point();
			ArrayList	pointArray=new ArrayList();
			int			serieCount=0;

			for(int i=0;i<axis.NumSegments;i++) {
				if(values.Count>i) {
					double	vValue=Convert.ToDouble(values[i]);
					double	aValue=Math.Max(axis.MaxValue,Math.Abs(axis.MinValue));
					int		pixelHeight;

					if(axis.MinValue>=0) pixelHeight=(int)(vValue/axis.MaxValue*(axis.OrgPoint.Y-axis.YPoint.Y-10));
					else pixelHeight=(int)(Math.Abs(vValue)/aValue*(axis.OrgPoint.Y-axis.YPoint.Y-10));

					Rectangle	nPoint;

					if(vValue>=0) nPoint=new Rectangle(
											axis.OrgPoint.X+i*width+offsetX+width/2,
											axis.OrgPoint.Y-pixelHeight-1,
											bubbleSize,bubbleSize);
					else nPoint=new Rectangle(
											axis.OrgPoint.X+i*width+offsetX+width/2,
											axis.OrgPoint.Y+pixelHeight,
											bubbleSize,bubbleSize);
						
					if(nPoint.Width>0 && nPoint.Height>0) {
						serieCount++;

						if(serieCount>1) {
							tPoint=new Point(nPoint.X,nPoint.Y);

							if((tPoint.Y<axis.OrgPoint.Y && cPoint.Y>axis.OrgPoint.Y)
								|| (tPoint.Y>axis.OrgPoint.Y && cPoint.Y<axis.OrgPoint.Y)) {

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
								int				step=cPoint.Y-(int)(slope*cPoint.X);
								int				nextX=(int)((axis.OrgPoint.Y-step)/slope);
								Point			nextPoint=new Point(nextX,axis.OrgPoint.Y);

								GraphicsPath	nPath=new GraphicsPath();

								for(int j=0;j<pointArray.Count-1;j++) {
									Point	nPoint1=(Point)pointArray[j];
									Point	nPoint2=(Point)pointArray[j+1];

									nPath.AddLine(nPoint1,nPoint2);
								}

								nPath.AddLine(cPoint.X,cPoint.Y,nextPoint.X,nextPoint.Y);
								nPath.AddLine(cPoint.X,nextPoint.Y,nextPoint.X,nextPoint.Y);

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
								}

								nPath.Dispose();

								pointArray.Clear();
								pointArray.Add(nextPoint);
								pointArray.Add(tPoint);
							}
							else {
								pointArray.Add(cPoint);
								pointArray.Add(tPoint);
							}

							cPoint=tPoint;
						}
						else {
							cPoint=new Point(nPoint.X,nPoint.Y);
							Point		nextPoint=new Point(cPoint.X,axis.OrgPoint.Y);

							pointArray.Add(nextPoint);
							pointArray.Add(cPoint);
						}
					}
				}
			}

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
				Point			fPoint=(Point)pointArray[0];
				Point			lPoint=(Point)pointArray[pointArray.Count-1];

				for(int j=0;j<pointArray.Count-1;j++) {
					Point	nPoint1=(Point)pointArray[j];
					Point	nPoint2=(Point)pointArray[j+1];

					nPath.AddLine(nPoint1,nPoint2);
				}

				nPath.AddLine(lPoint.X,lPoint.Y,lPoint.X,fPoint.Y);
				nPath.AddLine(lPoint.X,axis.OrgPoint.Y,fPoint.X,fPoint.Y);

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

				pointArray.Clear();
			}
		}
	
	}
}
