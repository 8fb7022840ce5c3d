/*
 * Maps ESBnkGlStatement through the generic BnkGLBaseStatementNhibMap and adds no mappings.
 */
using BRADEREX.Reconciliation.BL;

namespace BRADEREX.Reconciliation.Web.Helpers
{
	public class ESBnkGlStatementNhibMap : BnkGLBaseStatementNhibMap<ESBnkGlStatement>
	{
	}
}
