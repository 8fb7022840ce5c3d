/*
 * The concrete bank statement edit controller. It uses BnkStatementVM as its view model, is marked
 * as a principal entity controller, and gets its script and loading setup from
 * BaseBnkStatementController. Create sets a fixed origin on the posted entity before passing it to
 * the base. Cloning resets the reconciliation state, so a copy starts from the default state
 * rather than from its source's state.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;

using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Models.Data;

using MiroLin.BL;
using MiroLin.BL.Extensions;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Modularity;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace BRADEREX.Reconciliation.Web.Controllers
{
	[PrincipalEntityController]
	public class BnkStatementController : BaseBnkStatementController<BRADEREX.Reconciliation.BL.Data.BnkStatement, BRADEREX.Reconciliation.Web.Models.BnkStatementVM, BRADEREX.Reconciliation.Web.Models.BnkStatementIndexModel>
	{
		public BnkStatementController(Lazy<IBaseEditControllerHelper<BRADEREX.Reconciliation.BL.Data.BnkStatement, BRADEREX.Reconciliation.Web.Models.BnkStatementVM, long>> controllerHelper) : 
				base(controllerHelper)
		{
		}

		public override ActionResult Create(EntityWithExtenders<BnkStatementVM, long> entity) 
		{
		    // Checked first, since the next line dereferences entity.Entity.
		    if (entity == null)
		        throw new ArgumentNullException("entity");
		        
            // Any origin sent with the request is overwritten, so every statement created through
            // this action gets BnkStatementOrigin(3).
            entity.Entity.Origin = new BnkStatementOrigin(3);
			return base.Create(entity);
		}	

		protected override object GetEntityForClone(long id)
		{
		    // The cast expects the base to return EntityWithExtenders of BnkStatementVM; any other
		    // type throws InvalidCastException.
		    var entity = (EntityWithExtenders<BnkStatementVM, long>)base.GetEntityForClone(id);
		    // Set to the default of ReconciledEntityState, so a clone never carries over the
		    // source statement's reconciliation state.
		    entity.Entity.RecState = default(ReconciledEntityState);
		    return entity;
		}
	}
}
