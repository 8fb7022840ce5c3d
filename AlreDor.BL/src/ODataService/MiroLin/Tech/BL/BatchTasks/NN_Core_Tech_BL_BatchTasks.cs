namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.BatchTasks
{
    
    /// <summary>
    /// There are no comments for JobRunState in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("JobRunState")]
    public enum JobRunState : byte
    {
        
        /// <summary>
        /// There are no comments for None in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("None")]
        None = 0,
        
        /// <summary>
        /// There are no comments for Success in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Success")]
        Success = 1,
        
        /// <summary>
        /// There are no comments for Error in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Error")]
        Error = 2,
    }
    
    /// <summary>
    /// There are no comments for JobState in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("JobState")]
    public enum JobState : byte
    {
        
        /// <summary>
        /// There are no comments for New in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("New")]
        New = 0,
        
        /// <summary>
        /// There are no comments for Running in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Running")]
        Running = 1,
        
        /// <summary>
        /// There are no comments for WaitingForRun in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("WaitingForRun")]
        WaitingForRun = 2,
        
        /// <summary>
        /// There are no comments for Done in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("Done")]
        Done = 3,
    }
}
