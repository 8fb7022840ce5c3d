/*
 * Exposes the RecVerifyBalances report through the ICachedReport contract so a caching report
 * source can build it. Its settings are constant getters, CreateReport returns a fresh report on
 * each call and no custom cache key is supplied.
 */
namespace Reconciliation.Reporting.Crystal {
    using System;
    using System.ComponentModel;
    using CrystalDecisions.Shared;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.CrystalReports.Engine;
    using System.Drawing.Design;
    using System.Drawing;
    
    
    [ToolboxBitmapAttribute(typeof(ExportOptions), "report.bmp")]
    public class CachedRecVerifyBalances : Component, ICachedReport {
        
        public CachedRecVerifyBalances() {
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable {
            get {
                // Fixed at true, and values assigned through the setter are dropped.
                return true;
            }
            set {
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo {
            get {
                // Always false, and the setter has no effect on it.
                return false;
            }
            set {
            }
        }
        
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut {
            get {
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set {
            }
        }
        
        public virtual ReportDocument CreateReport() {
            // Each call builds a separate report object rather than reusing one, and this
            // component's Site is then copied onto it.
            RecVerifyBalances rpt = new RecVerifyBalances();
            rpt.Site = this.Site;
            return rpt;
        }
        
        public virtual string GetCustomizedCacheKey(RequestContext request) {
            // Returns null whatever the request holds.
            string key = null;
            return key;
        }
    }
}
