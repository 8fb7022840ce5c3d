/*
 * Edits AccountBalanceBnk records through the generic edit controller. The only addition is that a
 * newly created record starts owned by the user of the current session.
 */
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Cash.Web.Controllers
{
	public class AccountBalanceBnkController(Lazy<IBaseEditControllerHelper<BL.Data.AccountBalanceBnk, BL.Data.AccountBalanceBnk, long>> controllerHelper) :
		BaseEditController<BL.Data.AccountBalanceBnk, BL.Data.AccountBalanceBnk, long, Models.Data.AccountBalanceBnkIndexModel,
		ConfiguredCardModel<Models.Data.AccountBalanceBnkViewModelConfigurator>, BL.Data.AccountBalanceBnkRights>(controllerHelper)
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
