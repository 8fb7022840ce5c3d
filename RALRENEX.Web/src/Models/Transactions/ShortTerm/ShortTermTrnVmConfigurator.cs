using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MoreLinq;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModels;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Schedule;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public partial class ShortTermTrnVmConfigurator<TVM, TTrn, TTax, TFee, TPenalty, TSchedule, TSheduleModel> : BaseTransactionVmConfigurator<TVM>
        where TVM : TTrn, IShortTermTransactionVM<TSheduleModel>, ICashFlowsGeneratorVM<TVM>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TSheduleModel : ShortTermScheduleModel
    {

        public override string GetCaptionId(object entity)
        {
            // The caption id is the transaction number, read through the entity's GeneralInfo. The
            // entity is handled as an EntityWithExtenders wrapping the view model, with a long
            // key.
            return GetCaptionIdFromEntity(x => x.Entity.GeneralInfo.TrnNumber, entity);
        }


        /// <summary>
        /// This has no setter or initializer here, so it yields the enum default unless a subclass
        /// overrides it.
        /// </summary>
        protected virtual DITransactionSubCategory TransactionSubCategory { get; }
        /// <summary>
        /// This does nothing by default. The shared counter i is passed by ref, so an override that
        /// adds risk-day fields must advance it. That keeps later properties in the page group
        /// correctly ordered.
        /// </summary>
        protected virtual void AddRiskDaysProp(ref int i, PropertyGroup propertyGroup, PageGroup pageGroup, Page page)
        {
        }

        /// <summary>
        /// The characteristics page: the deal's properties and setup are placed on it by the card's own layout; this adds
        /// the risk days of the sub-categories that have them.
        /// </summary>
        protected virtual void ConfigureCharacteristicsPage(ref int i, PageGroup pageGroup, Page page) =>
            AddRiskDaysProp(ref i, new PropertyGroup(() => SR.Characteristics), pageGroup, page);

        /// <summary>The interests page: the deal's interests (calculation mode, rates, maturity dates).</summary>
        protected virtual void ConfigureInterestsPage(ref int i, PageGroup pageGroup, Page page) =>
            Define(e => e.Entity.Interests).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);

        /// <summary>The settle page: the accounts the deal's flows are settled on.</summary>
        protected virtual void ConfigureSettlePage(ref int i, PageGroup pageGroup, Page page) =>
            Define(e => e.Entity.Accounts).SetPropertyOrder(i++).SetPageToGroup(pageGroup, page);
    }
}
