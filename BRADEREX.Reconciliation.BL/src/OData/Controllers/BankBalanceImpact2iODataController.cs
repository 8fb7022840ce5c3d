/*
 * Read-only OData endpoint for bank balance impact rows. Before the query runs, the preparation
 * filter fills impacts for the requested accounts and date range. The base controller then builds
 * the query from the OData options. The result is rewrapped so that any further composition runs
 * in memory.
 */
using System.Linq;
using BRADEREX.Reconciliation.BL.Data;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Query;
using BRADEREX.Reconciliation.BL.OData.Builder;
using BRADEREX.Reconciliation.BL.OData.DTO;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.SlidingDate;
using MiroLin.OData.Controllers;
using MiroLin.Tech.BL.BalanceEngine;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;


namespace BRADEREX.Reconciliation.BL.OData.Controllers
{
	/// <summary>
    /// BankBalanceImpact2I read-only OData controller
    /// </summary>
    public class BankBalanceImpact2iODataController : NextODataReadonlyController<BnkBalanceImpact2I, long>
    {

		#region Constructor
		public BankBalanceImpact2iODataController(IRepository<BnkBalanceImpact2I, long> helper)
			: base(helper)
		{
		}
		#endregion
		
		/// <summary>
		/// The filter runs before this action and prepares the bank impacts from the accountId,
		/// from and to query parameters.
		/// </summary>
		[RecBalanceImpactPreparation(BalanceType = RecBalanceImpactPreparationAttribute.Balance.Bank)]
		public override IQueryable<BnkBalanceImpact2I> Get(ODataQueryOptions<BnkBalanceImpact2I> options)
		{
			// Wrapping with AsEnumerable().AsQueryable() means operators composed after this point
			// run in memory over the provider's results. They are not translated by the underlying
			// query provider.
			return base.Get(options).AsEnumerable().AsQueryable();
		}
    }
}
