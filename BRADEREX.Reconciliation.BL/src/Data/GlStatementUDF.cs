/*
 * User-defined fields for general-ledger statements, keyed by long, with all behaviour taken from
 * EntityUDF.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.Reconciliation.BL.Data
{
	[ClassId("87F7F008-783D-4C0C-9CED-0AC11FF47115")]
	public class GlStatementUDF: EntityUDF<GlStatement, long>
	{
	}
}
