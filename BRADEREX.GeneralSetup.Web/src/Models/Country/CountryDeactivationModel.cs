/*
 * Declares the country deactivation view model and its configurator, keyed by string. MapToModel
 * is overridden with an empty body, so it copies nothing into the model.
 */
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Country
{
	public class CountryDeactivationViewModel : DeactivationMainViewModel<BRADEREX.GeneralSetup.BL.Country, string, CountryDeactivationModel>
	{
		public override void MapToModel()
		{
		}
	}

	public class CountryDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<CountryDeactivationViewModel, BRADEREX.GeneralSetup.BL.Country, string>
	{
	}
}
