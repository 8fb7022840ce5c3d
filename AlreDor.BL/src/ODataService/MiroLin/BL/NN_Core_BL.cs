namespace AlreDor.BL.ODataService.MiroLin.BL
{
    
    /// <summary>
    /// There are no comments for AggregateFunction in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("AggregateFunction")]
    public enum AggregateFunction : short
    {
        
        /// <summary>
        /// There are no comments for None in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("None")]
        None = 0,
        
        /// <summary>
        /// There are no comments for Average in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Average")]
        Average = 1,
        
        /// <summary>
        /// There are no comments for Count in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Count")]
        Count = 2,
        
        /// <summary>
        /// There are no comments for CountDistinct in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("CountDistinct")]
        CountDistinct = 4,
        
        /// <summary>
        /// There are no comments for Max in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Max")]
        Max = 8,
        
        /// <summary>
        /// There are no comments for Min in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Min")]
        Min = 16,
        
        /// <summary>
        /// There are no comments for Sum in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Sum")]
        Sum = 32,
        
        /// <summary>
        /// There are no comments for Percentage in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Percentage")]
        Percentage = 64,
        
        /// <summary>
        /// There are no comments for RowPercentage in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("RowPercentage")]
        RowPercentage = 128,
        
        /// <summary>
        /// There are no comments for ColumnPercentage in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("ColumnPercentage")]
        ColumnPercentage = 256,
    }
    
    /// <summary>
    /// There are no comments for FilterOperator in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("FilterOperator")]
    public enum FilterOperator : byte
    {
        
        /// <summary>
        /// There are no comments for Equal in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Equal")]
        Equal = 0,
        
        /// <summary>
        /// There are no comments for LessThan in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("LessThan")]
        LessThan = 2,
        
        /// <summary>
        /// There are no comments for LessThanOrEqual in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("LessThanOrEqual")]
        LessThanOrEqual = 3,
        
        /// <summary>
        /// There are no comments for GreaterThan in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GreaterThan")]
        GreaterThan = 4,
        
        /// <summary>
        /// There are no comments for GreaterThanOrEqual in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("GreaterThanOrEqual")]
        GreaterThanOrEqual = 5,
        
        /// <summary>
        /// There are no comments for Contains in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Contains")]
        Contains = 6,
        
        /// <summary>
        /// There are no comments for Like in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Like")]
        Like = 7,
        
        /// <summary>
        /// There are no comments for In in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("In")]
        In = 8,
        
        /// <summary>
        /// There are no comments for Null in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Null")]
        Null = 9,
        
        /// <summary>
        /// There are no comments for Exists in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Exists")]
        Exists = 11,
        
        /// <summary>
        /// There are no comments for Fake in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Fake")]
        Fake = 12,
    }
}
