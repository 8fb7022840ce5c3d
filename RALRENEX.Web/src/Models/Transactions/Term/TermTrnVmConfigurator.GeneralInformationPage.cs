/*
 * Sets up the general-information page of a term transaction view model: nine properties split
 * into an untitled general group and a "Participants" group, all placed on the given page group
 * and page. Each property is chained from Define through SetPropertyOrder(i++), SetGroup and
 * SetPageToGroup, so the ref counter gives each property one consecutive slot in call order.
 * Lookup properties also get a "{0} - {1}" display format. Some get filters, and some get
 * InitializePropertyInfo maps that copy fields of the chosen lookup row into other view-model
 * properties, such as currency, description, company, counterparty and SideBPartyType.
 */
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.Term;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Setup.Parties;
using RALRENEX.BL.Setup;
using RALRENEX.BL.Setup.Transaction;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace RALRENEX.Web.Models.Transactions.Term
{
    public partial class TermTrnVmConfigurator<TVM, TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment,
            TScheduleModel, TPaymentModel> : BaseTransactionVmConfigurator<TVM>
        where TVM : TTrn,ITermTransactionVM<TScheduleModel,TPaymentModel>, ICashFlowsGeneratorVM<TVM>
        where TTrn : TermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty, TProperties, TPayment>,new()
        where TSchedule : PaymentScheduleBase<TSchedule, TTrn>,new()
        where TTax : TaxBase<TTrn>
        where TFee : FlatFeeBase<TTrn>
        where TPenalty : PenaltyBase<TTrn>
        where TProperties : LongTermTransactionSetup<TTrn, TPayment>,new()
        where TPayment : TermTrnPayment<TTrn>
        where TScheduleModel : LongTermScheduleModel
        where TPaymentModel : TermTrnPaymentModel



    {
       
        /// <summary>
        /// Because i is passed by ref and incremented once for each of the nine Define calls, the
        /// caller's counter moves forward by exactly nine. For example, 10 on entry leaves 19 on
        /// return. Properties the caller defines afterwards therefore come after these ones. The
        /// category and subcategory narrow only the Type lookup.
        /// </summary>
        protected void ConfigureGeneralInformationPage(
            ref int i,
            PageGroup pageGroup,
            Page page,
            DITransactionCategory diTransactionCategory,
            DITransactionSubCategory diTransactionSubCategory)
        {
            #region TrnNo

            // The null first argument gives the first six properties a group with no title, unlike
            // the "Participants" group built further down.
            var generalInformation = new PropertyGroup(null, new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder())); 

            // The number is always disabled, and it is hidden whenever IsForInsert is false, so it
            // stays visible only while inserting.
            Define(e => e.Entity.GeneralInfo.TrnNumber).SetPropertyOrder(i++)
                .SetGroup(generalInformation)
                .SetPageToGroup(pageGroup, page)
                .SetHiddenInput(!IsForInsert)
                .SetDisabled(true);
            #endregion
            #region Type
            // ToString("d") turns each enum into its decimal value as a string. A category whose
            // underlying value is 3 filters on "3", so the lookup offers only types whose Category
            // and SubCategory match these two arguments.
            Define(e => e.Entity.GeneralInfo.Type).SetPropertyOrder(i++)
                .SetGroup(generalInformation)
                .SetPageToGroup(pageGroup, page)
                .SetLookupPropertyFilters(new EntityFilterParametersBuilder<DITransactionType, int>
                {
                    { e => e.Category, FilterOperator.Equal, diTransactionCategory.ToString("d") },
                    { e => e.SubCategory, FilterOperator.Equal, diTransactionSubCategory.ToString("d") }
                })
                .SetInitialisedProperties(new[]
                {
                    new InitializePropertyInfo()
                    {
                        // Choosing a type copies its GenerateFlows value into the view model's
                        // GenerateFlows. The same path serves as both id and text source.
                        TargetProperty = PropertyPathInfo.Create((TVM e) => e.GenerateFlows),
                        SourceIdProperty = PropertyPathInfo.Create((DITransactionType c) => c.GenerateFlows),
                        SourceTextProperty = PropertyPathInfo.Create((DITransactionType c) => c.GenerateFlows)
                    }
                })
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create((DITransactionType e) => e.Code),
                    PropertyPathInfo.Create((DITransactionType e) => e.Description));
            #endregion

            #region Folder
            // The Folder filters come from GetFolderFilteredByProperties, and the final null
            // argument is passed through as given. The four entries below copy the chosen folder's
            // currency, description, company and counterparty into the transaction. Each entry has
            // HighPriority set to IsForInsert, so the flag is true only while inserting.
            Define(e => e.Entity.GeneralInfo.Folder).SetPropertyOrder(i++)
                .SetGroup(generalInformation)
                .SetPageToGroup(pageGroup, page)
                .SetPropertyFilteredBy(GetFolderFilteredByProperties(), new[]
                {
                    new InitializePropertyInfo()
                    {
                        // Both sides are cast to long on the company and counterparty entries, and
                        // those are the entries marked MismatchingTypes. This currency entry has
                        // neither the cast nor the flag.
                        TargetProperty = PropertyPathInfo.Create((TVM e) => e.Properties.TrnCcy.Id),
                        SourceIdProperty = PropertyPathInfo.Create((Folder e) => e.Currency.Id),
                        SourceTextProperty = PropertyPathInfo.Create((Folder e) => e.Currency.Id),
                        HighPriority = IsForInsert
                    },
                    new InitializePropertyInfo()
                    {
                        TargetProperty = PropertyPathInfo.Create((TVM e) => e.GeneralInfo.Description),
                        SourceIdProperty = PropertyPathInfo.Create((Folder e) => e.Description),
                        SourceTextProperty = PropertyPathInfo.Create((Folder e) => e.Description),
                        HighPriority = IsForInsert
                    },
                

                    new InitializePropertyInfo()
                    {
                        TargetProperty = PropertyPathInfo.Create((TVM e) => (long)e.Participants.Company.Id),
                        SourceIdProperty = PropertyPathInfo.Create((Folder e) => (long)e.Company.Id),
                        SourceTextProperty = PropertyPathInfo.Create((Folder e) => e.Company.Code),
                        MismatchingTypes = true,
                        HighPriority = IsForInsert
                    },
                        new InitializePropertyInfo()
                        {
                            TargetProperty = PropertyPathInfo.Create((TVM e) => (long)e.Participants.Counterparty.Id),
                            SourceIdProperty = PropertyPathInfo.Create((Folder e) => (long)e.Counterparty.Id),
                            SourceTextProperty = PropertyPathInfo.Create((Folder e) => e.Counterparty.Code),
                            DependentInitProps = new List<InitializePropertyInfo>
                            {
                                new InitializePropertyInfo()
                                {
                                    // This nested entry sits in the counterparty entry's
                                    // DependentInitProps, so it is tied to that copy. It sets
                                    // SideBPartyType from the folder counterparty's PartyType,
                                    // cast to a nullable PartyType, with the counterparty Id as
                                    // its id source.
                                    TargetProperty = PropertyPathInfo.Create((TVM e) => e.SideBPartyType),
                                    SourceIdProperty = PropertyPathInfo.Create((Folder e) => e.Counterparty.Id),
                                    SourceTextProperty = PropertyPathInfo.Create((Folder e) => (PartyType?)e.Counterparty.PartyType)
                                }
                            },
                            MismatchingTypes = true,
                            HighPriority = IsForInsert
                        },
                }, null)
                .SetLookupDisplayProperty("{0} - {1}",
                    PropertyPathInfo.Create((Folder e) => e.Id), PropertyPathInfo.Create((Folder e) => e.Description));
            #endregion

            #region Portfolio
            // Portfolio writes to GeneralInfo.Description just as Folder does. Here HighPriority
            // is fixed at false, while Folder's entry follows IsForInsert.
            Define(e => e.Entity.GeneralInfo.Portfolio).SetPropertyOrder(i++)
                .SetGroup(generalInformation)
                .SetPageToGroup(pageGroup, page)
                .SetInitialisedProperties(new[]
                {
                    new InitializePropertyInfo()
                    {
                        // With HighPriority false in every mode, this copy never gets the flag
                        // that the Folder description copy has during insert.
                        TargetProperty = PropertyPathInfo.Create((TVM e) => e.GeneralInfo.Description),
                        SourceIdProperty = PropertyPathInfo.Create((Portfolio e) => e.Description),
                        SourceTextProperty = PropertyPathInfo.Create((Portfolio e) => e.Description),
                        HighPriority = false
                    }
                })
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create((Portfolio e) => e.Id),
                    PropertyPathInfo.Create((Portfolio e) => e.Description));
            #endregion
            

            #region Description
            // Description has no lookup setup of its own, but the Folder and Portfolio selections
            // above can both fill it.
            Define(e => e.Entity.GeneralInfo.Description).SetPropertyOrder(i++).SetGroup(generalInformation).SetPageToGroup(pageGroup, page);
            #endregion

            #region Reference
            // Reference is a plain entry with no lookup, filter or initialization.
            Define(e => e.Entity.GeneralInfo.Reference).SetPropertyOrder(i++).SetGroup(generalInformation).SetPageToGroup(pageGroup, page);
            #endregion

            #region Participants
            // The arguments true, null, 1 and 0 go to the grid layout as written. An empty string
            // is passed as the third argument.
            var participants = new PropertyGroup(() => "Participants",
                new ResponsiveGridLayoutBuilder(new PropertiesLayoutBuilder(), true, null, 1, 0), string.Empty);
            #region Company
            // The display format reads Code and Description through Master, so an entry with code
            // "C1" and description "Main" shows as "C1 - Main".
            Define(e => e.Entity.Participants.Company).SetPropertyOrder(i++).SetGroup(participants)
                .SetPageToGroup(pageGroup, page)
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create((Company2DI e) => e.Master.Code),
                    PropertyPathInfo.Create((Company2DI e) => e.Master.Description));
            #endregion


            #region Counterparty
            // The filter list is empty, so SetPropertyFilteredBy is used here only to attach the
            // initialization below.
            Define(e => e.Entity.Participants.Counterparty).SetPropertyOrder(i++).SetGroup(participants)
                .SetPageToGroup(pageGroup, page)
                .SetPropertyFilteredBy(
                    new List<(PropertyPathInfo, PropertyFilter)>(),
                    new List<InitializePropertyInfo>
                {
                    new InitializePropertyInfo()
                    {
                        // Choosing a counterparty directly sets SideBPartyType from its
                        // Master.PartyType. This is the same target the Folder's dependent entry
                        // writes, so either path can set it.
                        TargetProperty = PropertyPathInfo.Create((TVM e) => e.SideBPartyType),
                        SourceIdProperty = PropertyPathInfo.Create((PartyBase2DI c) => (long)c.Master.Id),
                        SourceTextProperty = PropertyPathInfo.Create((PartyBase2DI c) => (PartyType?)c.Master.PartyType)
                    }
                }
                )
                .SetLookupDisplayProperty("{0} - {1}",PropertyPathInfo.Create((PartyBase2DI e) => e.Master.Code),
                PropertyPathInfo.Create((PartyBase2DI e) => e.Master.Description));
            #endregion

            #region Intermediary
            // Both filters match the candidate party's own Id, not Master.Id, against the selected
            // Company and Counterparty ids, and both have IsNot set. The Intermediary lookup
            // therefore depends on the two participants chosen above it.
            Define(e => e.Entity.Participants.Intermediary).SetPropertyOrder(i++).SetGroup(participants)
                .SetPageToGroup(pageGroup, page)
                .SetPropertyFilteredBy(
                    new List<(PropertyPathInfo, PropertyFilter)>
                {
                    (PropertyPathInfo.Create((PartyBase2DI e) => (long)e.Id)
                        ,new PropertyFilter()
                        {
                            TargetPropertyPath = 
                                PropertyPathInfo.Create((TVM e) => (long)e.Participants.Company.Id),
                            IsNot = true
                        }),
                    (PropertyPathInfo.Create((PartyBase2DI e) => (long)e.Id),
                        new PropertyFilter()
                        {
                            TargetPropertyPath =
                                PropertyPathInfo.Create((TVM e) => (long)e.Participants.Counterparty.Id),
                            IsNot = true
                        })
                }, null
                )
                .SetLookupDisplayProperty("{0} - {1}", PropertyPathInfo.Create((PartyBase2DI e) => e.Master.Code),
                    PropertyPathInfo.Create((PartyBase2DI e) => e.Master.Description));
            #endregion
            #endregion
        }
    }
}
