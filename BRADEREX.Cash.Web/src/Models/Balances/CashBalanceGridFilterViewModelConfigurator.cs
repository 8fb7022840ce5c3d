/*
 * Builds the edit form layout for a cash balance grid filter (CashGridFilter keyed by long). Every
 * visible property is placed on one of five pages inside a single page group, in a running display
 * order. Some properties also get a sub-group, a lookup filter, a display type or a drop-down
 * source. Six settings are kept as hidden inputs, and the form caption comes from the filter's
 * Code.
 */
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.Balances;
using BRADEREX.Cash.Web.Models.CashBalancePortlet;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models.Balances
{
    public class CashBalanceGridFilterViewModelConfigurator : ViewModelConfigurator<CashGridFilter, long>
    {
        /// <summary>
        /// The caption id is read from the wrapped entity's Code, so a filter's title follows
        /// whatever code the user gave it.
        /// </summary>
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
        }

        #region Overrides of ViewModelConfigurator
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, so every Define below is applied on top of what the base
            // configurator sets.
            base.InitializeCustomDisplay();

            #region Pages and groups
            var generalPageGroup = new PageGroup(0, true);

            // The post-increment numbers the pages in declaration order: GeneralInfo 0, Entities
            // 1, Format 2, Period 3, Options 4. Reordering these lines renumbers the pages.
            var page = 0;
            var generalInfoPage = new Page(() => GeneralSetup.Web.SR.GeneralInfo, page++, true);
            var entitiesPage = new Page(() => SR.Entities, page++);
            var formatPage = new Page(() => SR.Format, page++);
            var periodPage = new Page(() => SR.Period, page++);
            var optionsPage = new Page(() => SR.Options, page++);
            #endregion
            
            #region General Info page properties
            // One counter runs through every page. Code gets 0 and each later visible property
            // gets ++order, so LayoutId is 4, AccountGroups 5, Ccy 13, TimeStep 18 and
            // IncludeActual 29. A property inserted mid-list shifts the order of everything after
            // it.
            var order = 0;
            Define(e => e.Entity.Code).SetPropertyOrder(order).SetPageToGroup(generalPageGroup, generalInfoPage);
            Define(e => e.Entity.IsDefault).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, generalInfoPage);
            // The profile filter is wrapped in a lambda, so the repository is resolved from the
            // IoC container only when that filter is evaluated, not while this configuration is
            // built.
            Define(e => e.Entity.Profile).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, generalInfoPage)
                .SetLookupDisplayProperty<MiroLin.Tech.BL.Users.UserProfile>(e => e.Code)
                .SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());
            Define(e => e.Entity.DefaultView).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, generalInfoPage);
            
            // LayoutId is shown as plain text, with string given in place of its declared type.
            Define(e => e.Entity.LayoutId).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, generalInfoPage).SetDataType(DataType.Text).SetFakeType(typeof(string));
            // These six settings get no order and no page. They travel with the form as hidden
            // inputs and cannot be edited here.
            Define(e => e.Entity.EntityPath).SetHiddenInput();
            Define(e => e.Entity.EntityPathSuffix).SetHiddenInput();
            Define(e => e.Entity.ViewType).SetHiddenInput();
            Define(e => e.Entity.ShowAllRows).SetHiddenInput();
            Define(e => e.Entity.ExpandAll).SetHiddenInput();
            Define(e => e.Entity.ShowFullBalance).SetHiddenInput();
            #endregion
            
            #region Entities page properties
            // Each of the three group lookups gets its own helper method, passed as a method group
            // so it is not called here.
            Define(e => e.Entity.AccountGroups).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, entitiesPage)
                .SetLookupPropertyFilters(CashBalancePrefilterHelper.GetPrefilteredAccountGroupIds);
            
            Define(e => e.Entity.CompanyGroups).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, entitiesPage)
                .SetLookupPropertyFilters(CashBalancePrefilterHelper.GetPrefilteredCompanyGroupIds);
            
            Define(e => e.Entity.BankGroups).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, entitiesPage)
                .SetLookupPropertyFilters(CashBalancePrefilterHelper.GetPrefilteredBankGroupIds);

            // Only Accounts overrides its display name, taking Cash.BL.SR.Account2Cash. The other
            // entity lists keep their default labels.
            Define(e => e.Entity.Accounts).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, entitiesPage)
                .SetDisplayName(Cash.BL.SR.Account2Cash);

            Define(e => e.Entity.Companies).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, entitiesPage);
            Define(e => e.Entity.Banks).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, entitiesPage);
            Define(e => e.Entity.Branches).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, entitiesPage);
            Define(e => e.Entity.Currencies).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, entitiesPage);
            #endregion
            
            #region Format page properties
            // Ccy, RefCcy and QuotationPlace share the currency conversion group on the Format
            // page.
            var ccyConversionGroup = new PropertyGroup(() => GeneralSetup.BL.SR.CcyConversion);
            // Both currency lookups display the currency Id, while QuotationPlace below displays
            // its Code.
            Define(e => e.Entity.Ccy).SetPropertyOrder(++order)
                .SetGroup(ccyConversionGroup)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(p => p.Id)
                .SetPageToGroup(generalPageGroup, formatPage);
            Define(e => e.Entity.RefCcy).SetPropertyOrder(++order)
                .SetGroup(ccyConversionGroup)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.Currency>(p => p.Id)
                .SetPageToGroup(generalPageGroup, formatPage);
            Define(e => e.Entity.QuotationPlace).SetPropertyOrder(++order)
                .SetGroup(ccyConversionGroup)
                .SetLookupDisplayProperty<BRADEREX.GeneralSetup.BL.QuotationPlace>(p => p.Code)
                .SetPageToGroup(generalPageGroup, formatPage);
            
            var rateGroup = new PropertyGroup(() => SR.RateOptions);
            // Both rate settings are rendered as enum choices inside the rate options group.
            Define(e => e.Entity.RateDateOptions).SetPropertyOrder(++order)
                .SetGroup(rateGroup)
                .SetEnumChoice()
                .SetPageToGroup(generalPageGroup, formatPage);
            Define(e => e.Entity.RateType).SetPropertyOrder(++order)
                .SetGroup(rateGroup)
                .SetEnumChoice()
                .SetPageToGroup(generalPageGroup, formatPage);
            #endregion
            
            #region Period page properties
            var dateGroup = new PropertyGroup(() => SR.Period);
            // TimeStep takes its drop-down values from the CashDateStep entity rather than from an
            // enum.
            Define(e => e.Entity.TimeStep).SetDropDownListEntity(typeof(CashDateStep))
                .SetPropertyOrder(++order)
                .SetGroup(dateGroup)
                .SetPageToGroup(generalPageGroup, periodPage);
            // FromDate and ToDate carry the Date data type, so they are treated as dates rather
            // than date-times or text.
            Define(e => e.Entity.FromDate).SetPropertyOrder(++order)
                .SetGroup(dateGroup)
                .SetPageToGroup(generalPageGroup, periodPage)
                .SetDataType(System.ComponentModel.DataAnnotations.DataType.Date);
            Define(e => e.Entity.ToDate).SetPropertyOrder(++order)
                .SetGroup(dateGroup)
                .SetPageToGroup(generalPageGroup, periodPage)
                .SetDataType(System.ComponentModel.DataAnnotations.DataType.Date);
            var dateTypeGroup = new PropertyGroup(() => Cash.BL.SR.DateType);
            // DateType's own label is suppressed. The group it sits in takes its caption from
            // Cash.BL.SR.DateType.
            Define(e => e.Entity.DateType).SetPropertyOrder(++order)
                .SetEnumChoice()
                .SetLabelSupress()
                .SetGroup(dateTypeGroup)
                .SetPageToGroup(generalPageGroup, periodPage);
            #endregion
            
            #region Options page properties
            // BankBalanceProvider and CashBalanceType take their drop-down values from entity
            // types of the same names.
            Define(e => e.Entity.BankBalanceProvider).SetDropDownListEntity(typeof(BankBalanceProvider))
                .SetPropertyOrder(++order)
                .SetPageToGroup(generalPageGroup, optionsPage);
            Define(e => e.Entity.CashBalanceType).SetDropDownListEntity(typeof(CashBalanceType))
                .SetPropertyOrder(++order)
                .SetPageToGroup(generalPageGroup, optionsPage);
            Define(e => e.Entity.OnlyWithDiscrepancy).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, optionsPage);
            Define(e => e.Entity.HideInterco).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, optionsPage);
            // BankBalanceAvailability is the only property on the form marked required. It is
            // configured as a flags enum, so several values can be combined in one setting.
            Define(e => e.Entity.BankBalanceAvailability).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, optionsPage)
                .SetFlagsEnum(true, false, 0, true, true)
                .SetRequired();
            // The three Include flags come last on the Options page, at orders 27, 28 and 29.
            Define(e => e.Entity.IncludeOriginal).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, optionsPage);
            Define(e => e.Entity.IncludeConfirmed).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, optionsPage);
            Define(e => e.Entity.IncludeActual).SetPropertyOrder(++order).SetPageToGroup(generalPageGroup, optionsPage);
            #endregion
        }
        #endregion
    }
}
