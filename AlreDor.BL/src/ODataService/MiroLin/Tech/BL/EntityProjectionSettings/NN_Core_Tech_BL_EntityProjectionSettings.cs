namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.EntityProjectionSettings
{
    
    /// <summary>
    /// There are no comments for CashBalanceChartType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CashBalanceChartType")]
    public enum CashBalanceChartType : byte
    {
        
        /// <summary>
        /// There are no comments for Line in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Line")]
        Line = 0,
        
        /// <summary>
        /// There are no comments for SmoothLine in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SmoothLine")]
        SmoothLine = 1,
        
        /// <summary>
        /// There are no comments for Column in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Column")]
        Column = 2,
    }
    
    /// <summary>
    /// There are no comments for ChartDisplayType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ChartDisplayType")]
    public enum ChartDisplayType : byte
    {
        
        /// <summary>
        /// There are no comments for Hide in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Hide")]
        Hide = 0,
        
        /// <summary>
        /// There are no comments for Show in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Show")]
        Show = 1,
        
        /// <summary>
        /// There are no comments for All in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("All")]
        All = 2,
    }
    
    /// <summary>
    /// There are no comments for ChartLineType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ChartLineType")]
    public enum ChartLineType : byte
    {
        
        /// <summary>
        /// There are no comments for Normal in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Normal")]
        Normal = 0,
        
        /// <summary>
        /// There are no comments for Step in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Step")]
        Step = 1,
        
        /// <summary>
        /// There are no comments for Smooth in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Smooth")]
        Smooth = 2,
    }
    
    /// <summary>
    /// There are no comments for ChartType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ChartType")]
    public enum ChartType : byte
    {
        
        /// <summary>
        /// There are no comments for Default in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Default")]
        Default = 0,
        
        /// <summary>
        /// There are no comments for Scatter in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Scatter")]
        Scatter = 1,
        
        /// <summary>
        /// There are no comments for Pie in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Pie")]
        Pie = 2,
        
        /// <summary>
        /// There are no comments for Donut in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Donut")]
        Donut = 3,
        
        /// <summary>
        /// There are no comments for Polar in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Polar")]
        Polar = 4,
        
        /// <summary>
        /// There are no comments for Radar in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Radar")]
        Radar = 5,
    }
    
    /// <summary>
    /// There are no comments for DefaultViewType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DefaultViewType")]
    public enum DefaultViewType : byte
    {
        
        /// <summary>
        /// There are no comments for NotSet in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("NotSet")]
        NotSet = 0,
        
        /// <summary>
        /// There are no comments for Public in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Public")]
        Public = 1,
        
        /// <summary>
        /// There are no comments for Group in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Group")]
        Group = 2,
        
        /// <summary>
        /// There are no comments for Private in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Private")]
        Private = 3,
        
        /// <summary>
        /// There are no comments for Specified in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Specified")]
        Specified = 4,
    }
    
    /// <summary>
    /// There are no comments for DetailMode in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("DetailMode")]
    public enum DetailMode
    {
        
        /// <summary>
        /// There are no comments for Tabbed in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Tabbed")]
        Tabbed = 0,
        
        /// <summary>
        /// There are no comments for OneAfterAnother in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("OneAfterAnother")]
        OneAfterAnother = 1,
        
        /// <summary>
        /// There are no comments for Advanced in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Advanced")]
        Advanced = 2,
    }
    
    /// <summary>
    /// There are no comments for GridControlType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("GridControlType")]
    public enum GridControlType : byte
    {
        
        /// <summary>
        /// There are no comments for Grid in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Grid")]
        Grid = 0,
        
        /// <summary>
        /// There are no comments for PivotGrid in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PivotGrid")]
        PivotGrid = 1,
    }
    
    /// <summary>
    /// There are no comments for SeriaType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("SeriaType")]
    public enum SeriaType : byte
    {
        
        /// <summary>
        /// There are no comments for Line in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Line")]
        Line = 0,
        
        /// <summary>
        /// There are no comments for Column in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Column")]
        Column = 1,
        
        /// <summary>
        /// There are no comments for Bar in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Bar")]
        Bar = 2,
        
        /// <summary>
        /// There are no comments for Scatter in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Scatter")]
        Scatter = 3,
        
        /// <summary>
        /// There are no comments for Area in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Area")]
        Area = 4,
        
        /// <summary>
        /// There are no comments for Donut in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Donut")]
        Donut = 5,
        
        /// <summary>
        /// There are no comments for Funnel in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Funnel")]
        Funnel = 6,
        
        /// <summary>
        /// There are no comments for Pie in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Pie")]
        Pie = 7,
        
        /// <summary>
        /// There are no comments for RadarLine in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("RadarLine")]
        RadarLine = 8,
        
        /// <summary>
        /// There are no comments for RadarArea in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("RadarArea")]
        RadarArea = 9,
        
        /// <summary>
        /// There are no comments for RadarColumn in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("RadarColumn")]
        RadarColumn = 10,
        
        /// <summary>
        /// There are no comments for Waterfall in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Waterfall")]
        Waterfall = 11,
        
        /// <summary>
        /// There are no comments for WaterfallHorizontal in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("WaterfallHorizontal")]
        WaterfallHorizontal = 12,
        
        /// <summary>
        /// There are no comments for PolarLine in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PolarLine")]
        PolarLine = 13,
        
        /// <summary>
        /// There are no comments for PolarArea in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PolarArea")]
        PolarArea = 14,
        
        /// <summary>
        /// There are no comments for PolarScatter in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PolarScatter")]
        PolarScatter = 15,
        
        /// <summary>
        /// There are no comments for ScatterLine in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ScatterLine")]
        ScatterLine = 16,
    }
    
    /// <summary>
    /// There are no comments for ViewColumnModifier in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("ViewColumnModifier")]
    [global::System.Flags()]
    public enum ViewColumnModifier : byte
    {
        
        /// <summary>
        /// There are no comments for None in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("None")]
        None = 0,
        
        /// <summary>
        /// There are no comments for IsHidden in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsHidden")]
        IsHidden = 1,
        
        /// <summary>
        /// There are no comments for IsNotApplied in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsNotApplied")]
        IsNotApplied = 2,
        
        /// <summary>
        /// There are no comments for IsRow in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsRow")]
        IsRow = 4,
        
        /// <summary>
        /// There are no comments for IsDecimalReversed in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("IsDecimalReversed")]
        IsDecimalReversed = 8,
        
        /// <summary>
        /// There are no comments for SplitAmountFormattedColumn in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("SplitAmountFormattedColumn")]
        SplitAmountFormattedColumn = 16,
    }
}
