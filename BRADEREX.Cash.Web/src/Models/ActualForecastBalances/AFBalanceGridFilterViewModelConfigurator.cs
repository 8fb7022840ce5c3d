/*
 * Sets up how a CashGridFilter, keyed by long, is captioned and laid out for display and editing.
 * The caption comes from the filter's Code. InitializeCustomDisplay places the visible properties
 * on four pages of a single page group and orders them with one shared counter. Some fields become
 * hidden inputs and others are skipped. Property groups cluster the currency conversion, rate
 * option, period and date type fields.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;

namespace BRADEREX.Cash.Web.Models.ActualForecastBalances
{
    public class AFBalanceGridFilterViewModelConfigurator:ViewModelConfigurator<CashGridFilter, long>
    {
        public override string GetCaptionId(object entity)
        {
            // The caption id is taken from the entity's Code, not from its long key.
            return GetCaptionIdFromEntity(x=>x.Entity.Code,entity);
        }

        protected override void InitializeCustomDisplay() 
        {
            // The inherited display setup runs before any of the definitions below are made.
            base.InitializeCustomDisplay();

            PageGroup main = new PageGroup(0, true);
            // The post-increment numbers the pages in the order they are declared: genInfo 0,
            // entities 1, fpv 2 and main2 3.
            int pOrder = 0;
            Page genInfo = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pOrder++, true);
            Page entities = new Page(() => SR.Entities, pOrder++, false);
            Page fpv = new Page(() => SR.Format, pOrder++, false);
            Page main2 = new Page(() => SR.Period, pOrder++, false);
            // One counter runs across all four pages, so the positions are global. Code gets 0,
            // LayoutId 4, Accounts 5, Ccy 10, TimeStep 14 and DateType 17. Inserting a field
            // shifts every later position by one.
            var order = 0;
            Define(m => m.Entity.Code)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo);
            Define(m => m.Entity.IsDefault)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo);
            // The lookup shows each UserProfile by its Code. Its choices are limited to the
            // current user's profiles. The repository is resolved from IocContainer inside the
            // lambda, so it is fetched when the filter is evaluated, not when this method runs.
            Define(m => m.Entity.Profile)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo)
                .SetLookupDisplayProperty<UserProfile>(x => x.Code)
                .SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());
            Define(m => m.Entity.DefaultView)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo);
            // LayoutId is shown and edited as plain text, with string as its fake type.
            Define(m => m.Entity.LayoutId)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo)
                .SetDataType(DataType.Text)
                .SetFakeType(typeof (string));
            // These path, view and display flags are hidden inputs. They do not advance the order
            // counter.
            Define(m => m.Entity.EntityPath)
                .SetHiddenInput();
            Define(m => m.Entity.EntityPathSuffix)
                .SetHiddenInput();
            Define(m => m.Entity.ViewType)
                .SetHiddenInput();
            Define(m => m.Entity.ShowAllRows)
                .SetHiddenInput();
            Define(m => m.Entity.ExpandAll)
                .SetHiddenInput();

            Define(m => m.Entity.ShowFullBalance)
                .SetHiddenInput(); 

            // Accounts takes an explicit display name, Account2Cash, from the BL resource class
            // rather than the local SR.
            Define(m => m.Entity.Accounts)
                .SetDisplayName(BRADEREX.Cash.BL.SR.Account2Cash)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);
            Define(m => m.Entity.Companies)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);
            Define(m => m.Entity.Banks)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);
            Define(m => m.Entity.Branches)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);
            Define(m => m.Entity.Currencies)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);

            // Ccy, RefCcy and QuotationPlace share this group on the Format page. The two
            // currencies are looked up by Id and the quotation place by Code.
            var fxGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.BL.SR.CcyConversion, true);
            Define(m => m.Entity.Ccy)
                .SetPropertyOrder(order++)
                .SetGroup(fxGroup)
                .SetLookupDisplayProperty<Currency>(x=>x.Id)
                .SetPageToGroup(main, fpv);
            Define(m => m.Entity.RefCcy)
                .SetPropertyOrder(order++)
                .SetGroup(fxGroup)
                .SetLookupDisplayProperty<Currency>(x=>x.Id)
                .SetPageToGroup(main, fpv);
            Define(m => m.Entity.QuotationPlace)
                .SetPropertyOrder(order++)
                .SetGroup(fxGroup)
                .SetLookupDisplayProperty<QuotationPlace>(x=>x.Code)
                .SetPageToGroup(main, fpv);

            var quotOption = new PropertyGroup(() => SR.RateOptions, true);
            // RateDateOptions is offered as an enum choice in its own rate options group on the
            // same Format page.
            Define(m => m.Entity.RateDateOptions)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, fpv)
                .SetGroup(quotOption)
                .SetEnumChoice();

            // RateType is skipped, so it gets no order number and no page.
            Define(m => m.Entity.RateType).SetToSkip();

            var mainPeriod = new PropertyGroup(() => SR.Period, true);
            // TimeStep's drop-down list comes from CashDateStep. FromDate and ToDate follow it in
            // the same period group, both typed as dates.
            Define(m => m.Entity.TimeStep)
                .SetDropDownListEntity(typeof(CashDateStep))
                .SetPropertyOrder(order++)
                .SetGroup(mainPeriod)
                .SetPageToGroup(main, main2);

            Define(m => m.Entity.FromDate)
                .SetPropertyOrder(order++)
                .SetDataType(System.ComponentModel.DataAnnotations.DataType.Date)
                .SetGroup(mainPeriod)
                .SetPageToGroup(main, main2);
            Define(m => m.Entity.ToDate)
                .SetPropertyOrder(order++)
                .SetDataType(System.ComponentModel.DataAnnotations.DataType.Date)
                .SetGroup(mainPeriod)
                .SetPageToGroup(main, main2);

            var dateType = new PropertyGroup(() => BRADEREX.Cash.BL.SR.DateType, true);

            // DateType is an enum choice with its own label suppressed, placed in the DateType
            // group on the Period page.
            Define(m => m.Entity.DateType)
                .SetPropertyOrder(order++)
                .SetEnumChoice()
                .SetLabelSupress(true)
                .SetGroup(dateType)
                .SetPageToGroup(main, main2);

            // These balance and discrepancy settings are skipped, like RateType, and so take no
            // order number.
            Define(m => m.Entity.BankBalanceProvider)
                .SetToSkip();
            Define(m => m.Entity.CashBalanceType)
                .SetToSkip();
            Define(m => m.Entity.HideInterco)
                .SetToSkip();
            Define(m => m.Entity.OnlyWithDiscrepancy)
                    .SetToSkip();
            Define(m => m.Entity.BankBalanceAvailability)
                    .SetToSkip();
            // The three Include flags are hidden inputs, like the path and view flags above.
            Define(m => m.Entity.IncludeOriginal)
                .SetHiddenInput();
            Define(m => m.Entity.IncludeConfirmed)
                .SetHiddenInput();
            Define(m => m.Entity.IncludeActual)
                .SetHiddenInput();
        }
    }
}
