/*
 * Binds the generic shared statement helper to ESBnkGlStatement and adds no members.
 */
namespace BRADEREX.Reconciliation.Web.Helpers
{
	public class ESReconciliationSharedStatementHelper : ReconciliationSharedStatementHelper<ESBnkGlStatement>
	{
	}
}
