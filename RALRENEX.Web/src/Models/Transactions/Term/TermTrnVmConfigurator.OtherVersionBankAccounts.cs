/*
 * Builds view-model metadata for term transactions: which Folder fields are filled from the
 * transaction, and how the bank and intercompany account lookups are laid out and filtered. The
 * larger ConfigureBankAccountProperties overload sets up properties in a fixed order: main
 * account, its quotation place, company-to-counterparty account, its quotation place,
 * counterparty-to-company account, its quotation place. All of them share one ref order counter
 * and one CardContext. The CardContext supplies the lookup filters and the target page. The
 * single-account overload defines each account property and returns its descriptor, so the caller
 * can chain extra filtering and display settings onto it.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.UI.WebControls;

namespace RALRENEX.Web.Models.Transactions.Term
{
    //Term transaction
    public partial class TermTrnVmConfigurator<TVM, TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment, TScheduleModel, TPaymentModel> : BaseTransactionVmConfigurator<TVM> where TVM : TTrn, ITermTransactionVM<TScheduleModel, TPaymentModel>, ICashFlowsGeneratorVM<TVM> 
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>, new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>, new()
        where TPayment : TermTrnPayment<TTrn>
        where TScheduleModel : LongTermScheduleModel
        where TPaymentModel : TermTrnPaymentModel
    {
        /// <summary>
        /// Each triple starts with a source path on the view model, followed by two Folder paths.
        /// Currency uses the Folder Id path twice, while company and counterparty pair the Id path
        /// with the Code path.
        /// </summary>
        private IList<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> GetFolderInitList()
        {
            var returnValue = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();

            // An insert returns the empty list, so no Folder fields are mapped from the view
            // model.
            if (IsForInsert)
                return returnValue;
            
            return new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>()
            {
                new Tuple<PropertyPathInfo,PropertyPathInfo,PropertyPathInfo>(
                    PropertyPathInfo.Create<TVM, string>(x => x.Properties.TrnCcy.Id),
                    PropertyPathInfo.Create<Folder, string>(x => x.Currency.Id), 
                    PropertyPathInfo.Create<Folder, string>(x => x.Currency.Id)),
                new Tuple<PropertyPathInfo,PropertyPathInfo,PropertyPathInfo>
                (
                    PropertyPathInfo.Create<TVM, long>(x => x.Participants.Company.Id),
                    PropertyPathInfo.Create<Folder, long>(x => x.Company.Id),
                    PropertyPathInfo.Create<Folder, string>(x => x.Company.Code)
                ),
                new Tuple<PropertyPathInfo,PropertyPathInfo,PropertyPathInfo>
                (
                    PropertyPathInfo.Create<TVM, long>(x => x.Participants.Counterparty.Id),
                    PropertyPathInfo.Create<Folder, long>(x => x.Counterparty.Id),
                    PropertyPathInfo.Create<Folder, string>(x => x.Counterparty.Code)
                )
            };
        }

        /// <summary>
        /// The quotation-place helper gets each account expression so every quotation place is tied
        /// to its own account. The main account and the second intercompany account use isDebit,
        /// and the first intercompany account uses the opposite side.
        /// </summary>
        private void ConfigureBankAccountProperties<TAccount>
        (
            ref int orderNo,
            PropertyGroup propertyGroup, 
            bool isDebit, 
            Expression<Func<EntityWithExtenders<TVM, long>, EntityExtender<TAccount, long>>> mainAcc,
            Expression<Func<TVM, string>> initCcy,
            Expression<Func<EntityWithExtenders<TVM, long>, QuotationPlace>> mainAccQP,
            Expression<Func<EntityWithExtenders<TVM, long>, string>> mainAccQPCcy,
            Expression<Func<EntityWithExtenders<TVM, long>, EntityExtender<TAccount, long>>> intercoAcc1,
            Expression<Func<TVM, string>> intercoInitCcy1,
            Expression<Func<EntityWithExtenders<TVM, long>, QuotationPlace>> intercoQP1,
            Expression<Func<EntityWithExtenders<TVM, long>, string>> intercoQP1Ccy,
            Expression<Func<EntityWithExtenders<TVM, long>, EntityExtender<TAccount, long>>> intercoAcc2,
            Expression<Func<TVM, long>> intercoDependentAcc1,
            Expression<Func<TVM, string>> intercoInitCcy2,
            Expression<Func<EntityWithExtenders<TVM, long>, QuotationPlace>> intercoQP2,
            Expression<Func<EntityWithExtenders<TVM, long>, string>> intercoQP2Ccy,
            ref CardContext context
        ) where TAccount : AccountBaseCompany
        {
            // The main account uses the non-interco lookup filter. It is then narrowed by the
            // _bankAccFilter field and by a currency init list built from initCcy.
            ConfigureBankAccountProperties(ref orderNo, propertyGroup, mainAcc, false, ref context)
                .SetPropertyFilteredBy(_bankAccFilter, GetCcyInitListForAccount(initCcy));

            ConfigureAccountQuotationPlace(ref orderNo, propertyGroup, mainAccQP, mainAccQPCcy, mainAcc, isDebit, ref context);

            // The company-to-counterparty account uses the context's interco lookup filter and
            // company filters, display width 10000 and predefined view 1.
            ConfigureBankAccountProperties(ref orderNo, propertyGroup, intercoAcc1, true, ref context)
                .SetPropertyFilteredBy(context.intercoAccCompanyFilters, GetCcyInitListForAccount(intercoInitCcy1))
                .SetDisplay("IntercoAccCmp2Cntrprty", 10000)
                .SetPredefinedView(1);

            // Passing !isDebit puts this quotation place on the opposite side to the main account.
            ConfigureAccountQuotationPlace(ref orderNo, propertyGroup, intercoQP1, intercoQP1Ccy, intercoAcc1, !isDebit, ref context);

            // ToList copies the context's counterparty filters, so the two filters added below do
            // not change context.intercoAccCounterpartyFilters.
            var counterpartyFilters = context.intercoAccCounterpartyFilters.ToList();

            // This filter applies when Setup.IntercoChart validates as "false": candidate accounts
            // must have a master currency equal to the value at intercoInitCcy1.
            counterpartyFilters.Add((
                PropertyPathInfo.Create(
                (
                    (Account2DI acc) => acc.Master.Currency.Id
                )),
                new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create(intercoInitCcy1),
                    ValidationProperty = PropertyPathInfo.Create((TVM trn) => trn.Setup.IntercoChart),
                    ValidationValue = "false"
                }));

            // This filter applies when IntercoChart validates as "true": the candidate account Id
            // must equal intercoDependentAcc1. This filter and the one above are switched by
            // opposite values of the same property.
            counterpartyFilters.Add((
                PropertyPathInfo.Create(
                (
                    (Account2DI acc) => acc.Id
                )),
                new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create(intercoDependentAcc1),
                    ValidationProperty = PropertyPathInfo.Create((TVM trn) => trn.Setup.IntercoChart),
                    ValidationValue = "true"
                }));

            // The counterparty-to-company account uses the extended filter list and its own
            // currency init list from intercoInitCcy2.
            ConfigureBankAccountProperties(ref orderNo, propertyGroup, intercoAcc2, true, ref context)
                .SetPropertyFilteredBy(counterpartyFilters, GetCcyInitListForAccount(intercoInitCcy2))
                .SetDisplay("IntercoAccCntrprty2Cmp", 10000)
                .SetPredefinedView(1);

            // This quotation place uses isDebit again, the same side as the main account.
            ConfigureAccountQuotationPlace(ref orderNo, propertyGroup, intercoQP2, intercoQP2Ccy, intercoAcc2, isDebit, ref context);
        }

        private PropertyMetadataDescriptor ConfigureBankAccountProperties<TAccount>
        (
            ref int orderNo,
            PropertyGroup propertyGroup,
            Expression<Func<EntityWithExtenders<TVM, long>, EntityExtender<TAccount, long>>> accountExpression,
            bool isInterco,
            ref CardContext context
        ) where TAccount : AccountBaseCompany
        {
            // orderNo++ gives the property the current value and then advances the caller's
            // counter, for example 5 is used and the caller continues at 6. The lookup shows
            // entries as master code and description joined by " - ".
            return Define(accountExpression)
                .SetPropertyOrder(orderNo++)
                .SetGroup(propertyGroup)
                .SetPageToGroup(context.pageGroup, context.page)
                .SetLookupPropertyFilters(isInterco ? context.intercoAccFilter : context.bankAccFilter)
                .SetLookupDisplayProperty
                (
                    "{0} - {1}", 
                    (Account2DI x) => x.Master.Code,
                    (Account2DI x) => x.Master.Description
                );
        }
    }
}
