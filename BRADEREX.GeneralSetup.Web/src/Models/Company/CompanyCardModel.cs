/*
 * Supplies the card name and the localized company title for the company card, whose configuration
 * comes from CompanyViewModelConfigurator through the base class's generic argument.
 */
using MiroLin.Web.Models.CardModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Company
{
    public class CompanyCardModel : ConfiguredCardModel<CompanyViewModelConfigurator>
    {
        public override string GetCardName()
        {
            return "CompanyCard";
        }

        public override string GetEntityTitle()
        {
            return BL.SR.Company;
        }
    }
}
