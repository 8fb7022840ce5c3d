/*
 * Binds CounterParty2DI to counterparty deactivation through the generic extender view model. Its
 * MapToModel override is empty, so nothing is mapped.
 */
using BRADEREX.GeneralSetup.Web.Models.CounterParty;
using MiroLin.Web.ViewModels;
using RALRENEX.BL.Setup.Parties;

namespace RALRENEX.Web.Models.CounterParties.CounterParty
{
	public class CounterParty2DIDeactivationViewModel : DeactivationExtenderViewModel<CounterPartyDeactivationViewModel, CounterParty2DI, int, CounterParty2DIDeactivationModel>
	{
		public override void MapToModel()
		{
		}
	}
}
