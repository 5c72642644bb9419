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


}
