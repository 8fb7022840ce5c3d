/*
 * Two edit controllers, for AccountBalanceGl and AccountBalance entities keyed by long, that
 * change only how a new entity is prepared. Each GetEntityForCreate builds a template with
 * extenders and sets its User to the current session user before returning it, so a new balance
 * starts tied to whoever is signed in.
 */
using System;
using System.Web.Mvc;

using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Models.Data;

namespace BRADEREX.Reconciliation.Web.Controllers
{
	public class GlAccountBalanceController : 
		ALRIMEX.Web.Main.Controllers.EditController.BaseEditController<BRADEREX.Reconciliation.BL.Data.AccountBalanceGl, BRADEREX.Reconciliation.BL.Data.AccountBalanceGl, long, BRADEREX.Reconciliation.Web.Models.Data.GlAccountBalanceIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.Reconciliation.Web.Models.Data.GlAccountBalanceViewModelConfigurator>, BRADEREX.Reconciliation.BL.Data.GlAccountBalanceRights>
	{
		public GlAccountBalanceController(Lazy<IBaseEditControllerHelper<BRADEREX.Reconciliation.BL.Data.AccountBalanceGl, BRADEREX.Reconciliation.BL.Data.AccountBalanceGl, long>> controllerHelper) : 
				base(controllerHelper)
		{
		}
		
		protected override object GetEntityForCreate()
		{
		    // The template comes back typed, which lets the next line reach Entity.User directly.
		    var entity = CreateNewTemplateWithExtenders(false);
            // The session is resolved from the container at create time, so the user is the one
            // behind this request and not one captured when the controller was built.
            entity.Entity.User = IocContainer.Get<IUserSession>().CurrentUser.Entity;
		    return entity;
		}		
	}
	
	public class AccountBalanceController : 
		ALRIMEX.Web.Main.Controllers.EditController.BaseEditController<BRADEREX.Reconciliation.BL.Data.AccountBalance, BRADEREX.Reconciliation.BL.Data.AccountBalance, long, BRADEREX.Reconciliation.Web.Models.Data.AccountBalanceIndexModel, MiroLin.Web.Models.CardModel.ConfiguredCardModel<BRADEREX.Reconciliation.Web.Models.Data.AccountBalanceViewModelConfigurator>, BRADEREX.Reconciliation.BL.Data.AccountBalanceRights>
	{
		public AccountBalanceController(Lazy<IBaseEditControllerHelper<BRADEREX.Reconciliation.BL.Data.AccountBalance, BRADEREX.Reconciliation.BL.Data.AccountBalance, long>> controllerHelper) : 
				base(controllerHelper)
		{
		}
		
		protected override object GetEntityForCreate()
		{
		    // Same steps as in GlAccountBalanceController: build the template, then set User from
		    // the current session.
		    var entity = CreateNewTemplateWithExtenders(false);
            // A missing session or user would make this chain throw before the entity is returned.
            entity.Entity.User = IocContainer.Get<IUserSession>().CurrentUser.Entity;
		    return entity;
		}		
	}
}
