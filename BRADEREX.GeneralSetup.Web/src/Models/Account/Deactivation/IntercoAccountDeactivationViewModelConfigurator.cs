/*
 * Binds IntercoAccount entities keyed by Int64 to IntercoAccountDeactivationModel for
 * deactivation, with a configurator that adds nothing to its base and a MapToModel override whose
 * body is empty.
 */
using System;
using MiroLin.BL;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;

namespace BRADEREX.GeneralSetup.Web.Models.Account.Deactivation
{
	public class IntercoAccountDeactivationViewModel : DeactivationMainViewModel<IntercoAccount, Int64, IntercoAccountDeactivationModel>
	{

		public override void MapToModel()
		{

		}
	}

	public class IntercoAccountDeactivationViewModelConfigurator : DeactivationMainViewModelConfigurator<IntercoAccountDeactivationViewModel, IntercoAccount, Int64>
	{
	}
}
