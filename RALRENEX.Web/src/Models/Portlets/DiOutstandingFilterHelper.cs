/*
 * Builds the account prefilters and field dependency maps for the outstanding portlet and writes
 * them out as a JavaScript configuration snippet. Account IDs come from the Account2DI repository,
 * split by whether the master account is intercompany. They are joined into one
 * semicolon-separated Contains filter and serialized to JSON. Dependency maps link the
 * "InitialAccs" field to other fields through property paths and filter operators, and a string
 * builder writes them as object-literal text. GetUseIntercoOnlyConfigCustumScript combines both
 * for two setups under window.outstanding: useIntercoAccs and useBankAccs.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using RALRENEX.BL.Setup.Accounts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace RALRENEX.Web.Models.Portlets
{
    public static class DiOutstandingFilterHelper
    {
        /// <summary>
        /// A true flag selects accounts whose master is not intercompany, and a false flag selects
        /// the intercompany ones; both become a single Id filter.
        /// </summary>
        public static EntityFilterParameters GetEntityFilterParameterForAccs(bool forDiAccs)
        {
            return CreatePrefilter(
                forDiAccs
                    ? GetPrefilterdDiAccIds()
                    : GetPrefilterdIntercoAccInDiIds());
        }

        /// <summary>
        /// The JSON is inserted directly into the generated script as a value, so it must be valid
        /// script text.
        /// </summary>
        public static string GetPrefilteredIdsForAccount(bool forDiAccs)
        {
            return GetEntityFilterParameterForAccs(forDiAccs).SerializeJson();
        }

        private static IEnumerable<long> GetPrefilterdDiAccIds()
        {
            // ToList runs the query here and materializes the IDs, so the filter is built from a
            // fixed snapshot taken on each call.
            return IocContainer.Get<IRepository<Account2DI, long>>().Queryable.Where(x => x.Master.IsInterco == false).Select(x => x.Id).NCacheable().ToList();
        }

        private static IEnumerable<long> GetPrefilterdIntercoAccInDiIds()
        {
            return IocContainer.Get<IRepository<Account2DI, long>>().Queryable.Where(x => x.Master.IsInterco == true).Select(x => x.Id).NCacheable().ToList();
        }

        private static EntityFilterParameters CreatePrefilter(IEnumerable<long> ids)
        {
            var builder = new EntityFilterParametersBuilder<Account2DI, long>();
            // The IDs become one delimited value, so 5, 7 and 9 give "5;7;9" with a single
            // Contains condition; an empty set gives an empty value string.
            builder.Add(entity => entity.Id, FilterOperator.Contains, string.Join(";", ids));
            // The builder is returned where EntityFilterParameters is expected, so it must convert
            // to, or derive from, that type.
            return builder;
        }

        /// <summary>
        /// InitialAccs depends only on Companies, and candidates are matched by the ID of the
        /// master account's owner.
        /// </summary>
        public static string GetDependencyMapForAccThrueCmp()
        {
            var dependency = new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
            {
                {
                    "InitialAccs",
                    new List<Tuple<string, PropertyPathInfo, FilterOperator>>()
                    {
                        new Tuple<string, PropertyPathInfo, FilterOperator>("Companies", new PropertyPathInfo((Expression<Func<Account2DI, int>>)(e => e.Master.AccOwner.Id)), FilterOperator.Contains)
                    }
                }
            };
            return ParseDependencyToJson(dependency);
        }

        /// <summary>
        /// This adds ConterParties to the Companies link, matched by a path from the account's
        /// Master, typed as IntercoAccount, to its RelatedCmp ID.
        /// </summary>
        public static string GetDependencyMapForAccThrueIntermidiary()
        {
            var dependency = new Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>>
            {
                {
                    "InitialAccs",
                    new List<Tuple<string, PropertyPathInfo, FilterOperator>>()
                    {
                        new Tuple<string, PropertyPathInfo, FilterOperator>("Companies", new PropertyPathInfo((Expression<Func<Account2DI, int>>)(e => e.Master.AccOwner.Id)), FilterOperator.Contains),
                        new Tuple<string, PropertyPathInfo, FilterOperator>("ConterParties", PropertyPathInfo.Create<Account2DI, long, BRADEREX.GeneralSetup.BL.Intercompany.IntercoAccount, long>(
                            bE => bE.Master, dE => dE.RelatedCmp.Id), FilterOperator.Contains)
                    }
                }
            };
            return ParseDependencyToJson(dependency);
        }

        /// <summary>
        /// For the Companies map the output reads {"InitialAccs": [{ "targetname": "Companies",
        /// subproperty: [&lt;path&gt;], operator: "Contains" }]}. The path comes from casting
        /// PropertyPathInfo to string and JSON-encoding it.
        /// </summary>
        private static string ParseDependencyToJson(Dictionary<string, List<Tuple<string, PropertyPathInfo, FilterOperator>>> dependency)
        {
            var sb = PooledStringBuilder.Get(512).Append('{');

            foreach (var item in dependency)
            {
                sb.Append('\"').Append(item.Key).Append("\": [");

                foreach (var subItem in item.Value)
                {
                    sb.Append("{ \"targetname\": \"")
                        .Append(subItem.Item1)
                        .Append("\", subproperty: [")
                        .Append(MiroLin.BL.Serialization.JSON.ToString((string)subItem.Item2))
                        .Append("], operator: \"")
                        .Append(subItem.Item3.ToString())
                        .Append("\" },");
                }

                // TrimEnd drops the comma after the last entry before the array closes; an empty
                // list leaves "[" untouched and gives [].
                sb.TrimEnd(',').Append("],");
            }
            // This strips the comma after the last key, so an empty dictionary yields {}.
            sb.TrimEnd(',').Append('}');

            // This returns the text and puts the builder back in the pool, so sb must not be used
            // afterwards.
            return PooledStringBuilder.GetStringAndRelease(sb);
        }

        /// <summary>
        /// Each object is created with "|| {}" so that running the script again keeps existing
        /// objects. The interco setup pairs the two-link map with intercompany account IDs, and the
        /// bank setup pairs the company-only map with non-intercompany IDs.
        /// </summary>
        public static string GetUseIntercoOnlyConfigCustumScript()
        {
            var sb = PooledStringBuilder.Get(512);
            sb.Append("window.outstanding = window.outstanding|| {};");

            sb.AppendLine("window.outstanding.useIntercoAccs = window.outstanding.useIntercoAccs || {};");
            sb.Append("window.outstanding.useIntercoAccs.dependecyForAccs = ").Append(GetDependencyMapForAccThrueIntermidiary()).AppendLine(";");
            sb.Append("window.outstanding.useIntercoAccs.accsPrefilered = ").Append(GetPrefilteredIdsForAccount(false)).AppendLine(";");

            sb.AppendLine("window.outstanding.useBankAccs = window.outstanding.useBankAccs || {};");
            sb.Append("window.outstanding.useBankAccs.dependecyForAccs = ").Append(GetDependencyMapForAccThrueCmp()).AppendLine(";");
            sb.Append("window.outstanding.useBankAccs.accsPrefilered = ").Append(GetPrefilteredIdsForAccount(true)).AppendLine(";");
            return PooledStringBuilder.GetStringAndRelease(sb);
        }
    }
}
