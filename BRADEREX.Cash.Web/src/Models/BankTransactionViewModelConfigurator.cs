/*
 * Configures how a bank transaction view model is laid out as a generated card. Three pages hold
 * the fields: a general page, an additional page and a SEPA page. Each property is registered
 * through DefineOrdered and chained setters that assign its page, its property group (a titled
 * table section) and flags such as hidden, skipped or disabled. One `pageGroup` and the three
 * `Page` objects are shared by every definition. The two amount fields are set up through
 * `PropertyTemplates.ConfigureCurrencyAmount`, which receives `GetIndex()` at its place in the
 * sequence and a direction converter from the IoC container. Every field on the SEPA page is
 * disabled, so that page only displays imported data.
 */
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.Web.Models {
    /// <summary>
    /// Контекст создания представления BankTransactionViewModel
    /// </summary>
    public class BankTransactionViewModelConfigurator : MiroLin.Web.ViewModelConfiguration.EntityWithWarnAndXEyeViewModelConfigurator<BankTransactionVM, long> {

        /// <summary>
        /// Customize custom prop displaying
        /// </summary>
        protected override void InitializeCustomDisplay() {
            // Runs the inherited configuration first, so the definitions below are added on top of
            // whatever the base configurator sets up.
            base.InitializeCustomDisplay();

            //GROUPS and PAGES
            PageGroup pageGroup = new PageGroup();
            // The index starts at 0 and is pre-incremented for each later page, giving the general
            // page 0, the additional page 1 and the SEPA page 2. Only the general page gets the
            // extra `true` argument.
            var pageIdx = 0;
            Page GeneralPage = new Page(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, pageIdx,true);
            Page AdditinalPage = new Page(() => SR.AdditionalInfo, ++pageIdx);
            Page SEPAPage = new Page(() => SR.SEPAInfo, ++pageIdx);

            #region GeneralInfo
            // Resolved once from the IoC container and handed to both currency-amount templates
            // below. Those templates use it together with `BTC.Direction` when configuring the
            // `IsDebit` field.
            BRADEREX.Cash.BL.Modularity.ICashDirectionConverter converter = MiroLin.BL.IocContainer.Get<BRADEREX.Cash.BL.Modularity.ICashDirectionConverter>();

            // Untitled group (null label) that collects all the main transaction fields on the
            // general page. It uses a table layout with default builder settings.
            var groupTransaction = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(null, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            // The related details object is skipped, while its key is kept as a hidden input on
            // the next definition. The identifier therefore stays in the form without the related
            // entity being rendered.
            DefineOrdered(e => e.Entity.BnkFileEntryDetails)
                .SetToSkip();
            DefineOrdered(e => e.Entity.BnkFileEntryDetailsId)
                .SetHiddenInput();
            // The account lookup lists `CntrvCurrency.Id` of the transaction and the master
            // currency id of `Account2Cash` among its initialised properties. It also declares a
            // one-way relation named `trxCurrencyRelation`. That relation ties the account's
            // master currency id to the field whose name is built from the `TrnCurrency`
            // expression plus `_SelectedCode`. The lookup shows the master code and spans three
            // table columns.
            DefineOrdered(e => e.Entity.Account)
                .SetInitialisedProperties(PropertyPathInfo.Create<BankTransaction, string>(e => e.CntrvCurrency.Id), PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id), PropertyPathInfo.Create<Account2Cash,string>(e => e.Master.Currency.Id))
                .SetLookupOneWayRelation(PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id), LambdaToString<BRADEREX.GeneralSetup.BL.Currency>(e => e.Entity.TrnCurrency) + "_SelectedCode", "trxCurrencyRelation")
                .SetLookupDisplayProperty(PropertyPathInfo.Create<Account2Cash,string>(e => e.Master.Code))
                .SetTableColspan(3)
                .SetPageToGroup(pageGroup, GeneralPage)
                .SetGroup(groupTransaction);

            // Kept as a hidden input, so the value travels with the form but is never shown.
            DefineOrdered(e => e.Entity.FlowCode)
                                .SetHiddenInput()
                                ;
            // The lookup display uses the format `{0}` over two `BnkStatementType` paths: `Code`
            // and `Direction`. The same `Direction` is what the currency-amount templates below
            // read through `e.Entity.BTC.Direction`.
            DefineOrdered(e => e.Entity.BTC)
                .SetLookupDisplayProperty(new[] { 1 }, "{0}",
                                            PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.BnkStatementType,string>(e => e.Code), PropertyPathInfo.Create<BRADEREX.GeneralSetup.BL.BnkStatementType,TrxDirection>(e => e.Direction))
                .SetPageToGroup(pageGroup, GeneralPage)
                .SetGroup(groupTransaction);

            //# Reference to BankTransactionVM.BTCLocal
            DefineOrdered(e => e.Entity.BTCLocal)
                .SetPageToGroup(pageGroup, GeneralPage)
                .SetGroup(groupTransaction);

            //# Subject to fees
            DefineOrdered(e => e.Entity.SubjectToFees)
                               .SetPageToGroup(pageGroup, GeneralPage)
                               .SetGroup(groupTransaction);

            //# Processing
            DefineOrdered(e => e.Entity.Processed)
                               .SetPageToGroup(pageGroup, GeneralPage)
                               .SetGroup(groupTransaction);



            // Sets up the editable transaction amount and its currency. The amount is mandatory,
            // the currency is optional and `IsDebit` is read-only, derived through the converter
            // from the statement type's direction. `dependantAmount` names `Amount`, which links
            // this pair to the read-only counter-value amount configured after the transaction
            // date.
            PropertyTemplates.ConfigureCurrencyAmount(this,
                GetIndex(),
                e => e.Entity.TrnAmount,
                e => e.Entity.TrnCurrency,
                e => e.Entity.IsDebit,
                e => e.Entity.BTC.Direction,
                converter,
                1, groupTransaction,
                pageGroup, GeneralPage
                , isAmountReadOnly: false
                , currencyReadOnly: false
                , isMandatory: true
                , isCurrencyMandatory: false
                , isDebitReadOnly: true
                , dependantAmount: e => e.Entity.Amount
                , currencyValuePropertyExpression: null);

            //# Transaction date
            DefineOrdered(e => e.Entity.TrnDate)
                .SetPageToGroup(pageGroup, GeneralPage)
                .SetGroup(groupTransaction);

            // Second currency-amount pair: `Amount` in `CntrvCurrency`, with both the amount and
            // the currency read-only and neither mandatory. It shares the `IsDebit` and direction
            // expressions with the transaction amount. It is the dependant named by the first
            // template, and its currency id is one of the Account lookup's initialised properties.
            PropertyTemplates.ConfigureCurrencyAmount(this,
                GetIndex(),
                e => e.Entity.Amount,
                e => e.Entity.CntrvCurrency,
                e => e.Entity.IsDebit,
                e => e.Entity.BTC.Direction,
                converter,
                1, groupTransaction,
                pageGroup, GeneralPage
                , isAmountReadOnly: true
                , currencyReadOnly: true
                , isMandatory: false
                , isCurrencyMandatory: false
                );


            //# Value date
            DefineOrdered(e => e.Entity.ValueDate)
                .SetPageToGroup(pageGroup, GeneralPage)
                .SetGroup(groupTransaction);
                

            //# Description
            DefineOrdered(e => e.Entity.Description)
                .SetTableColspan(3)
                .SetPageToGroup(pageGroup, GeneralPage)
                .SetGroup(groupTransaction);
            
            // The cheque number spans three table columns, like the account and description
            // fields.
            DefineOrdered(e => e.Entity.ChequeNB)
                .SetTableColspan(3)
                .SetPageToGroup(pageGroup, GeneralPage)
                .SetGroup(groupTransaction);

            // The reconciliation state is shown but disabled. It spans three columns inside the
            // untitled transaction group.
            DefineOrdered(e => e.Entity.RecState)
                .SetDisabled()
                .SetTableColspan(3)
                .SetPageToGroup(pageGroup, GeneralPage)
                .SetGroup(groupTransaction);

            // The origin section on the additional page has a table layout configured with the
            // extra arguments `false`, `null`, `1`. The balance and audit groups below use the
            // same settings.
            var originGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Origin, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder(), false, null, 1));

            // The origin reference itself is placed on the additional page without a group. Its
            // `Id` and `Description` sub-properties go into `originGroup`: the id as a hidden
            // input and the description as disabled text.
            DefineOrdered(e => e.Entity.Origin)
                .SetPageToGroup(pageGroup, AdditinalPage);
            DefineOrdered(e => e.Entity.Origin.Id)
                .SetHiddenInput()
                .SetGroup(originGroup)
                .SetPageToGroup(pageGroup, AdditinalPage);
            DefineOrdered(e => e.Entity.Origin.Description)
                .SetDisabled()
                .SetGroup(originGroup)
                .SetPageToGroup(pageGroup, AdditinalPage);

            // Rendered as a flags enumeration, so several origin flags can appear at once. It is
            // disabled, so the value cannot be changed from this card.
            DefineOrdered(e => e.Entity.OriginFlags)
                .SetFlagsEnum()
                .SetDisabled()
                .SetGroup(originGroup)
                .SetPageToGroup(pageGroup, AdditinalPage);

            // The two balance-usage flags are grouped under the shared `Balances` resource label
            // and are both disabled.
            var balGroup = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(() => MiroLin.Web.SR.Balances, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder(), false, null, 1));
            DefineOrdered(e => e.Entity.UseInBalanceVal).SetDisabled().SetGroup(balGroup).SetPageToGroup(pageGroup, AdditinalPage);
            DefineOrdered(e => e.Entity.UseInBalanceTrn).SetDisabled().SetGroup(balGroup).SetPageToGroup(pageGroup, AdditinalPage);

            // The audit section holds the creation time, modification time and modifier. All three
            // are disabled because they are displayed but not edited here.
            var auditGroup = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(() => SR.Audit, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder(), false, null, 1));
            DefineOrdered(e => e.Entity.CreationDateTime)
                .SetDisabled()
                .SetGroup(auditGroup)
                .SetPageToGroup(pageGroup, AdditinalPage);
            DefineOrdered(e => e.Entity.ModificationDateTime)
                .SetDisabled()
                .SetGroup(auditGroup)
                .SetPageToGroup(pageGroup, AdditinalPage);
            DefineOrdered(e => e.Entity.ModifiedBy)
                .SetDisabled()
                .SetGroup(auditGroup)
                .SetPageToGroup(pageGroup, AdditinalPage);

            // The results collection is skipped entirely and has no place on any page.
            DefineOrdered(e => e.Entity.Results)
                .SetToSkip();

            #endregion

            // Although this group sits under the AdditionalInfo region, the properties in it are
            // placed on the SEPA page. Its title comes from the `GeneralInfo` resource.
            var additionalGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.GeneralInfo, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder()));

            #region AdditionalInfo
            // `SetDisplay` with `BRADEREX.GeneralSetup.BL.SR` makes the label come from that
            // resource type. Every remaining SEPA field repeats this setting.
            DefineOrdered(e => e.Entity.AdditionalTransactionInfo)
                .SetPageToGroup(pageGroup, SEPAPage).SetDisabled()
                .SetGroup(additionalGroup)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR))
                ;
            DefineOrdered(e => e.Entity.RemittanceInformation)
                .SetPageToGroup(pageGroup, SEPAPage).SetDisabled()
                .SetGroup(additionalGroup)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR))
                ;
            DefineOrdered(e => e.Entity.AccountServicerReference)
                .SetPageToGroup(pageGroup, SEPAPage).SetDisabled()
                .SetGroup(additionalGroup)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR))
                ;
            DefineOrdered(e => e.Entity.RemittanceInformationRef)
                .SetPageToGroup(pageGroup, SEPAPage).SetDisabled()
                .SetGroup(additionalGroup)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR))
                ;
            DefineOrdered(e => e.Entity.AccountServicerReference2)
                .SetPageToGroup(pageGroup, SEPAPage).SetDisabled()
                .SetGroup(additionalGroup)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR))
                ;
            #endregion

            #region SEPAInfo
            // This group's table layout takes `2` as its last argument, where the origin, balance
            // and audit groups use `1`. Each of the six information lines spans three columns.
            var infoGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.BL.SR.AdditionalInformation, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder(), false, null, 2));
            DefineOrdered(e => e.Entity.AdditionalInformation1).SetDisabled()
                .SetTableColspan(3)
                .SetGroup(infoGroup).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.AdditionalInformation2).SetDisabled()
                .SetTableColspan(3)
                .SetGroup(infoGroup).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.AdditionalInformation3).SetDisabled()
                .SetTableColspan(3)
                .SetGroup(infoGroup).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.AdditionalInformation4).SetDisabled()
                .SetTableColspan(3)
                .SetGroup(infoGroup).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.AdditionalInformation5).SetDisabled()
                .SetTableColspan(3)
                .SetGroup(infoGroup).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.AdditionalInformation6).SetDisabled()
                .SetTableColspan(3)
                .SetGroup(infoGroup).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));

            // Holds the payment identifiers (instruction, end-to-end, transaction and mandate
            // ids), all read-only on the SEPA page.
            var glTransaction = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.Transaction, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder()));

            DefineOrdered(e => e.Entity.InstructionId).SetDisabled()
                .SetGroup(glTransaction).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.EndToEndId).SetDisabled()
                .SetGroup(glTransaction).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.TransactionId).SetDisabled()
                .SetGroup(glTransaction).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.MandateId).SetDisabled()
                .SetGroup(glTransaction).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));

            // Groups the instructed amount with its source currency and exchange rate. All three
            // are disabled and labelled from the GeneralSetup resources.
            var glInstructedAmount = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.InstructedAmount, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder()));
             DefineOrdered(e => e.Entity.InstructedAmount).SetDisabled()
                 .SetGroup(glInstructedAmount).SetPageToGroup(pageGroup, SEPAPage)
                 .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
             DefineOrdered(e => e.Entity.InstructedAmountSourceCurrency).SetDisabled()
                 .SetGroup(glInstructedAmount).SetPageToGroup(pageGroup, SEPAPage)
                 .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
             DefineOrdered(e => e.Entity.InstructedAmountExchangeRate).SetDisabled()
                 .SetGroup(glInstructedAmount).SetPageToGroup(pageGroup, SEPAPage)
                 .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));

            // The debtor section lists the name, id, code and account details of the debtor,
            // followed by the ultimate debtor's name, id and code.
            var glDebtor = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.Debtor, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            DefineOrdered(e => e.Entity.DebtorName).SetDisabled()
                .SetGroup(glDebtor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.DebtorId).SetDisabled()
                .SetGroup(glDebtor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.DebtorCode).SetDisabled()
                .SetGroup(glDebtor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));

            DefineOrdered(e => e.Entity.DebtorAccount).SetDisabled()
                .SetGroup(glDebtor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.DebtorAccountId).SetDisabled()
                .SetGroup(glDebtor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.UltimateDebtorName).SetDisabled()
                .SetGroup(glDebtor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.UltimateDebtorId).SetDisabled()
                .SetGroup(glDebtor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.UltimateDebtorCode).SetDisabled()
                .SetGroup(glDebtor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));

            // The creditor section mirrors the debtor layout, but lists no separate creditor
            // account id. It ends with the ultimate creditor's BIC, the only field in this group
            // that spans three columns.
            var glCreditor = new PropertyGroup(() => BRADEREX.GeneralSetup.Web.SR.Creditor, layoutBuilder: new TableLayoutBuilder(new PropertiesLayoutBuilder()));
            DefineOrdered(e => e.Entity.CreditorName).SetDisabled()
                .SetGroup(glCreditor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.CreditorId).SetDisabled()
                .SetGroup(glCreditor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.CreditorCode).SetDisabled()
                .SetGroup(glCreditor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.CreditorAccount).SetDisabled()
                .SetGroup(glCreditor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.UltimateCreditorName).SetDisabled()
                .SetGroup(glCreditor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.UltimateCreditorId).SetDisabled()
                .SetGroup(glCreditor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR));
            DefineOrdered(e => e.Entity.UltimateCreditorAnyBIC).SetDisabled()
                .SetGroup(glCreditor).SetPageToGroup(pageGroup, SEPAPage)
                .SetDisplay(resourceType: typeof(BRADEREX.GeneralSetup.BL.SR)).SetTableColspan(3);
            #endregion
        }
    }
}
