using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	/// <summary>
	/// Provides action methods for the Country entity.
	/// </summary>
	public class CountryController : BaseEditController<Country, Country, string, BRADEREX.GeneralSetup.Web.Models.Country.CountryIndexModel, ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.Country.CountryViewModelConfigurator>, CountryRights>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CountryController"/> class.
		/// </summary>
		public CountryController(Lazy<IBaseEditControllerHelper<Country, Country, string>> controllerHelper)
			: base(controllerHelper)
		{
		}
	}
}
