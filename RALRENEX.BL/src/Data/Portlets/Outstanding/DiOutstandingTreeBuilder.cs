/*
 * Groups flat outstanding value objects into a tree, first by category and then by each requested
 * dimension in turn, and sums the amounts at every level. It then flattens the tree into DTOs.
 * BuildTree drives this: GetBuildBy makes one key selector per level, and BuildChildsForTree
 * applies one selector per recursion step. An optional report currency then adds percentages
 * relative to each top-level node, and CreateDtos emits either path-named rows or subtotal-named
 * rows. The Parent links and Childs lists set during building are the state that the later walks
 * rely on.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using System.Collections.Generic;
using System.Linq;
using RALRENEX.BL.Modularity;

namespace RALRENEX.BL.Data.Portlets.Outstanding
{
    class DiOutstandingTreeBuilder
    {
        /// <summary>
        /// Maps each dimension to the key used by GroupBy. A dimension missing from this map makes
        /// GetBuildBy throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<DiOutstandingDimension, System.Func<DiOutstandingValueObject, object>> _parseDimensionToFunc = new Dictionary<DiOutstandingDimension, System.Func<DiOutstandingValueObject, object>>
        {
            {DiOutstandingDimension.Company,x=>x.CompanyCode },
            {DiOutstandingDimension.CounterParty,x=>x.ConterPartyCode },
            {DiOutstandingDimension.Currency,x=>x.TrxCurrency?.Id },
            {DiOutstandingDimension.Folder,x=>x.FolderCode },
            { DiOutstandingDimension.Intermediary,x=>x.IntermediaryCode },
            { DiOutstandingDimension.Portfolio,x=>x.PortfolioCode },
            { DiOutstandingDimension.TrnCode,x=>x.Code },
            {DiOutstandingDimension.EndDate,x=>x.FinalDate },
            { DiOutstandingDimension.StartDate,x=>x.StartDate },
            { DiOutstandingDimension.RateType,x=>x.RateType },
            { DiOutstandingDimension.SubCategory,x=>x.SubCategory },
        };


        public IReadOnlyCollection<DiOutstandingDto> BuildTree(IReadOnlyCollection<DiOutstandingValueObject> source, IList<DiOutstandingDimension> dimensions, Currency reportCurrency, bool includeChildrens)
        {
            // The head is an unnamed root whose Childs are the category groups. It is never
            // emitted itself, because CreateDtos starts from its children.
            var head = new DiOutstandingValueObject
            {
                Childs = BuildChildsForTree(source.ToList(), GetBuildBy(dimensions), null, reportCurrency, new System.Random(), 0)
            };
            // Percentages are computed only when a report currency is given.
            if (reportCurrency != null)
                ReportCurrencyAnableHandler(head, reportCurrency);

            // This is true only for flat output with no report currency and Currency as the sole
            // dimension. The category rows are then dropped, so output starts at the currency
            // level.
            bool killGrandFather = includeChildrens && reportCurrency == null && dimensions.Count == 1 && dimensions.Contains(DiOutstandingDimension.Currency);

            return CreateDtos(head, includeChildrens, killGrandFather);
        }

        void ReportCurrencyAnableHandler(DiOutstandingValueObject source, Currency reportCurrency)
        {
            foreach (var item in source.Childs)
            {
                // Each category node is the 100% base for itself and its subtree. Its
                // OutstandingAt has a value here because a report currency makes IsCcyInAnable
                // true.
                item.ExecuteWithHeadRecursion(PercentCalculationHandler, item.OutstandingAt.Value);

                item.ExecuteOnlyForChilds(x => x.ReportCcy = reportCurrency);
            }
        }

        void PercentCalculationHandler(DiOutstandingValueObject source, decimal highestValue)
        {
            // A zero base leaves AmountPerc untouched. For example, a base of 200 and a node of 50
            // give 25.
            if (highestValue != decimal.Zero && source.OutstandingAt.HasValue)
                source.AmountPerc = (source.OutstandingAt.Value / highestValue) * 100;
        }

        IReadOnlyCollection<DiOutstandingDto> CreateDtos(DiOutstandingValueObject source, bool killChildren,bool killGrandFather=false)
        {
            var results = new List<DiOutstandingDto>();

            // Flat mode builds names from the path; tree mode keeps the hierarchy order and wraps
            // each name in SR.Subtotal.
            if (killChildren)
                results = CreateDtosWoChildren(source.Childs, string.Empty,!killGrandFather).ToList();
            else
            {
                #region Tree logic

                source.Childs.ForEach(item =>
                 {
                     item.ExecuteWithHeadRecursion(x =>
                     {
                         // This wraps the name in place, so leaves that carry a name are
                         // relabelled too.
                         if (x.Name != null)
                             x.Name = string.Format(Cult.Inv(), SR.Subtotal, x.Name);
                         results.Add((DiOutstandingDto)x);
                     });
                 });

                #endregion
            }

            return results;
        }

        IReadOnlyCollection<DiOutstandingDto> CreateDtosWoChildren(IEnumerable<DiOutstandingValueObject> source, string name, bool includeFather = true)
        {
            var result = new List<DiOutstandingDto>();

            source.ForEach(x =>
            {
                // An element with null Childs is skipped together with its own row.
                if (x.Childs == null)
                    return;
                
                // Names accumulate the path in place. For example, "Loans" under no prefix stays
                // "Loans", and its child "EUR" becomes "Loans / EUR".
                if (!string.IsNullOrEmpty(name))
                    x.Name = name + " / " + x.Name;
                if(includeFather)
                result.Add((DiOutstandingDto)x);
                // The recursive call uses the default includeFather, so only the top level can be
                // suppressed.
                result.AddRange(CreateDtosWoChildren(x.Childs, x.Name));
            });

            return result;
        }

        IList<DiOutstandingValueObject> BuildChildsForTree(IReadOnlyCollection<DiOutstandingValueObject> source, IReadOnlyCollection<System.Func<DiOutstandingValueObject, object>> buildBy, DiOutstandingValueObject parent, Currency reportCurrency, System.Random randomaizer, int index)
        {
            // если Father-ы закончились (конец рекурсии)
            if (index == buildBy.Count)
            {
                // At the last level the original items become leaves, reparented to the deepest
                // aggregate.
                source.ForEach(x => x.Parent = parent);
                return source.ToList();

            }

            var result = new List<DiOutstandingValueObject>();

            source
                .GroupBy(buildBy.ElementAt(index))
                .ForEach(x =>
                {
                    var groupXro = x.ToList();
                    // This is true when every item in the group has the same currency Id as the
                    // first item.
                    bool isBaseCurrency = groupXro.All(d => d != null && d.TrxCurrency.Id == groupXro[0].TrxCurrency.Id);
                    // Without a single currency or a report currency, all amount fields of the
                    // aggregate stay null.
                    bool IsCcyInAnable = isBaseCurrency || reportCurrency != null;
                    #region Tree line

                    // AverageRate divides the rate sum by the whole group count, nulls included.
                    // For example, rates 2, 4 and null give 6/3 = 2, and a non-positive sum gives
                    // null.
                    var agregateItem = new DiOutstandingValueObject
                    {
                        Id = randomaizer.Next(),
                        Parent = parent,
                        TrxCurrency = isBaseCurrency ? groupXro[0].TrxCurrency : null,
                        ReportCcy = reportCurrency,
                        Name = GetNameForAgregates(x.Key),
                        OutstandingAt = IsCcyInAnable ? groupXro.Sum(t => t.OutstandingAt) : default(decimal?),
                        InterestToPay = IsCcyInAnable ? groupXro.Sum(t => t.InterestToPay) : default(decimal?),
                        Interest = IsCcyInAnable ? groupXro.Sum(t => t.Interest) : default(decimal?),
                        TrnAmount = IsCcyInAnable ? groupXro.Sum(t => t.TrnAmount) : default(decimal?),
                        AverageRate = IsCcyInAnable ? (groupXro.Sum(t => t.AverageRate) > 0 ? groupXro.Sum(t => t.AverageRate) / groupXro.Count : default(decimal?)) : default(decimal?)
                    };
                    #endregion

                    agregateItem.Childs = BuildChildsForTree(groupXro, buildBy, agregateItem, reportCurrency, randomaizer, index + 1);
                    result.Add(agregateItem);

                });

            return result;
        }

        /// <summary>
        /// Null keys show SR.None, and enum keys are looked up in the resources by their name.
        /// </summary>
        static string GetNameForAgregates(object unlocalized)
        {
            if (unlocalized == null || unlocalized.ToString() == null)
                return SR.None;
            else if (unlocalized.GetType().IsEnum)
                return SR.Keys_SR.GetString(unlocalized.ToString());
            else
                return unlocalized.ToString();
        }

        /// <summary>
        /// Category is always the first level, so the tree has dimensions.Count + 1 grouping
        /// levels, and a repeated dimension repeats a level.
        /// </summary>
        IReadOnlyCollection<System.Func<DiOutstandingValueObject, object>> GetBuildBy(IList<DiOutstandingDimension> dimensions)
        {
            var buildBy = new List<System.Func<DiOutstandingValueObject, object>>
            {
                x => x.Category,
            };
            buildBy.AddRange(dimensions.Select(x => _parseDimensionToFunc[x]));

            return buildBy;
        }
    }
}
