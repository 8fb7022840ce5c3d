/*
 * Holds the two filter inputs for a batch edit of currency rates, a quotation place and a rate
 * date, and sets how they render. The configurator puts both properties into one shared filter
 * panel, and shows the quotation place lookup as its code joined to its description.
 */
namespace BRADEREX.GeneralSetup.Web.Models.CurrencyRate
{
    using System;

    using MiroLin.BL;
    using MiroLin.Web.ViewModelConfiguration;

    using BRADEREX.GeneralSetup.BL;

    using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
    using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
    using ALRIMEX.Web.Main;

    public class CurrencyRateBatchEditFilterModel
    {
        public QuotationPlace QuotationPlace { get; set; }

        public DateTime RateDate { get; set; }

        public CurrencyRateBatchEditFilterModel()
        {
        }
    }

    public class CurrencyRateBatchEditFilterVmConfigurator :
            BaseViewModelConfigurator<CurrencyRateBatchEditFilterModel>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Both properties below join this one group, so they render together in a panel that
            // carries the filter-group class. The caption is read through a lambda when it is
            // needed.
            var filterGroup = new PropertyGroup(
                    () => ALRIMEX.Web.Main.SR.Filter,
                    true,
                    panelCustomClass: "filter-group");

            // Lookup entries use the "{0} - {1}" format, filled with Code and then Description; a
            // place with code 10 and description Main shows as "10 - Main".
            this.DefineOrdered(
                        e => e.QuotationPlace)
                    .SetLookupDisplayProperty<QuotationPlace>(
                        "{0} - {1}",
                        e => e.Code,
                        e => e.Description)
                    .SetGroup(filterGroup)
                    .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.QuotationPlace);

            // Defined second with DefineOrdered, after the quotation place, in the same filter
            // group.
            this.DefineOrdered(
                        e => e.RateDate)
                    .SetGroup(filterGroup)
                    .SetDisplayName(BRADEREX.GeneralSetup.BL.SR.Date);
        }
    }
}
