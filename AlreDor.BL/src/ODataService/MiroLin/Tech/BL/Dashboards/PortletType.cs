namespace AlreDor.BL.ODataService.MiroLin.Tech.BL.Dashboards
{
    
    /// <summary>
    /// There are no comments for PortletType in the schema.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("PortletType")]
    public enum PortletType
    {
        
        /// <summary>
        /// There are no comments for PortletTypeGrid in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PortletTypeGrid")]
        PortletTypeGrid = 1,
        
        /// <summary>
        /// There are no comments for PortletTypeListOfLinks in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PortletTypeListOfLinks")]
        PortletTypeListOfLinks = 2,
        
        /// <summary>
        /// There are no comments for PortletTypeChart in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PortletTypeChart")]
        PortletTypeChart = 3,
        
        /// <summary>
        /// There are no comments for PortletTypeInfo in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PortletTypeInfo")]
        PortletTypeInfo = 4,
        
        /// <summary>
        /// There are no comments for PortletTypeWidgets in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PortletTypeWidgets")]
        PortletTypeWidgets = 5,
        
        /// <summary>
        /// There are no comments for PortletNotDefined in the schema.
        /// </summary>
        [global::Microsoft.OData.Client.OriginalNameAttribute("PortletNotDefined")]
        PortletNotDefined = 255,
    }
}
