/*
 * Configures cash rules so that Code is excluded from batch updates, at the property level as well
 * as through the class attribute.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.BL.EntityConfiguration;
	using MiroLin.BL.EntityConfiguration.Attributes;

	public class CashRcnRuleConfiguration : EntityConfiguration<CashRcnRule>
	{
		protected override void Initialize()
		{
			this.Define(c => c.Code).SetExcludeFromBatchUpdate();
		}
	}
}
