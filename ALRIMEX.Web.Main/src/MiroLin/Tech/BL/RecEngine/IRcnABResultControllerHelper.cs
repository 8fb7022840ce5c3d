/*
 * Helper contract for the result grids of a reconciliation between two versioned entity sets, each
 * tied to results through its own link type. LoadResults turns a grid filter into one page of grid
 * rows, and GetResultGridItems pages a result query the caller has already built. A third member
 * computes a discrepancy tuple for a single result id.
 */
using ALRIMEX.Web.Main.Models.ManualReconciliation;

using System;
using System.Collections.Generic;
using System.Linq;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// TRes is contravariant, so a helper written for a base result type can be used where one for
    /// a derived result type is expected.
    /// </summary>
    public interface IRcnABResultControllerHelper<in TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        : IControllerHelper
        where TRes : RcnResultBase<TRes, TEnt1, TId1, TEnt1Link, TEnt2, TId2, TEnt2Link, TRule, TProcess>
        where TEnt1 : EntityVersioned<TId1>
        where TId1 : IEquatable<TId1>
        where TEnt1Link : Ent2Result<TEnt1, TId1, TRes>
        where TEnt2 : EntityVersioned<TId2>
        where TId2 : IEquatable<TId2>
        where TEnt2Link : Ent2Result<TEnt2, TId2, TRes>
        where TRule : class, IEntity<long>
        where TProcess : class, IEntity<long>
    {
        IReadOnlyCollection<RcnResultGridItem> LoadResults(GridFilterModel filterModel, int page, int pageSize);

        /// <summary>
        /// The query is composed by the caller; this member only applies page and pageSize and maps
        /// each result to a grid row.
        /// </summary>
        IReadOnlyCollection<RcnResultGridItem> GetResultGridItems(IQueryable<TRes> resultsQuery, int page,
            int pageSize);

        (string, string, string, decimal, long) CalculateDiscrepancyByResultId(long resultId);
    }
}
