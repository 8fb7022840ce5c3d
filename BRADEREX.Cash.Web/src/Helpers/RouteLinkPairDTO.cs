/*
 * Builds a display record for one intercompany chart link pair on a company route. Create turns
 * the pair, the two linked companies and the whole company path into code strings, then passes
 * them with the pair's id, default flag and the caller's order to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;

namespace BRADEREX.Cash.Web.Helpers
{
    public class RouteLinkPairDTO
    {
        public string Id { get; }
        public string RouteName { get; }
        public string PairName { get; }
        public string LinkName { get; }
        public bool IsDefault { get; }
        public int Order { get; set; }

        public RouteLinkPairDTO(string id, string routeName, string pairName, string linkName, bool isDefault, int order)
        {
            Id = id;
            RouteName = routeName;
            PairName = pairName;
            LinkName = linkName;
            IsDefault = isDefault;
            Order = order;
        }

        public static RouteLinkPairDTO Create(IntercoChartLinkPair pair, Company cmpFrom, Company cmpTo, IReadOnlyList<Company> path, int order)
        {
            if (pair == null) throw new ArgumentNullException("pair");
            if (cmpFrom == null) throw new ArgumentNullException("cmpFrom");
            if (cmpTo == null) throw new ArgumentNullException("cmpTo");

            // Company codes along the route joined by semicolons, so companies A, B, C give
            // "A;B;C".
            var routeName = string.Join(";", path.Select(x => x.Code));
            // The pair label joins the Master codes of both ends with a slash, such as "X/Y".
            var pairName = pair.From.Master.Code + "/" + pair.To.Master.Code;
            var linkName = cmpFrom.Code + ";" + cmpTo.Code;

            return new RouteLinkPairDTO(pair.Id.ToStringInvariant(), routeName, pairName, linkName, pair.IsDefault, order);
        }
    }
}
