/*
 * Builds view-model property metadata for a short-term transaction's bank accounts and the folder
 * lookup mapping. The account overload with many expressions sets up three account lookups, a main
 * one and two intercompany ones, each followed by its fixed-select quotation-place property. Each
 * account is defined through the smaller overload, which takes the next order number. Both
 * overloads share the caller's order counter and ConfigurationVariables by reference, so the call
 * order here fixes the order numbers the properties get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL.Data.Transactions;

using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors.DisplayPropertyDescriptor;
using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.PropertyDependanciesPropertyDescriptor;
using static MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors.LookupPredefinedViewDescriptor;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Cash.BL.Data.Transaction;
using static RALRENEX.Web.Models.DITransactionVmConfiguratorDI;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Data.Transactions;
using static RALRENEX.Web.Models.ShortTermDiTransactionVmConfigurationHelper;
using RALRENEX.BL.Setup.Accounts;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public partial class ShortTermTrnVmConfigurator<TVM, TTrn, TTax, TFee, TPenalty, TSchedule, TSheduleModel> : BaseTransactionVmConfigurator<TVM>
        where TVM : TTrn, IShortTermTransactionVM<TSheduleModel>, BRADEREX.Cash.Web.Models.CashFlowsGeneration.ICashFlowsGeneratorVM<TVM>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSchedule : RALRENEX.BL.Schedule.PaymentScheduleBase<TSchedule, TTrn>, new()
        where TSheduleModel : RALRENEX.Web.Models.Schedule.ShortTermScheduleModel
    {
        /// <summary>
        /// Each tuple links a view-model path to a Folder path, plus a second Folder path. For
        /// currency both Folder paths are Currency.Id; for company and counterparty the second one
        /// is the Code rather than the Id.
        /// </summary>
        private IList<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> GetFolderInitList()
        {
            // A transaction being inserted gets an empty mapping, so the list is built only for
            // existing transactions.
            if (IsForInsert)
            {
                return new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();
            }

            return new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>()
            {
                Tuple.Create<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(PropertyPathInfo.Create<TVM, string>(e => e.Properties.TrnCcy.Id), PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id), PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id)),
                Tuple.Create<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(PropertyPathInfo.Create<TVM, long>(e => e.Participants.Company.Id), PropertyPathInfo.Create<Folder, long>(e => e.Company.Id), PropertyPathInfo.Create<Folder, string>(e => e.Company.Code)),
                Tuple.Create<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>(PropertyPathInfo.Create<TVM, long>(e => e.Participants.Counterparty.Id), PropertyPathInfo.Create<Folder, long>(e => e.Counterparty.Id), PropertyPathInfo.Create<Folder, string>(e => e.Counterparty.Code))
        };
        }

        /// <summary>
        /// Sets up the main account and the two intercompany accounts in a fixed sequence. Each
        /// account is followed by its quotation place and currency properties, so with orderNo
        /// starting at 5, mainAcc takes 5 and intercoAcc1 takes the next number the counter holds
        /// after the quotation-place call.
        /// </summary>
        private void ConfigureBankAccountProperties<TAccount>(ref int orderNo, PropertyGroup propertyGroup, bool isDebit, Expression<Func<EntityWithExtenders<TVM, long>, EntityExtender<TAccount, long>>> mainAcc, Expression<Func<TVM, string>> initCcy, Expression<Func<EntityWithExtenders<TVM, long>, QuotationPlace>> mainAccQP, Expression<Func<EntityWithExtenders<TVM, long>, string>> mainAccQPCcy, Expression<Func<EntityWithExtenders<TVM, long>, EntityExtender<TAccount, long>>> intercoAcc1, Expression<Func<TVM, string>> intercoInitCcy1, Expression<Func<EntityWithExtenders<TVM, long>, QuotationPlace>> intercoQP1, Expression<Func<EntityWithExtenders<TVM, long>, string>> intercoQP1Ccy, Expression<Func<EntityWithExtenders<TVM, long>, EntityExtender<TAccount, long>>> intercoAcc2, Expression<Func<TVM, long>> intercoDependentAcc1, Expression<Func<TVM, string>> intercoInitCcy2, Expression<Func<EntityWithExtenders<TVM, long>, QuotationPlace>> intercoQP2, Expression<Func<EntityWithExtenders<TVM, long>, string>> intercoQP2Ccy, ref ConfigurationVariables v) where TAccount : AccountBaseCompany
        {
            // The main account is narrowed by the _bankAccFilter field, and its currency init list
            // comes from initCcy.
            ConfigureBankAccountProperties(ref orderNo, propertyGroup, mainAcc, false, ref v)
                .SetPropertyFilteredBy(_bankAccFilter, GetCcyInitListForAccount(initCcy));
            // The main quotation place takes the debit flag as given.
            ConfigureFixedSelectProperties(ref orderNo, propertyGroup, mainAccQP, mainAccQPCcy, mainAcc, isDebit, ref v);

            // The first intercompany account uses the company-side filters. Its display and
            // predefined view settings match those of the second intercompany account, apart from
            // the display name.
            ConfigureBankAccountProperties(ref orderNo, propertyGroup, intercoAcc1, true, ref v)
                .SetPropertyFilteredBy(v.intercoAccCompanyFilters, GetCcyInitListForAccount(intercoInitCcy1))
                .SetDisplay(false, false, null, null, "IntercoAccCmp2Cntrprty", 10000)
                .SetPredefinedView(1);
            // The first intercompany quotation place gets the opposite debit flag, while the main
            // and second intercompany places get isDebit unchanged.
            ConfigureFixedSelectProperties(ref orderNo, propertyGroup, intercoQP1, intercoQP1Ccy, intercoAcc1, !isDebit, ref v);

            // ToList copies the shared counterparty filters, so the two conditions added below
            // apply only to intercoAcc2 and do not grow the list held in v.
            var counterpartyFilters = v.intercoAccCounterpartyFilters.ToList();
            // This filter is paired with Setup.IntercoChart being "false": the account's master
            // currency is matched against intercoInitCcy1.
            counterpartyFilters.Add((PropertyPathInfo.Create<Account2DI, string>(e => e.Master.Currency.Id), new PropertyFilter
            {
                TargetPropertyPath = PropertyPathInfo.Create<TVM, string>(intercoInitCcy1),
                ValidationProperty = PropertyPathInfo.Create<TVM, bool>(e => e.Setup.IntercoChart),
                ValidationValue = "false"
            }));
            // This filter is paired with Setup.IntercoChart being "true": the account Id is
            // matched against intercoDependentAcc1, so the second account follows the first.
            counterpartyFilters.Add((PropertyPathInfo.Create<Account2DI, long>(e => e.Id), new PropertyFilter
            {
                TargetPropertyPath = PropertyPathInfo.Create<TVM, long>(intercoDependentAcc1),
                ValidationProperty = PropertyPathInfo.Create<TVM, bool>(e => e.Setup.IntercoChart),
                ValidationValue = "true"
            }));

            // Uses the extended counterparty filter list in place of
            // v.intercoAccCounterpartyFilters, and takes its currency init list from
            // intercoInitCcy2.
            ConfigureBankAccountProperties(ref orderNo, propertyGroup, intercoAcc2, true, ref v)
                .SetPropertyFilteredBy(counterpartyFilters, GetCcyInitListForAccount(intercoInitCcy2))
                .SetDisplay(false, false, null, null, "IntercoAccCntrprty2Cmp", 10000)
                .SetPredefinedView(1);
            ConfigureFixedSelectProperties(ref orderNo, propertyGroup, intercoQP2, intercoQP2Ccy, intercoAcc2, isDebit, ref v);
        }
        /// <summary>
        /// Defines one account lookup property and returns its descriptor so the caller can chain
        /// filters and display settings.
        /// </summary>
        private PropertyMetadataDescriptor ConfigureBankAccountProperties<TAccount>(ref int orderNo, PropertyGroup propertyGroup, Expression<Func<EntityWithExtenders<TVM, long>, EntityExtender<TAccount, long>>> accountExpression, [Optional, DefaultParameterValue(false)] bool isInterco, ref ConfigurationVariables v) where TAccount : AccountBaseCompany
        {
            // orderNo++ assigns the current number and then advances the caller's counter.
            // isInterco picks v.intercoAccFilter or v.bankAccFilter. The lookup text shows the
            // master code and description as "code - description".
            return base.Define(accountExpression)
                .SetPropertyOrder(orderNo++)
                .SetGroup(propertyGroup)
                .SetPageToGroup(v.pageGroup, v.page)
                .SetLookupPropertyFilters(isInterco ? v.intercoAccFilter : v.bankAccFilter)
                .SetLookupDisplayProperty<Account2DI>("{0} - {1}", x => x.Master.Code, x => x.Master.Description);
        }
    }
}
