using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.Web.Helpers
{
    /// <summary>The intercompany route pairs of a zero-balancing or flow-generation setting, as the cards show them.</summary>
    public interface IZBASettingsHelper
    {
        /// <summary>The setting's chosen pairs along its route, one per link, in route order.</summary>
        IList<RouteLinkPairDTO> GetPairsDTOs(IIntercoRouteSetting setting);
        /// <summary>Every pair of the chart's links on the route from the account's company to the company.</summary>
        IList<RouteLinkPairDTO> GetPairsDTOs(long chartId, long accId, int cmpId);
        /// <summary>Every pair of the chart's links on the route from the pivot account's company to the counterparty account's company.</summary>
        IList<RouteLinkPairDTO> GetPairsDTOs(long chartId, long pivotAccId, long cptAccId);
    }

    public class ZBASettingsHelper : IZBASettingsHelper
    {
        private readonly IRepositoryExtended<IntercoChart, long> _chartRepo;
        private readonly IRepositoryExtended<Account2Cash, long> _accRepo;

        public ZBASettingsHelper(IRepositoryExtended<IntercoChart, long> chartRepo, IRepositoryExtended<Account2Cash, long> accRepo)
        {
            _chartRepo = chartRepo;
            _accRepo = accRepo;
        }

        public IList<RouteLinkPairDTO> GetPairsDTOs(IIntercoRouteSetting setting)
        {
            var route = setting.GetRoute();
            return setting.IntercoPairs.Select((p, i) => RouteLinkPairDTO.Create(p, route[i], route[i + 1], route, i)).ToList();
        }

        public IList<RouteLinkPairDTO> GetPairsDTOs(long chartId, long accId, int cmpId)
        {
            return GetPairsDTOs(_chartRepo.Get(chartId), _accRepo.Get(accId).Master.AccOwner.Id, cmpId);
        }

        public IList<RouteLinkPairDTO> GetPairsDTOs(long chartId, long pivotAccId, long cptAccId)
        {
            return GetPairsDTOs(_chartRepo.Get(chartId), _accRepo.Get(pivotAccId).Master.AccOwner.Id, _accRepo.Get(cptAccId).Master.AccOwner.Id);
        }

        /// <summary>The shortest chain of the chart's links between the two companies (breadth first), with all pairs of each link.</summary>
        private static IList<RouteLinkPairDTO> GetPairsDTOs(IntercoChart chart, int cmpFromId, int cmpToId)
        {
            var cameBy = new Dictionary<int, IntercoChartLink>();
            var queue = new Queue<int>(new[] { cmpFromId });
            while (queue.Count > 0 && !cameBy.ContainsKey(cmpToId))
            {
                var cmpId = queue.Dequeue();
                foreach (var link in chart.Links.Where(l => l.From.Id == cmpId || l.To.Id == cmpId))
                {
                    var next = link.From.Id == cmpId ? link.To.Id : link.From.Id;
                    if (next != cmpFromId && !cameBy.ContainsKey(next))
                    {
                        cameBy[next] = link;
                        queue.Enqueue(next);
                    }
                }
            }
            var result = new List<RouteLinkPairDTO>();
            if (cmpFromId == cmpToId || !cameBy.ContainsKey(cmpToId))
                return result;

            var links = new List<IntercoChartLink>();
            var route = new List<Company>();
            for (var id = cmpToId; id != cmpFromId;)
            {
                var link = cameBy[id];
                var cmp = link.From.Id == id ? link.From : link.To;
                links.Insert(0, link);
                route.Insert(0, cmp);
                id = link.From.Id == id ? link.To.Id : link.From.Id;
            }
            route.Insert(0, links[0].From.Id == cmpFromId ? links[0].From : links[0].To);

            for (var i = 0; i < links.Count; i++)
                result.AddRange(links[i].Pairs.Select(p => RouteLinkPairDTO.Create(p, route[i], route[i + 1], route, i)));
            return result;
        }
    }
}
