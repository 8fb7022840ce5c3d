/*
 * Cash-flow grid variant with an empty read-only set, so IsDebit reads as read-only and nothing
 * else does, plus its own rate URL and context-data handler.
 */
using BRADEREX.Cash.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Models.CashGrid {
	public class CpwCashFlowsGridModel : CashFlowsGridModel {
		public CpwCashFlowsGridModel(string entityPathSuffix) : base(entityPathSuffix) {
			ReadonlyFields = new Expression<Func<CashFlowModel, object>>[0];
		}

		public override string GetRateUrl() {
			return ControllerTools.GetControllerActionLink<CashGridController>(c => c.GetRate(null, null, null, null, null, DateTime.Now), null);
		}
		
		public override string GetContextDataHandler() {
			// Returned as JavaScript source that names a client function, not as a value.
			return "braderex.moduleData[\"braderex.cashGrid\"].instance.getContextData";
		}
	}
}
