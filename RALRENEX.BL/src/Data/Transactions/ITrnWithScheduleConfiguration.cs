/*
 * Lets a cash flow generator list, as property expressions, the properties that its schedule does
 * not use.
 */
using MiroLin.BL;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace RALRENEX.BL.Data.Transactions
{
	public interface ITrnWithScheduleConfiguration<TEntity>
		where TEntity : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator
	{
		IReadOnlyCollection<Expression<Func<TEntity, object>>> GetNotUsedInScheduleProps();
	}
}
