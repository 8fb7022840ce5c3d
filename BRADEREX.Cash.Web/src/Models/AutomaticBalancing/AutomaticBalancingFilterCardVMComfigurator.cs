/*
 * Sets up the edit card for an automatic balancing filter entity with a long key. The caption
 * comes from the filter's code, and the properties are laid out across four pages.
 * InitializeCustomDisplay runs the base setup first, then defines each property with a rising
 * display order and attaches it to one shared page group. The filter fields also go into a
 * responsive grid property group. Lookups are narrowed to the current user's profiles and to
 * balancing-category transaction types, and the computed FromDate and ToDate properties are
 * skipped.
 */
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using System;


namespace BRADEREX.Cash.Web.Models.AutomaticBalancing
{
    public class AutomaticBalancingFilterCardVMComfigurator : ViewModelConfigurator<AutomaticBalancingFilter, long>
    {

        public override string GetCaptionId(object entity)
        {

            // The caption id is read from the entity's Code property.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);

        }

        protected override void InitializeCustomDisplay()
        {
            // The base display setup runs before any of the property definitions below.
            base.InitializeCustomDisplay();

            var pageGroup = new PageGroup();

            // The General Info page gets order 0, and the pre-increments give Entities 1, Filter 2
            // and Options 3.
            int pageOrder = 0;
            var generalInfoPageDescriptor = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pageOrder, true);
            var pageEntDescroptor = new Page(() => SR.Entities, ++pageOrder);
            var pageFilDescroptor = new Page(() => SR.Filter, ++pageOrder);
            var pageOptDescroptor = new Page(() => SR.Options, ++pageOrder);

            // A single counter numbers the properties across all pages: Code gets 0, IsDefault 1,
            // Profile 2, and so on. Adding a Define in the middle shifts the order of every
            // property after it.
            var propertyOrder = 0;
            //General Information
            Define(d => d.Entity.Code).SetPropertyOrder(propertyOrder).SetPageToGroup(pageGroup, generalInfoPageDescriptor);
            Define(d => d.Entity.IsDefault).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, generalInfoPageDescriptor);
            // The profile lookup shows each UserProfile's Code. Its filter is a lambda, so the
            // repository is resolved from the IoC container and queried only when the filter is
            // evaluated.
            Define(x => x.Entity.Profile).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, generalInfoPageDescriptor).SetLookupDisplayProperty<MiroLin.Tech.BL.Users.UserProfile>(dr => dr.Code).SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());
            Define(d => d.Entity.Accounts).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageEntDescroptor);
            Define(d => d.Entity.Banks).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageEntDescroptor);
            Define(d => d.Entity.Companies).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageEntDescroptor);
            Define(d => d.Entity.BankAccPools).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageEntDescroptor);
            //Filter Section
            #region Filters

            var filterGropDescriptor = new PropertyGroup(
                                                () => "Filter",
                                                new FullResponsiveGridLayoutBuilder
                                                (
                                                    new PropertiesLayoutBuilder(), true
                                                    , null, 3
                                                )
                                                , string.Empty);

            // Both date formulas use the sliding-date editor rather than a plain field.
            Define(d => d.Entity.FromDateFormula).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageFilDescroptor).SetGroup(filterGropDescriptor).SetCustomType(CustomType.SlidingDate);
            Define(d => d.Entity.ToDateFormula).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageFilDescroptor).SetGroup(filterGropDescriptor).SetCustomType(CustomType.SlidingDate);
            Define(d => d.Entity.DateType).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageFilDescroptor).SetGroup(filterGropDescriptor);
            Define(d => d.Entity.Currency).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageFilDescroptor).SetGroup(filterGropDescriptor);
            // Statuses is shown as a Kendo multi-select, so several statuses can be chosen at
            // once.
            Define(d => d.Entity.Statuses).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageFilDescroptor).SetGroup(filterGropDescriptor).SetKendoMultiSelect();

            #endregion
            #region Options

            // Only transaction types whose Category equals the string value of the Balancing
            // category are offered in this lookup.
            Define(d => d.Entity.TransactionType).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageOptDescroptor).SetLookupPropertyFilters
                (
                    new EntityFilterParametersBuilder<CashTransactionType, int>()
                    .Add(x => x.Category, FilterOperator.Equal, CashTransactionCategory.Balancing.ToStringEnumVal())
                );
            
            Define(d => d.Entity.Status).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageOptDescroptor);
            Define(d => d.Entity.CreateInterco).SetPropertyOrder(++propertyOrder).SetPageToGroup(pageGroup, pageOptDescroptor);
            

            #endregion

            // FromDate and ToDate are excluded from the card and get no order or page.
            Define(d => d.Entity.FromDate).SetToSkip(true);
            Define(d => d.Entity.ToDate).SetToSkip(true);
        }
    }
}
