/*
 * Schedule row entity for term loans, listed in the module's main data category; through the
 * long-term schedule base, each row also carries an amortization rate and an annuity.
 */
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.BL;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Schedule.Term
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [ClassId("6005D973-3053-48A6-AA25-94D1EE95B62F")]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 40)]
    public class TermLoanSchedule : BaseLongTermSchedule<TermLoanSchedule, TermLoan>
    {
    }
}
