/*
 * Edit controller for reconciliation processes. The edit card receives a rulesPropNames global
 * that maps recRulesPropName to "RulesR" and cancelRulesPropName to "RulesC", and both edit and
 * details pages load rcnProcessCard. GetRulesMultiSelectLookup renders a multi-select lookup over
 * RcnRule whose prefilter attribute comes from BuildPrefilterAttributeStr. That prefilter chooses
 * between the cancellation rule types and the reconciliation type, and always requires meta rules.
 * Lookup failures come back as plain text instead of an error page.
 */
using System;
using System.Linq.Expressions;
using System.Text;
using System.Web.Mvc;
using MiroLin;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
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
using BRADEREX.Reconciliation.BL;
using BRADEREX.Reconciliation.BL.Setup;
using BRADEREX.Reconciliation.Web.Models;
namespace BRADEREX.Reconciliation.Web.Controllers {
	public class RcnProcessController : BaseEditController<RcnProcess, RcnProcessVM, long, RcnProcessIndexModel, ConfiguredCardModel<RcnProcessViewModelConfigurator>, RcnProcessRights> {
		public RcnProcessController(Lazy<IBaseEditControllerHelper<RcnProcess, RcnProcessVM, long>> controllerHelper) :
			base(controllerHelper) {
		}
		protected override void InitializeScriptsForEdit() {
			base.InitializeScriptsForEdit();
			
			StringBuilder sb = PooledStringBuilder.Get(512);

			// The object literal ends in ",}", a trailing comma that JavaScript object literals
			// accept.
			sb.Append("window.rulesPropNames = {").AddJsProperty("recRulesPropName", "RulesR").Append(',')
			  .AddJsProperty("cancelRulesPropName", "RulesC").Append(',')
			  .Append("};");

			JavascriptHelper.AddCustomCardScript(this.ViewData, "rulesPropsNamesScript", PooledStringBuilder.GetStringAndRelease(sb));
			JavascriptHelper.AddCardScript(this.ViewData, "rcnProcessCard");
		}
		
		
		protected override void InitializeScriptsForDetails() {
			base.InitializeScriptsForDetails();
			JavascriptHelper.AddCardScript(this.ViewData, "rcnProcessCard");
		}

		
		public virtual ActionResult GetRulesMultiSelectLookup(string propertyName, bool isCancel) {
			try {
				// Starts with an empty string and an empty array as initial values; the prefilter
				// attribute text is passed in directly.
				var vm = new MultiSelectLookupModel(propertyName, typeof(RcnRule), string.Empty, Array.Empty<object>(), true, false,
													null, null, null, null, null, null, BuildPrefilterAttributeStr(isCancel), null);

				return this.PartialView("MultiSelectLookup", vm);
			}
			catch ( System.Exception ex ) {
				// The exception type name and message are sent as ordinary content, so the caller
				// receives text rather than an HTTP error.
				return this.Content(ex.GetType().Name + ": " + ex.Message);
			}
		}
		
		protected virtual string BuildPrefilterAttributeStr(bool isCancel) {
			var myIsCancel = isCancel;
			var entityFilterParameters = new EntityFilterParameters();
			// With isCancel true the filter is RuleType In the string forms of Ent1Cancellation
			// and Ent2Cancellation joined by ";" and marked required; with false it holds only
			// Reconciliation and is not required.
			entityFilterParameters.AddFilter(new PropertyPathInfo(typeof(RcnRule), nameof(RcnRule.RuleType)), FilterOperator.In, myIsCancel
				? EnumExtensions.ToStringEnum(RuleType.Ent1Cancellation) + ";" + EnumExtensions.ToStringEnum(RuleType.Ent2Cancellation)
				: EnumExtensions.ToStringEnum(RuleType.Reconciliation), typeof(RuleType)).IsRequired = myIsCancel;
			// Only meta rules are offered, and this filter is always required.
			entityFilterParameters.AddFilter(new PropertyPathInfo(typeof(RcnRule), nameof(RcnRule.IsMetaRule)), FilterOperator.Equal, "true", typeof(bool)).IsRequired = true;
			
			string prefilter = entityFilterParameters.SerializeJson();
			// An empty or whitespace JSON result yields an empty string, so no attribute is
			// emitted.
			if ( string.IsNullOrWhiteSpace(prefilter) ) {
				return "";
			}
			
			// HtmlAttributeEncode escapes quotes in the JSON so it fits inside the double-quoted
			// attribute.
			return "data-filterby-prefilter=\"" + System.Web.HttpUtility.HtmlAttributeEncode(prefilter) + "\"";
		}
	} 
} 
