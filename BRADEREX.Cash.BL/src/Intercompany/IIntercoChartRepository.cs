/*
 * Declares the interco chart repository, adding pair generation from chart links and currencies
 * and an eager load of one chart that matches an expression.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Intercompany
{
    public interface IIntercoChartRepository:IRepositoryExtended<IntercoChart, long>
    {
        void GeneratePairs(IList<IntercoChartLink> links, IList<Currency> currencies);
        IntercoChart GetChartByExpressionEager(System.Linq.Expressions.Expression<Func<IntercoChart, bool>> cond);
    }
}
