/*
 * Edits AccountBalanceCf records through the generic edit controller. The only addition is that a
 * newly created record starts owned by the user of the current session.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
	public class AccountBalanceCfController(Lazy<IBaseEditControllerHelper<BL.Data.AccountBalanceCf, BL.Data.AccountBalanceCf, long>> controllerHelper) :
		BaseEditController<BL.Data.AccountBalanceCf, BL.Data.AccountBalanceCf, long, Models.Data.AccountBalanceCfIndexModel,
		ConfiguredCardModel<Models.Data.AccountBalanceCfViewModelConfigurator>, BL.Data.AccountBalanceCfRights>(controllerHelper)
	{
		protected override object GetEntityForCreate()
		{
			// A new template with extenders is built directly instead of calling
			// base.GetEntityForCreate, and its User is then set from IUserSession. Editing keeps
			// the base behaviour.
			var entity = CreateNewTemplateWithExtenders(false);
			entity.Entity.User = IocContainer.Get<IUserSession>().CurrentUser.Entity;
			return entity;
		}
	}
}
