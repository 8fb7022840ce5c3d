/*
 * Defines the choices for reconciliation statistics: which dimension results are grouped by, and
 * which date the filter uses. Both enums keep the default int underlying type, with explicit
 * values starting at 0.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation
{
    /// <summary>
    /// Dimensions that reconciliation statistics can be grouped by.
    /// </summary>
    public enum RcnStatsDimention
    {
        [Display(Name = "Account", ResourceType = typeof(SR))]
        Account = 0,
        [Display(Name = "Company", ResourceType = typeof(SR))]
        Company = 1,
        [Display(Name = "Bank", ResourceType = typeof(SR))]
        Bank = 2,
        /// <summary>
        /// The display resource key here is BankBranch, so the label comes from that entry even
        /// though the member is named Branch.
        /// </summary>
        [Display(Name = "BankBranch", ResourceType = typeof(SR))]
        Branch = 3,
        [Display(Name = "BTC", ResourceType = typeof(SR))]
        BTC = 4,
        [Display(Name = "Process", ResourceType = typeof(SR))]
        Process=5,
        [Display(Name = "Rule", ResourceType = typeof(SR))]
        Rule=6
    }

    /// <summary>
    /// Chooses which date is used to filter the statistics.
    /// </summary>
    public enum RcnStatsDateFilterType
    {
        [Display(Name = "TrnDate", ResourceType = typeof(SR))]
        TrnDate = 0,
        [Display(Name = "ValueDate", ResourceType = typeof(SR))]
        ValueDate = 1,
        /// <summary>
        /// Because values are explicit, stored numbers keep their meaning if members are reordered.
        /// </summary>
        [Display(Name = "ModificationDateTime", ResourceType = typeof(SR))]
        ModificationDateTime = 2

    }
}
