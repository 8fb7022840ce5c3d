
/*
 * Lays out the regulated-interests page of a short-term transaction view model by registering each
 * field's display order, page and property group. Every property takes its order number from the
 * caller's counter i, so the sequence of Define and ConfigureCurrencyAmount calls is the on-screen
 * order. Fields are split across three groups: regulated-interests dates, regulated directions and
 * rates. The RegulatedInterests and Rates objects are each defined ungrouped just before their own
 * members.
 */
namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    using BRADEREX.Cash.BL.Modularity;
    using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
    using BRADEREX.GeneralSetup.BL;
    using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
    using MiroLin.BL;
    using MiroLin.Tools;
    using MiroLin.Web.ViewModelConfiguration;
    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using RALRENEX.BL.Data.Transactions;
    using RALRENEX.BL.Data.Transactions.ShortTerm;
    using RALRENEX.BL.Schedule;
    using RALRENEX.BL.Setup.Transaction;
    using RALRENEX.Web.Models.Schedule;
    using RALRENEX.Web.Models.Transactions;
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.GeneralSetup.Web.Models;
    using BRADEREX.Cash.Web.Models;
    using System.Web;
    using SR = RALRENEX.Web.SR;

    public partial class ShortTermTrnVmConfigurator<TVM, TTrn, TTax, TFee, TPenalty, TSchedule, TSheduleModel> : BaseTransactionVmConfigurator<TVM>
        where TVM : TTrn, IShortTermTransactionVM<TSheduleModel>, ICashFlowsGeneratorVM<TVM>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TSheduleModel : ShortTermScheduleModel
    {
        /// <summary>
        /// Advances i once per configured entry, and a currency-amount pair counts as one entry, so
        /// this body uses 20 numbers: an i of 10 on entry is 30 on return. Because i is passed by
        /// ref, whatever the caller configures next is ordered after this page.
        /// </summary>
        protected virtual void ConfigureRegulatedInterestsPage(ref int i,
            PageGroup pageGroup, Page page)
        {
            // One converter instance is resolved here and passed to both currency-amount pairs
            // below.
            var directionConverter = IocContainer.Get<ICashDirectionConverter>();
            // The variable is handed to the CalculationMode drop-down further down as its exclude
            // argument.
            object[] excludeModesForBS = null; // this version has no balance-sheet refinancing sub-categories

            // The title of this group comes from the BL resource class, while the later groups
            // take theirs from the Web SR alias.
            var regulatedInterestsGroup = new PropertyGroup(()=> RALRENEX.BL.SR.RegulatedInterests); 
            // The parent object gets an order number and a page but no group, so it is numbered
            // ahead of the four date and day fields that follow.
            Define(e => e.Entity.RegulatedInterests)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.RegulatedInterests.StartDate)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(regulatedInterestsGroup);
            Define(e => e.Entity.RegulatedInterests.ApplicationDate)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(regulatedInterestsGroup);
            Define(e => e.Entity.RegulatedInterests.EndDate)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(regulatedInterestsGroup);
            // NumberOfDays is the only field in the first group given an auto-width style.
            Define(e => e.Entity.RegulatedInterests.NumberOfDays)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(regulatedInterestsGroup)
                .SetAdditionalHtmlAttributes(new { style = "width: auto;" });

            // Six entries share this group: the amount pair, the direction, the previous-currency
            // pair, the calculation mode, the change rate and the calculation basis.
            var regulatedDirectionsGroup = new PropertyGroup(() => SR.RegulatedDirections); 
            // Amount and currency are configured together as one currency-amount pair taking a
            // single order number; the width attribute is applied with AdditionType.ReplaceExisting, so only
            // the auto width is kept.
            PropertyTemplates.ConfigureCurrencyAmount(this, i++, e => e.Entity.RegulatedInterests.Amount
                , e => e.Entity.RegulatedInterests.Ccy
                , null, directionConverter, 1, regulatedDirectionsGroup, pageGroup, page
                , null, null, false, false, true).SetAdditionalHtmlAttributes(new { style = "width: auto;" },
                AdditionType.ReplaceExisting);

            // The direction gets its own display name from SR and is disabled in the form.
            Define(e => e.Entity.RegulatedDirection)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(regulatedDirectionsGroup)
                .SetDisplayName(SR.RegulatedDirection)
                .SetDisabled(true, false);
            // The second pair matches the first in converter, group and width handling, but it
            // shows PrevCcyRegulatedAmount with ChangeCcyRegulatedCcy, carries the
            // SR.PreviousCcyAmount label and passes true as its second flag where the first pair
            // passes false.
            PropertyTemplates.ConfigureCurrencyAmount(this, i++, e => e.Entity.PrevCcyRegulatedAmount, e => e.Entity.ChangeCcyRegulatedCcy
                , null, directionConverter, 1
                , regulatedDirectionsGroup, pageGroup, page, SR.PreviousCcyAmount, null
                , false, true, true)
                .SetAdditionalHtmlAttributes(new { style = "width: auto;" },
                AdditionType.ReplaceExisting);

            // The choices for this drop-down come from the InterestsCalculationMode type.
            Define(e => e.Entity.RegulatedInterests.CalculationMode)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(regulatedDirectionsGroup)
                .SetDropDownListEntity(typeof(InterestsCalculationMode), true, null, null, null, true, excludeModesForBS, false);
            // Rate-like fields use AdditionType.AddToExisting, so size and six decimals are added to
            // attributes already defined.
            Define(e => e.Entity.RegulatedInterests.ChangeCcyRate)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(regulatedDirectionsGroup)
                .SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            // CalcBasis keeps its default rendering with no extra attributes.
            Define(e => e.Entity.RegulatedInterests.CalcBasis)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(regulatedDirectionsGroup);

            // Rates and its members go into a third group. The Rates object itself is defined
            // without a group, just as RegulatedInterests is.
            var rateGroup = new PropertyGroup(() => SR.Rates);
            Define(e => e.Entity.RegulatedInterests.Rates)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page);
            // RateType is rendered as an enum choice.
            Define(e => e.Entity.RegulatedInterests.Rates.RateType)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetEnumChoice(false, false, null);
            // FixedRate, Coefficient, Margin, Floor and Ceiling all get the same size and
            // six-decimal attributes as ChangeCcyRate.
            Define(e => e.Entity.RegulatedInterests.Rates.FixedRate)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            // The variable-rate lookup displays the Code of the selected IndexRate.
            Define(e => e.Entity.RegulatedInterests.Rates.VarRate)
                .SetLookupDisplayProperty<IndexRate>(x => x.Code)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup);
            Define(e => e.Entity.RegulatedInterests.Rates.Coefficient)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.RegulatedInterests.Rates.Margin)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.RegulatedInterests.Rates.Floor)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            Define(e => e.Entity.RegulatedInterests.Rates.Ceiling)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup)
                .SetAdditionalHtmlAttributes(new { size = 1, decimals = (byte)6 }, AdditionType.AddToExisting);
            // Predetermined takes the last order number used on this page and has no extra
            // attributes.
            Define(e => e.Entity.RegulatedInterests.Rates.Predetermined)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(rateGroup);
        }
    }
}
