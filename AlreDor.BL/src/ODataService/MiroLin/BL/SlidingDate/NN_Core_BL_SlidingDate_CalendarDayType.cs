namespace AlreDor.BL.ODataService.MiroLin.BL.SlidingDate
{
    
    /// <summary>
    /// There are no comments for CalculatedDateDay in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CalculatedDateDay")]
    public enum CalculatedDateDay : byte
    {
        
        /// <summary>
        /// There are no comments for CalendarDay in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("CalendarDay")]
        CalendarDay = 0,
        
        /// <summary>
        /// There are no comments for Sunday in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Sunday")]
        Sunday = 1,
        
        /// <summary>
        /// There are no comments for Monday in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Monday")]
        Monday = 2,
        
        /// <summary>
        /// There are no comments for Tuesday in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Tuesday")]
        Tuesday = 3,
        
        /// <summary>
        /// There are no comments for Wednesday in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Wednesday")]
        Wednesday = 4,
        
        /// <summary>
        /// There are no comments for Thursday in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Thursday")]
        Thursday = 5,
        
        /// <summary>
        /// There are no comments for Friday in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Friday")]
        Friday = 6,
        
        /// <summary>
        /// There are no comments for Saturday in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Saturday")]
        Saturday = 7,
    }
    
    /// <summary>
    /// There are no comments for CalendarDayType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("CalendarDayType")]
    public enum CalendarDayType : byte
    {
        
        /// <summary>
        /// There are no comments for WorkingDay in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("WorkingDay")]
        WorkingDay = 0,
        
        /// <summary>
        /// There are no comments for BusinessDay in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("BusinessDay")]
        BusinessDay = 1,
        
        /// <summary>
        /// There are no comments for Holiday in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Holiday")]
        Holiday = 2,
    }
}
