/*
 * Sets up the general-information page of the movable leasing transaction view model. Each field
 * is defined in turn and placed on the given page inside one of two property groups. A shared
 * counter, advanced once per field, fixes the display order. Lookups for transaction type, folder,
 * portfolio and the three participants get display formats, filters and rules that copy values
 * from the chosen record into other view model properties. The folder and counterparty lookups
 * both feed SideBPartyType, and the folder filters and initialisation priority depend on
 * IsForInsert.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MSDAMetadata = MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using CaCAMetadata = MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using RALRENEX.BL;
using BRADEREX.GeneralSetup.BL;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.BL.Setup.Parties;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration;
using static MiroLin.Tools.EnumExtensions;
using RALRENEX.Web.Models.Transactions;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;

namespace RALRENEX.Web.Models.Transactions
{
    public partial class MovableLeasingVmConfigurator : BaseTransactionVmConfigurator<MovableLeasingVM>
    {
        /// <summary>
        /// The counter i is passed by ref so the caller can keep numbering after this page. Nine
        /// fields each take one value, so i = 4 on entry gives orders 4 to 12 and leaves i at 13 on
        /// return.
        /// </summary>
        protected void ConfigureGeneralInformationPage(ref Int32 i, PageGroup pageGroup, Page page)
        {
            // Builds the folder lookup filters. Each triple holds a view model path, followed by
            // the Folder id path and the Folder text path for the same value, in the same shape as
            // the Source/Text pairs used further down.
            IList<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>> getFolderFilters()
            {
                // When inserting, the folder lookup is left unfiltered. Currency, company and
                // counterparty are then filled from the chosen folder rather than narrowing the
                // folder choice.
                if (IsForInsert) return new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();

                var result = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                {
                    Tuple.Create
                    (
                        PropertyPathInfo.Create<MovableLeasingVM, String>(e => e.Properties.TrnCcy.Id),
                        PropertyPathInfo.Create<Folder, String>(e => e.Currency.Id),
                        PropertyPathInfo.Create<Folder, String>(e => e.Currency.Id)
                    ),
                    Tuple.Create
                    (
                        PropertyPathInfo.Create<MovableLeasingVM, Int64>(e => e.Participants.Company.Id),
                        PropertyPathInfo.Create<Folder, Int64>(e => e.Company.Id),
                        PropertyPathInfo.Create<Folder, String>(e => e.Company.Code)
                    ),
                    Tuple.Create
                    (
                        PropertyPathInfo.Create<MovableLeasingVM, Int64>(e => e.Participants.Counterparty.Id),
                        PropertyPathInfo.Create<Folder, Int64>(e => e.Counterparty.Id),
                        PropertyPathInfo.Create<Folder, String>(e => e.Counterparty.Code)
                    )
                };

                return result;
            }

            // The general group passes null for its title, unlike the participants group below.
            var generalGroup = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder()));

            // The transaction number is always disabled. SetHiddenInput is given true only when an
            // existing transaction is being edited.
            var number = Define(e => e.Entity.GeneralInfo.TrnNumber)
                .SetPropertyOrder(i++)
                .SetGroup(generalGroup)
                .SetPageToGroup(pageGroup, page)                
                .SetHiddenInput(!IsForInsert)
                .SetDisabled();

            var type = Define(e => e.Entity.GeneralInfo.Type)
                .SetPropertyOrder(i++)
                .SetGroup(generalGroup)
                .SetPageToGroup(pageGroup, page);

            // Restricts the type lookup to Financing category and MovableLeasing subcategory
            // types. Each enum is compared through ToString("d"), its underlying numeric value
            // written as a string, not its name.
            var typeFilters = new EntityFilterParametersBuilder<DITransactionType, Int32>();

            typeFilters.Add(entity => entity.Category, FilterOperator.Equal, DITransactionCategory.Financing.ToString("d"));
            typeFilters.Add(entity => entity.SubCategory, FilterOperator.Equal, DITransactionSubCategory.MovableLeasing.ToString("d"));

            // Choosing a type copies that type's GenerateFlows flag into the view model's
            // GenerateFlows. The lookup shows "Code - Description".
            type
                .SetLookupPropertyFilters(typeFilters)
                .SetInitialisedProperties
                (
                    PropertyPathInfo.Create<MovableLeasingVM, Boolean>(e => e.GenerateFlows),
                    PropertyPathInfo.Create<DITransactionType, Boolean>(c => c.GenerateFlows),
                    PropertyPathInfo.Create<DITransactionType, Boolean>(c => c.GenerateFlows)
                )
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create((DITransactionType e) => e.Code), PropertyPathInfo.Create((DITransactionType e) => e.Description));

            #region Folder

            // The folder lookup takes the filters built above, so the filter list is empty on
            // insert. Choosing a folder initialises currency, description, company and
            // counterparty. Every entry sets HighPriority to IsForInsert, so it is true only on
            // insert.
            var folder = Define(e => e.Entity.GeneralInfo.Folder)
                .SetPropertyOrder(i++)
                .SetGroup(generalGroup)
                .SetPageToGroup(pageGroup, page)                
                .SetPropertyFilteredBy
                (
                    getFolderFilters(),
                    new InitializePropertyInfo[] 
                    {
                        new InitializePropertyInfo 
                        {
                            // Currency is a String id, so the same Folder Currency.Id path serves
                            // as both id and text source. The company and counterparty entries
                            // pair a numeric Id with a Code text and set MismatchingTypes.
                            TargetProperty = PropertyPathInfo.Create<MovableLeasingVM, String>(e => e.Properties.TrnCcy.Id),
                            SourceIdProperty = PropertyPathInfo.Create<Folder, String>(e => e.Currency.Id),
                            SourceTextProperty = PropertyPathInfo.Create<Folder, String>(e => e.Currency.Id),
                            HighPriority = IsForInsert
                        },
                        new InitializePropertyInfo
                        {
                            TargetProperty = PropertyPathInfo.Create<MovableLeasingVM, String>(e => e.GeneralInfo.Description),
                            SourceIdProperty = PropertyPathInfo.Create<Folder, String>(e => e.Description),
                            SourceTextProperty = PropertyPathInfo.Create<Folder, String>(e => e.Description),
                            HighPriority = IsForInsert
                        },
                        new InitializePropertyInfo
                        {
                            TargetProperty = PropertyPathInfo.Create<MovableLeasingVM, Int64>(e => e.Participants.Company.Id),
                            SourceIdProperty = PropertyPathInfo.Create<Folder, Int64>(e => e.Company.Id),
                            SourceTextProperty = PropertyPathInfo.Create<Folder, String>(e => e.Company.Code),
                            MismatchingTypes = true,
                            HighPriority = IsForInsert
                        },
                        new InitializePropertyInfo
                        {
                            TargetProperty = PropertyPathInfo.Create<MovableLeasingVM, Int64>(e => e.Participants.Counterparty.Id),
                            SourceIdProperty = PropertyPathInfo.Create<Folder, Int64>(e => e.Counterparty.Id),
                            SourceTextProperty = PropertyPathInfo.Create<Folder, String>(e => e.Counterparty.Code),                        
                            DependentInitProps = new List<InitializePropertyInfo>
                            {
                                new InitializePropertyInfo
                                {
                                    // Nested under the counterparty entry through
                                    // DependentInitProps, this fills SideBPartyType from the
                                    // folder counterparty's PartyType. The counterparty lookup
                                    // below fills the same target from its own Master.PartyType.
                                    TargetProperty = PropertyPathInfo.Create<MovableLeasingVM, String>(e => e.SideBPartyType),
                                    SourceIdProperty = PropertyPathInfo.Create<Folder, Int32>(e => e.Counterparty.Id),
                                    SourceTextProperty = PropertyPathInfo.Create<Folder, PartyType?>(e => e.Counterparty.PartyType)
                                }
                            },
                            MismatchingTypes = true,
                            HighPriority = IsForInsert
                        }
                    }
                )
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create((Folder e) => e.Id), PropertyPathInfo.Create((Folder e) => e.Description));
            #endregion

            // The portfolio also writes into GeneralInfo.Description, as the folder does. Its
            // entry sets HighPriority to false in every mode, while the folder's entries are high
            // priority on insert.
            var portfolio = Define(e => e.Entity.GeneralInfo.Portfolio)
                .SetPropertyOrder(i++)
                .SetGroup(generalGroup)
                .SetPageToGroup(pageGroup, page)                
                .SetInitialisedProperties
                (
                    new[]
                    {
                        new InitializePropertyInfo
                        {
                            TargetProperty = PropertyPathInfo.Create<MovableLeasingVM, String>(e => e.GeneralInfo.Description),
                            SourceIdProperty = PropertyPathInfo.Create<Portfolio, String>(e => e.Description),
                            SourceTextProperty = PropertyPathInfo.Create<Portfolio, String>(e => e.Description),
                            HighPriority = false
                        }
                    }
                )
                .SetLookupDisplayProperty
                (
                    "{0} - {1}",
                    PropertyPathInfo.Create((Portfolio e) => e.Id),
                    PropertyPathInfo.Create((Portfolio e) => e.Description)
                );

            // Description and reference are plain inputs in the general group. They only take the
            // next two order values.
            var description = Define(e => e.Entity.GeneralInfo.Description)
                .SetPropertyOrder(i++)
                .SetGroup(generalGroup)
                .SetPageToGroup(pageGroup, page);

            var reference = Define(e => e.Entity.GeneralInfo.Reference)
                .SetPropertyOrder(i++)
                .SetGroup(generalGroup)
                .SetPageToGroup(pageGroup, page);

            #region Counterparty information

            // The participants group is titled from SR.Participants. Its layout builder gets
            // explicit arguments (true, null, 1, 0) and an empty string as the final argument.
            var participantsGroup = new PropertyGroup(() => SR.Participants, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 1, 0), string.Empty);

            var company = Define(e => e.Entity.Participants.Company)
                .SetPropertyOrder(i++)
                .SetGroup(participantsGroup)
                .SetPageToGroup(pageGroup, page)                
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create((Company2DI e) => e.Master.Code), PropertyPathInfo.Create((Company2DI e) => e.Master.Description));

            // Counterparty candidates are limited to parties whose Master.PartyType is
            // CounterParty or Company. The In operator receives both enum strings joined into one
            // comma-separated value.
            var participantsFilters = new EntityFilterParametersBuilder<PartyBase2DI, Int32>();

            // Both sides of the In list come from ToStringEnum, so the filter text follows that
            // extension's formatting, not ToString("d") as in the type filter.
            participantsFilters.Add(entity => entity.Master.PartyType, FilterOperator.In, PartyType.CounterParty.ToStringEnum() + ", " + PartyType.Company.ToStringEnum());
            
            // The counterparty has no filters driven by other fields; its empty target list is
            // passed only to reach the initialisation overload. Choosing a party sets
            // SideBPartyType from Master.PartyType. The label is overridden with SR.LessorCredit.
            var counterparty = Define(e => e.Entity.Participants.Counterparty)
                .SetPropertyOrder(i++)
                .SetGroup(participantsGroup)
                .SetPageToGroup(pageGroup, page)
                .SetPropertyFilteredBy
                (
                    new List<(PropertyPathInfo Target, PropertyFilter Filter)>(),
                    new List<InitializePropertyInfo>
                    {
                        new InitializePropertyInfo
                        {
                            TargetProperty = PropertyPathInfo.Create<MovableLeasingVM, String>(e => e.SideBPartyType),
                            SourceIdProperty = PropertyPathInfo.Create<PartyBase2DI, Int64>(c => c.Master.Id),
                            SourceTextProperty = PropertyPathInfo.Create<PartyBase2DI, PartyType?>(c => c.Master.PartyType)
                        }
                    }
                )
                .SetLookupPropertyFilters(participantsFilters)
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create((PartyBase2DI e) => e.Master.Code), PropertyPathInfo.Create((PartyBase2DI e) => e.Master.Description))
                .SetDisplayName(RALRENEX.BL.SR.LessorCredit);

            // Each IsNot filter compares a candidate's Id with a view model field. As a result,
            // the intermediary lookup leaves out whatever parties are currently chosen as company
            // and counterparty.
            var participantsIntermediaryFilters = new List<(PropertyPathInfo Target, PropertyFilter Filter)>();
            // Example: with company id 10 and counterparty id 25, the intermediary lookup offers
            // every party except ids 10 and 25. Both ids are read from the view model when the
            // lookup runs.
            participantsIntermediaryFilters.Add((PropertyPathInfo.Create((PartyBase2DI e) => e.Id), new PropertyFilter { TargetPropertyPath = PropertyPathInfo.Create((MovableLeasingVM e) => e.Participants.Company.Id), IsNot = true }));
            participantsIntermediaryFilters.Add((PropertyPathInfo.Create((PartyBase2DI e) => e.Id), new PropertyFilter { TargetPropertyPath = PropertyPathInfo.Create((MovableLeasingVM e) => e.Participants.Counterparty.Id), IsNot = true }));

            // Unlike the counterparty, the intermediary gets no party-type lookup filter. Only the
            // two exclusions above narrow it, and it shows "Code - Description" from its Master
            // record.
            var participantsIntermediary = Define(e => e.Entity.Participants.Intermediary)
                .SetPropertyOrder(i++)
                .SetGroup(participantsGroup)
                .SetPageToGroup(pageGroup, page)
                .SetPropertyFilteredBy(participantsIntermediaryFilters)
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create((PartyBase2DI e) => e.Master.Code), PropertyPathInfo.Create((PartyBase2DI e) => e.Master.Description));

            #endregion

        }

    }
}
