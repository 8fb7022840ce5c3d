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
    /// <summary>
    /// Form layout for the actual-versus-forecast balance grid filter, keyed by a long identifier;
    /// every property is either placed on a page, sent as a hidden input, or skipped.
    /// </summary>
    public class AFBalanceGridFilterViewModelConfigurator:ViewModelConfigurator<CashGridFilter, long>
    {
        public override string GetCaptionId(object entity)
        {
            return GetCaptionIdFromEntity(x=>x.Entity.Code,entity);
        }

        protected override void InitializeCustomDisplay() 
        {
            base.InitializeCustomDisplay();

            PageGroup main = new PageGroup(0, true);
            // Pages take their order from this counter, so General info, Entities, Format and
            // Period always appear in that order.
            int pOrder = 0;
            Page genInfo = new Page(() => GeneralSetup.Web.SR.GeneralInfo, pOrder++, true);
            Page entities = new Page(() => SR.Entities, pOrder++, false);
            Page fpv = new Page(() => SR.Format, pOrder++, false);
            Page main2 = new Page(() => SR.Period, pOrder++, false);
            // One counter runs across all pages, so the properties are ordered by the sequence of
            // Define calls; moving a call changes where its field appears.
            var order = 0;
            Define(m => m.Code)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo);
            Define(m => m.IsDefault)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo);
            Define(m => m.Profile)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo)
                .SetLookupDisplayProperty(x => x.Code)
                .SetLookupPropertyFilters(() => IocContainer.Get<IUserProfileRepository>().GetCurrentUserProfilesAsFilterParameters());
            Define(m => m.DefaultView)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo);
            // LayoutId is shown as plain text by giving it a string type for display only; the
            // property keeps its own type.
            Define(m => m.LayoutId)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, genInfo)
                .SetDataType(DataType.Text)
                .SetFakeType(typeof (string));
            // Hidden inputs carry these values through a post without showing them, unlike skipped
            // properties, which are left out of the form.
            Define(m => m.EntityPath)
                .SetHiddenInput();
            Define(m => m.EntityPathSuffix)
                .SetHiddenInput();
            Define(m => m.ViewType)
                .SetHiddenInput();
            Define(m => m.ShowAllRows)
                .SetHiddenInput();
            Define(m => m.ExpandAll)
                .SetHiddenInput();

            Define(m => m.ShowFullBalance)
                .SetHiddenInput(); 

            // Accounts takes its label from the cash resource instead of the default property
            // name.
            Define(m => m.Accounts)
                .SetDisplayName(BRADEREX.Cash.BL.SR.Account2Cash)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);
            Define(m => m.Companies)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);
            Define(m => m.Banks)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);
            Define(m => m.Branches)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);
            Define(m => m.Currencies)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, entities);

            // The conversion group holds currency, reference currency and quotation place together
            // on the Format page; the currencies are shown by Id, the place by Code.
            var fxGroup = new PropertyGroup(() => BRADEREX.GeneralSetup.BL.SR.CcyConversion, true);
            Define(m => m.Ccy)
                .SetPropertyOrder(order++)
                .SetGroup(fxGroup)
                .SetLookupDisplayProperty(x=>x.Id)
                .SetPageToGroup(main, fpv);
            Define(m => m.RefCcy)
                .SetPropertyOrder(order++)
                .SetGroup(fxGroup)
                .SetLookupDisplayProperty(x=>x.Id)
                .SetPageToGroup(main, fpv);
            Define(m => m.QuotationPlace)
                .SetPropertyOrder(order++)
                .SetGroup(fxGroup)
                .SetLookupDisplayProperty(x=>x.Code)
                .SetPageToGroup(main, fpv);

            var quotOption = new PropertyGroup(() => SR.RateOptions, true);
            Define(m => m.RateDateOptions)
                .SetPropertyOrder(order++)
                .SetPageToGroup(main, fpv)
                .SetGroup(quotOption)
                .SetEnumChoice();

            // RateType gets no order number, so skipping it does not leave a gap in the ordering.
            Define(m => m.RateType).SetToSkip();

            var mainPeriod = new PropertyGroup(() => SR.Period, true);
            // The time step list is built from CashDateStep values, not free input.
            Define(m => m.TimeStep)
                .SetDropDownListEntity(typeof(CashDateStep))
                .SetPropertyOrder(order++)
                .SetGroup(mainPeriod)
                .SetPageToGroup(main, main2);

            Define(m => m.FromDate)
                .SetPropertyOrder(order++)
                .SetCustomType(MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.Date)
                .SetGroup(mainPeriod)
                .SetPageToGroup(main, main2);
            Define(m => m.ToDate)
                .SetPropertyOrder(order++)
                .SetCustomType(MiroLin.Web.ViewModelConfiguration.Metadata.CustomType.Date)
                .SetGroup(mainPeriod)
                .SetPageToGroup(main, main2);

            var dateType = new PropertyGroup(() => BRADEREX.Cash.BL.SR.DateType, true);

            // The label is suppressed because the surrounding Date type group already names this
            // choice.
            Define(m => m.DateType)
                .SetPropertyOrder(order++)
                .SetEnumChoice()
                .SetLabelSupress(true)
                .SetGroup(dateType)
                .SetPageToGroup(main, main2);

            // These options are left out of this filter form entirely, while the Include flags
            // below still travel as hidden values.
            Define(m => m.BankBalanceProvider)
                .SetToSkip();
            Define(m => m.CashBalanceType)
                .SetToSkip();
            Define(m => m.HideInterco)
                .SetToSkip();
            Define(m => m.OnlyWithDiscrepancy)
                    .SetToSkip();
            Define(m => m.BankBalanceAvailability)
                    .SetToSkip();
            Define(m => m.IncludeOriginal)
                .SetHiddenInput();
            Define(m => m.IncludeConfirmed)
                .SetHiddenInput();
            Define(m => m.IncludeActual)
                .SetHiddenInput();
        }
    }
}
