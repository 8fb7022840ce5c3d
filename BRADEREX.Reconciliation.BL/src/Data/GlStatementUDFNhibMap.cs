/*
 * Maps GL statement user-defined fields through the generic base UDF mapping.
 */
using MiroLin.BL.UDF;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class GlStatementUDFNhibMap : EntityUDFNhibMap<GlStatementUDF, GlStatement, long>
	{
	}
}
