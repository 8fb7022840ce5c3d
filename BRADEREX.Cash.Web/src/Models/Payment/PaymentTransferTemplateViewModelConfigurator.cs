/*
 * Configures how the payment transfer template view model is shown and edited: every property it
 * touches is placed on one page of a single page group, given a display order and, for most, put
 * into a titled property group. InitializeCustomDisplay runs the base setup and then threads one
 * counter, starting at 100, through the participant, transfer and additional-info sections, so
 * each section's properties sort after the previous one's. The participant section chains lookups:
 * a chosen party narrows the account lookup, a chosen account fills hidden filter ids, and those
 * ids narrow the bank identifier lookups. Caption ids come from the entity code.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Accounts;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;
using MiroLin.BL;
using MiroLin.BL.Direction;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class PaymentTransferTemplateViewModelConfigurator : TemplateViewModelConfiguratorBase<PaymentTransferEntityTemplateVm>
    {
        /// <summary>
        /// One page group and one page are created per configurator instance, and every Define call
        /// passes this same pair, so all configured properties land on the same template page.
        /// </summary>
        private readonly PageGroup _pageGroup = new PageGroup(0);
        private readonly Page _templatePage = new Page(() => SR.PaymentTransfer, 0, false);
        public override string GetCaptionId(object entity)
        {
            // The caption id is read from Entity.Code of the entity passed in.
            return this.GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            // The counter is passed by ref, so each section continues where the last stopped.
            // Participants use 100 to 107 (eight properties), transfer properties use 108 to 110,
            // and additional info uses 111 to 115.
            int i = 100;
            InitializeParticipants(ref i);
            InitializeProperties(ref i);
            InitializeAdditionalInfo(ref i);

            // TrnCcy gets no editor of its own. It is filled from the chosen debit account's
            // currency, and both amounts use it as their currency.
            Define(e => e.Entity.TrnCcy).SetToSkip();

            // These ids are kept as hidden inputs because picking an account writes into them, and
            // the bank identifier lookups filter on their values.
            Define(e => e.Entity.DebIDFilterId).SetHiddenInput();
            Define(e => e.Entity.CreIDFilterId).SetHiddenInput();
        }

        protected override void InitializeIdentification(ref int i)
        {
            // The base identification runs first, then the four header fields are moved onto the
            // shared template page.
            base.InitializeIdentification(ref i);
            Define(e => e.Entity.Code).SetPageToGroup(_pageGroup, _templatePage);
            Define(e => e.Entity.IsPublic).SetPageToGroup(_pageGroup, _templatePage);
            Define(e => e.Entity.Description).SetPageToGroup(_pageGroup, _templatePage);
            Define(e => e.Entity.IsDefault).SetPageToGroup(_pageGroup, _templatePage);

            PropertyGroup generalInfoPropertyGroup = new PropertyGroup(() => SR.Identification, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()));
            Define(e => e.Entity.GeneralInfo).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage);
            // The type lookup offers only transaction types whose Category equals the string form
            // of the payment category.
            Define(e => e.Entity.GeneralInfo.Type)
                .SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage)
                .SetGroup(generalInfoPropertyGroup)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<CashTransactionType, int>
                {
                    { x => x.Category, FilterOperator.Equal, CashTransactionCategory.Payment.ToStringEnumVal(), false }
                });
            Define(e => e.Entity.GeneralInfo.Description)
                .SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage)
                .SetGroup(generalInfoPropertyGroup)
                .SetDataType(DataType.MultilineText); ;
        }
        protected void InitializeParticipants(ref int i)
        {
            PropertyGroup participantsPropertyGroup = new PropertyGroup(() => SR.Participants, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2));
            Define(e => e.Entity.Participants).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage);
            Define(e => e.Entity.Participants.InPrty).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(participantsPropertyGroup);
            Define(e => e.Entity.Participants.BenPrty).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(participantsPropertyGroup);

            EntityFilterParameters accountFilterInfo = new EntityFilterParameters();
            // Keeps out accounts with no branch code.
            accountFilterInfo.AddFilter(new PropertyPathInfo(typeof(Account2Cash), "Master.Branch.Code"), FilterOperator.NotNull, null, typeof(string));
            // The descriptor is kept so that its linkage and initialisation rules can be attached
            // once the lists below are built.
            PropertyMetadataDescriptor debetLook = Define(e => e.Entity.Participants.AccToDb).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(participantsPropertyGroup); ;


            // Each tuple links a view-model property (the chosen initiating party id) to a lookup
            // property (the account owner id) with an operator, plus the owner code path. Both
            // flags are passed as false. This limits the debit account lookup to accounts owned by
            // the selected initiating party.
            List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>> updateLinkages = new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>();
            {
                updateLinkages.Add(Tuple.Create(PropertyPathInfo.Create<PaymentTransferEntityTemplateVm, int>(e => e.Participants.InPrty.Id, null),
                PropertyPathInfo.Create<Account2Cash, int>(e => e.Master.AccOwner.Id, null), FilterOperator.Equal.ToStringEnum(),
                PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.AccOwner.Code, null), false, false));

            }

            List<InitializePropertyInfo> initInfo = new List<InitializePropertyInfo>();

            // Picking a debit account copies its master currency id into TrnCcy. The id and the
            // text use the same path.
            initInfo.Add(new InitializePropertyInfo
            {
                TargetProperty = PropertyPathInfo.Create<PaymentTransferEntityTemplateVm, string>(e => e.TrnCcy.Id, null),
                SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id, null),
                SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id, null),
            });
            // Picking a debit account also copies its master id into DebIDFilterId, which later
            // narrows the DebID lookup.
            initInfo.Add(new InitializePropertyInfo
            {
                TargetProperty = PropertyPathInfo.Create<PaymentTransferEntityTemplateVm, long?>(e => e.DebIDFilterId, null),
                SourceIdProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id, null),
                SourceTextProperty = PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.Id, null)
            });


            // The debit lookup combines the party linkage, the two initialisations and the
            // branch-code filter, and it shows the master code as its text.
            debetLook.SetPropertyFilteredBy(updateLinkages, initInfo)
                .SetLookupPropertyFilters(accountFilterInfo).SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)));

            // The credit account mirrors the debit one but uses counterparty accounts. It is
            // linked to the beneficiary party, has no branch-code filter and sets only
            // CreIDFilterId, not the currency.
            PropertyMetadataDescriptor creditLook = Define(e => e.Entity.Participants.AccToCr).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(participantsPropertyGroup);
            // A new list is assigned rather than clearing the old one, because the debit
            // descriptor was handed the earlier list.
            updateLinkages = new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>();
            {
                updateLinkages.Add(Tuple.Create(PropertyPathInfo.Create<PaymentTransferEntityTemplateVm, int>(e => e.Participants.BenPrty.Id, null),
                PropertyPathInfo.Create<AccountCounterParty2Cash, int>(e => e.Master.AccOwner.Id, null), FilterOperator.Equal.ToStringEnum(),
                PropertyPathInfo.Create<AccountCounterParty2Cash, string>(e => e.Master.AccOwner.Code, null), false, false));

            }

            initInfo = new List<InitializePropertyInfo>();

            initInfo.Add(new InitializePropertyInfo
            {
                TargetProperty = PropertyPathInfo.Create<PaymentTransferEntityTemplateVm, long?>(e => e.CreIDFilterId, null),
                SourceIdProperty = PropertyPathInfo.Create<AccountCounterParty2Cash, long>(e => e.Master.Id, null),
                SourceTextProperty = PropertyPathInfo.Create<AccountCounterParty2Cash, long>(e => e.Master.Id, null)
            });

            creditLook.SetPropertyFilteredBy(updateLinkages, initInfo)
                 .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<AccountCounterParty2Cash, string>>)(e => e.Master.Code)));

            // The debit identifier lookup offers only identifiers whose Main flag is true. It is
            // then narrowed to identifiers whose Owner.Id equals the hidden DebIDFilterId set from
            // the debit account, and it displays Value.
            PropertyMetadataDescriptor debBicLookup = Define(e => e.Entity.Participants.DebID).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(participantsPropertyGroup)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<BankAccountIdentifierC, long>
                {
                    { ent => ent.Main, FilterOperator.Equal, true.ToStringInvariant() }
                });
            debBicLookup
                .SetPropertyFilteredBy(PropertyPathInfo.Create<PaymentTransferEntityTemplateVm, long?>(e => e.DebIDFilterId, null),
                    PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id, null), PropertyPathInfo.Create<BankAccountIdentifierC, long>(e => e.Owner.Id, null), "Equal", false, false)
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BankAccountIdentifierC, string>>)(e => e.Value)));
            // This is the same pattern for the credit side, using counterparty identifiers
            // filtered by CreIDFilterId.
            PropertyMetadataDescriptor credBicLookup = Define(e => e.Entity.Participants.CreID).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(participantsPropertyGroup)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<BankAccountIdentifierCP, long>
                {
                    { ent => ent.Main, FilterOperator.Equal, true.ToStringInvariant() }
                });
            credBicLookup
                .SetPropertyFilteredBy(PropertyPathInfo.Create<PaymentTransferEntityTemplateVm, long?>(e => e.CreIDFilterId, null),
                    PropertyPathInfo.Create<BankAccountIdentifierCP, long>(e => e.Owner.Id, null), PropertyPathInfo.Create<BankAccountIdentifierCP, long>(e => e.Owner.Id, null), "Equal", false, false)
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<BankAccountIdentifierCP, string>>)(e => e.Value)));
            // Shows the credit account's currency id in the participant group. It takes the last
            // order number of this section, 107.
            Define(e => e.Entity.Participants.AccToCr.Master.Currency.Id).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(participantsPropertyGroup);
        }
        protected void InitializeProperties(ref int i)
        {
            PropertyGroup propertiesPropertyGroup = new PropertyGroup(() => SR.Transfer, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2));

            // The direction converter is resolved from the IoC container each time this section is
            // configured, and both amount templates receive it.
            ICashDirectionConverter _directionConverter = IocContainer.Get<ICashDirectionConverter>();

            // TrnAmount is configured through the shared currency-amount template with TrnCcy as
            // its currency and CntrvAmount passed as its companion amount. Its order is 108.
            GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount(this, i++,
                (e => e.Entity.TrnAmount), e => e.Entity.TrnCcy, null, _directionConverter, 1, propertiesPropertyGroup, _pageGroup, _templatePage,
                null, null, false, true, true, false, true, e => e.Entity.CntrvAmount, null, 0);
            // CntrvAmount also takes TrnCcy as its currency, with different template flags and no
            // companion amount. Its order is 109.
            GeneralSetup.Web.Models.ViewModelConfiguration.PropertyTemplates.ConfigureCurrencyAmount(this, i++,
                (e => e.Entity.CntrvAmount), e => e.Entity.TrnCcy, null, _directionConverter, 1, propertiesPropertyGroup, _pageGroup, _templatePage,
                null, null, true, true, false, true, true, null, null, 0);
            // CntrvCcy gets no editor. The counter amount above is configured against TrnCcy
            // instead.
            Define(e => e.Entity.CntrvCcy).SetToSkip();

            // TrnDate takes order 110 and spans three table columns in the transfer group.
            Define(e => e.Entity.TrnDate).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(propertiesPropertyGroup).SetTableColspan(3);

            // HasWarnings is skipped, while XEyeState is kept as a hidden input so its value
            // travels with the form without being edited.
            Define(e => e.Entity.HasWarnings).SetToSkip();
            Define(e => e.Entity.XEyeState).SetHiddenInput();
        }
        protected void InitializeAdditionalInfo(ref int i)
        {
            // This group uses a responsive grid built without an inner properties builder, unlike
            // the identification group.
            PropertyGroup additionalInfoPropertyGroup = new PropertyGroup(() => SR.AdditionalInfo, new ResponsiveGridLayoutBuilder());
            Define(e => e.Entity.Purpose).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(additionalInfoPropertyGroup);
            Define(e => e.Entity.InstructionPriority).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(additionalInfoPropertyGroup);
            // The economic type lookup displays each type's Description as its text.
            Define(e => e.Entity.EconomicType).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(additionalInfoPropertyGroup).SetLookupDisplayProperty<EconomicType>(e => e.Description);
            Define(e => e.Entity.Country).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(additionalInfoPropertyGroup);
            // Reasons is the last property in the order, at 115, and is edited as multi-line text.
            Define(e => e.Entity.Reasons).SetPropertyOrder(i++).SetPageToGroup(_pageGroup, _templatePage).SetGroup(additionalInfoPropertyGroup).SetDataType(DataType.MultilineText);
        }
    }
}
