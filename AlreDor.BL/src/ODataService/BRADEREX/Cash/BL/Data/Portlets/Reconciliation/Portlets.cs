/*
 * Int-based enums for reconciliation statistics: the date field used as a filter and the
 * RcnStatsDimention choice.
 */
namespace AlreDor.BL.ODataService.BRADEREX.Cash.BL.Data.Portlets.Reconciliation {

    /// <summary>
    /// No underlying type is declared, so this is int-based, unlike the byte enums elsewhere in
    /// this service; values run from 0 to 2.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnStatsDateFilterType")]
    public enum RcnStatsDateFilterType {

        [global::Microsoft.OData.Client.OriginalNameAttribute("TrnDate")]
        TrnDate = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ValueDate")]
        ValueDate = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("ModificationDateTime")]
        ModificationDateTime = 2,
    }

    /// <summary>
    /// Seven dimensions numbered 0 to 6; Account is 0 and is therefore the default value of an
    /// unassigned field.
    /// </summary>
    [global::Microsoft.OData.Client.OriginalNameAttribute("RcnStatsDimention")]
    public enum RcnStatsDimention {

        [global::Microsoft.OData.Client.OriginalNameAttribute("Account")]
        Account = 0,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Company")]
        Company = 1,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Bank")]
        Bank = 2,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Branch")]
        Branch = 3,

        [global::Microsoft.OData.Client.OriginalNameAttribute("BTC")]
        BTC = 4,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Process")]
        Process = 5,

        [global::Microsoft.OData.Client.OriginalNameAttribute("Rule")]
        Rule = 6,
    }
}
