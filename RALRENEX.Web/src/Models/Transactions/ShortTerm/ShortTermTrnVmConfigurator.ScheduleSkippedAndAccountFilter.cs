/*
 * Gives the short-term deal card its schedule page, the set of entity properties it hides or
 * leaves out, and the account filter and currency prefill data used by the bank account lookups.
 * The main account lookup combines _bankAccFilter, restricting accounts by the deal's company,
 * with GetCcyInitListForAccount, which prefills a deal currency field from the chosen account.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BL = RALRENEX.BL;

using CashBL = BRADEREX.Cash.BL;
using CardGenerationManagement = MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using GeneralSetupBL = BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModels;
using Web = RALRENEX.Web;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public partial class ShortTermTrnVmConfigurator<TVM, TTrn, TTax, TFee, TPenalty, TSchedule, TSheduleModel> : BaseTransactionVmConfigurator<TVM>
        where TVM : TTrn, IShortTermTransactionVM<TSheduleModel>, BRADEREX.Cash.Web.Models.CashFlowsGeneration.ICashFlowsGeneratorVM<TVM>
        where TTrn : BL.Data.Transactions.ShortTerm.ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
        where TTax : BL.Data.Transactions.TaxBase<TTrn>
        where TFee : BL.Data.Transactions.FlatFeeBase<TTrn>
        where TPenalty : BL.Data.Transactions.PenaltyBase<TTrn>
        where TSchedule : BL.Schedule.PaymentScheduleBase<TSchedule, TTrn>, new()
        where TSheduleModel : Web.Models.Schedule.ShortTermScheduleModel
    {
        /// <summary>
        /// The counter i is neither read nor advanced here, so the order numbers of later pages are
        /// unaffected by this page.
        /// </summary>
        protected virtual void ConfigureSchedulePage(ref int i, CardGenerationManagement.PageGroup pageGroup, CardGenerationManagement.Page page)
        {
            // The whole schedule model is one property rendered by the "PaymentSchedule" custom
            // data type.
            DefineOrdered<TSheduleModel>(e => e.Entity.ScheduleModel).SetPageToGroup(pageGroup, page).SetCustomDataType("PaymentSchedule");

            // RecalculateSchedule travels with the form as a hidden input.
            Define<bool>(e => e.Entity.RecalculateSchedule).SetHiddenInput();
        }

        protected virtual void ConfigurePropertiesToSkip()
        {
            // Audit fields are skipped first, then the schedule and cash flow collections, which
            // are not edited on the card.
            SkipBaseAuditProperties();
            Define<ISet<CashBL.Data.CashFlow>>(e => e.Entity.CashFlows).SetToSkip();
            Define<ISet<TSchedule>>(e => e.Entity.Schedule).SetToSkip();
            Define<ISet<TSchedule>>(e => e.Entity.GlobalSchedule).SetToSkip();

            // possible cash flow generation
            Define<bool>(e => e.Entity.GenerateFlows).SetHiddenInput();
            // These three post-flow fields are skipped, and the flag passed to SetHiddenInput is
            // false on insert and true on edit.
            Define<bool>(e => e.Entity.PostCashFlows).SetHiddenInput(!IsForInsert).SetToSkip();
            Define<DateTime?>(e => e.Entity.PostMaturityFrom).SetHiddenInput(!IsForInsert).SetToSkip();
            Define<DateTime?>(e => e.Entity.PostMaturityTo).SetHiddenInput(!IsForInsert).SetToSkip();

            // PrevVersion and TotalRedemptionOP are kept as hidden inputs, not skipped.
            Define<TTrn>(e => e.Entity.PrevVersion).SetHiddenInput();
            Define<decimal>(e => e.Entity.TotalRedemptionOP).SetHiddenInput();

            Define<IEntity>(e => e.Entity.Owner).SetToSkip();

            Define<bool>(e => e.Entity.Default).SetToSkip();
            Define<bool>(e => e.Entity.WithExtenders).SetToSkip();
        }

        /// <summary>
        /// Static, so one list serves every instance of the same closed generic type. Its single
        /// tuple matches the deal's company id to the account owner id, with the owner code as
        /// third path.
        /// </summary>
        private static readonly List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> _bankAccFilter = 
             new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                 {
                     Tuple.Create(
                         PropertyPathInfo.Create<TVM, int>(e => e.Participants.Company.Id),
                         PropertyPathInfo.Create<BL.Setup.Accounts.Account2DI, int>(e => e.Master.AccOwner.Id),
                         PropertyPathInfo.Create<BL.Setup.Accounts.Account2DI, string>(e => e.Master.AccOwner.Code))
                 };

        protected List<InitializePropertyInfo> GetCcyInitListForAccount(Expression<Func<TVM, string>> expr)
        {
            // A new single-item list is built on every call, so no two lookups share one.
            return new List<InitializePropertyInfo>
                   {
                       new InitializePropertyInfo
                       {
                           // The account master's currency id serves as both the source id and the
                           // source text.
                           TargetProperty = PropertyPathInfo.Create(expr),
                           SourceIdProperty = PropertyPathInfo.Create<BL.Setup.Accounts.Account2DI, string>(e => e.Master.Currency.Id),
                           SourceTextProperty = PropertyPathInfo.Create<BL.Setup.Accounts.Account2DI, string>(e => e.Master.Currency.Id),
                       }
                   };
        }
    }
}
