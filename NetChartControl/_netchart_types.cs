using NetChartControl;

using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace NetChartControl
{
	#region NetChartShadingMode Enumeration

	/// <summary>
	/// Determines how the background panel shades.
	/// </summary>
	public enum NetChartShadingMode
	{
		/// <summary>
		/// ShadingMode0.
		/// </summary>
		ShadingMode0,
	
		/// <summary>
		/// ShadingMode1.
		/// </summary>
		ShadingMode1
	}

    #endregion


    #region NetChartSeriesType Enumeration

	/// <summary>
	/// Determines the type of a series.
	/// </summary>
    public enum NetChartSeriesType
	{
		/// <summary>
		/// SeriesTypeBar.
		/// </summary>
        SeriesTypeBar,
		
		/// <summary>
		/// SeriesTypeCylinder.
		/// </summary>
 		SeriesTypeCylinder,
		
		/// <summary>
		/// SeriesTypeLine.
		/// </summary>
        SeriesTypeLine,
		
		/// <summary>
		/// SeriesTypeArea.
		/// </summary>
        SeriesTypeArea,
		
		/// <summary>
		/// SeriesTypePie.
		/// </summary>
		SeriesTypePie,
		
		/// <summary>
		/// SeriesTypeDoughnut.
		/// </summary>
 		SeriesTypeDoughnut,
		
		/// <summary>
		/// SeriesTypePyramid.
		/// </summary>
		SeriesTypePyramid,
		
		/// <summary>
		/// SeriesTypeCone.
		/// </summary>
		SeriesTypeCone,
		
		/// <summary>
		/// SeriesTypeBubble.
		/// </summary>
		SeriesTypeBubble
    }

    #endregion


	#region NetChartSeriesExplode Enumeration

	/// <summary>
	/// Setting determines whether slices in a pie containing just one series should explode.
	/// </summary>
	public enum NetChartSeriesExplode
	{

		/// <summary>
		/// SeriesExplodeNone.
		/// </summary>
		SeriesExplodeNone,
		
		/// <summary>
		/// SeriesExplodeFar.
		/// </summary>
		SeriesExplodeFar

	}

	#endregion
	  

	#region NetChartSeriesJoin Enumeration
	
	/// <summary>
	/// General setting determining whether multi-series chart data should be
	/// displayed using a legend, or grouped together according to similarities in
	/// X- or Y-Axis values.
	/// </summary>
	public enum NetChartSeriesJoin
	{
		
		/// <summary>
		/// SeriesJoinSingle.
		/// </summary>
		SeriesJoinSingle,
		
		/// <summary>
		/// SeriesJoinGroup.
		/// </summary>
		SeriesJoinGroup

	};

    #endregion


	#region NetChartColorMode Enumeration

	/// <summary>
	/// Determines the colors the chart is drawn in.
	/// </summary>
	public enum NetChartColorMode
	{
		/// <summary>
		/// ColorModeRGB.
		/// </summary>
		ColorModeRGB,

		/// <summary>
		/// ColorModeBW.
		/// </summary>
		ColorModeBW,

		/// <summary>
		/// ColorModeSepia.
		/// </summary>
		ColorModeSepia
	}

	#endregion


	#region NetChartAxisType Enumeration

	/// <summary>
	/// Determines the segments and labels of the horizontal axis.
	/// </summary>
	public enum NetChartAxisType
	{
		/// <summary>
		/// AxisTypeWeekdays.
		/// </summary>
		AxisTypeWeekdays,

		/// <summary>
		/// AxisTypeWorkdays.
		/// </summary>
		AxisTypeWorkdays,

		/// <summary>
		/// AxisTypeMonths.
		/// </summary>
		AxisTypeMonths,

		/// <summary>
		/// AxisType12Hours.
		/// </summary>
		AxisType12Hours,

		/// <summary>
		/// AxisType24Hours.
		/// </summary>
		AxisType24Hours,

		/// <summary>
		/// AxisTypeCustom.
		/// </summary>
		AxisTypeCustom
	}

	#endregion


	#region NetChartGraphicsMode Enumeration

	/// <summary>
	/// Determines whether the chart is drawn in 2D or 3D.
	/// </summary>
	public enum NetChartGraphicsMode
	{
		/// <summary>
		/// GraphicsMode2D.
		/// </summary>
		GraphicsMode2D,

		/// <summary>
		/// GraphicsMode3D.
		/// </summary>
		GraphicsMode3D
	}

	#endregion


	#region NetChartBackgroundMode Enumeration

	/// <summary>
	/// Determines how the background of the chart is drawn.
	/// </summary>
	public enum NetChartBackgroundMode
	{
		/// <summary>
		/// BackgroundModeDefault.
		/// </summary>
		BackgroundModeDefault,

		/// <summary>
		/// BackgroundModeGradient.
		/// </summary>
		BackgroundModeGradient,

		/// <summary>
		/// BackgroundModeImage.
		/// </summary>
		BackgroundModeImage
	}

	#endregion


}
