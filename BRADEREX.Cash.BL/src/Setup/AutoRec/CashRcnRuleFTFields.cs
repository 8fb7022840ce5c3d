/*
 * Registers cash reconciliation rules with the full-text machinery using the default field
 * container.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using MiroLin.Tech.BL.FullText;

	public class CashRcnRuleFTFields : FullTextFieldsContainer<CashRcnRule>
	{
	}
}
