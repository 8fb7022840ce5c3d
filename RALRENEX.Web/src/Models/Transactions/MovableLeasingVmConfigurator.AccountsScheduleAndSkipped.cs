using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using RALRENEX.BL;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.Web.Models.Schedule;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;

namespace RALRENEX.Web.Models.Transactions
{
    public partial class MovableLeasingVmConfigurator : BaseTransactionVmConfigurator<MovableLeasingVM>
    {
        /// <summary>
        /// Each tuple ties a form property to a lookup property: the company Id on the form limits
        /// bank accounts to those whose owner has the same Id, and the third item gives the owner
        /// Code.
        /// </summary>
        private static readonly List<System.Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> _bankAccFilter
            = new List<System.Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>()
            {
                System.Tuple.Create(
                    PropertyPathInfo.Create<MovableLeasingVM, int>(e => e.Participants.Company.Id),
                    PropertyPathInfo.Create<Account2DI, int>(e => e.Master.AccOwner.Id),
                    PropertyPathInfo.Create<Account2DI, string>(e => e.Master.AccOwner.Code)
                )

            };

        private IList<System.Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> GetInitList()
        {
            // On insert there is no saved deal to take values from, so the list is empty;
            // otherwise currency, company and counterparty are initialised from the Folder.
            return IsForInsert
                ? new List<System.Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>()
                : new List<System.Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>()
                {
                    System.Tuple.Create(
                        PropertyPathInfo.Create<MovableLeasingVM, string>(e => e.Properties.TrnCcy.Id),
                        PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id),
                        PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id)
                    ),
                    System.Tuple.Create(
                    PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Company.Id),
                    PropertyPathInfo.Create<Folder,long>(e => e.Company.Id),
                    PropertyPathInfo.Create<Folder,string>(e => e.Company.Code)
                ),
                    System.Tuple.Create(
                    PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                    PropertyPathInfo.Create<Folder,long>(e => e.Counterparty.Id),
                    PropertyPathInfo.Create<Folder,string>(e => e.Counterparty.Code)
                )
                };
        }

        /// <summary>
        /// Shared by the main and both intercompany accounts; amount, currency and start date
        /// always come from Properties, and only the quotation place, its currency, the account and
        /// the side vary.
        /// </summary>
        private void ConfigureQuotationPlaceAndAmountAndTranCurrencyAndAccount<TAccount>(
            ref int orderNo,
            PropertyGroup propertyGroup,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, QuotationPlace>> qpExpression,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, string>> ccyExpression,
                Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, EntityExtender<TAccount, long>>> accountExpression,
                bool isDebit)
            where TAccount : AccountBaseCompany
        {
            // pageGroup and page are fields, so they must be assigned before this runs, or the
            // quotation-place fields get null page settings.
            PropertyTemplates.ConfigureQuotationPlaceByAccounts<MovableLeasingVM, long, TAccount>(this,
                ref orderNo,
                qpExpression,
                e => e.Entity.Properties.TrnAmount,
                e => e.Entity.Properties.TrnCcy,
                ccyExpression,
                e => e.Entity.Properties.StartDate,
                accountExpression,
                isDebit,
                1,
                propertyGroup,
                pageGroup,
                page);

        }

        /// <summary>
        /// Used by every account and quotation-place definition in this class; both must be set
        /// before any Configure* helper is called.
        /// </summary>
        private PageGroup pageGroup;
        private Page page;
        /// <summary>
        /// Read by ConfigureQuotationPlaceAndAmountAndTranCurrencyAndIntercoAccount; if not
        /// assigned first, the counterparty ToList() call throws.
        /// </summary>
        private List<(PropertyPathInfo, PropertyFilter)> intercoAccCompanyFilters;
        private List<(PropertyPathInfo, PropertyFilter)> intercoAccCounterpartyFilters;

        private void ConfigureQuotationPlaceAndAmountAndTranCurrencyAndIntercoAccount<TAccount>(
            ref int orderNo,
            PropertyGroup propertyGroup,
            bool isDebit,
            string flowName,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, EntityExtender<TAccount, long>>> mainAcc,
            Expression<System.Func<MovableLeasingVM, string>> initCcy,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, QuotationPlace>> mainAccQP,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, string>> mainAccQPCcy,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, EntityExtender<TAccount, long>>> intercoAcc1,
            Expression<System.Func<MovableLeasingVM, string>> intercoInitCcy1,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, QuotationPlace>> intercoQP1,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, string>> intercoQP1Ccy,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, EntityExtender<TAccount, long>>> intercoAcc2,
            Expression<System.Func<MovableLeasingVM, long>> intercoDependentAcc1,
            Expression<System.Func<MovableLeasingVM, string>> intercoInitCcy2,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, QuotationPlace>> intercoQP2,
            Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, string>> intercoQP2Ccy)
            where TAccount : AccountBaseCompany
        {
            // Order matters: each ConfigureAccount and quotation-place call advances orderNo, so
            // the fields appear as main account, its quotation place, first interco account, its
            // quotation place, second interco account, its quotation place.
            ConfigureAccount(ref orderNo, propertyGroup, mainAcc)
                .SetDisplay(name: flowName, resourceType: typeof(RALRENEX.BL.SR))
                .SetPropertyFilteredBy(_bankAccFilter, GetCcyInitListForAccount(initCcy));

            ConfigureQuotationPlaceAndAmountAndTranCurrencyAndAccount(ref orderNo, propertyGroup, mainAccQP, mainAccQPCcy, mainAcc, isDebit);

            ConfigureAccount(ref orderNo, propertyGroup, intercoAcc1, true)
                .SetPropertyFilteredBy(intercoAccCompanyFilters, GetCcyInitListForAccount(intercoInitCcy1))
                .SetDisplay(name: "IntercoAccCmp2Cntrprty", resourceType: null)
                .SetPredefinedView(1);

            // The first intercompany leg takes the opposite side (!isDebit) to the main account;
            // the second leg below goes back to isDebit.
            ConfigureQuotationPlaceAndAmountAndTranCurrencyAndAccount(ref orderNo, propertyGroup, intercoQP1, intercoQP1Ccy, intercoAcc1, !isDebit);

            // Copies the shared company-side list so the two currency/account filters added below
            // stay local to the second intercompany account and never leak into
            // intercoAccCounterpartyFilters.
            var counterpartyFilters = intercoAccCounterpartyFilters.ToList();
            // Active only when Setup.IntercoChart is false: the counterparty-side account is then
            // narrowed to the currency given by intercoInitCcy1.
            counterpartyFilters.Add((
                PropertyPathInfo.Create<Account2DI, string>(e => e.Master.Currency.Id),
                new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, string>(intercoInitCcy1),
                    ValidationProperty = PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Setup.IntercoChart),
                    ValidationValue = "false"
                }));
            // Active only when Setup.IntercoChart is true: the counterparty-side account is then
            // narrowed by Id to the value at intercoDependentAcc1, so the two filters switch on
            // the same flag.
            counterpartyFilters.Add((
                PropertyPathInfo.Create<Account2DI, long>(e => e.Id),
                new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(intercoDependentAcc1),
                    ValidationProperty = PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Setup.IntercoChart),
                    ValidationValue = "true"
                }));

            ConfigureAccount(ref orderNo, propertyGroup, intercoAcc2, true)
                .SetPropertyFilteredBy(counterpartyFilters, GetCcyInitListForAccount(intercoInitCcy2))
                .SetDisplay(name: "IntercoAccCntrprty2Cmp", resourceType: null)
                .SetPredefinedView(1);

            ConfigureQuotationPlaceAndAmountAndTranCurrencyAndAccount(ref orderNo, propertyGroup, intercoQP2, intercoQP2Ccy, intercoAcc2, isDebit);
        }

        public MovableLeasingVmConfigurator()
        {

        }
        /// <summary>
        /// Uses orderNo and then increments it, so every account takes the next display position.
        /// </summary>
        private PropertyMetadataDescriptor ConfigureAccount<TAccount>(ref int orderNo,
                PropertyGroup propertyGroup,
                Expression<System.Func<EntityWithExtenders<MovableLeasingVM, long>, EntityExtender<TAccount, long>>> accountExpression, bool isInterco = false)
                where TAccount : AccountBaseCompany
        {
            // isInterco picks intercoAccFilter rather than bankAccFilter; both are fields and must
            // be set before this is called.
            return Define(accountExpression)
                .SetPropertyOrder(orderNo++)
                .SetGroup(propertyGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(isInterco ? intercoAccFilter : bankAccFilter)
                .SetLookupDisplayProperty<Account2DI>("{0} - {1}", e => e.Master.Code, e => e.Master.Description);
        }
        private EntityFilterParameters intercoAccFilter;
        private EntityFilterParameters bankAccFilter;

        /// <summary>
        /// The schedule is edited as one PaymentSchedule model; RecalculateSchedule is kept as a
        /// hidden input so its value comes back with the form.
        /// </summary>
        protected void ConfigureSchedulePage(PageGroup pageGroup, Page page)
        {
            DefineOrdered<MovableLeasingScheduleModel>(e => e.Entity.ScheduleModel).SetPageToGroup(pageGroup, page).SetCustomDataType("PaymentSchedule");
            Define<bool>(e => e.Entity.RecalculateSchedule).SetHiddenInput(false, true);
        }

        /// <summary>
        /// Skipped properties are left out of the form; hidden ones are still posted back.
        /// </summary>
        protected void ConfigurePropertiesToSkip()
        {
            SkipBaseAuditProperties();

            Define<ISet<MovableLeasingSchedule>>(e => e.Entity.Schedule).SetToSkip();
            Define<ISet<MovableLeasingSchedule>>(e => e.Entity.GlobalSchedule).SetToSkip();
            Define<bool>(e => e.Entity.GenerateFlows).SetHiddenInput(false, true);
            // The posting fields are hidden on insert and skipped when editing, so they only come
            // from the form when a new deal is created.
            Define<bool>(e => e.Entity.PostCashFlows).SetHiddenInput(false, true).SetToSkip(!IsForInsert);
            Define<System.DateTime?>(e => e.Entity.PostMaturityFrom).SetHiddenInput(false, true).SetToSkip(!IsForInsert);
            Define<System.DateTime?>(e => e.Entity.PostMaturityTo).SetHiddenInput(false, true).SetToSkip(!IsForInsert);

            // PrevVersion is kept as a hidden input, not skipped, so the link to the earlier
            // version is posted back on save.
            Define<MovableLeasing>(e => e.Entity.PrevVersion).SetHiddenInput(false, true);
            Define<IEntity>(e => e.Entity.Owner).SetToSkip();
            Define<bool>(e => e.Entity.Default).SetToSkip();
            Define<bool>(e => e.Entity.WithExtenders).SetToSkip();
        }
    }
}
