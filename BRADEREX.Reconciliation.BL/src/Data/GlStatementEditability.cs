/*
 * Gives general-ledger statements the shared reconciliation-statement editability rules unchanged.
 */
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Data
{
	public class GlStatementEditability : RcnStatementEditability<GlStatement>
	{
	}
}
