using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;

namespace RALRENEX.BL.Setup.Accounts
{
    /// <summary>Interco accounts of the DI module.</summary>
    public class Account2DIBL
    {
        /// <summary>
        /// The accounts of the last company of each path that the chart links, hop by hop, to the
        /// given account of the path's first company (ids are those of the accounts' masters).
        /// </summary>
        public static IEnumerable<Account2DI> GetIntercoAccsFromChart(IntercoChart chart, IReadOnlyList<IReadOnlyList<Company>> paths, long? accId)
        {
            var result = new List<Account2DI>();
            if (chart == null || paths == null || accId == null)
                return result;
            var repo = MiroLin.BL.IocContainer.Get<MiroLin.BL.IRepository<Account2DI, long>>();
            foreach (var path in paths.Where(p => p.Count > 1))
            {
                var current = new HashSet<long> { accId.Value };
                for (int i = 0; i < path.Count - 1 && current.Count > 0; i++)
                {
                    var pairs = chart.GetPairs(path[i], path[i + 1]) ?? Enumerable.Empty<IntercoChartLinkPair>();
                    // The first hop leaves from the given account; later hops from any account of the intermediate company.
                    var next = pairs
                        .Where(p => i == 0 ? current.Contains(p.From.Id) || current.Contains(p.To.Id) : true)
                        .Select(p => p.From.Master.AccOwner.Id == path[i + 1].Id ? p.From.Id : p.To.Id);
                    current = new HashSet<long>(next);
                }
                result.AddRange(current.Select(id => repo.Get(id)).Where(a => a != null));
            }
            return result;
        }
    }
}
