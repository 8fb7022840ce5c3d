/*
 * Configures the web form for the spot exchange view model: which properties appear, in what
 * order, on which of two pages, in which property group, and how their lookups are filtered and
 * chained. InitializeCustomDisplay runs the base setup and then ConfigureDisplay. That method
 * fills the general page, adds attachments, fills the characteristics page, adds the flows table
 * and finally marks the properties to skip. A single counter, passed by ref from method to method,
 * gives every property a rising display order across both pages. IsForInsert switches fields to
 * read-only on edit, turns folder filtering on or off and sets the initialisation priority.
 * Picking a folder or an account copies currency, company, counterparty and party type into the
 * view model, and those values then filter the later account lookups.
 */
using BRADEREX.Cash.BL.Data.Exchange;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.Web.Models.Exchange
{
    /// <summary>
    /// Each page-building step is a protected virtual method, so a derived configurator can replace
    /// one page's layout without rewriting ConfigureDisplay's sequence or the shared order counter.
    /// </summary>
    public class SpotExchangeViewModelConfigurator : CashFlowGeneratorVmConfigurator<SpotExchangeVM>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, so the definitions below are applied after whatever it
            // configures for the same properties.
            base.InitializeCustomDisplay();
            ConfigureDisplay();
        }

        /// <summary>
        /// The order of calls here sets the display order, because each step continues from the pca
        /// counter left by the one before. Moving a call moves its properties relative to the
        /// others.
        /// </summary>
        protected void ConfigureDisplay()
        {
            var pageGroup = new PageGroup(0, true);

            // pi numbers the pages and pca numbers the properties. pca is shared across pages, so
            // orders keep rising from the general page into the characteristics page instead of
            // restarting at zero.
            var pi = 0;
            var pca = 0;

            // Both pages are created before any property is placed: generalPage takes index 0 and
            // characteristicsPage takes index 1, leaving pi at 2. Both page methods take pi by
            // ref, but neither of them changes it.
            var generalPage = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pi++, true);
            var characteristicsPage = new Page(() => SR.Characteristics, pi++);

            // Traced through: TrnNumber gets order 0, Type 1, Folder 2, Portfolio 3, Description
            // 4, Reference 5, Company 6, Counterparty 7 and Mirror 8, so pca is 9 on return.
            ConfigureGeneralInformationPage(ref pca, ref pi, pageGroup, generalPage);

            // pca is passed here by value, so this call gets 9 but cannot advance the counter. The
            // attachments are placed on the general page, after the participant fields, and the
            // value of IsForInsert is passed along with them.
            this.ConfigureAttachmentForVM<SpotExchangeVM, SpotExchange, long, SpotExchangeFileStore>(e => e.Entity.Files, pca, IsForInsert)
                .SetPageToGroup(pageGroup, generalPage);

            // Continues from pca = 9. Because the first characteristics fields use pre-increment,
            // InitialAccount takes order 10.
            ConfigureCharacteristicsPage(ref pca, ref pi, pageGroup, characteristicsPage);

            // The flows table receives the counter left after the characteristics page, so its
            // entries are ordered after every characteristics field.
            ConfigureFormattedFlowsTable(ref pca, pageGroup, characteristicsPage);

            // The skip list runs last, after all the fields that are shown have been defined.
            ConfigurePropertiesToSkip();
        }

        /// <summary>
        /// Returns true unconditionally, so this hook gives the same answer for inserts and edits
        /// of a spot exchange.
        /// </summary>
        protected override bool ExcludeRateColumn()
        {
            return true;
        }

        /// <summary>
        /// i is the running property order and is advanced once for each ordered field. The general
        /// fields go into an untitled group, and the company, counterparty and mirror fields go
        /// into a "Participants" group. Both groups use a responsive grid layout.
        /// </summary>
        protected virtual void ConfigureGeneralInformationPage(ref int i, ref int pi, PageGroup pageGroup, Page page)
        {
            // Builds the Folder lookup filters. Each tuple pairs a view-model value with the
            // Folder path it is matched against, plus a Folder path giving text: the Code for
            // company and counterparty, and the Id itself for currency.
            IList<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> getFolderFilters()
            {
                // On insert the list is empty, so the folder lookup is not narrowed. Picking a
                // folder then fills currency, company and counterparty through the initialisations
                // given to SetPropertyFilteredBy below.
                if (IsForInsert)
                {
                    return new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();
                }

                // On edit, only folders whose currency, company and counterparty all match the
                // transaction's current values are offered.
                var folderFilters = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();

                // currency filter of folder
                folderFilters.Add(Tuple.Create(
                    PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.TrnCcy.Id),
                    PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id),
                    PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id)
                    ));

                // company filter of folder
                folderFilters.Add(Tuple.Create(
                    PropertyPathInfo.Create<SpotExchangeVM, long>(e => e.Company.Id),
                    PropertyPathInfo.Create<Folder, long>(e => e.Company.Id),
                    PropertyPathInfo.Create<Folder, string>(e => e.Company.Code)
                    ));

                // cappart filter of folder
                folderFilters.Add(Tuple.Create(
                    PropertyPathInfo.Create<SpotExchangeVM, long>(e => e.Counterparty.Id),
                    PropertyPathInfo.Create<Folder, long>(e => e.Counterparty.Id),
                    PropertyPathInfo.Create<Folder, string>(e => e.Counterparty.Code)
                    ));

                return folderFilters;
            }

            // The general group passes null for its title, while the participants group takes its
            // title from SR.Participants.
            var generalInfoPropGroup = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()));
            var participantsPropGroup = new PropertyGroup(() => SR.Participants, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()));

            // The transaction number is editable only on insert and is also marked as a hidden
            // input.
            Define(e => e.Entity.TrnNumber)
                .SetPropertyOrder(i++)
                .SetGroup(generalInfoPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetDisabled(!IsForInsert)
                .SetHiddenInput();

            // The type lookup lists only CashTransactionType entries whose Category equals the
            // SpotExchange enum value, given as its decimal integer string. Each entry is shown by
            // Code and Description.
            Define(e => e.Entity.Type)
                .SetPropertyOrder(i++)
                .SetGroup(generalInfoPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetInitialisedProperties(new List<InitializePropertyInfo>
                {
                    new InitializePropertyInfo
                    {
                        // Choosing a type copies its SubCategory into the view model's Category.
                        TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.Category),
                        SourceIdProperty = PropertyPathInfo.Create<CashTransactionType, CashTransactionSubCategory>(e => e.SubCategory),
                        SourceTextProperty = PropertyPathInfo.Create<CashTransactionType, CashTransactionSubCategory>(e => e.SubCategory)
                    }
                })
                .SetLookupPropertyFilters(new MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParametersBuilder<CashTransactionType, int>()
                                            .Add(entity => entity.Category, FilterOperator.Equal, ((int)CashTransactionCategory.SpotExchange).ToString("d")))
                .SetSingleSelectLookup(typeof(CashTransactionType), true)
                .SetLookupDisplayProperty<CashTransactionType>(x => x.Code, y => y.Description);

            // The Folder is the main source for the transaction's other fields. Selecting one
            // fills currency, description, company, counterparty and SideBPartyType. Each of these
            // copies is high priority only when IsForInsert is true.
            Define(e => e.Entity.Folder)
                .SetPropertyOrder(i++)
                .SetGroup(generalInfoPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetPropertyFilteredBy(getFolderFilters(), new List<InitializePropertyInfo>
                {
                    new InitializePropertyInfo()
                    {
                        // The folder's currency Id serves both as the value and as the text, so
                        // TrnCcy gets the currency code itself.
                        TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.TrnCcy.Id),
                        SourceIdProperty = PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id),
                        SourceTextProperty = PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id),
                        HighPriority = IsForInsert
                    },
                    new InitializePropertyInfo()
                    {
                        TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.Description),
                        SourceIdProperty = PropertyPathInfo.Create<Folder, string>(e => e.Description),
                        SourceTextProperty = PropertyPathInfo.Create<Folder, string>(e => e.Description),
                        HighPriority = IsForInsert
                    },
                    new InitializePropertyInfo()
                    {
                        TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, long>(e => e.Company.Id),
                        SourceIdProperty = PropertyPathInfo.Create<Folder, long>(e => e.Company.Id),
                        SourceTextProperty = PropertyPathInfo.Create<Folder, string>(e => e.Company.Code),
                        HighPriority = IsForInsert
                    },
                    new InitializePropertyInfo()
                    {
                        TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, long>(e => e.Counterparty.Id),
                        SourceIdProperty = PropertyPathInfo.Create<Folder, long>(e => e.Counterparty.Id),
                        SourceTextProperty = PropertyPathInfo.Create<Folder, string>(e => e.Counterparty.Code),
                        DependentInitProps = new List<InitializePropertyInfo>
                        {
                            new InitializePropertyInfo()
                            {
                                // Nested under the counterparty copy, this sets SideBPartyType
                                // from the folder counterparty's PartyType, with the counterparty
                                // Id as its source id. The same mapping also appears again as a
                                // top-level entry just below.
                                TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.SideBPartyType),
                                SourceIdProperty = PropertyPathInfo.Create<Folder, int>(e => e.Counterparty.Id),
                                SourceTextProperty = PropertyPathInfo.Create<Folder, PartyType?>(e => e.Counterparty.PartyType)
                            }
                        },
                        HighPriority = IsForInsert
                    },
                    new InitializePropertyInfo()
                    {
                        TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.SideBPartyType),
                        SourceIdProperty = PropertyPathInfo.Create<Folder, int>(e => e.Counterparty.Id),
                        SourceTextProperty = PropertyPathInfo.Create<Folder, PartyType?>(e => e.Counterparty.PartyType),
                        HighPriority = IsForInsert
                    }
                })
                .SetLookupDisplayProperty<Folder>(x => x.Id, y => y.Description);

            // Choosing a portfolio copies its Description into the transaction description with
            // HighPriority fixed at false, whereas the folder's copy of the description follows
            // IsForInsert.
            Define(e => e.Entity.Portfolio)
                .SetPropertyOrder(i++)
                .SetGroup(generalInfoPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetInitialisedProperties(new List<InitializePropertyInfo>
                {
                    new InitializePropertyInfo()
                    {
                        TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.Description),
                        SourceIdProperty = PropertyPathInfo.Create<Portfolio, string>(e => e.Description),
                        SourceTextProperty = PropertyPathInfo.Create<Portfolio, string>(e => e.Description),
                        HighPriority = false
                    }
                })
                .SetLookupDisplayProperty<Portfolio>(x => x.Id, y => y.Description);

            Define(e => e.Entity.Description)
                .SetPropertyOrder(i++)
                .SetGroup(generalInfoPropGroup)
                .SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.Reference)
                .SetPropertyOrder(i++)
                .SetGroup(generalInfoPropGroup)
                .SetPageToGroup(pageGroup, page);

            // Company and Counterparty are fixed once the transaction exists, because they drive
            // the account lookups on the characteristics page.
            Define(e => e.Entity.Company)
                .SetPropertyOrder(i++)
                .SetGroup(participantsPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetDisabled(!IsForInsert)
                .SetLookupDisplayProperty<Company>(x => x.Code, y => y.Description);

            // The counterparty lookup uses an In filter, whose value is the integer codes of
            // CounterParty and Bank joined by a comma, so both kinds of party can be picked.
            // Selecting one copies its PartyType into SideBPartyType.
            Define(e => e.Entity.Counterparty)
               .SetPropertyOrder(i++)
               .SetGroup(participantsPropGroup)
               .SetPageToGroup(pageGroup, page)
               .SetDisabled(!IsForInsert)
               .SetInitialisedProperties(
                    PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.SideBPartyType),
                    PropertyPathInfo.Create<PartyBase, long>(c => c.Id),
                    PropertyPathInfo.Create<PartyBase, PartyType?>(c => c.PartyType))
               .SetLookupPropertyFilters(new MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParametersBuilder<PartyBase, int>()
                                            .Add(entity => entity.PartyType, FilterOperator.In, $"{((int)GeneralSetup.BL.PartyType.CounterParty).ToString("d")},{((int)GeneralSetup.BL.PartyType.Bank).ToString("d")}"))
               .SetLookupDisplayProperty<PartyBase>(x => x.Code, y => y.Description);

            // SideBPartyType has no order, group or page; it is only carried as a hidden input,
            // where the Folder and Counterparty initialisations write into it.
            Define(e => e.Entity.SideBPartyType)
                .SetHiddenInput();

            // Mirror is the last ordered general field and takes order 8.
            Define(e => e.Entity.Mirror)
               .SetPropertyOrder(i++)
               .SetGroup(participantsPropGroup)
               .SetPageToGroup(pageGroup, page);
        }

        /// <summary>
        /// Lays out the account, date, conversion, margin and intercompany fields in one
        /// table-layout group. Choosing InitialAccount sets TrnCcy and choosing CntrvAccount sets
        /// CntrvCcy. Those two values, together with Company and Counterparty, narrow the
        /// intercompany and mirror account lookups that follow.
        /// </summary>
        protected virtual void ConfigureCharacteristicsPage(ref int i, ref int pi, PageGroup pageGroup, Page page)
        {
            // A null title gives this group no caption on the characteristics page.
            var characteristicsPropGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 2));
            // These are two fixed prefilters on Account2Cash.Master.IsInterco. The first keeps
            // accounts whose Master.IsInterco is false and is used for the regular and mirror
            // accounts; the second keeps those where it is true and is used for the four
            // intercompany accounts. The value is written as bool.ToString() and typed as bool.
            var initialAccountPrefilterParams = new EntityFilterParameters();
            var cnterValAccountPrefilterParams = new EntityFilterParameters();
            initialAccountPrefilterParams.AddFilter(PropertyPathInfo.Create<Account2Cash, bool>(e => e.Master.IsInterco), FilterOperator.Equal, false.ToString(), typeof(bool));
            cnterValAccountPrefilterParams.AddFilter(PropertyPathInfo.Create<Account2Cash, bool>(e => e.Master.IsInterco), FilterOperator.Equal, true.ToString(), typeof(bool));

            // Only non-intercompany accounts owned by the selected company are offered. Picking
            // one copies the account's currency Id into TrnCcy.Id.
            Define(e => e.Entity.InitialAccount)
                .SetPropertyOrder(++i)
                .SetGroup(characteristicsPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(initialAccountPrefilterParams)
                .SetPropertyFilteredBy(
                        new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                        {
                            Tuple.Create(
                                PropertyPathInfo.Create<SpotExchangeVM, long>(e => e.Company.Id),
                                PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.AccOwner.Id),
                                PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.AccOwner.Code)
                            )
                        },
                        new List<InitializePropertyInfo>
                        {
                            new InitializePropertyInfo()
                            {
                                TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.TrnCcy.Id),
                                SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                                SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                            }
                        })
                .SetLookupDisplayProperty<Account2Cash>(x => x.Master.Code);

            // CntrvAccount is filtered by the same owner rule and the same non-interco prefilter
            // as InitialAccount. Its currency is copied into two targets.
            Define(e => e.Entity.CntrvAccount)
                .SetPropertyOrder(++i)
                .SetGroup(characteristicsPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(initialAccountPrefilterParams)
                .SetPropertyFilteredBy(
                        new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                        {
                            Tuple.Create(
                                PropertyPathInfo.Create<SpotExchangeVM, long>(e => e.Company.Id),
                                PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.AccOwner.Id),
                                PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.AccOwner.Code)
                            )
                        },
                        new List<InitializePropertyInfo>
                        {
                            new InitializePropertyInfo()
                            {
                                // The second target, CntrvCcy, is the hidden field read later by
                                // the countervalue intercompany and mirror lookups. If that copy
                                // were removed, those lookups would be filtered against an empty
                                // currency.
                                TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.CntrvAccount.Master.Currency.Id),
                                SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                                SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                            },
                            new InitializePropertyInfo()
                            {
                                TargetProperty = PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.CntrvCcy),
                                SourceIdProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                                SourceTextProperty = PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                            }
                        })
                .SetLookupDisplayProperty<Account2Cash>(x => x.Master.Code);

            // The dates use pre-increment like the account fields above, so each gets its own
            // order; i is then moved past DeliveryDate, as the helper below takes the next free one.
            Define(e => e.Entity.TrnDate)
                .SetGroup(characteristicsPropGroup)
                .SetPropertyOrder(++i)
                .SetPageToGroup(pageGroup, page);

            Define(e => e.Entity.DeliveryDate)
                .SetGroup(characteristicsPropGroup)
                .SetPropertyOrder(++i)
                .SetPageToGroup(pageGroup, page);
            i++;

            // The helper receives i = 14 by ref, and Margin takes whatever order the helper
            // leaves. The countervalue currency is reached through CntrvAccount.Master.Currency
            // and the initial side through InitialAccount.
            EntityWithCurrencyConversionVMHelper.DefineCurrencyConversionProperties(this, ref i, e => e.Entity.CntrvAccount.Master.Currency, e => e.Entity.InitialAccount, characteristicsPropGroup, pageGroup, page);
            // Margin's display attributes (no thousands separator, six decimal places, the column
            // name TrnAmount_Margin) have no names in this version and are left out.
            Define(e => e.Entity.Margin)
                .SetGroup(characteristicsPropGroup)
                .SetPropertyOrder(i++)
                .SetPageToGroup(pageGroup, page);

            // These three use post-increment, so after the last one i sits one past its order. The
            // ++i on IntercoInitialAccountCmp therefore leaves that value unused. If the helper
            // left n, the orders run n to n+3 and the next field gets n+5.
            Define(e => e.Entity.IntercoAccounts)
                .SetPropertyOrder(i++)
                .SetGroup(characteristicsPropGroup)
                .SetPageToGroup(pageGroup, page);
            // The display name comes from Cash.BL.SR.Currencies, not from the property's own name.
            Define(e => e.Entity.IntercoCcyType)
                .SetPropertyOrder(i++)
                .SetGroup(characteristicsPropGroup)
                .SetDisplayName(Cash.BL.SR.Currencies)
                .SetPageToGroup(pageGroup, page);
            Define(e => e.Entity.IntercoFlowsType)
                .SetPropertyOrder(i++)
                .SetGroup(characteristicsPropGroup)
                .SetPageToGroup(pageGroup, page);

            // CntrvCcy is never shown. It exists only as a hidden input that carries
            // CntrvAccount's currency to the lookups below.
            Define(e => e.Entity.CntrvCcy)
                .SetHiddenInput();

            // A typed null local is needed because Tuple.Create infers its type arguments from its
            // parameters, and a bare null literal would give it no type for the fourth element.
            PropertyPathInfo noRelatedId = null;

            // This is the company's intercompany account toward the counterparty. The account must
            // be intercompany, owned by Company, in TrnCcy, and the IntercoAccount reached through
            // Master must have Counterparty as its RelatedCmp. The final boolean is true only on
            // the RelatedCmp tuples.
            Define(e => e.Entity.IntercoInitialAccountCmp)
                .SetPropertyOrder(++i)
                .SetGroup(characteristicsPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(cnterValAccountPrefilterParams)
                .SetPropertyFilteredBy(
                    new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
                    {
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Company.Id),
                            PropertyPathInfo.Create<Account2Cash, long>(e=>e.Master.AccOwner.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,false
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,string>(e=>e.TrnCcy.Id),
                            PropertyPathInfo.Create<Account2Cash, string>(e=>e.Master.Currency.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,false
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Counterparty.Id),
                            PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Intercompany.IntercoAccount,long>(e=>e.Master, dE=>dE.RelatedCmp.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false, true
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Counterparty.Id),
                            PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Intercompany.IntercoAccount,long>(e=>e.Master, dE=>dE.RelatedCmp.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false, true
                        )
                    })
                .SetLookupDisplayProperty<Account2Cash>(x => x.Master.Code)
                .SetDisplayName($"{Cash.BL.SR.Initial} {Cash.BL.SR.IntercoAccCmp2Cntrprty}");
            // This has the same ownership and related-company rules as IntercoInitialAccountCmp,
            // but the currency is matched against CntrvCcy, so the lookup follows the currency
            // chosen through CntrvAccount.
            Define(e => e.Entity.IntercoCntrvAccountCmp)
               .SetPropertyOrder(++i)
               .SetGroup(characteristicsPropGroup)
               .SetPageToGroup(pageGroup, page)
               .SetLookupPropertyFilters(cnterValAccountPrefilterParams)
               .SetPropertyFilteredBy(
                    new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
                    {
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Company.Id),
                            PropertyPathInfo.Create<Account2Cash, long>(e=>e.Master.AccOwner.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,false
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,string>(e=>e.CntrvCcy),
                            PropertyPathInfo.Create<Account2Cash, string>(e=>e.Master.Currency.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,false
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Counterparty.Id),
                            PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Intercompany.IntercoAccount,long>(e=>e.Master, dE=>dE.RelatedCmp.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,true
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Counterparty.Id),
                            PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Intercompany.IntercoAccount,long>(e=>e.Master, dE=>dE.RelatedCmp.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false, true
                        ),
                    })
               .SetLookupDisplayProperty<Account2Cash>(x => x.Master.Code)
               .SetDisplayName($"{Cash.BL.SR.Countervalue} {Cash.BL.SR.IntercoAccCmp2Cntrprty}");
            // The roles are reversed from the Cmp fields: the account is owned by Counterparty and
            // its RelatedCmp must be Company, while the currency is still matched against TrnCcy.
            Define(e => e.Entity.IntercoInitialAccountCntrp)
                .SetPropertyOrder(++i)
                .SetGroup(characteristicsPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(cnterValAccountPrefilterParams)
                .SetPropertyFilteredBy(
                    new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
                    {
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Counterparty.Id),
                            PropertyPathInfo.Create<Account2Cash, long>(e=>e.Master.AccOwner.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,false
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,string>(e=>e.TrnCcy.Id),
                            PropertyPathInfo.Create<Account2Cash, string>(e=>e.Master.Currency.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,false
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Company.Id),
                            PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Intercompany.IntercoAccount,long>(e=>e.Master, dE=>dE.RelatedCmp.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false, true
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Company.Id),
                            PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Intercompany.IntercoAccount,long>(e=>e.Master, dE=>dE.RelatedCmp.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false, true
                        )
                    })
                .SetLookupDisplayProperty<Account2Cash>(x => x.Master.Code)
                .SetDisplayName($"{Cash.BL.SR.Initial} {Cash.BL.SR.IntercoAccCntrprty2Cmp}");
            // This is the counterparty-owned intercompany account for the countervalue side. It is
            // owned by Counterparty, related to Company and matched against CntrvCcy.
            Define(e => e.Entity.IntercoCntrvAccountCntrp)
               .SetPropertyOrder(++i)
               .SetGroup(characteristicsPropGroup)
               .SetPageToGroup(pageGroup, page)
               .SetLookupPropertyFilters(cnterValAccountPrefilterParams)
               .SetPropertyFilteredBy(
                    new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
                    {
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Counterparty.Id),
                            PropertyPathInfo.Create<Account2Cash, long>(e=>e.Master.AccOwner.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,false
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,string>(e=>e.CntrvCcy),
                            PropertyPathInfo.Create<Account2Cash, string>(e=>e.Master.Currency.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,false
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Company.Id),
                            PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Intercompany.IntercoAccount,long>(e=>e.Master, dE=>dE.RelatedCmp.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false,true
                        ),
                        Tuple.Create(
                            PropertyPathInfo.Create<SpotExchangeVM,long>(e=>e.Company.Id),
                            PropertyPathInfo.Create<Account2Cash,long,GeneralSetup.BL.Intercompany.IntercoAccount,long>(e=>e.Master, dE=>dE.RelatedCmp.Id),
                            FilterOperator.Equal.ToStringEnum(),
                            noRelatedId,
                            false, true
                        ),
                    })
               .SetLookupDisplayProperty<Account2Cash>(x => x.Master.Code)
               .SetDisplayName($"{Cash.BL.SR.Countervalue} {Cash.BL.SR.IntercoAccCntrprty2Cmp}");

            // Mirror accounts use the non-intercompany prefilter but are owned by the counterparty
            // rather than the company, with the currency matched against TrnCcy. No RelatedCmp
            // tuple is given.
            Define(e => e.Entity.MirrorInitialAccount)
                .SetPropertyOrder(++i)
                .SetGroup(characteristicsPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(initialAccountPrefilterParams)
                .SetPropertyFilteredBy(
                        new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
                        {
                            Tuple.Create(
                                PropertyPathInfo.Create<SpotExchangeVM, long>(e => e.Counterparty.Id),
                                PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.AccOwner.Id),
                                FilterOperator.Equal.ToStringEnum(),
                                noRelatedId,
                                false,false
                            ),
                            Tuple.Create(
                                PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.TrnCcy.Id),
                                PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                                FilterOperator.Equal.ToStringEnum(),
                                noRelatedId,
                                false,false
                            ),
                        })
                .SetLookupDisplayProperty<Account2Cash>(x => x.Master.Code)
                .SetDisplayName($"{Cash.BL.SR.Mirror} {Cash.BL.SR.InitialAccount}");
            // This is the counterparty-owned, non-intercompany account in CntrvCcy, which makes it
            // the mirror of CntrvAccount.
            Define(e => e.Entity.MirrorCntrvAccount)
                .SetPropertyOrder(++i)
                .SetGroup(characteristicsPropGroup)
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(initialAccountPrefilterParams)
                .SetPropertyFilteredBy(
                        new List<Tuple<PropertyPathInfo, PropertyPathInfo, string, PropertyPathInfo, bool, bool>>
                        {
                            Tuple.Create(
                                PropertyPathInfo.Create<SpotExchangeVM, long>(e => e.Counterparty.Id),
                                PropertyPathInfo.Create<Account2Cash, long>(e => e.Master.AccOwner.Id),
                                FilterOperator.Equal.ToStringEnum(),
                                noRelatedId,
                                false,false
                            ),
                            Tuple.Create(
                                PropertyPathInfo.Create<SpotExchangeVM, string>(e => e.CntrvCcy),
                                PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.Currency.Id),
                                FilterOperator.Equal.ToStringEnum(),
                                noRelatedId,
                                false,false
                            )
                        })
                .SetLookupDisplayProperty<Account2Cash>(x => x.Master.Code)
                .SetDisplayName($"{Cash.BL.SR.Mirror} {Cash.BL.SR.CntrvAccount}");
        }

        /// <summary>
        /// Removes properties that should not appear as form fields. Skipping is used for
        /// properties left out of the form, and hidden input for those kept as hidden fields.
        /// </summary>
        protected virtual void ConfigurePropertiesToSkip()
        {
            // GeneralInfo, Participants and Properties are skipped here, while this configurator
            // lays out their fields individually on the pages above.
            Define(e => e.Entity.GeneralInfo).SetToSkip();
            Define(e => e.Entity.Participants).SetToSkip();
            Define(e => e.Entity.Properties).SetToSkip();
            // IntercoNature is not skipped but kept as a hidden input, the same treatment as
            // SideBPartyType and CntrvCcy.
            Define(e => e.Entity.IntercoNature).SetHiddenInput();

            // The parent and child transaction links are not edited in this form.
            Define(e => e.Entity.ParentTransaction).SetToSkip();
            Define(e => e.Entity.Transactions).SetToSkip();

            // The shared audit fields are skipped through the base helper, and Owner, Default and
            // WithExtenders are then skipped one by one.
            SkipBaseAuditProperties();
            Define(e => e.Entity.Owner).SetToSkip();
            Define(e => e.Entity.Default).SetToSkip();
            Define(e => e.Entity.WithExtenders).SetToSkip();
        }
    }
}
