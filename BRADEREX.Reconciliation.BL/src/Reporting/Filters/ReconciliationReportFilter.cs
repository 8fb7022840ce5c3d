/*
 * Defines the byte-backed choices a reconciliation report filter offers for printing comments,
 * sorting rows and subtotalling rows, with each named option given a display label from the SR
 * resources.
 */
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Setup;
using FastEnumUtility;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using BSR = BRADEREX.GeneralSetup.BL.SR;


namespace BRADEREX.Reconciliation.BL.Reporting.Filters
{
    /// <summary>
    /// Sets how many entry comments the report prints.
    /// </summary>
    public enum CommentsMode : byte
    {
        /// <summary>
        /// All is 0, the default of a byte enum, so a CommentsMode that is never set means all
        /// comments are printed.
        /// </summary>
        [Display(Name = "Allcomments", ResourceType = typeof(SR))]
        All = 0,
        [Display(Name = "OnlyLastComment", ResourceType = typeof(SR))]
        Last = 1,
        [Display(Name = "Nocomments", ResourceType = typeof(SR))]
        Nocomments = 2
    }
    /// <summary>
    /// Sorting values start at 1; 0 is not defined.
    /// </summary>
    public enum RcnSortingFields : byte
    {
        /// <summary>
        /// Because no member is 0, default(RcnSortingFields) is an unnamed value, so an unset sort
        /// field holds no valid choice.
        /// </summary>
        [Display(Name = "RcnSortCriteria_BtcGlCode", ResourceType = typeof(SR))]
        BtcTypeCode = 1,

        [Display(Name = "Report_TrxGlDate", ResourceType = typeof(SR))]
        TrxGlDate = 2,

        [Display(Name = "Report_ValueDate", ResourceType = typeof(SR))]
        ValueDate = 3,

        [Display(Name = "Report_Description", ResourceType = typeof(SR))]
        Description = 4,

        [Display(Name = "RcnSortCriteria_ReconciledOnReportDate", ResourceType = typeof(SR))]
        IsReconciled = 5,

        [Display(Name = "RcnSortCriteria_Cheque", ResourceType = typeof(SR))]
        CheckNumber = 6,

        [Display(Name = "RcnSortCriteria_AmountField", ResourceType = typeof(SR))]
        Amount = 7
    }

    /// <summary>
    /// Subtotal fields use the same numbers as the matching sorting fields, and 0 means no
    /// subtotal.
    /// </summary>
    public enum RcnSubTotalFields : byte
    {
        /// <summary>
        /// None has no Display attribute, unlike the other members, so it gets no label from the SR
        /// resources.
        /// </summary>
        None = 0,

        [Display(Name = "RcnSortCriteria_BtcGlCode", ResourceType = typeof(SR))]
        BtcTypeCode = 1,

        [Display(Name = "Report_TrxGlDate", ResourceType = typeof(SR))]
        TrxGlDate = 2,

        /// <summary>
        /// ValueDate is the highest subtotal value, so sorting fields 4 to 7 have no matching
        /// subtotal.
        /// </summary>
        [Display(Name = "Report_ValueDate", ResourceType = typeof(SR))]
        ValueDate = 3
    }
}
