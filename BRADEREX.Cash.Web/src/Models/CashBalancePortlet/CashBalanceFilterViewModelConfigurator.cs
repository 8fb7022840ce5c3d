/*
 * Configures how a CashGridFilter entity keyed by long is shown and edited, and takes its caption
 * from the entity's Code. InitializeCustomDisplay runs the base setup first and then defines the
 * properties in a fixed sequence. Each shown property gets a running order number and is placed on
 * one of five pages of a single page group. Some properties also get a property group, a lookup
 * display property or lookup filters. Others are marked as hidden inputs or skipped, and these
 * take no order number.
 */
#region

using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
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

#endregion

namespace BRADEREX.Cash.Web.Models.CashBalancePortlet
{
    public class CashBalanceFilterViewModelConfigurator : ViewModelConfigurator<CashGridFilter, long>
    {
        public override string GetCaptionId(object entity)
        {
            // The caption comes from the Code of the wrapped entity, so a filter whose Code is
            // "Main" is captioned by that value.
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        protected override void InitializeCustomDisplay()
        {
            // The base setup runs before these definitions.
            base.InitializeCustomDisplay();

            var mainPageGroup = new PageGroup(0, true);
            // Each later page takes its number from a pre-increment, which gives 0 for general
            // info, then 1, 2, 3 and 4 for entities, format, period and options.
            int pageOrder = 0;
            var generalInfoPage = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pageOrder, true);
            var entitiesPage = new Page(() => SR.Entities, ++pageOrder);
            var formatPage = new Page(() => SR.Format, ++pageOrder);
            var periodPage = new Page(() => SR.Period, ++pageOrder);
            var optionsPage = new Page(() => SR.Options, ++pageOrder);

            // The counter also pre-increments and runs across every page. Code gets 0, LayoutId
            // gets 4, AccountGroups gets 5 and IncludeActual ends at 21.
            int propertyOrder = 0;
            Define(e => e.Entity.Code).SetPropertyOrder(propertyOrder).SetPageToGroup(mainPageGroup, generalInfoPage);
            Define(e => e.Entity.IsDefault).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, generalInfoPage);
            // The profile lookup shows each profile's Code. Its filter is a lambda, so the
            // repository is resolved from the container each time the filter is evaluated, not
            // once here.
            Define(e => e.Entity.Profile).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, generalInfoPage).SetLookupDisplayProperty<MiroLin.Tech.BL.Users.UserProfile>(e => e.Code).SetLookupPropertyFilters(() => IocContainer.Get<MiroLin.Tech.BL.Users.IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());
            Define(e => e.Entity.DefaultView).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, generalInfoPage);
            // LayoutId is declared with a text data type and a string fake type, so it is
            // configured as a string rather than as its own property type.
            Define(e => e.Entity.LayoutId).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, generalInfoPage).SetDataType(DataType.Text).SetFakeType(typeof(string));
            // These three hidden inputs never call SetPropertyOrder, so they leave the counter
            // unchanged and AccountGroups follows LayoutId directly.
            Define(e => e.Entity.EntityPath).SetHiddenInput(false, true);
            Define(e => e.Entity.EntityPathSuffix).SetHiddenInput(false, true);
            Define(e => e.Entity.ViewType).SetHiddenInput(false, true);

            // The group lookups receive the prefilter helper methods as method groups; they are
            // not called at this point.
            Define(e => e.Entity.AccountGroups).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, entitiesPage).SetLookupPropertyFilters(CashBalancePrefilterHelper.GetPrefilteredAccountGroupIds);
            Define(e => e.Entity.CompanyGroups).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, entitiesPage).SetLookupPropertyFilters(CashBalancePrefilterHelper.GetPrefilteredCompanyGroupIds);
            Define(e => e.Entity.BankGroups).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, entitiesPage).SetLookupPropertyFilters(CashBalancePrefilterHelper.GetPrefilteredBankGroupIds);

            Define(e => e.Entity.Accounts).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, entitiesPage).SetDisplayName(BL.SR.Account2Cash);
            Define(e => e.Entity.Companies).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, entitiesPage);
            Define(e => e.Entity.Banks).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, entitiesPage);
            // Branches and Currencies are skipped without an order number, so Ccy on the format
            // page takes the next number, 11.
            Define(e => e.Entity.Branches).SetToSkip(true);
            Define(e => e.Entity.Currencies).SetToSkip(true);

            var ccyConvertionGroup = new PropertyGroup(() => GeneralSetup.BL.SR.CcyConversion, true);
            var rateOptionsGroup = new PropertyGroup(() => SR.RateOptions, true);
            var periodGroup = new PropertyGroup(() => SR.Period, true);
            var dateTypeGroup = new PropertyGroup(() => BL.SR.DateType, true);

            // Both currency lookups display the currency Id, while QuotationPlace displays its
            // Code. All three share the currency-conversion group.
            Define(e => e.Entity.Ccy).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, formatPage).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(c => c.Id).SetGroup(ccyConvertionGroup);
            Define(e => e.Entity.RefCcy).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, formatPage).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(c => c.Id).SetGroup(ccyConvertionGroup);
            Define(e => e.Entity.QuotationPlace).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, formatPage).SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.QuotationPlace>(c => c.Code).SetGroup(ccyConvertionGroup);

            Define(e => e.Entity.RateDateOptions).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, formatPage).SetEnumChoice().SetGroup(rateOptionsGroup);
            // RateType is skipped, so TimeStep follows RateDateOptions with order 15.
            Define(e => e.Entity.RateType).SetToSkip(true);

            // TimeStep's choices come from the CashDateStep type, while FromDate and ToDate use
            // the Date data type, and all three share the period group.
            Define(e => e.Entity.TimeStep).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, periodPage).SetDropDownListEntity(typeof(CashDateStep)).SetGroup(periodGroup);
            Define(e => e.Entity.FromDate).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, periodPage).SetDataType(System.ComponentModel.DataAnnotations.DataType.Date).SetGroup(periodGroup);
            Define(e => e.Entity.ToDate).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, periodPage).SetDataType(System.ComponentModel.DataAnnotations.DataType.Date).SetGroup(periodGroup);

            // DateType is an enum choice in its own group, and its label is suppressed.
            Define(e => e.Entity.DateType).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, periodPage).SetEnumChoice().SetGroup(dateTypeGroup).SetLabelSupress(true);

            // The three include options fill the last page in the order 19, 20 and 21.
            Define(e => e.Entity.IncludeOriginal).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, optionsPage);
            Define(e => e.Entity.IncludeConfirmed).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, optionsPage);
            Define(e => e.Entity.IncludeActual).SetPropertyOrder(++propertyOrder).SetPageToGroup(mainPageGroup, optionsPage);
        }
    }
}
