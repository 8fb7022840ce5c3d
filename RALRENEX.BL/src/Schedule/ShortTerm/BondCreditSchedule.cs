/*
 * Schedule row entity for bond credit transactions, listed in the module's main data category; it
 * builds on the short-term schedule base and adds no members of its own.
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
    [ClassId("0840BF7E-7204-4378-A2AA-5F50BD5089D2")]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 50)]
    public class BondCreditSchedule : BaseShortTermSchedule<BondCreditSchedule, BondCredit>
    {
    }
}
