/*
 * Exposes the rule filter value editor as an HtmlHelper extension that builds a
 * RcnRuleBaseFilterValueBuilder for the root type and returns its rendered markup.
 */
using MiroLin.Tools;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.Extenders;

namespace ALRIMEX.Web.Main.Models.AutomaticReconciliation
{
	public static class RcnHtmlHelperExtender
	{
		public static MvcHtmlString RcnRuleFilterValue(this HtmlHelper helper, string rootType, bool isForEdit)
		{
			var ruleBaseFilterValueBuilder = new RcnRuleBaseFilterValueBuilder(helper, rootType, isForEdit);

			return ruleBaseFilterValueBuilder.ToHtml();
		}
	}
}
