/*
 * Lays out the settle page of the movable leasing view model. It places the five flows (rent, tax,
 * fee, payment, repayment), each with a bank part and two interco parts, on the given page. It
 * then shows the read-only status and setup fields and hands each flow to a shared helper that
 * lays out its accounts, quotation places and currencies. The page, page group and account filters
 * are stored in configurator fields first, because the helper reads them from there, so they must
 * be set before any helper call. It ends by defining the external account lookup, filtered by the
 * side-B party type and the transaction currency.
 */
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Accounts;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using static BRADEREX.Cash.BL.SR;
using static BRADEREX.GeneralSetup.BL.SR;
using static MiroLin.BL.SR;
using static MiroLin.Web.SR;
using static RALRENEX.BL.SR;
using MiroLin.Tech.BL;

namespace RALRENEX.Web.Models.Transactions
{
    public partial class MovableLeasingVmConfigurator : BaseTransactionVmConfigurator<MovableLeasingVM>
    {
        /// <summary>
        /// Takes the display-order counter by ref: every Define below uses the current value of i
        /// and then advances it, so the caller gets back the next free position. For example, if i
        /// enters as 5, the twenty-one flow definitions take positions 5 to 25, and the status
        /// field takes 26.
        /// </summary>
        protected virtual void ConfigureSettlePage(ref int i, PageGroup pageGroup, Page page)
        {
            // The flows' helper (ConfigureQuotationPlaceAndAmountAndTranCurrencyAndIntercoAccount) reads the page and the
            // account filters from the configurator's fields.
            this.pageGroup = pageGroup;
            this.page = page;
            #region Filters 

            // Fresh filter objects are built on every call and replace any earlier ones in the
            // fields, so calling this method again does not stack conditions onto old filters.
            bankAccFilter = new EntityFilterParameters();
            intercoAccFilter = new EntityFilterParameters();
            // Both filters test Master.IsInterco, but against opposite values, passed as the
            // strings from false.ToString() and true.ToString() with bool as the declared type.
            // Any given account therefore matches exactly one of the two filters.
            bankAccFilter.AddFilter(PropertyPathInfo.Create<Account2DI, bool>(e => e.Master.IsInterco), FilterOperator.Equal, false.ToString(), typeof(bool));
            intercoAccFilter.AddFilter(PropertyPathInfo.Create<Account2DI, bool>(e => e.Master.IsInterco), FilterOperator.Equal, true.ToString(), typeof(bool));


            // Conditions for the company-side interco account lookup. The account owner id must
            // equal Participants.Company.Id, and the owner code is used as display text. The two
            // RelatedCmp.Id entries both point at Counterparty.Id and form OR group 1, the second
            // with IsNot set. The last entry names Setup.IntercoChart as target and validation
            // property, with validation value "true".
            intercoAccCompanyFilters = new List<(PropertyPathInfo, PropertyFilter)>
            {
                (PropertyPathInfo.Create<Account2DI, long>(e => e.Master.AccOwner.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Company.Id),
                    DisplayTextPropertyPath = PropertyPathInfo.Create<Account2DI, string>(e => e.Master.AccOwner.Code),
                }),
                                (PropertyPathInfo.Create<Account2DI, long, IntercoAccount, long>(e => e.Master, dE => dE.RelatedCmp.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                    InOrGroup=true,
                    OrGroupNumber=1
                }),
                (PropertyPathInfo.Create<Account2DI, long, IntercoAccount, long>(e => e.Master, dE => dE.RelatedCmp.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                    IsNot = true,
                    InOrGroup=true,
                    OrGroupNumber=1
                }),
                (PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Setup.IntercoChart), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Setup.IntercoChart),
                    ValidationProperty = PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Setup.IntercoChart),
                    ValidationValue="true",
                }),
            };
            // Mirror of the company-side list with Company and Counterparty swapped: the owner
            // must be the counterparty, and the OR group 1 entries compare RelatedCmp.Id with
            // Participants.Company.Id.
            intercoAccCounterpartyFilters = new List<(PropertyPathInfo, PropertyFilter)>
            {
                (PropertyPathInfo.Create<Account2DI, long>(e => e.Master.AccOwner.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                    DisplayTextPropertyPath = PropertyPathInfo.Create<Account2DI, string>(e => e.Master.AccOwner.Code),
                }),
                                (PropertyPathInfo.Create<Account2DI, long, IntercoAccount, long>(e => e.Master, dE => dE.RelatedCmp.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Company.Id),
                    InOrGroup=true,
                    OrGroupNumber=1
                }),
                (PropertyPathInfo.Create<Account2DI, long, IntercoAccount, long>(e => e.Master, dE => dE.RelatedCmp.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Company.Id),
                    IsNot = true,
                    InOrGroup=true,
                    OrGroupNumber=1
                }),
                (PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Setup.IntercoChart), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Setup.IntercoChart),
                    ValidationProperty = PropertyPathInfo.Create<MovableLeasingVM, bool>(e => e.Setup.IntercoChart),
                    ValidationValue="true",
                }),
            };
            #endregion

            // The flow container is defined before its parts, and the order of these Define calls
            // fixes their display order.
            Define(e => e.Entity.Flows).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);



            // Every flow gets the same three parts in the same order: Bank, IntercoCmp,
            // IntercoCntrp. This takes four order slots per flow.
            Define(e => e.Entity.Flows.Rent).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Rent.Bank).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Rent.IntercoCmp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Rent.IntercoCntrp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);



            // Tax follows Rent and keeps the same Bank, IntercoCmp, IntercoCntrp pattern.
            Define(e => e.Entity.Flows.Tax).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Tax.Bank).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Tax.IntercoCmp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Tax.IntercoCntrp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);



            // Fee keeps the same pattern, so its four positions follow directly after Tax's.
            Define(e => e.Entity.Flows.Fee).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Fee.Bank).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Fee.IntercoCmp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Fee.IntercoCntrp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);



            // Payment is defined after Fee. The helper calls further down keep this same flow
            // order: rent, tax, fee, payment, repayment.
            Define(e => e.Entity.Flows.Payment).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Payment.Bank).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Payment.IntercoCmp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Payment.IntercoCntrp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);


            // Repayment is the last flow here. Its IntercoCntrp entry is the last of the
            // twenty-one flow positions taken before the status field.
            Define(e => e.Entity.Flows.Repayment).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Repayment.Bank).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Repayment.IntercoCmp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.Flows.Repayment.IntercoCntrp).SetPropertyOrder(i++).
                  SetPageToGroup(pageGroup, page);



            // Uses an empty caption and a three-column grid. Status is disabled, so it is shown
            // but not edited, and it is rendered as an entity drop-down.
            var statusGroup = new PropertyGroup(() => "", new ResponsiveGridLayoutBuilder(columns: 3));

            Define(e => e.Entity.GeneralInfo.Status).SetPropertyOrder(i++).
                SetGroup(statusGroup).SetDisabled().
                 SetPageToGroup(pageGroup, page).SetDropDownListEntity();

            // Bank accounts, interco accounts and interco chart are disabled in this group; only
            // IntercoFlowsType below stays editable.
            var setupGroup = new PropertyGroup(() => "", new ResponsiveGridLayoutBuilder(columns: 3));

            Define(e => e.Entity.Setup.BankAccounts).SetPropertyOrder(i++).
                SetGroup(setupGroup).SetDisabled().
                 SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.Setup.IntercoAccounts).SetPropertyOrder(i++).
                SetGroup(setupGroup).SetDisabled().
                 SetPageToGroup(pageGroup, page);

            // IntercoChart is the same property that both interco account filter lists use as
            // their validation property with the value "true".
            Define(e => e.Entity.Setup.IntercoChart).SetPropertyOrder(i++).
                SetGroup(setupGroup).SetDisabled().
                 SetPageToGroup(pageGroup, page);

            // The caption for this field comes from the "IntercoFlowsFor" resource in
            // BRADEREX.Cash.BL.SR and not from its property name. The value 10000 is the second
            // argument passed to Display.
            Define(e => e.Entity.Setup.IntercoFlowsType).SetPropertyOrder(i++).
                SetGroup(setupGroup).
                       SetDisplayName(BRADEREX.Cash.BL.SR.IntercoFlowsFor).
                       SetPageToGroup(pageGroup, page);

            // This group's caption is a single space, unlike the empty captions of the status and
            // setup groups. Each flow gets its own two-column group.
            var rentGroup = new PropertyGroup(() => " ", new ResponsiveGridLayoutBuilder(columns: 2));
            
            // The arguments are positional. After the counter, the group, a flag and the flow name
            // come three blocks: bank, company interco and counterparty interco. The first two
            // blocks each give the entity account, the view-model currency, the entity quotation
            // place and the entity currency. The counterparty block adds the id of the
            // company-side interco account, taken from the view-model root rather than from
            // Entity. Swapping blocks or entries would bind fields to the wrong side. Rent passes
            // false as the flag.
            ConfigureQuotationPlaceAndAmountAndTranCurrencyAndIntercoAccount
                (ref i, rentGroup, false, "Rent", 
                 e => e.Entity.Flows.Rent.Bank.Acc,
                 e => e.RentBnkAccCcy, 
                 e => e.Entity.FlowsRentBankQP,
                 e => e.Entity.RentBnkAccCcy,
                 
                 e => e.Entity.Flows.Rent.IntercoCmp.Acc,
                 e => e.RentIntCmpAccCcy,
                 e => e.Entity.FlowsRentIntercoCmpQP,
                 e => e.Entity.RentIntCmpAccCcy,

                 e => e.Entity.Flows.Rent.IntercoCntrp.Acc,
                 e => e.Flows.Rent.IntercoCmp.Acc.Id,
                 e => e.RentIntCntrAccCcy,
                 e => e.Entity.FlowsRentIntercoCntrpQP,
                 e => e.Entity.RentIntCntrAccCcy);


            // Each flow gets its own two-column group, so the helper's fields for one flow are not
            // mixed with those of another.
            var taxGroup = new PropertyGroup(() => " ", new ResponsiveGridLayoutBuilder(columns: 2));

            // Tax passes true as the flag, as Fee does; Rent, Payment and Repayment pass false.
            ConfigureQuotationPlaceAndAmountAndTranCurrencyAndIntercoAccount
                (ref i, taxGroup, true, "Tax",
                 e => e.Entity.Flows.Tax.Bank.Acc,
                 e => e.TaxBnkAccCcy,
                 e => e.Entity.FlowsTaxBankQP,
                 e => e.Entity.TaxBnkAccCcy,

                 e => e.Entity.Flows.Tax.IntercoCmp.Acc,
                 e => e.TaxIntCmpAccCcy,
                 e => e.Entity.FlowsTaxIntercoCmpQP,
                 e => e.Entity.TaxIntCmpAccCcy,

                 e => e.Entity.Flows.Tax.IntercoCntrp.Acc,
                 e => e.Flows.Tax.IntercoCmp.Acc.Id,
                 e => e.TaxIntCntrAccCcy,
                 e => e.Entity.FlowsTaxIntercoCntrpQP,
                 e => e.Entity.TaxIntCntrAccCcy);

            // Fee's group follows the same one-group-per-flow layout.
            var feeGroup = new PropertyGroup(() => " ", new ResponsiveGridLayoutBuilder(columns: 2));

            // Same argument layout as Rent, with every path switched to the Fee flow and the flag
            // set to true.
            ConfigureQuotationPlaceAndAmountAndTranCurrencyAndIntercoAccount
                (ref i, feeGroup, true, "Fee",
                 e => e.Entity.Flows.Fee.Bank.Acc,
                 e => e.FeeBnkAccCcy,
                 e => e.Entity.FlowsFeeBankQP,
                 e => e.Entity.FeeBnkAccCcy,
                 
                 e => e.Entity.Flows.Fee.IntercoCmp.Acc,
                 e => e.FeeIntCmpAccCcy,
                 e => e.Entity.FlowsFeeIntercoCmpQP,
                 e => e.Entity.FeeIntCmpAccCcy,
                 
                 e => e.Entity.Flows.Fee.IntercoCntrp.Acc,
                 e => e.Flows.Fee.IntercoCmp.Acc.Id,
                 e => e.FeeIntCntrAccCcy,
                 e => e.Entity.FlowsFeeIntercoCntrpQP,
                 e => e.Entity.FeeIntCntrAccCcy);

            // Payment's own group, laid out in two columns like the other flows.
            var paymentGroup = new PropertyGroup(() => " ", new ResponsiveGridLayoutBuilder(columns: 2));

            // Same layout with the Payment paths and the flag set to false.
            ConfigureQuotationPlaceAndAmountAndTranCurrencyAndIntercoAccount
                (ref i, paymentGroup, false, "Payment",
                 e => e.Entity.Flows.Payment.Bank.Acc,
                 e => e.PaymentBnkAccCcy,
                 e => e.Entity.FlowsPaymentBankQP,
                 e => e.Entity.PaymentBnkAccCcy,

                 e => e.Entity.Flows.Payment.IntercoCmp.Acc,
                 e => e.PaymentIntCmpAccCcy,
                 e => e.Entity.FlowsPaymentIntercoCmpQP,
                 e => e.Entity.PaymentIntCmpAccCcy,

                 e => e.Entity.Flows.Payment.IntercoCntrp.Acc,
                 e => e.Flows.Payment.IntercoCmp.Acc.Id,
                 e => e.PaymentIntCntrAccCcy,
                 e => e.Entity.FlowsPaymentIntercoCntrpQP,
                 e => e.Entity.PaymentIntCntrAccCcy);


            // Repayment's own group, the last of the five flow groups.
            var repaymentGroup = new PropertyGroup(() => " ", new ResponsiveGridLayoutBuilder(columns: 2));

            // The last helper call, which also advances i past every field the helper defines for
            // Repayment.
            ConfigureQuotationPlaceAndAmountAndTranCurrencyAndIntercoAccount
                (ref i, repaymentGroup, false, "Repayment",
                 e => e.Entity.Flows.Repayment.Bank.Acc,
                 e => e.RepaymentBnkAccCcy,
                 e => e.Entity.FlowsRepaymentBankQP,
                 e => e.Entity.RepaymentBnkAccCcy,

                 e => e.Entity.Flows.Repayment.IntercoCmp.Acc,
                 e => e.RepaymentIntCmpAccCcy,
                 e => e.Entity.FlowsRepaymentIntercoCmpQP,
                 e => e.Entity.RepaymentIntCmpAccCcy,

                 e => e.Entity.Flows.Repayment.IntercoCntrp.Acc,
                 e => e.Flows.Repayment.IntercoCmp.Acc.Id,
                 e => e.RepaymentIntCntrAccCcy,
                 e => e.Entity.FlowsRepaymentIntercoCntrpQP,
                 e => e.Entity.RepaymentIntCntrAccCcy);


            // A single column, so the external account lookup takes the full row width.
            var externalAccountGroup = new PropertyGroup(() => " ", new ResponsiveGridLayoutBuilder(columns: 1));

            // The returned builder is kept so the lookup display and the filters can be chained
            // onto it below.
            var externalAccount = Define(e => e.Entity.Flows.ExternalAccount).SetPropertyOrder(i++).SetGroup(externalAccountGroup)
                        .SetPageToGroup(pageGroup, page);

            // There is one entry for each account projection type: Account2DI, AccountB2DI,
            // AccountBB2DI and AccountCP2DI. Each requires the account owner id to equal
            // Participants.Counterparty.Id. Each also carries SideBPartyType as validation
            // property, with the caption of Company, Bank, BankBranch or CounterParty as its
            // value. The last entry applies to AccountBase2DI with the Equal operator, so the
            // account currency must match the transaction currency Properties.TrnCcy.
            var settlementPurposeFilters = new List<(PropertyPathInfo Target, PropertyFilter Source)>
            {
                (PropertyPathInfo.Create<Account2DI, long>(e => e.Master.AccOwner.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                    ValidationProperty = PropertyPathInfo.Create<MovableLeasingVM, string>(e => e.SideBPartyType),
                    ValidationValue = BRADEREX.GeneralSetup.BL.PartyType.Company.GetEnumElementCaption()
                }),
                (PropertyPathInfo.Create<AccountB2DI, long>(e => e.Master.AccOwner.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                    ValidationProperty = PropertyPathInfo.Create<MovableLeasingVM, string>(e => e.SideBPartyType),
                    ValidationValue = BRADEREX.GeneralSetup.BL.PartyType.Bank.GetEnumElementCaption()
                }),
                (PropertyPathInfo.Create<AccountBB2DI, long>(e => e.Master.AccOwner.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                    ValidationProperty = PropertyPathInfo.Create<MovableLeasingVM, string>(e => e.SideBPartyType),
                    ValidationValue = BRADEREX.GeneralSetup.BL.PartyType.BankBranch.GetEnumElementCaption()
                }),
                (PropertyPathInfo.Create<AccountCP2DI, long>(e => e.Master.AccOwner.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, long>(e => e.Participants.Counterparty.Id),
                    ValidationProperty = PropertyPathInfo.Create<MovableLeasingVM, string>(e => e.SideBPartyType),
                    ValidationValue = BRADEREX.GeneralSetup.BL.PartyType.CounterParty.GetEnumElementCaption()
                }),
                (PropertyPathInfo.Create<AccountBase2DI, string>(e => e.Master.Currency.Id), new PropertyFilter
                {
                    TargetPropertyPath = PropertyPathInfo.Create<MovableLeasingVM, string>(e => e.Properties.TrnCcy.Id),
                    Operator = FilterOperator.Equal.ToStringEnum()
                })
            };

            // Shows each candidate as code and description joined by " - ". For example, code "A1"
            // and description "Main" give "A1 - Main".
            externalAccount.
            SetLookupDisplayProperty<AccountBase2DI>("{0} - {1}", x => x.Master.Code, x => x.Master.Description).
            SetPropertyFilteredBy(
                settlementPurposeFilters
                ,
                new[]
                {
                    new InitializePropertyInfo
                    {
                        // On selection, SideBPartyType is initialized from the chosen account: the
                        // id comes from Master.Id and the text from Master.AccOwnerType.
                        // SideBPartyType is the same value the settlement-purpose filters above
                        // compare with the party-type captions.
                        TargetProperty = PropertyPathInfo.Create<MovableLeasingVM, string>(e => e.SideBPartyType),
                        SourceIdProperty = PropertyPathInfo.Create<AccountBase2DI, long>(c => c.Master.Id),
                        SourceTextProperty = PropertyPathInfo.Create<AccountBase2DI, BRADEREX.GeneralSetup.BL.PartyType?>(c => c.Master.AccOwnerType)
                    }
                });
        }

    }
}
