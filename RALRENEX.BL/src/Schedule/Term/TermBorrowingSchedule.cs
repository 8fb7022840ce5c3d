/*
 * Schedule row entity for term borrowing, listed in the module's main data category; through the
 * long-term schedule base, each row also carries an amortization rate and an annuity.
 */
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.BL;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Schedule.Term
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [ClassId("9B04C0F4-57C0-4EC9-8A3A-09E680BE7C88")]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 30)]
    public class TermBorrowingSchedule : BaseLongTermSchedule<TermBorrowingSchedule, TermBorrowing>
    {
    }
}
