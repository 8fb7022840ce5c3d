/*
 * Lays out the QuotationPlace card, with its caption taken from Code. Two pages share one page
 * group. The general info page holds Code, Description, MainCurrency and Country in a table-layout
 * property group. The predefined currencies page holds CurrenciesFrom and CurrenciesTo in a second
 * group, with display names from BL.SR.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.QuotationPlace
{
    public class QuotationPlaceViewModelConfigurator : ViewModelConfigurator<BL.QuotationPlace, int>
    {
        #region Methods

        public override string GetCaptionId(object entity) =>

            GetCaptionIdFromEntity(x => x.Entity.Code, entity);

        protected override void InitializeCustomDisplay()
        {

            // The base display is set up before ConfigureProperties, so the definitions below are
            // applied after it.
            base.InitializeCustomDisplay();

            ConfigureProperties();
        }

        private void ConfigureProperties()
        {
            // Both pages are assigned to this single page group, created with 0, so they appear as
            // pages of the same group.
            var generalGroup = new PageGroup(0);
            Page generalPage = new Page(() => SR.GeneralInfo);
            PropertyGroup generalInfoPropertyGroup = new PropertyGroup(
                null,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null),
                string.Empty, true, true, null, true, null);

            DefineOrdered(p => p.Entity.Code)
                .SetGroup(generalInfoPropertyGroup)
                .SetPageToGroup(generalGroup, generalPage);

            DefineOrdered(p => p.Entity.Description)
                .SetGroup(generalInfoPropertyGroup)
                .SetPageToGroup(generalGroup, generalPage);

            DefineOrdered(p => p.Entity.MainCurrency)
                .SetGroup(generalInfoPropertyGroup)
                .SetPageToGroup(generalGroup, generalPage);

            DefineOrdered(p => p.Entity.Country)
                .SetGroup(generalInfoPropertyGroup)
                .SetPageToGroup(generalGroup, generalPage);

            // This group is built with the same arguments as the general info group, except that
            // TableLayoutBuilder also gets 2 and 0.
            var predefinedCurrenciesGroup = new PropertyGroup(
                null,
                new TableLayoutBuilder(new PropertiesLayoutBuilder(null, true, null), true, null, 2, 0),
                string.Empty, true, true, null, true, null);

            Page predefinedCurrenciesPage = new Page(() => SR.PredefinedCurrencies);

            // The display name comes from the BL.SR resource rather than the default for the
            // property.
            DefineOrdered(p => p.Entity.CurrenciesFrom)
                .SetGroup(predefinedCurrenciesGroup)
                .SetPageToGroup(generalGroup, predefinedCurrenciesPage)
                    .SetDisplayName(BL.SR.CurrenciesFrom);

            DefineOrdered(p => p.Entity.CurrenciesTo)
                .SetGroup(predefinedCurrenciesGroup)
                .SetPageToGroup(generalGroup, predefinedCurrenciesPage)
                    .SetDisplayName(BL.SR.CurrenciesTo);
        }

        #endregion
    }
}
