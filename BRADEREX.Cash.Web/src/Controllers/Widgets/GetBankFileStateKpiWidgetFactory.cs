/*
 * Two enums list the bank file and cash file states that a KPI widget can report, with four
 * members each and explicit values 0 to 3. Each member's Display attribute names a property of the
 * SR resource class, so the label shown comes from that resource through the standard data
 * annotations lookup rather than from the member name.
 */
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
    public enum BankFileState
    {
        [Display(Name = nameof(SR.RejectedStatementsToday), ResourceType = typeof(SR))]
        RejectedStatementsToday = 0,

        [Display(Name = nameof(SR.PostedEntriesToday), ResourceType = typeof(SR))]
        PostedEntriesToday = 1,

        [Display(Name = nameof(SR.RejectedEntriesToday), ResourceType = typeof(SR))]
        RejectedEntriesToday = 2,

        [Display(Name = nameof(SR.PostedStatementsToday), ResourceType = typeof(SR))]
        PostedStatementsToday = 3

    }

    public enum CashFileState
    {
        [Display(Name = nameof(SR.RejectedEntries), ResourceType = typeof(SR))]
        RejectedEntries = 0,

        [Display(Name = nameof(SR.GeneratedToday), ResourceType = typeof(SR))]
        GeneratedToday = 1,

        [Display(Name = nameof(SR.PostedFlowsToday), ResourceType = typeof(SR))]
        PostedFlowsToday = 2,

        [Display(Name = nameof(SR.UpdatedToday), ResourceType = typeof(SR))]
        UpdatedToday = 3


    }
}
