/*
 * Holds one column width per Bootstrap breakpoint; each DisplayName gives the CSS class prefix,
 * from col-lg- to col-xs-, that goes with that width.
 */
using System.Web.Mvc;
using System.ComponentModel;



namespace MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ViewModelAttributes {
    public class BaseBootstrap {
        [DisplayName("col-lg-")]
        public BootstrapColumnWidth Lg { get; set; }
        [DisplayName("col-md-")]
        public BootstrapColumnWidth Md { get; set; }
        [DisplayName("col-sm-")]
        public BootstrapColumnWidth Sm { get; set; }
        [DisplayName("col-xs-")]
        public BootstrapColumnWidth Xs { get; set; }
    }
}
