/*
 * Registers the fields of a short-term transaction's general information page, in display order,
 * on a view-model configurator. Six fields share an untitled group: the transaction number, type,
 * folder, portfolio, description and reference. Company, counterparty and intermediary follow in a
 * participants group. Each field is defined in one fluent chain that sets its order, group and
 * page, and where needed its lookup filters, its display format and the view-model properties
 * filled in when a value is picked. The shared counter passed by reference numbers the fields, so
 * the caller must pass in the next free position and keep using it afterwards.
 */
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Schedule;
using System;
using System.Collections.Generic;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
    public partial class ShortTermTrnVmConfigurator<TVM, TTrn, TTax, TFee, TPenalty, TSchedule, TSheduleModel> :

        BaseTransactionVmConfigurator<TVM>

        where TVM : TTrn, IShortTermTransactionVM<TSheduleModel>, ICashFlowsGeneratorVM<TVM>
        where TTrn : ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
        where TSheduleModel : ShortTermScheduleModel
    {

        #region Methods

        /// <summary>
        /// Each of the nine Define chains takes the current value of i and then increments it, so
        /// the fields are numbered consecutively and i comes back advanced by nine. For example, if
        /// i enters as 10, the transaction number gets order 10, the intermediary gets 18, and the
        /// caller continues from 19. The pageGroup and page arguments are applied unchanged to
        /// every field, and diTransactionCategory is used only to filter the type lookup.
        /// </summary>
        protected virtual void ConfigureGeneralInformationPage(ref int i, PageGroup pageGroup, Page page, DITransactionCategory diTransactionCategory)
        {
            // This group has no title (the first argument is null) and holds the first six fields;
            // the participants group further down is built separately with its own title and
            // layout arguments.
            PropertyGroup pGGeneralPropertiesInsert = new PropertyGroup(null, new ResponsiveGridLayoutBuilder((IPropertiesLayoutBuilder)new PropertiesLayoutBuilder(), true, null));

            //#Section general info

            #region Transaction #

            Define(f => f.Entity.GeneralInfo.TrnNumber)
                .SetPropertyOrder(i++)
                .SetGroup(pGGeneralPropertiesInsert)
                .SetPageToGroup(pageGroup, page)
                .SetHiddenInput(!this.IsForInsert, true)
                .SetDisabled(true, false);

            #endregion Transaction #

            #region Category

            // The type lookup offers only transaction types whose Category matches the category
            // argument and whose SubCategory matches this configurator's TransactionSubCategory.
            // Both values are formatted with the "d" format string before they are compared.
            // Lookup entries show as code and description joined by " - ".
            Define(f => f.Entity.GeneralInfo.Type)
                .SetPropertyOrder(i++)
                .SetGroup(pGGeneralPropertiesInsert)
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<DITransactionType, int>
                {
                    { entity => entity.Category, FilterOperator.Equal, diTransactionCategory.ToString("d") },
                    { entity => entity.SubCategory, FilterOperator.Equal, TransactionSubCategory.ToString("d") }
                })
                .SetInitialisedProperties(new List<InitializePropertyInfo>
                {
                    new InitializePropertyInfo
                    {
                        // Picking a type copies its GenerateFlows flag into the view model's
                        // GenerateFlows property. The id source and the text source are the same
                        // boolean path, because the target is a plain flag and not a lookup.
                        TargetProperty = PropertyPathInfo.Create<TVM, bool>(e => e.GenerateFlows),
                        SourceIdProperty = PropertyPathInfo.Create<DITransactionType, bool>(c => c.GenerateFlows),
                        SourceTextProperty = PropertyPathInfo.Create<DITransactionType, bool>(c => c.GenerateFlows),
                    }
                })
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create<DITransactionType, string>(e => e.Code),
                                                    PropertyPathInfo.Create<DITransactionType, string>(e => e.Description));

            #endregion Category

            #region Folder

            // The folder lookup is filtered by the list that GetFolderFilteredByProperties
            // returns. Picking a folder fills four view-model properties from it: the currency,
            // the description, the company and the counterparty. Every entry sets HighPriority to
            // IsForInsert, so these fills are high priority only when a transaction is being
            // inserted. The folder is displayed as its Id and Description joined by " - ".
            Define(f => f.Entity.GeneralInfo.Folder)
                .SetPropertyOrder(i++)
                .SetGroup(pGGeneralPropertiesInsert)
                .SetPageToGroup(pageGroup, page)
                .SetPropertyFilteredBy(GetFolderFilteredByProperties(),
                    new List<InitializePropertyInfo>
                    {
                        new InitializePropertyInfo
                        {
                            // The company and counterparty entries below take their id from a long
                            // Id and their text from a string Code, which is why MismatchingTypes
                            // is set on them. The currency and description entries use one path
                            // for both id and text, so they don't set it.
                            TargetProperty = PropertyPathInfo.Create<TVM, string>(e => e.Properties.TrnCcy.Id),
                            SourceIdProperty = PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id),
                            SourceTextProperty = PropertyPathInfo.Create<Folder, string>(e => e.Currency.Id),
                            HighPriority = IsForInsert,
                        },
                        new InitializePropertyInfo
                        {
                            TargetProperty = PropertyPathInfo.Create<TVM, string>(e => e.GeneralInfo.Description),
                            SourceIdProperty = PropertyPathInfo.Create<Folder, string>(e => e.Description),
                            SourceTextProperty = PropertyPathInfo.Create<Folder, string>(e => e.Description),
                            HighPriority = IsForInsert
                        },
                        new InitializePropertyInfo
                        {
                            TargetProperty = PropertyPathInfo.Create<TVM, long>(e => e.Participants.Company.Id),
                            SourceIdProperty = PropertyPathInfo.Create<Folder, long>(e => e.Company.Id),
                            SourceTextProperty = PropertyPathInfo.Create<Folder, string>(e => e.Company.Code),
                            MismatchingTypes = true,
                            HighPriority = IsForInsert
                        },
                        new InitializePropertyInfo
                        {
                            TargetProperty = PropertyPathInfo.Create<TVM, long>(e => e.Participants.Counterparty.Id),
                            SourceIdProperty = PropertyPathInfo.Create<Folder, long>(e => e.Counterparty.Id),
                            SourceTextProperty = PropertyPathInfo.Create<Folder, string>(e => e.Counterparty.Code),
                            MismatchingTypes = true,
                            HighPriority = IsForInsert,
                            DependentInitProps = new List<InitializePropertyInfo>
                            {
                                new InitializePropertyInfo
                                {
                                    // This dependent entry hangs off the counterparty fill, so
                                    // choosing a folder also sets SideBPartyType from that
                                    // counterparty's PartyType. The counterparty field further
                                    // down writes the same target when a counterparty is picked
                                    // directly.
                                    TargetProperty = PropertyPathInfo.Create<TVM, string>(e => e.SideBPartyType),
                                    SourceIdProperty = PropertyPathInfo.Create<Folder, int>(e => e.Counterparty.Id),
                                    SourceTextProperty = PropertyPathInfo.Create<Folder, PartyType?>(e => e.Counterparty.PartyType),
                                },
                            }
                        }
                    },
                    null)
            .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create<Folder, string>(e => e.Id),
                                                PropertyPathInfo.Create<Folder, string>(e => e.Description));

            #endregion Folder

            #region Portfolio

            // Picking a portfolio also writes GeneralInfo.Description, the same target as the
            // folder's description fill.
            Define(f => f.Entity.GeneralInfo.Portfolio)
                .SetPropertyOrder(i++)
                .SetGroup(pGGeneralPropertiesInsert)
                .SetPageToGroup(pageGroup, page)
                .SetInitialisedProperties(new List<InitializePropertyInfo>
                {
                    new InitializePropertyInfo
                    {
                        // HighPriority is always false here, whereas the folder's description fill
                        // is high priority during insert. So when a transaction is being inserted,
                        // the two fills carry different priorities for the same description
                        // property.
                        TargetProperty = PropertyPathInfo.Create<TVM, string>(e => e.GeneralInfo.Description),
                        SourceIdProperty = PropertyPathInfo.Create<Portfolio, string>(e => e.Description),
                        SourceTextProperty = PropertyPathInfo.Create<Portfolio, string>(e => e.Description),
                        HighPriority = false
                    }
                })
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create<Portfolio, string>(e => e.Id), PropertyPathInfo.Create<Portfolio, string>(e => e.Description));

            #endregion Portfolio

            #region Description

            // The description field only gets an order, a group and a page. Its value can still be
            // prefilled through the folder and portfolio initialisations above.
            Define(f => f.Entity.GeneralInfo.Description)
                .SetPropertyOrder(i++)
                .SetGroup(pGGeneralPropertiesInsert)
                .SetPageToGroup(pageGroup, page);

            #endregion Description

            #region Reference

            // The reference field is plain as well: order, group and page only, with no lookup or
            // initialisation.
            Define(f => f.Entity.GeneralInfo.Reference)
                .SetPropertyOrder(i++)
                .SetGroup(pGGeneralPropertiesInsert)
                .SetPageToGroup(pageGroup, page);

            #endregion Reference

            // The participants group has a title from the Participants resource string. Its layout
            // builder gets the extra arguments 1 and 0, which the untitled general group does not
            // pass. The company, counterparty and intermediary fields share this group.
            var pGCompany = new PropertyGroup(() => RALRENEX.Web.SR.Participants, new ResponsiveGridLayoutBuilder((IPropertiesLayoutBuilder)new PropertiesLayoutBuilder(), true, null, 1, 0), string.Empty);

            #region Company

            // The company lookup shows each entry's Master Code and Master Description joined by "
            // - ". No filter or initialisation is set here; the company can also be filled through
            // the folder selection above.
            Define(f => f.Entity.Participants.Company)
                .SetPropertyOrder(i++)
                .SetGroup(pGCompany)
                .SetPageToGroup(pageGroup, page)
                .SetLookupDisplayProperty(
                    "{0} - {1}",
                    PropertyPathInfo.Create<Company2DI, string>(e => e.Master.Code),
                    PropertyPathInfo.Create<Company2DI, string>(e => e.Master.Description))
                ;

            #endregion Company

            #region Counterparty

            // This overload takes a target, an id source and a text source directly. Picking a
            // counterparty writes SideBPartyType, with the master Id as the id and the master
            // PartyType as the text. That is the same target the folder's dependent initialisation
            // sets.
            Define(f => f.Entity.Participants.Counterparty)
                    .SetPropertyOrder(i++)
                    .SetGroup(pGCompany)
                    .SetPageToGroup(pageGroup, page)
                    .SetInitialisedProperties(
                            PropertyPathInfo.Create<TVM, string>(e => e.SideBPartyType),
                            PropertyPathInfo.Create<PartyBase2DI, long>(c => c.Master.Id),
                            PropertyPathInfo.Create<PartyBase2DI, PartyType?>(c => c.Master.PartyType)
                        )
                    .SetLookupDisplayProperty(
                        "{0} - {1}",
                        PropertyPathInfo.Create<PartyBase2DI, string>(e => e.Master.Code),
                        PropertyPathInfo.Create<PartyBase2DI, string>(e => e.Master.Description))
                    ;

            #endregion Counterparty

            #region Intermediary

            // The intermediary lookup gets two filters, both on the candidate party's Id and both
            // with IsNot set. One is tied to the currently selected company's Id and the other to
            // the selected counterparty's Id, so both selections take part in filtering the list.
            // Its display follows the same Master Code and Master Description pattern as the
            // company and counterparty lookups.
            Define(f => f.Entity.Participants.Intermediary)
                .SetPropertyOrder(i++)
                .SetGroup(pGCompany)
                .SetPageToGroup(pageGroup, page)
                .SetPropertyFilteredBy(
                    new List<ValueTuple<PropertyPathInfo, PropertyFilter>>
                    {
                        new ValueTuple<PropertyPathInfo, PropertyFilter>(
                                PropertyPathInfo.Create<PartyBase2DI, long>(e => e.Id),
                                new PropertyFilter
                                {
                                    TargetPropertyPath = PropertyPathInfo.Create<TVM, long>(e => e.Participants.Company.Id),
                                    IsNot = true
                                }
                            ),
                        new ValueTuple<PropertyPathInfo, PropertyFilter>(
                                PropertyPathInfo.Create<PartyBase2DI, long>(e => e.Id),
                                new PropertyFilter
                                {
                                    TargetPropertyPath = PropertyPathInfo.Create<TVM, long>(e => e.Participants.Counterparty.Id),
                                    IsNot = true
                                }
                            )
                    },
                    null)
                .SetLookupDisplayProperty(
                    "{0} - {1}",
                    PropertyPathInfo.Create<PartyBase2DI, string>(e => e.Master.Code),
                    PropertyPathInfo.Create<PartyBase2DI, string>(e => e.Master.Description))
                ;

            #endregion Intermediary
        }

        #endregion
    }
}
