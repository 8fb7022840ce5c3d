/*
 * Adds a reconciliation rule function to the basic rule parts.
 */
namespace ALRIMEX.Web.Main.Models.AutomaticReconciliation
{
	using MiroLin.Tech.BL.RecEngine;

	public interface ISimpleRuleElements : ISimpleRuleBaseElements
	{
		RcnRuleFunc Func { get; set; }
	}
}
