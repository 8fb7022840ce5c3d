/*
 * Builds the balance sheet notes report as a tree and flattens it into DTOs. BuildTree runs two
 * stages: CreateFirstParent groups the source value objects through BuildChildsForTree, first by
 * category and then by each requested dimension, and places a root node over the result.
 * CreateDtos then converts either the root's direct children or every subtree node, plus the root,
 * into DTOs. Root totals are the difference between the Financing and Investment category nodes,
 * and with percentage display the root's DTO period values are recomputed from the rounded DTO
 * values of those two nodes. Node ids come from one shared Random instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RALRENEX.BL.Data.Portlets.Outstanding;
using RALRENEX.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tools;
using MiroLin.BL;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    internal class BalanceSheetNotesTreeBuilder
    {
        /// <summary>
        /// The root DTO is always the last element of the returned collection.
        /// </summary>
        public IReadOnlyCollection<BalanceSheetNotesDto> BuildTree(
            IReadOnlyCollection<BalanceSheetNotesValueObject> source,
            List<DiOutstandingDimension> dimensions,
            Currency reportCurrency,
            Currency referenceCurrency,
            QuotationPlace quotationPlace,
            int numberOfPeriods,
            bool includeChildrens,
            bool investmentMinusFinancing = false,
            bool percentangeDisplay = false,
            bool displayTotalOnly = false
            )
        {
        var  tree = CreateFirstParent(source, dimensions, reportCurrency, referenceCurrency, quotationPlace, numberOfPeriods, investmentMinusFinancing, displayTotalOnly);
                   
            return CreateDtos(tree, includeChildrens, numberOfPeriods, percentangeDisplay, investmentMinusFinancing);
        }

        /// <summary>
        /// Applies the report currency through the value object's ExecuteOnlyForChilds traversal;
        /// the root already gets ReportCcy in its initializer.
        /// </summary>
        private static void ReportCurrencyAnableHandler(BalanceSheetNotesValueObject source, Currency reportCurrency)
        {
            source.ExecuteOnlyForChilds(x => x.ReportCcy = reportCurrency);
        }

        /// <summary>
        /// The three currency parameters decide convertibility: only when all are non-null may
        /// groups mixing transaction currencies still be summed.
        /// </summary>
        private BalanceSheetNotesValueObject CreateFirstParent(
            IReadOnlyCollection<BalanceSheetNotesValueObject> source,
            List<DiOutstandingDimension> dimensions,
            Currency reportCurrency,
            Currency referenceCurrency,
            QuotationPlace quotationPlace,
            int numberOfPeriods,
            bool investmentMinusFinancing,
            bool displayTotalOnly)
        {
            var rnd = new Random();
            var grandFather = new BalanceSheetNotesValueObject()
            {
                Childs = BuildChildsForTree(investmentMinusFinancing ? source.OrderByDescending(x => x.Category).ToList() : source.OrderBy(x => x.Category).ToList(), GetBuildBy(dimensions), null, reportCurrency, rnd, 0, numberOfPeriods, reportCurrency != null && referenceCurrency != null && quotationPlace != null, displayTotalOnly),
                Name = investmentMinusFinancing ? SR.InvestmentMinusFinancing : SR.FinancingMinusInvestment,
                Id = rnd.Next(),
                ReportCcy = reportCurrency,
                ParentId = null
            };

            // BuildChildsForTree was given a null parent for the top level, so the category nodes
            // are relinked to the root here.
            grandFather.Childs.ForEach(x => x.Parent = grandFather);
            // Picks the Financing node as c1: index 0 when it comes first (or there are no
            // children), otherwise 1, so c2 is the other node. With two nodes this works for both
            // sort orders.
            int index = grandFather.Childs.Count == 0 || grandFather.Childs[0].Category == DITransactionCategory.Financing ? 0 : 1;
            if(grandFather.Childs.Count > 1)
            { 
                var c1 = grandFather.Childs[index];
                var c2 = grandFather.Childs[Math.Abs(index - 1)];
                // Root amounts are only computed when the two top nodes share a currency id or
                // conversion is possible; otherwise they stay at their defaults.
                if((c1.TrxCurrency != null && c2.TrxCurrency != null && c1.TrxCurrency.Id == c2.TrxCurrency.Id) || (reportCurrency != null && referenceCurrency != null && quotationPlace != null))
                {
                    // Example: Financing OPAmount 500 and Investment 200 give 300, or -300 when
                    // investmentMinusFinancing is set.
                    grandFather.OPAmount = investmentMinusFinancing ? c2.OPAmount - c1.OPAmount : c1.OPAmount - c2.OPAmount;
                    grandFather.TrxAmount = investmentMinusFinancing ? c2.TrxAmount - c1.TrxAmount : c1.TrxAmount - c2.TrxAmount;
                    // Assumes both nodes hold at least numberOfPeriods period values, as
                    // BuildChildsForTree adds exactly periodsCount to each node.
                    for(int i = 0; i < numberOfPeriods; i++)
                    {
                        grandFather.Periods.Add(investmentMinusFinancing ? c2.Periods[i] - c1.Periods[i] : c1.Periods[i] - c2.Periods[i]);
                    }
                }
            }
            if(reportCurrency != null)
            {
                ReportCurrencyAnableHandler(grandFather, reportCurrency);
                
            }
            return grandFather;
        }

        /// <summary>
        /// The killChildren flag is the includeChildrens argument of BuildTree: when set, only the
        /// root's direct children are emitted; otherwise each child's whole subtree is emitted
        /// through ExecuteWithHeadRecursion.
        /// </summary>
        private static IReadOnlyCollection<BalanceSheetNotesDto> CreateDtos(
            BalanceSheetNotesValueObject source,
            bool killChildren,
            int numberOfPeriods,
            bool percentangeDisplay = false,
            bool investmentMinusFinancing = false)
        {
            var results = new List<BalanceSheetNotesDto>();
            BalanceSheetNotesDto grandFather = null;

            if(killChildren)
            {
                results = new List<BalanceSheetNotesDto>(source.Childs.Select(x => BalanceSheetNotesValueObject.ConvertToDto(x, percentangeDisplay)));
                grandFather = BalanceSheetNotesValueObject.ConvertToDto(source, percentangeDisplay);
            }
            else
            {
                source.Childs.ForEach((item) =>
                {
                    item.ExecuteWithHeadRecursion(x =>
                    {
                        if(x.Name != null)
                        {
                            // Renames the value objects in place, so the tree's names carry the
                            // subtotal format after this call.
                            x.Name = string.Format(Cult.Inv(), SR.Subtotal, x.Name);
                        }
                        results.Add(BalanceSheetNotesValueObject.ConvertToDto(x, percentangeDisplay));
                    });
                });
                grandFather = BalanceSheetNotesValueObject.ConvertToDto(source, percentangeDisplay);

            }
            if (percentangeDisplay)
            {
                // Locates the DTOs of the Financing and Investment category nodes by Id; either
                // can be null if that category is absent.
                var financingBase = results.Find(y => y.Id == source.Childs.FirstOrDefault(x => x.Category == DITransactionCategory.Financing)?.Id);
                var investmentBase = results.Find(y => y.Id == source.Childs.FirstOrDefault(x => x.Category == DITransactionCategory.Investment)?.Id);
                // Prefix shared by the numbered period properties of the DTO.
                var propName = "Period1".TrimEndChar('1');
                // Orders the period properties by their numeric suffix; Periodicity shares the
                // prefix and is excluded, and any other property starting with it must end in
                // digits or int.Parse throws.
                var periodsProps = typeof(BalanceSheetNotesDto).GetProperties().Where(x => x.Name.StartsWith(propName, StringComparison.Ordinal) && x.Name != nameof(BalanceSheetNotesDto.Periodicity)).OrderBy(x => int.Parse(x.Name.Replace(propName, ""))).ToList();
                // When the check fails, the root DTO keeps the values ConvertToDto gave it.
                if(financingBase != null && investmentBase != null && financingBase.TrxCurrency != null && investmentBase.TrxCurrency != null && financingBase.TrxCurrency == investmentBase.TrxCurrency)
                { 
                    for(int i = 0; i < numberOfPeriods; i++)
                    {
                        var prop = periodsProps[i];
                        // Each side is rounded to two decimals before subtracting and a null
                        // counts as zero; example: Financing 10.126 and Investment 4.004 give
                        // 10.13 - 4.00 = 6.13.
                        prop.SetValue(grandFather, investmentMinusFinancing ? decimal.Round((decimal?)prop.GetValue(investmentBase) ?? decimal.Zero, 2) - decimal.Round((decimal?)prop.GetValue(financingBase) ?? decimal.Zero, 2) : decimal.Round((decimal?)prop.GetValue(financingBase) ?? decimal.Zero, 2) - decimal.Round((decimal?)prop.GetValue(investmentBase) ?? decimal.Zero, 2));

                    }
                    grandFather.AfterPeriods = investmentMinusFinancing ? decimal.Round(investmentBase?.AfterPeriods ?? decimal.Zero, 2) - decimal.Round(financingBase?.AfterPeriods ?? decimal.Zero, 2) : decimal.Round(financingBase?.AfterPeriods ?? decimal.Zero, 2) - decimal.Round(investmentBase?.AfterPeriods ?? decimal.Zero, 2);
                }
            }
            results.Add(grandFather);
            return results;
        }

        /// <summary>
        /// Recursively groups source by the key selector at position index; once every selector is
        /// used, the items themselves become leaves under parent.
        /// </summary>
        private static List<BalanceSheetNotesValueObject> BuildChildsForTree(
            IReadOnlyCollection<BalanceSheetNotesValueObject> source,
            IReadOnlyCollection<Func<BalanceSheetNotesValueObject, object>> buildBy,
            BalanceSheetNotesValueObject parent,
            Currency reportCurrency,
            Random randomaizer,
            int index,
            int periodsCount,
            bool isCurrenyConvertable,
            bool displayTotalOnly = false
            )
        {
            if(index == buildBy.Count)
            {
                source.ForEach(x =>
                {
                    x.Parent = parent;
                });
                return source.ToList();
            }
            List<BalanceSheetNotesValueObject> result = new List<BalanceSheetNotesValueObject>();
            source.GroupBy(buildBy.ElementAt(index)).ForEach(
                x =>
                {
                    var query = x.ToList();
                    // A group counts as single-currency when every item's currency id equals the
                    // first item's; its currency is then copied to the node.
                    var isComboCurrency = query.All(d => d != null && d.TrxCurrency.Id == query[0].TrxCurrency.Id);
                    // Sums are produced only for single-currency groups or when conversion is
                    // possible; otherwise amounts and periods are null.
                    var isAllCurrenyConvertable = isComboCurrency || isCurrenyConvertable;
                    BalanceSheetNotesValueObject node = new BalanceSheetNotesValueObject()
                    {
                        Id = randomaizer.Next(),
                        TrxCurrency = isComboCurrency ? query[0].TrxCurrency : null,
                        Name = GetNameForAgregates(x.Key),
                        OPAmount = isAllCurrenyConvertable ? query.Sum(t => t.OPAmount) : null,
                        Parent = parent,
                        TrxAmount = isAllCurrenyConvertable ? query.Sum(t => t.TrxAmount) : null,
                        Category = query.Count > 0 && query[0] != null ? query[0].Category : DITransactionCategory.Financing
                    };
                    for(int i = 0; i < periodsCount; i++)
                    {
                        // The period index is captured inside the lambda, but Sum runs
                        // immediately, so each iteration sums its own period.
                        node.Periods.Add(isAllCurrenyConvertable ? query.Sum(t => t.Periods[i]) : (decimal?)null);
                    }
                    // The recursive call leaves displayTotalOnly at its default of false, so the
                    // flag only stops expansion at the level it is passed to, which from
                    // CreateFirstParent is the category level.
                    if(!displayTotalOnly)
                        node.Childs = BuildChildsForTree(query, buildBy, node, reportCurrency, randomaizer, index + 1, periodsCount, isCurrenyConvertable);
                    result.Add(node);
                });
            
            return result;
        }

        /// <summary>
        /// Category is always the first grouping key, followed by the dimensions in the given
        /// order; a dimension missing from the dictionary throws KeyNotFoundException.
        /// </summary>
        private IReadOnlyCollection<Func<BalanceSheetNotesValueObject, object>> GetBuildBy(IList<DiOutstandingDimension> dimensions)
        {
            List<Func<BalanceSheetNotesValueObject, object>> buildBy = new List<Func<BalanceSheetNotesValueObject, object>> {(x) => x.Category};
            buildBy.AddRange(dimensions.Select(x => _parseDimensionToFunc[x]));
            return buildBy;
        }

        /// <summary>
        /// A null key becomes SR.None, an enum key is localized by its name through SR.Keys_SR, and
        /// any other key uses its string form.
        /// </summary>
        private static string GetNameForAgregates(object unlocalized)
        {
            if(unlocalized == null || unlocalized.ToString() == null)
            {
                return SR.None;
            }
            return unlocalized.GetType().IsEnum ? SR.Keys_SR.GetString(unlocalized.ToString()) : unlocalized.ToString();
        }

        /// <summary>
        /// Currency groups by the currency id, so items without a currency share a null key, which
        /// is named SR.None.
        /// </summary>
        private readonly Dictionary<DiOutstandingDimension, Func<BalanceSheetNotesValueObject, object>> _parseDimensionToFunc = new Dictionary<DiOutstandingDimension, Func<BalanceSheetNotesValueObject, object>>
        {
            { DiOutstandingDimension.Company, x => x.Company },
            { DiOutstandingDimension.CounterParty, x => x.Counterparty },
            { DiOutstandingDimension.Currency, x => x.TrxCurrency?.Id },
            { DiOutstandingDimension.Folder, x => x.FolderCode },
            { DiOutstandingDimension.Intermediary, x => x.IntermediaryCode },
            { DiOutstandingDimension.Portfolio, x => x.PortfolioCode },
            { DiOutstandingDimension.TrnCode, x => x.TrxCode },
            { DiOutstandingDimension.EndDate, x => x.EndDate },
            { DiOutstandingDimension.StartDate, x => x.StartDate },
            { DiOutstandingDimension.RateType, x => x.RateType },
            { DiOutstandingDimension.SubCategory, x => x.SubCategory },
        };
    }
}
