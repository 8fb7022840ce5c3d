/*
 * Schedule row entity for term deposit transactions, listed in the module's main data category; it
 * builds on the short-term schedule base and adds no members of its own.
 */
using System.ComponentModel.DataAnnotations.Schema;
using MiroLin.BL;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using MiroLin.BL.EntityUsage;
using RALRENEX.BL.Data.Transactions;

namespace RALRENEX.BL.Schedule.ShortTerm
{
    [DisplayResource(typeof(SR), typeof(BRADEREX.GeneralSetup.BL.SR))]
    [ClassId("5286700A-1133-4192-86C4-22E0831965EC")]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 20)]
    public class TermDepositSchedule : BaseShortTermSchedule<TermDepositSchedule, TermDeposit>
    {
    }
}
