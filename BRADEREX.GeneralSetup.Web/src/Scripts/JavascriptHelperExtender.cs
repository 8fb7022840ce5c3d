/*
 * Queues into a view's ViewData the client scripts and localized strings an IBAN control card
 * needs. One call adds two card scripts, two on-document-ready snippets and one script built from
 * localization strings merged from two SR types. The string builder comes from a pool and goes
 * back to it at the end.
 */
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Extenders;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;

namespace BRADEREX.GeneralSetup.Web.Scripts {
	public static class JavascriptHelperExtender {
		public static void AddIBANcontrolScripts(ViewDataDictionary viewData, string modelStr) {
			JavascriptHelper.AddCardScript(viewData, "commonAccountCard");
			JavascriptHelper.AddCardScript(viewData, "ibanControl");
			// Detaches the enclosing panel-group of the account identifiers group and re-appends
			// it to its parent, moving it to the end.
			JavascriptHelper.AddCustomCardOnDocReadyScript(viewData, "ibanControlScript", "var accId = $('.accIdentifiersGroup').parents('div.panel-group:first'); accId.parent().append(accId.detach());");
			// A null or empty modelStr becomes JavaScript null. Any other value is inserted raw,
			// so it must already be a valid JS expression.
			JavascriptHelper.AddCustomCardOnDocReadyScript(viewData, "formatModelScript", "formatModel = " + (string.IsNullOrEmpty(modelStr) ? "null" : modelStr) + "; window.onFormatModelCreated && window.onFormatModelCreated();");
			StringBuilder sb = PooledLargeStringBuilder.Get(1024);
			// Collects every string keyed with the "ibanControl_" prefix from both resource types
			// into one dictionary.
			Dictionary<string, string> locStrings = (Dictionary<string, string>)((IEnumerable<KeyValuePair<string, string>>)LocalizationHelper.GetSRStringsDic(typeof(SR), "ibanControl_")).ToDictionary(k => k.Key, v => v.Value)
				.Merge(((IEnumerable<KeyValuePair<string, string>>)LocalizationHelper.GetSRStringsDic(typeof(GeneralSetup.BL.SR), "ibanControl_")).ToDictionary(k => k.Key, v => v.Value));
			JsHelper.AddCustomLocalizationStrings(sb, locStrings, "ibanControl");
			JavascriptHelper.AddCustomCardScript(viewData, "locForIBANcontrol", PooledLargeStringBuilder.GetStringAndRelease(sb));
		}
	}
}
