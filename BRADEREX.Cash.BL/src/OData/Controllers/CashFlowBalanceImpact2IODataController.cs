/*
 * Serves read-only OData queries over CashFlowBalanceImpact2I rows keyed by long. Before Get runs,
 * its CashImpactPreparation filter prepares cash-flow impacts for the requested accounts and
 * dates.
 */
using System.Linq;
using System.Web.Http.Filters;
using System.Web.Http.Controllers;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.OData.Controllers;
using Microsoft.AspNet.OData.Query;
using MiroLin.Tech.BL.BalanceEngine;
using FastEnumUtility;
using MiroLin.BL.SlidingDate;
using System.Net.Http;

namespace BRADEREX.Cash.BL.OData.Controllers
{
    public class CashFlowBalanceImpact2IODataController : NextODataReadonlyController<CashFlowBalanceImpact2I, long>
    {
        public CashFlowBalanceImpact2IODataController(IRepository<CashFlowBalanceImpact2I, long> helper) : base(helper) { }

        [CashImpactPreparation(BalanceType = CashImpactPreparationAttribute.Balance.CashFlows)]
        public override IQueryable<CashFlowBalanceImpact2I> Get(ODataQueryOptions<CashFlowBalanceImpact2I> options)
        {
            // Re-wrapping the query with AsEnumerable then AsQueryable makes any operators
            // composed on the result run in memory after the base query executes.
            return base.Get(options).AsEnumerable().AsQueryable();
        }
    }
}
