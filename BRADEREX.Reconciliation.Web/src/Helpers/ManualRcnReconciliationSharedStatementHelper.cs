/*
 * Binds the generic shared statement helper to ManualRcnBnkGlStatement and adds no members.
 */
namespace BRADEREX.Reconciliation.Web.Helpers
{
	public class ManualRcnReconciliationSharedStatementHelper : ReconciliationSharedStatementHelper<ManualRcnBnkGlStatement>
	{
	}
}
