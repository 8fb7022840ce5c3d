/*
 * Schedule row entity for straight loan transactions, listed in the module's main data category;
 * it builds on the short-term schedule base and adds no members of its own.
 */
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.BL;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Data.Transactions.ShortTerm.Financing;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Schedule.ShortTerm
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [ClassId("D86AADF9-56D9-4161-B343-B2173ACE78C6")]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 10)]
    public class StraightLoanSchedule : BaseShortTermSchedule<StraightLoanSchedule, StraightLoan>
    {
    }
}
