using System;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.GeneralSetup.Web.Controllers
{
	/// <summary>
	/// Provides action methods for the CounterParty entity.
	/// </summary>
	public class CounterPartyController : BaseEditController<CounterParty, CounterParty, int, BRADEREX.GeneralSetup.Web.Models.CounterParty.CounterPartyIndexModel, ConfiguredCardModel<BRADEREX.GeneralSetup.Web.Models.CounterParty.CounterPartyViewModelConfigurator>, CounterPartyRights>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CounterPartyController"/> class.
		/// </summary>
		public CounterPartyController(Lazy<IBaseEditControllerHelper<CounterParty, CounterParty, int>> controllerHelper)
			: base(controllerHelper)
		{
		}
	}
}
