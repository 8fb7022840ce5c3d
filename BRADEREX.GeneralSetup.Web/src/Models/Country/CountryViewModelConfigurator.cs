/*
 * Lays out the country edit card. All four fields go into one property group on a single General
 * Information page inside one page group, in the order they are defined. The order counter is
 * post-incremented, so Id gets 0, Description 1, Currency 2 and CountryFlag 3. The flag is
 * read-only and carries the emoji-font CSS class.
 */
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main;
using BRADEREX.GeneralSetup.BL;
using CardGenerationManagement = MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;

namespace BRADEREX.GeneralSetup.Web.Models.Country
{
    public class CountryViewModelConfigurator : ViewModelConfigurator<BRADEREX.GeneralSetup.BL.Country, string>
    {
        protected override void InitializeCustomDisplay()
        {
            // The base setup runs first, and the country-specific layout is then applied on top of
            // it.
            base.InitializeCustomDisplay();

            var pageGroup = new PageGroup(0, true);
            var page = new Page(() => ALRIMEX.Web.Main.SR.GeneralInformation, 0, true);

            var order = 0;
            var group = new PropertyGroup();

            Define(entity => entity.Entity.Id).SetPropertyOrder(order++).SetGroup(group).SetPageToGroup(pageGroup, page);
            Define(entity => entity.Entity.Description).SetPropertyOrder(order++).SetGroup(group).SetPageToGroup(pageGroup, page);
            Define(entity => entity.Entity.Currency).SetPropertyOrder(order++).SetGroup(group).SetPageToGroup(pageGroup, page);
            // The flag cannot be edited on the card. The emoji-font class is passed as an extra
            // HTML attribute so the flag renders with that font.
            Define(entity => entity.Entity.CountryFlag).SetPropertyOrder(order++).SetGroup(group).SetReadOnly(true).SetAdditionalHtmlAttributes(new { @class = "emoji-font" }).SetPageToGroup(pageGroup, page);
        }
    }
}
