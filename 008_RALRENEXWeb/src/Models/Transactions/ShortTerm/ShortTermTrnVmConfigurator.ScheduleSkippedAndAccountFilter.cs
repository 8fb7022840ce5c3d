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
        protected virtual void ConfigureSchedulePage(ref int i, CardGenerationManagement.PageGroup pageGroup, CardGenerationManagement.Page page)
        {
            DataTypePropertyDescriptor.SetCustomDataType(PageGroupPropertyDescriptor.SetPageToGroup(DefineOrdered<TSheduleModel>(e => e.Entity.ScheduleModel), pageGroup, page), "PaymentSchedule");

            HiddenInputPropertyDescriptor.SetHiddenInput(Define<bool>(e => e.Entity.RecalculateSchedule));
        }

        protected virtual void ConfigurePropertiesToSkip()
        {
            SkipBaseAuditProperties();
            SkipPropertyDescriptor.SetToSkip(Define<ISet<CashBL.Data.CashFlow>>(e => e.Entity.CashFlows));
            SkipPropertyDescriptor.SetToSkip(Define<ISet<TSchedule>>(e => e.Entity.Schedule));
            SkipPropertyDescriptor.SetToSkip(Define<ISet<TSchedule>>(e => e.Entity.GlobalSchedule));

            // possible cash flow generation
            HiddenInputPropertyDescriptor.SetHiddenInput(Define<bool>(e => e.Entity.GenerateFlows));
            SkipPropertyDescriptor.SetToSkip(HiddenInputPropertyDescriptor.SetHiddenInput(Define<bool>(e => e.Entity.PostCashFlows), !IsForInsert));
            SkipPropertyDescriptor.SetToSkip(HiddenInputPropertyDescriptor.SetHiddenInput(Define<DateTime?>(e => e.Entity.PostMaturityFrom), !IsForInsert));
            SkipPropertyDescriptor.SetToSkip(HiddenInputPropertyDescriptor.SetHiddenInput(Define<DateTime?>(e => e.Entity.PostMaturityTo), !IsForInsert));

            HiddenInputPropertyDescriptor.SetHiddenInput(Define<TTrn>(e => e.Entity.PrevVersion));
            HiddenInputPropertyDescriptor.SetHiddenInput(Define<decimal>(e => e.Entity.TotalRedemptionOP));

            SkipPropertyDescriptor.SetToSkip(Define<IEntity>(e => e.Entity.Owner));

            SkipPropertyDescriptor.SetToSkip(Define<bool>(e => e.Entity.Default));
            SkipPropertyDescriptor.SetToSkip(Define<bool>(e => e.Entity.WithExtenders));
        }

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
            return new List<InitializePropertyInfo>
                   {
                       new InitializePropertyInfo
                       {
                           TargetProperty = PropertyPathInfo.Create(expr),
                           SourceIdProperty = PropertyPathInfo.Create<BL.Setup.Accounts.Account2DI, string>(e => e.Master.Currency.Id),
                           SourceTextProperty = PropertyPathInfo.Create<BL.Setup.Accounts.Account2DI, string>(e => e.Master.Currency.Id),
                       }
                   };
        }
    }
}
