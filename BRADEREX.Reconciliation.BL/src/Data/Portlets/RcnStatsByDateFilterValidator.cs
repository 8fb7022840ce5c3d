/*
 * Validates date statistics filters through the shared validator base, using the same four type
 * arguments as the DTO.
 */
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
	public class RcnStatsByDateFilterValidator
		: RcnStatsFilterValidatorBase<
			RcnStatsByDateFilter, Account2Rec, RcnStatsDateFilterType, RcnStatsByDateRights>
    {
    }
}
