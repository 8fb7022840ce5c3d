/*
 * Configures the detail card for a country/region: its caption comes from the record's Code, and
 * Code, Description and currency sit in one untitled group.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.CountryRegion
{
    public class CountryRegionViewModelConfigurator : ViewModelConfigurator<BL.CountryRegion, short>
	{
		public override string GetCaptionId(object entity)
		{
			return GetCaptionIdFromEntity(x => x.Entity.Code, entity);
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();
			// Pre-incremented below, so Code, Description and RefCurrency get orders 0, 1 and 2.
			int groupOrder = 0;

			var cardGroup = new PropertyGroup(null, false);

			Define(e => e.Entity.Code).SetPropertyOrder(groupOrder)
				.SetGroup((cardGroup));
			Define(e => e.Entity.Description).SetPropertyOrder(++groupOrder)
				.SetGroup((cardGroup));
			// The currency lookup displays each currency by its Id, matching the currency column
			// in the list.
			Define(e => e.Entity.RefCurrency).SetPropertyOrder(++groupOrder).SetLookupDisplayProperty<BL.Currency>(e => e.Id)
			    .SetGroup((cardGroup));
		}
	}
}
