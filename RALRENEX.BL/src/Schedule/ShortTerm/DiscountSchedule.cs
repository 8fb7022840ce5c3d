/*
 * Schedule row entity for discount transactions, listed in the module's main data category; it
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
    [ClassId("2853B076-B998-4878-9CDF-C0A3CC125892")]
    [EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 60)]
    public class DiscountSchedule : BaseShortTermSchedule<DiscountSchedule, Discount>
    {
    }
}
