/*
 * Abstract controller for bank-to-GL reconciliation results, built on the two-grid result base
 * with bank statements as the first side and GL statements as the second. On detail and edit cards
 * it writes localized total labels and the two link type names into window globals. On the index
 * grid it writes the reconciliation date path, the dates URL and type paths for the rcnDateControl
 * script. Deleting a result unreconciles it through the result repository instead of removing it.
 * Availability is widened by result type, and a resolve-or-cancel toolbar action is added ahead of
 * the base actions.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;
using MiroLin;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;
using ALRIMEX.Web.Main;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.Reconciliation;
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models;
using BRADEREX.Reconciliation.Web.Models.RcnBnkGlResult;
namespace BRADEREX.Reconciliation.Web.Controllers {
	
	public abstract class BaseRcnBnkGlResultController : 
		BaseTwoGridRcnResultController<RcnBnkGlResult, RcnBnkGlResultVM, long, BnkStatement, long, RcnBnkGl2Bnk, GlStatement, long, RcnBnkGl2Gl, RcnBnkGlResultIndexModel, RcnBnkGlResultViewModelConfigurator, RcnBnkGlResultRights, RcnBnkGlResult, RcnEngineStat, RcnProcess, RcnRule, AccountBalance, AccountBalanceGl, Account2Rec, GlAccount2Rec, BnkStatementOrigin, GlStatementOrigin> {
		
		/// <summary>
		/// The repository is cast to the fully typed generic interface here, so an instance that
		/// does not implement it throws InvalidCastException when the controller is built.
		/// </summary>
		protected BaseRcnBnkGlResultController(Lazy<IBaseEditControllerHelper<RcnBnkGlResult, RcnBnkGlResultVM, long>> controllerHelper, IRcnRcnResultBaseRepository rcnResultRepo, Lazy<IRcnABResultControllerHelper<RcnBnkGlResult, BnkStatement, long, RcnBnkGl2Bnk, GlStatement, long, RcnBnkGl2Gl, RcnRule, RcnProcess>> rcnResultHelper) :
			base(controllerHelper, (IRcnResultBaseRepository<RcnBnkGlResult, BnkStatement, long, RcnBnkGl2Bnk, GlStatement, long, RcnBnkGl2Gl, RcnEngineStat, RcnProcess, RcnRule, AccountBalance, AccountBalanceGl, Account2Rec, GlAccount2Rec, BnkStatementOrigin, GlStatementOrigin, RcnBnkGlResultRights>)rcnResultRepo, rcnResultHelper) {
		}
		/// <summary>
		/// Details and edit both call InitializeScripts, so both pages get the same globals and
		/// card script.
		/// </summary>
		protected override void InitializeScriptsForDetails() {
			base.InitializeScriptsForDetails();
			this.InitializeScripts();
		}
		
		protected override void InitializeScriptsForEdit() {
			base.InitializeScriptsForEdit();
			this.InitializeScripts();
		}
		
		/// <summary>
		/// Builds one JavaScript string in a pooled builder, registers it as a custom card script
		/// and then adds the rcnResultCard script to the same ViewData.
		/// </summary>
		private void InitializeScripts() {
			StringBuilder sb = PooledStringBuilder.Get(512);

			// The "|| {}" keeps any rcn object already present, so only the keys below are set or
			// overwritten.
			sb.Append("window.locale.rcn = window.locale.rcn || {};");
			sb.Append("window.locale.rcn.totalEnt1Cancellated = \"").Append(SR.TotalBankCancellated).Append("\";");
			sb.Append("window.locale.rcn.totalEnt2Cancellated = \"").Append(SR.TotalGlCancellated).Append("\";");

			sb.Append("window.locale.rcn.totalEnt1 = \"").Append(Reconciliation.BL.SR.Sum1).Append("\";");
			sb.Append("window.locale.rcn.totalEnt2 = \"").Append(Reconciliation.BL.SR.Sum2).Append("\";");

			// ent1 is the bank link and ent2 the GL link; nameof keeps these strings equal to the
			// type names.
			sb.Append("window.ent1LinkType = \"").Append(nameof(RcnBnkGl2Bnk)).Append("\";");
			sb.Append("window.ent2LinkType = \"").Append(nameof(RcnBnkGl2Gl)).Append("\";");

			// GetStringAndRelease hands the builder back to the pool, so sb must not be touched
			// after this call.
			JavascriptHelper.AddCustomCardScript(this.ViewData, "rcnResultCardScript", PooledStringBuilder.GetStringAndRelease(sb));
			JavascriptHelper.AddCardScript(this.ViewData, "rcnResultCard");
		}
		
		protected override void InitializeScriptsForIndex() {
			base.InitializeScriptsForIndex();
			
			// The index script is built in a separate pooled builder and registered as a grid
			// script rather than a card script.
			StringBuilder sb = PooledStringBuilder.Get(512);

			sb.Append("window.rcnDate = window.rcnDate || {};");
			// A one-element array holding the ReconciliationDate path, produced by casting the
			// PropertyPathInfo to string.
			sb.Append("window.rcnDate.propertyPaths = [").Append("{ path: \"").Append((string)new PropertyPathInfo((Expression<Func<RcnBnkGlResult, DateTime>>)(e => e.ReconciliationDate))).Append("\" } ").Append("];");
			sb.Append("window.rcnDate.targetPropertyPath = \"").Append((string)new PropertyPathInfo((Expression<Func<RcnBnkGlResult, long>>)(e => e.Account.Id))).Append("\";");
			// The null and zero arguments only let the expression name GetRcnDatesList so its link
			// can be resolved.
			sb.Append("window.rcnDate.datesUrl = \"").Append(ControllerTools.GetControllerActionLink<RcnBnkGlResultController>(c => c.GetRcnDatesList(null, null, null, null, 0), null)).Append("\";");
			// For a full name such as A.B.RcnBnkGlResult this yields "A_B_RcnBnkGlResult_ResTp".
			sb.Append("window.recTypePath = \"").Append(typeof(RcnBnkGlResult).FullName.Replace('.', '_')).Append('_').Append(nameof(RcnBnkGlResult.ResTp)).Append("\";");
			sb.Append("window.rcnResultTypePath = \"").Append(nameof(RcnBnkGlResult)).Append("\";");

			JavascriptHelper.AddCustomGridScript(this.ViewData, "rcnDateGridScript", PooledStringBuilder.GetStringAndRelease(sb));
			JavascriptHelper.AddGridScript(this.ViewData, "rcnDateControl");
		}

		
		/// <summary>
		/// Rejects null and always returns true once UnreconcileResults has run for the single id.
		/// </summary>
		protected override bool DeleteEntity(EntityWithExtenders<RcnBnkGlResult, long> entity) {
			if (entity == null) {
				throw new ArgumentNullException(nameof(entity));
			}
			
			this.RcnResultRepo.UnreconcileResults(new[] { entity.Entity.Id });
			return true;
		}


		protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName) {
			// The base result comes first; a null result, a non-view-model entity or a null Entity
			// pass through unchanged.
			int? availability = base.GetActionsAvailability(entity, defaultAvailability, actionName);
			if (availability == null || !(entity is EntityWithExtenders<RcnBnkGlResultVM, long> vmExtender) || vmExtender.Entity == null) {
				return availability;
			}

			// Matched results gain View and unmatched ones gain Edit.
			if (vmExtender.Entity.ResTp == RcnType.Reconciliation) {
				// OR on the nullable keeps every bit from the base; any ResTp other than these two
				// leaves the value as it is.
				availability |= UserActionMode.View;
			}
			else if (vmExtender.Entity.ResTp == RcnType.Cancellation) {
				availability |= UserActionMode.Edit;
			}

			return availability;
		}
		

		protected override void FillActions(UserActionsModel model) {
			if (model == null) {
				throw new ArgumentNullException(nameof(model));
			}

			// The mode lists both View and Edit, the two bits that GetActionsAvailability adds by
			// result type; null models throw before anything is added.
			model.AddToolBarAction(() => this.ResolveOrCancelPropositions(0))
				 .SetAvailabilityMode(UserActionMode.View | UserActionMode.Edit)
				 .SetSubGroupName(() => MiroLin.Web.SR.Manage)
				 .SetActionHtmlClasses("action-emphasize")
				 .SetIsGoToCard(true);

			base.FillActions(model);
		}
	} 
} 
