/*
 * Adds ByKey extension methods that turn a query over RcnBsdReport or RcnBsdReportFileStore into a
 * typed single wrapper for one entity. Each overload formats the key values with the client
 * Serializer, appends the result to the source query's path with GetKeyPath, and binds the new
 * wrapper to the source's Context. No request is sent until the wrapper is executed.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting {
    
    /// <summary>
    /// Class containing extension methods for use with DataServiceQuery(Of T).
    /// </summary>
    public static partial class ExtensionMethods {
        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReport> source, global::System.Collections.Generic.Dictionary<string, object> keys) {
            // The dictionary's keys must match the entity's key names on the service; the long
            // overloads below use the single name Id.
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReport> source, long id) {
            // Convenience overload: an id of 42 becomes the dictionary {"Id": 42}, which is then
            // formatted and appended exactly as in the dictionary overload.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>();
            keys.Add("Id", id);
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportFileStoreSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportFileStore> source, global::System.Collections.Generic.Dictionary<string, object> keys) {
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportFileStoreSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
        
        /// <summary>
        /// There are no comments for Type in the schema.
        /// </summary>
        public static global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportFileStoreSingle ByKey(this global::Microsoft.OData.Client.DataServiceQuery<global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportFileStore> source, long id) {
            // Same steps as the long RcnBsdReport overload, but the result addresses one
            // RcnBsdReportFileStore.
            global::System.Collections.Generic.Dictionary<string, object> keys = new global::System.Collections.Generic.Dictionary<string, object>();
            keys.Add("Id", id);
            return new global::AlreDor.BL.ODataService.BRADEREX.Reconciliation.BL.Reporting.RcnBsdReportFileStoreSingle(source.Context, source.GetKeyPath(global::Microsoft.OData.Client.Serializer.GetKeyString(source.Context, keys)));
        }
    }
}
