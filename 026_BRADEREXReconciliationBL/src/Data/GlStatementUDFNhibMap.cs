using MiroLin.BL.UDF;
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.Reconciliation.BL.Data
{
	using NN.BT.Tech.BL;
	public class GlStatementUDFNhibMap : EntityUDFNhibMap<GlStatementUDF, GlStatement, long>
	{
	}
}
