/*
 * Pairs a deactivation view model for Account entities keyed by Int64 with
 * AccountDeactivationModel, registered through a configurator that adds nothing to its base; the
 * MapToModel override has an empty body.
 */
using System;
using MiroLin.BL;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL;


namespace BRADEREX.GeneralSetup.Web.Models.Account.Deactivation
{
	public class AccountDeactivationViewModel : DeactivationMainViewModel<BRADEREX.GeneralSetup.BL.Account, Int64, AccountDeactivationModel>
	{

		public override void MapToModel()
		{

		}
	}

	public class AccountDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<AccountDeactivationViewModel, BRADEREX.GeneralSetup.BL.Account, Int64>
	{
	}
}
