/*
 * Builds the edit card for a payment transfer by recording property metadata and card actions on
 * top of a generic transfer configurator. It supplies a caption from the transaction number, the
 * Payment category, two extra card actions, an occasional counterparty page, linked participant
 * lookups, currency conversion, flow, audit and purpose fields. Most overrides share a property
 * order counter i, and a page counter pi, passed by reference; each definition takes the current
 * value and increments it, so display order follows call order. Participant lookups form a chain:
 * a chosen party narrows the account list, and the chosen account fills a hidden filter id that in
 * turn narrows the bank identifier list.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.IBAN;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;

namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// Factory for the payment transfer view model.
    /// </summary>
    public class PaymentTransferViewModelConfigurator : PaymentTransferBaseVMConfigurator<PaymentTransfer, PaymentTransferVM, PaymentTransferParticipants, PaymentTransferProperties, CounterPartyAccount, AccountCounterParty2Cash, BankAccountIdentifierCP>
    {
        /// <summary>
        /// Gets the transaction number from the specified entity.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <returns>The numberId.</returns>
        public override string GetCaptionId(object entity)
        {
            // The caption is the transaction number, reached through the view model's Entity, then
            // GeneralInfo, then TrnNumber; turning the untyped entity argument into that path is
            // left to GetCaptionIdFromEntity.
            return GetCaptionIdFromEntity(x => x.Entity.GeneralInfo.TrnNumber, entity);
        }

        /// <summary>
        /// Gets the cash transaction category.
        /// </summary>
        /// <returns>The cash transaction category.</returns>
        protected override CashTransactionCategory GetCashTransactionCategory()
        {
            // Returns Payment whatever the entity is; nothing about the card changes this
            // category.
            return CashTransactionCategory.Payment;
        }

        /// <summary>
        /// Initialize available actions.
        /// </summary>
        /// <param name="model">User card actions.</param>
        /// <param name="customAvailability">Custom action availability.</param>
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            // The guard runs before the base call, so neither the base nor the two AddCardAction
            // chains below ever see a null model.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // The inherited actions are registered first, so the template and bank actions added
            // below come after them in the model.
            base.InitializeActions(model, customAvailability);

            // The lambda only selects PaymentTransferController.SaveAsTemplate for the action.
            // Choosing the action opens a dialog whose OK and cancel buttons each name a
            // client-side script function by string. Those strings must match the script module's
            // member names exactly, or the buttons do nothing useful. Both buttons have Major
            // priority, and the action is shown as a primary card button styled btn-secondary.
            model
                .AddCardAction<PaymentTransferController>(c => c.SaveAsTemplate(null, null, null, false, false, false, false), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
                .SetDisplayText(() => MiroLin.Web.SR.SaveAsTemplate)
                .SetDialogChoosing(true, true)
                .SetDialogTitle(() => MiroLin.Web.SR.SaveAsTemplate)
                .SetDialogButton(() => MiroLin.Web.SR.Ok, false, "braderex.moduleData[\"braderex.balancingTransferCard\"].saveTemplate", ButtonOrderPriority.Major)
                .SetDialogButton(() => ALRIMEX.Web.Main.SR.Cancel, false, "braderex.moduleData[\"braderex.balancingTransferCard\"].saveTemplateForm", ButtonOrderPriority.Major)
                .SetPrimaryCardButton(true, true, "btn-secondary");

            // Saves the card as Apply does, then sends the transfer to the bank.
            model
                .AddCardAction<PaymentTransferController>(c => c.SaveAndSendTransferToBank(null), ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName)
                .SetAvailabilityMode(AvailabilityMode.Always | AvailabilityMode.CreateUpdateActionsSplitCommonScreen | customAvailability)
                .SetDisplayText(() => SR.SaveAndSendTransferToBank)
                .SetPrimaryCardButton();
        }

        /// <summary>
        /// Configure the DisplayPropertyDescriptor.
        /// </summary>
        protected override void ConfigureDisplay()
        {
            // Base display settings are applied first, so the template dialogue properties for
            // PaymentTransferVM, with long as the second type argument, are layered on top of
            // them.
            base.ConfigureDisplay();

            this.SetTemplateDialogueProperties<PaymentTransferVM, long>();
        }

        /// <summary>
        /// Configure the general information page.
        /// </summary>
        /// <param name="i">The property order.</param>
        /// <param name="pi">The page order.</param>
        /// <param name="pageGroup">The page group.</param>
        protected override void ConfigureGeneralInformationPage(ref int i, ref int pi, PageGroup pageGroup)
        {
            // The base general page consumes page numbers first. Because pi is passed on by
            // reference, the occasional counterparty page takes the next free page number after
            // it.
            base.ConfigureGeneralInformationPage(ref i, ref pi, pageGroup);
            // This method has no page group parameter, so every property on the occasional
            // counterparty page is attached through the _pageGroup field rather than the pageGroup
            // received here.
            InitializeOccationalCounterparty(ref i, ref pi);
        }

        /// <summary>
        /// Initialize occational counterparty part.
        /// </summary>
        /// <param name="i">The property order.</param>
        /// <param name="pi">The page order.</param>
        private void InitializeOccationalCounterparty(ref int i, ref int pi)
        {
            // The page takes the current pi and then advances it; for example, with pi at 3 the
            // page is ordered 3 and pi leaves as 4.
            Page occasionalCounterPartyPage = new Page(() => BRADEREX.Cash.BL.SR.OccasionalCounterParty, pi++);
            // Uncaptioned group holding only FormatJson, which is rendered as a hidden input.
            PropertyGroup occasionalCounterPartyHiddenGroup = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null));

            // FormatJson is placed on the page but rendered as a hidden input, so it carries a
            // value without a visible field.
            Define(x => x.Entity.FormatJson)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(occasionalCounterPartyHiddenGroup)
                .SetHiddenInput(false, true);

            // The CreOccPrty object itself is placed on the page without a group; its members are
            // grouped individually below.
            Define(x => x.Entity.CreOccPrty)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage);

            // Group for the counterparty's identity and address fields, Description through
            // CpAddressLine2.
            PropertyGroup counterPartyGroup = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0));

            // IsInitialized is skipped, so it gets no field and consumes no order number.
            Define(x => x.Entity.CreOccPrty.IsInitialized).SetToSkip(true);

            Define(x => x.Entity.CreOccPrty.Description)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(counterPartyGroup);

            Define(x => x.Entity.CreOccPrty.NonResident)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(counterPartyGroup);

            // The beneficiary identifier is chosen from IdentifierType entries through a
            // single-select lookup.
            Define(x => x.Entity.CreOccPrty.BeneficiaryIdentifier)
                .SetSingleSelectLookup(typeof(IdentifierType), true)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(counterPartyGroup);

            Define(x => x.Entity.CreOccPrty.NationalIdentifier)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(counterPartyGroup);

            // Choosing a counterparty country also fills CreOccPrty.AccBranchCountry.Id. The
            // chosen Country's Id serves as both the copied id and its text, so branch country
            // defaults to the counterparty country.
            Define(x => x.Entity.CreOccPrty.CpCountry)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(counterPartyGroup)
                .SetInitialisedProperties(
                    PropertyPathInfo.Create<PaymentTransfer, string>(e => e.CreOccPrty.AccBranchCountry.Id),
                    PropertyPathInfo.Create<Country, string>(e => e.Id),
                    PropertyPathInfo.Create<Country, string>(e => e.Id));

            Define(x => x.Entity.CreOccPrty.CpZip)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(counterPartyGroup);

            // The city field spans three table columns.
            Define(x => x.Entity.CreOccPrty.CpCity)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(counterPartyGroup)
                .SetTableColspan(3);

            Define(x => x.Entity.CreOccPrty.CpAddressLine1)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(counterPartyGroup);

            Define(x => x.Entity.CreOccPrty.CpAddressLine2)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(counterPartyGroup);

            // Captioned Account group for the occasional counterparty's account details, from
            // AccDescription through the identifier groups.
            PropertyGroup accountGroup = new PropertyGroup(() => BRADEREX.Cash.BL.SR.Account, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0));

            // AccDescription is labelled with the generic Description text inside the Account
            // group.
            Define(x => x.Entity.CreOccPrty.AccDescription)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(accountGroup)
                .SetDisplayName(BRADEREX.Cash.BL.SR.Description);

            Define(x => x.Entity.CreOccPrty.BIC)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(accountGroup);

            Define(x => x.Entity.CreOccPrty.Currency)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(accountGroup);

            // The argument 2 asks for two hidden placeholders after the branch country field.
            Define(x => x.Entity.CreOccPrty.AccBranchCountry)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(accountGroup)
                .SetFollowingHiddenPlaceholder(2);

            Define(x => x.Entity.CreOccPrty.Format)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(accountGroup);

            // The identifier type is picked from a drop-down list of AccountIDType entities. The
            // OccCounterpatyAccId dependency in InitializeParticipants reads this field by its
            // path string.
            Define(x => x.Entity.CreOccPrty.AccountIdentifierType)
                .SetPropertyOrder(i++)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage)
                .SetGroup(accountGroup)
                .SetDropDownListEntity(typeof(AccountIDType), true);

            // ConfigureAccountIdentifiers returns the next order value instead of taking i by
            // reference, so i must be reassigned here. Otherwise later properties would reuse
            // numbers already given to the identifier fields.
            i = this.ConfigureAccountIdentifiers(e => e.Entity.CreOccPrty.IdentifiersGroups, i);

            // IdentifiersGroups is attached to the page without an order number or group.
            Define(x => x.Entity.CreOccPrty.IdentifiersGroups)
                .SetPageToGroup(_pageGroup, occasionalCounterPartyPage);

            // Each identifier group's Main flag is kept as a hidden input, so it is posted back
            // but not shown.
            DefineChildItem<BankAccountIdentifiersGroup, bool>(x => x.Entity.CreOccPrty.IdentifiersGroups, t => t.Main)
                .SetHiddenInput(false, true);
        }

        /// <summary>
        /// Configures the AuditGroup at the AuditPage.
        /// </summary>
        /// <param name="i">The property order.</param>
        /// <param name="pi">The page order.</param>
        /// <param name="pageGroup">The page group.</param>
        /// <param name="page">The page.</param>
        /// <param name="auditGroup">The AuditGroup.</param>
        protected override void ConfigureAuditPage(ref int i, ref int pi, PageGroup pageGroup, Page page, PropertyGroup auditGroup)
        {
            // Base audit fields come first, so the cash flow source fields follow them in order.
            base.ConfigureAuditPage(ref i, ref pi, pageGroup, page, auditGroup);

            // Separate three-column group on the audit page, captioned with
            // SR.CashFlowsGenegrationSource.
            PropertyGroup paymentTransferAuditGroup = new PropertyGroup(() => SR.CashFlowsGenegrationSource, new ResponsiveGridLayoutBuilder(columns: 3));

            // DbFlBdCd is shown disabled, so it is read-only on the card.
            Define(model => model.Entity.DbFlBdCd)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(paymentTransferAuditGroup)
                .SetPropertyOrder(i++)
                .SetDisabled(true);
            
            // The imported flag is also disabled and spans two table rows. The string passed last
            // to SetDisplay matches the property's own name.
            Define(model => model.Entity.DbFlBdCdIsImported)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(paymentTransferAuditGroup)
                .SetPropertyOrder(i++)
                .SetDisplay(
                    false,
                    false,
                    null,
                    null,
                    "DbFlBdCdIsImported")
                .SetDisabled(true)
                .SetTableRowspan(2);
        }

        /// <summary>
        /// Not all standard data elements are defined. If not defined, these elements will be defined by attempting to identify the property contained in the Model's entity. 
        /// Because this automatic identification is based on the property name, there are cases where mistakes are frequent - e.g Debit when the user intent to specify Debtor.
        /// To avoid any mistakes, add a suitable definitions for any missing attribute. 
        /// </summary>
        /// <param name="i">A cumulative variable that should be incremented each time a new PropertyMetadataDescriptor is introduced.</param>
        /// <param name="pageGroup">The current pageGroup PageGroup.</param>
        /// <param name="page">The page in the edit dialogue's page that contains this property.</param>
        /// <remarks>
        ///  <para><b>Example:</b></para>
        ///  <code language="c#">
        ///    <![CDATA[
        ///     
        ///     Define(model => model.EntityProperty).SetPageToGroup(pageGroup, page).SetPropertyOrder(order++);
        ///     
        ///    ]]>
        ///  </code>
        /// </remarks>
        protected override void InitializeParticipants(ref int i, PageGroup pageGroup, Page page)
        {
            // Despite the variable name, this group is captioned Participants and uses a
            // three-column grid; every participant field below is placed in it.
            PropertyGroup hidden = new PropertyGroup(() => SR.Participants, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 3, 0));

            // The Participants object is placed on the page without a group, ahead of its members.
            Define(e => e.Entity.Participants).SetPageToGroup(pageGroup, page).SetPropertyOrder(i++);

            Define(e => e.Entity.Participants.InPrty).SetPageToGroup(pageGroup, page).SetGroup(hidden).SetPropertyOrder(i++);

            // The beneficiary lookup lists only counterparties whose Active is true; the value is
            // given as the string "true" with bool as its type.
            EntityFilterParameters benPrtyFilters = new EntityFilterParameters();
            benPrtyFilters.AddFilter(new PropertyPathInfo(typeof(CounterParty), "Active"), FilterOperator.Equal, "true", typeof(bool));

            Define(e => e.Entity.Participants.BenPrty)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(hidden)
                .SetPropertyOrder(i++)
                .SetLookupPropertyFilters(benPrtyFilters)
                .SetFollowingHiddenPlaceholder();

            // The debit account lookup lists only Account2Cash rows whose Master.Branch.Code is
            // not null.
            EntityFilterParameters accToDbFilters = new EntityFilterParameters();
            accToDbFilters.AddFilter(new PropertyPathInfo(typeof(Account2Cash), "Master.Branch.Code"), FilterOperator.NotNull, null, typeof(string));

            // The descriptor is kept in a variable because its filter chain and initialized
            // properties are attached after the lists below are built.
            PropertyMetadataDescriptor accToDbLookupPropertyDescriptor = Define(e => e.Entity.Participants.AccToDb)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(hidden)
                .SetPropertyOrder(i++);

            // Links the debit account lookup to the debtor party. For example, with InPrty.Id 7,
            // only accounts whose Master.AccOwner.Id equals 7 are offered. The owner Code path is
            // passed as the tuple's fourth item, and both flags are false.
            List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>> accToDbFilteredBy = new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
            {
                Tuple.Create(
                    PropertyPathInfo.Create<PaymentTransferVM, int>(e => e.Participants.InPrty.Id),
                    PropertyPathInfo.Create<Account2Cash, int>(e => e.Master.AccOwner.Id),
                    FilterOperator.Equal.ToStringEnum(),
                    PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.AccOwner.Code),
                    false,
                    false)
            };
            // Picking a debit account fills three values. TrnCcy.Id and the account's own currency
            // id come from its Master.Currency.Id. DebIDFilterId comes from Master.Id and then
            // drives the DebID lookup below.
            List<InitializePropertyInfo> accToDbInitializedProperties = new List<InitializePropertyInfo>
            {
                new InitializePropertyInfo { TargetProperty = PropertyPathInfo.Create<PaymentTransferVM, string>(e => e.TrnCcy.Id), SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id), SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id) },
                new InitializePropertyInfo { TargetProperty = PropertyPathInfo.Create<PaymentTransferVM, string>(e => e.Participants.AccToDb.Master.Currency.Id), SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id), SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id) },
                new InitializePropertyInfo { TargetProperty = PropertyPathInfo.Create<PaymentTransferVM, long?>(e => e.DebIDFilterId), SourceIdProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id), SourceTextProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id) }
            };
            // The debit account lookup shows code and currency joined by " - "; for example, code
            // ACC1 with currency EUR displays as "ACC1 - EUR".
            accToDbLookupPropertyDescriptor.SetPropertyFilteredBy(accToDbFilteredBy, accToDbInitializedProperties)
                .SetLookupPropertyFilters(accToDbFilters)
                .SetLookupDisplayProperty("{0} - {1}", new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)), new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Currency.Id)));

            // The credit account lookup lists only accounts whose owning counterparty is active.
            EntityFilterParameters accToCrFilters = new EntityFilterParameters();
            accToCrFilters.AddFilter(new PropertyPathInfo(typeof(AccountCounterParty2Cash), "Master.AccOwner.Active"), FilterOperator.Equal, "true", typeof(bool));

            PropertyMetadataDescriptor accToCrLookupPropertyDescriptor = Define(e => e.Entity.Participants.AccToCr)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(hidden)
                .SetPropertyOrder(i++);

            // Links the credit account lookup to the beneficiary, matching BenPrty.Id against
            // AccountCounterParty2Cash.Master.AccOwner.Id.
            List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>> accToCrFilteredBy = new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
            {
                Tuple.Create(
                    PropertyPathInfo.Create<PaymentTransferVM, int>(e => e.Participants.BenPrty.Id),
                    PropertyPathInfo.Create<AccountCounterParty2Cash, int>(e => e.Master.AccOwner.Id),
                    FilterOperator.Equal.ToStringEnum(),
                    PropertyPathInfo.Create<AccountCounterParty2Cash, string>(e => e.Master.AccOwner.Code),
                    false,
                    false)
            };
            // Picking a credit account sets only CreIDFilterId; unlike the debit side, it does not
            // set the transaction currency.
            List<InitializePropertyInfo> accToCrInitializedProperties = new List<InitializePropertyInfo>
            {
                new InitializePropertyInfo { TargetProperty = PropertyPathInfo.Create<PaymentTransferVM, long?>(e => e.CreIDFilterId), SourceIdProperty = PropertyPathInfo.Create<AccountCounterParty2Cash, long>(e => e.Master.Id), SourceTextProperty = PropertyPathInfo.Create<AccountCounterParty2Cash, long>(e => e.Master.Id) }
            };
            // The credit account lookup uses the same "code - currency" display format as the
            // debit account lookup.
            accToCrLookupPropertyDescriptor.SetPropertyFilteredBy(accToCrFilteredBy, accToCrInitializedProperties)
                .SetLookupPropertyFilters(accToCrFilters)
                .SetLookupDisplayProperty("{0} - {1}", new PropertyPathInfo((Expression<Func<AccountCounterParty2Cash, string>>)(e => e.Master.Code)), new PropertyPathInfo((Expression<Func<AccountCounterParty2Cash, string>>)(e => e.Master.Currency.Id)));

            // Whether IsCreOccPrty is disabled is decided per object by
            // PaymentTransferRights.Is1CTPSwitchRO.
            Define(e => e.Entity.IsCreOccPrty)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(hidden)
                .SetPropertyOrder(i++)
                .SetDisabled((_, obj) => PaymentTransferRights.Is1CTPSwitchRO(obj));

            // The debit identifier lookup lists only identifiers whose Main equals the invariant
            // text form of true.
            EntityFilterParametersBuilder<BankAccountIdentifierC, long> debIdFilters = new EntityFilterParametersBuilder<BankAccountIdentifierC, long>();
            debIdFilters.Add(ent => ent.Main, FilterOperator.Equal, true.ToStringInvariant());

            // DebID options are restricted to identifiers whose Owner.Id equals DebIDFilterId, the
            // value copied from the selected debit account's Master.Id.
            Define(e => e.Entity.Participants.DebID)
                .SetPageToGroup(pageGroup, page)
                .SetCustomType(CustomType.SingleSelectLookup)
                .SetGroup(hidden)
                .SetPropertyOrder(i++)
                .SetLookupPropertyFilters(debIdFilters)
                .SetPropertyFilteredBy(PropertyPathInfo.Create<PaymentTransferVM, long?>(e => e.DebIDFilterId), PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id), PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id), FilterOperator.Equal.ToString())
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BankAccountIdentifierC, string>>)(e => e.Value)));

            // Same Main-only restriction for credit identifiers, applied to
            // BankAccountIdentifierCP.
            EntityFilterParametersBuilder<BankAccountIdentifierCP, long> creIdFilters = new EntityFilterParametersBuilder<BankAccountIdentifierCP, long>();
            creIdFilters.Add(ent => ent.Main, FilterOperator.Equal, true.ToStringInvariant());

            // CreID options are restricted to identifiers whose Owner.Id equals CreIDFilterId, the
            // value copied from the selected credit account.
            Define(e => e.Entity.Participants.CreID)
                .SetPageToGroup(pageGroup, page)
                .SetCustomType(CustomType.SingleSelectLookup)
                .SetGroup(hidden)
                .SetPropertyOrder(i++)
                .SetLookupPropertyFilters(creIdFilters)
                .SetPropertyFilteredBy(PropertyPathInfo.Create<PaymentTransferVM, long?>(e => e.CreIDFilterId), PropertyPathInfo.Create<BankAccountIdentifierCP, long>(e => e.Owner.Id), PropertyPathInfo.Create<BankAccountIdentifierCP, long>(e => e.Owner.Id), FilterOperator.Equal.ToString())
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BankAccountIdentifierCP, string>>)(e => e.Value)));

            // The credit account's currency id is defined as its own field in the participants
            // group.
            Define(e => e.Entity.Participants.AccToCr.Master.Currency.Id).SetPageToGroup(pageGroup, page).SetGroup(hidden).SetPropertyOrder(i++);

            // The dependency points at a property by its path string, which must match the
            // CreOccPrty.Description path defined on the occasional counterparty page. Renaming
            // that property without updating this string breaks the link.
            Define(e => e.Entity.OccCounterpaty)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(hidden)
                .SetPropertyOrder(i++)
                .SetLabelSupress(true)
                .SetAdditionalHtmlAttributes(new OccacionalAccountDependency() { dependentProperty = "Entity.CreOccPrty.Description" }, AdditionType.AddToExisting, true);

            // Same dependency pattern, tied to the occasional counterparty's AccDescription path.
            Define(e => e.Entity.OccCounterpatyAcc)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(hidden)
                .SetPropertyOrder(i++)
                .SetLabelSupress(true)
                .SetAdditionalHtmlAttributes(new OccacionalAccountDependency() { dependentProperty = "Entity.CreOccPrty.AccDescription" }, AdditionType.AddToExisting, true);

            // This dependency reads the identifier type and only the first identifier group, index
            // 0. It takes that group's Local, Iban and FreeForm fields.
            Define(e => e.Entity.OccCounterpatyAccId)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(hidden)
                .SetPropertyOrder(i++)
                .SetLabelSupress(true)
                .SetAdditionalHtmlAttributes(new OccacionalAccountIdDependency() { dependentPropertyType = "Entity.CreOccPrty.AccountIdentifierType", dependentPropertyLocal = "Entity.CreOccPrty.IdentifiersGroups[0].Local", dependentPropertyIban = "Entity.CreOccPrty.IdentifiersGroups[0].Iban", dependentPropertyFreeForm = "Entity.CreOccPrty.IdentifiersGroups[0].FreeForm" }, AdditionType.AddToExisting, true);
        }

        /// <summary>
        /// Not all standard data elements are defined. If not defined, these elements will be defined by attempting to identify the property contained in the Model's entity. 
        /// Because this automatic identification is based on the property name, there are cases where mistakes are frequent - e.g Debit when the user intent to specify Debtor.
        /// To avoid any mistakes, add a suitable definitions for any missing attribute. 
        /// </summary>
        /// <remarks>
        ///  <para><b>Example:</b></para>
        ///  <code language="c#">
        ///    <![CDATA[
        ///     
        ///     Define(model => model.EntityProperty).SetPageToGroup(pageGroup, page).SetPropertyOrder(order++);
        ///     
        ///    ]]>
        ///  </code>
        /// </remarks>
        /// <param name="i">A cumulative variable that should be incremented each time a new PropertyMetadataDescriptor is introduced.</param>
        /// <param name="pageGroup">The current pageGroup PageGroup.</param>
        /// <param name="page">The page in the edit dialogue's page that contains this property.</param>
        protected override void InitializeProperties(ref int i, PageGroup pageGroup, Page page)
        {
            // Two-column table group that holds the conversion fields and the transfer date.
            var transferGroup = new PropertyGroup(() => SR.Transfer, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0));

            // The conversion properties are keyed to the debit account and its currency. They take
            // order numbers through i before TrnDate is defined.
            this.DefineCurrencyConversionProperties(ref i, model => model.Entity.Participants.AccToDb.Master.Currency, model => model.Entity.Participants.AccToDb, transferGroup, pageGroup, page);

            // The transfer date comes last in the group and spans three table columns.
            Define(e => e.Entity.TrnDate)
                .SetTableColspan(3)
                .SetPageToGroup(pageGroup, page)
                .SetGroup(transferGroup)
                .SetPropertyOrder(i++);
        }

        /// <summary>
        /// Configure the flows information page.
        /// </summary>
        /// <param name="i">The property order.</param>
        /// <param name="pi">The page order.</param>
        /// <param name="pageGroup">The page group.</param>
        protected override void ConfigureFlowsInformationPage(ref int i, ref int pi, PageGroup pageGroup)
        {
            // The flows page takes the current pi and advances it. The base
            // ConfigureFlowsInformationPage is not called, so its page is not built here.
            Page flowsInformationPage = new Page(() => SR.FlowInformation, pi++, false);

            // Table-layout group captioned Flow, passed to ConfigureFlowsTable.
            PropertyGroup groupFlow = new PropertyGroup(() => SR.Flow, new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null));

            // The flows table fills the new page and group and continues the shared order counter.
            ConfigureFlowsTable(ref i, pageGroup, flowsInformationPage, groupFlow);
        }

        /// <summary>
        /// Not all standard data elements are defined. If not defined, these elements will be defined by attempting to identify the property contained in the Model's entity. 
        /// Because this automatic identification is based on the property name, there are cases where mistakes are frequent - e.g Debit when the user intent to specify Debtor.
        /// To avoid any mistakes, add a suitable definitions for any missing attribute. 
        /// </summary>
        /// <remarks>
        ///  <para><b>Example:</b></para>
        ///  <code language="c#">
        ///    <![CDATA[
        ///     
        ///     Define(model => model.EntityProperty).SetPageToGroup(pageGroup, page).SetPropertyOrder(order++);
        ///     
        ///    ]]>
        ///  </code>
        /// </remarks>
        /// <param name="i">A cumulative variable that should be incremented each time a new PropertyMetadataDescriptor is introduced.</param>
        /// <param name="pageGroup">The current pageGroup PageGroup.</param>
        /// <param name="page">The page in the edit dialogue's page that contains this property.</param>
        /// <param name="propertyGroup">The property group.</param>
        protected override void InitializeAdditionalInfo(ref int i, PageGroup pageGroup, Page page, PropertyGroup propertyGroup)
        {
            // Purpose is defined before the base call, so it gets a lower order number than the
            // base additional info properties, unlike the other overrides that call base first.
            Define(e => e.Entity.Purpose).SetPageToGroup(pageGroup, page).SetGroup(propertyGroup).SetPropertyOrder(i++);

            base.InitializeAdditionalInfo(ref i, pageGroup, page, propertyGroup);
        }
    }
}
