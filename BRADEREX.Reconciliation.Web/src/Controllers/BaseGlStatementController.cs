/*
 * Handles web editing of GL statements. A generic base controller adds the amount-with-currency
 * grid script to the index page. The concrete controller built on it adjusts how statements are
 * created, cloned and offered for actions. It denies Edit on statements of Balancing origin
 * through the availability value 8, which GetDenyReasonMessage maps back to a localized reason. A
 * JSON endpoint returns the GL account code linked to an account.
 */
using MiroLin.Web.Controllers.BaseController;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.Web.Controllers;

using MiroLin.BL;
using MiroLin.BL.Filtering;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;

using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models;
namespace BRADEREX.Reconciliation.Web.Controllers
{
	using MiroLin.Tools;
    using MiroLin.Web.Models.CardModel;
    using System.ComponentModel.DataAnnotations;
    
    public abstract class BaseGlStatementController<TStatement, TStatementVM, TGridModel>
		: BaseEditController<TStatement, TStatementVM, long, TGridModel, ConfiguredCardModel<GlStatementViewModelConfigurator>, GlStatementRights>
		where TStatement : GlStatement, new()
		where TStatementVM : GlStatement, new()
        where TGridModel : GlStatementIndexModel<TStatementVM>
    {
		protected BaseGlStatementController(Lazy<IBaseEditControllerHelper<TStatement, TStatementVM, long>> controllerHelper)
			: base(controllerHelper)
		{
		}

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            MiroLin.Web.JavascriptHelper.AddGridScript(ViewData, "gridAmountWithCurrency"); 
            ControllerHelper.InitializeScriptsForIndex(ViewData);
        }
    }

    [QFSyncWithRowFilteringAttribute(false)]
    [MiroLin.Web.Controllers.Tools.PrincipalEntityController]
    public class GlStatementController : BaseGlStatementController<GlStatement, GlStatementVM, GlStatementIndexModel<GlStatementVM>>
    {
        public GlStatementController(Lazy<IBaseEditControllerHelper<GlStatement, GlStatementVM, long>> controllerHelper) 
            : base(controllerHelper)
        {
            this.LoadDataAfterDocumentReady();
        }

        [MiroLin.Web.FunctionalRights.FRSecurity]
		public override ActionResult Create(EntityWithExtenders<GlStatementVM, long> entity)
		{
			if (entity == null)
			{
				throw new ArgumentNullException("entity");
			}

			// Every statement created through this action gets the same fixed origin, overwriting
			// any origin posted by the client, before base.Create stores it.
			entity.Entity.Origin = new GlStatementOrigin(3);

			return base.Create(entity);
		}

        [HttpGet]
        public JsonResult GetDefaultGlAccount(long? accountId)
        {
            // Returns the Code of the master of the first GlAccount2Rec whose account's master has
            // the given id. With no id, or no matching record, the JSON body is an empty string.
            if (accountId.HasValue)
            {
                var lastSuccessfullRecRegRecord = IocContainer.Get<IRepository<GlAccount2Rec, long>>()
                    .Queryable.FirstOrDefault(ga => ga.Account.Master.Id == accountId.Value);

                if (lastSuccessfullRecRegRecord != null)
                {
                    return Json(lastSuccessfullRecRegRecord.Master.Code, JsonRequestBehavior.AllowGet);
                }
            }

            return Json(string.Empty, JsonRequestBehavior.AllowGet);
        }

        protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
        {
            var statement = (entity as GlStatementVM) ?? (entity as EntityWithExtenders<GlStatementVM, long>)?.Entity;

            if (statement != null)
            {
                if (statement.Origin == StatementOriginRec.Balancing && actionName == "Edit")
                {
                    // Availability 8 marks Edit as denied for balancing statements, and
                    // GetDenyReasonMessage tests the same bit to choose its message.
                    return 8;
                }
            }

            return base.GetActionsAvailability(entity, defaultAvailability, actionName);
        }

        protected override string GetDenyReasonMessage(System.Reflection.MethodBase currentMethod, int? denyedAvailability)
        {
            // A null availability makes the & result null, so the comparison is false and the
            // reason is empty. Any value with bit 8 set, such as 8 or 9, yields the balancing-edit
            // message.
            if ((denyedAvailability & 8) == 8)
                return BRADEREX.Reconciliation.BL.SR.ValidationErrEditBalanceSt;
            return string.Empty;
        }

        protected override object GetEntityForClone(long id)
        {
            var cloning = (EntityWithExtenders<GlStatementVM, long>) base.GetEntityForClone(id);

            // The copy starts as NotReconciled, so it does not inherit the source statement's
            // reconciliation state.
            cloning.Entity.RecState = MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.NotReconciled;

            return cloning;
        }
    }
}
