/*
 * Holds a tree of balance sheet note rows and flattens one row at a time into a display DTO. Value
 * object nodes link up through Parent and down through Childs, and the traversal methods visit
 * either every node, parent first, or only the leaves. ConvertToDto copies a node's fields into
 * BalanceSheetNotesDto, turns enums and currencies into text, and spreads the Periods list over
 * Period1 to Period12 by reflection, with the last value going to AfterPeriods and, optionally,
 * each value shown as a percentage of the total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Setup.Transaction;

namespace RALRENEX.BL.Data.Portlets.BalanceSheetNotes
{
    public class BalanceSheetNotesDto
    {
        public long? Id { get; set; }
        public long? ParentId  { get; set; }
        public string Name  { get; set; }
        public string TrxNumber { get; set; }
        public string TrxCode { get; set; }
        public string Description { get; set; }
        public string Company { get; set; }
        public string Counterparty { get; set; }
        public string IntermediaryCode  { get; set; }
        public string PortfolioCode     { get; set; }
        public string FolderCode        { get; set; }
        public string RateType          { get; set; }
        public decimal? Margin          { get; set; }
        public decimal? RateValue       { get; set; }
        public string Periodicity       { get; set; }
        public string StartDate         { get; set; }
        public string EndDate           { get; set; }
        public string TrxCurrency       { get; set; }
        public decimal? TrxAmount       { get; set; }
        public decimal? OPAmount        { get; set; }

        public byte DecimalNumbers      { get; set; }
        public decimal? Period1 { get; set; }
        public decimal? Period2 { get; set; }
        public decimal? Period3 { get; set; }
        public decimal? Period4 { get; set; }
        public decimal? Period5 { get; set; }
        public decimal? Period6 { get; set; }
        public decimal? Period7 { get; set; }
        public decimal? Period8 { get; set; }
        public decimal? Period9 { get; set; }
        public decimal? Period10 { get; set; }
        public decimal? Period11 { get; set; }
        public decimal? Period12 { get; set; }
        public decimal? AfterPeriods { get; set; }

    }

    public class BalanceSheetNotesValueObject
    {
        public long Id;
        public long? ParentId;
        public string Name;
        public string TrxNumber;
        public string TrxCode;
        public string Description;
        public string Company;
        public string Counterparty;
        public string IntermediaryCode;
        public string PortfolioCode;
        public string FolderCode;
        public RateType? RateType;
        public decimal? Margin;
        public decimal? RateValue;
        public TrnPeriodicity? Periodicity;
        /// <summary>
        /// Capacity 13 fits twelve period values plus the trailing after-periods value; the list
        /// starts empty, and ConvertToDto treats its last item as AfterPeriods.
        /// </summary>
        public IList<decimal?> Periods { get; } = new List<decimal?>(13);
        public DITransactionCategory Category;
        public DITransactionSubCategory SubCategory;
        public string StartDate;
        public string EndDate;
        public BRADEREX.GeneralSetup.BL.Currency TrxCurrency;
        public decimal? TrxAmount;
        public decimal? OPAmount;
        public BRADEREX.GeneralSetup.BL.Currency ReportCcy;

        public BalanceSheetNotesValueObject Parent { get; set; }

        public IList<BalanceSheetNotesValueObject> Childs { get; set; }

        /// <summary>
        /// Visits this node and then each subtree in Childs order, depth first, so a parent is
        /// handled before its descendants; a null Childs marks a leaf. A null funk throws before
        /// any node is visited.
        /// </summary>
        public void ExecuteWithHeadRecursion(
            Action<BalanceSheetNotesValueObject> funk)
        {
            if (funk == null)
            {
                throw new ArgumentNullException(nameof(funk));
            }

            funk(this);

            if (Childs == null)
            {
                return;
            }
            
            foreach (var valueObject in Childs)
            {
                valueObject.ExecuteWithHeadRecursion(funk);
            }
        }
        
        /// <summary>
        /// Same pre-order walk, passing the same additional value to every node unchanged; with a
        /// reference type, funk can collect results into that one object.
        /// </summary>
        public void ExecuteWithHeadRecursion<T>(
            Action<BalanceSheetNotesValueObject,T> funk, T additional = default)
        {
            if (funk == null)
            {
                throw new ArgumentNullException(nameof(funk));
            }

            funk(this,additional);

            if (Childs == null)
            {
                return;
            }
            
            foreach (var valueObject in Childs)
            {
                valueObject.ExecuteWithHeadRecursion(funk,additional);
            }
        }


        /// <summary>
        /// Calls funk only on nodes whose Childs is null and recurses through the rest. A node with
        /// an empty but non-null Childs list counts as an inner node, so funk runs neither on it
        /// nor below it.
        /// </summary>
        public void ExecuteOnlyForChilds(
            Action<BalanceSheetNotesValueObject> funk)
        {
            if (funk == null)
            {
                throw new ArgumentNullException(nameof(funk));
            }
            
            if (Childs != null)
            {
                foreach (var valueObject in Childs)
                {
                    valueObject.ExecuteOnlyForChilds(funk);
                }
                return;
            }
            
            funk(this);
        }

        public static BalanceSheetNotesDto ConvertToDto(BalanceSheetNotesValueObject value, bool percentageDisplay)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
            
            
            // Report currency decimals take precedence over transaction currency decimals; if both
            // are missing, DecimalNumbers falls back to 2.
            byte? numbers = value.ReportCcy?.DecimalsNumber ?? value.TrxCurrency?.DecimalsNumber;
            
            // ParentId comes from the Parent reference, not from the ParentId field. A null Name
            // or Periodicity becomes an empty string, and a null RateType also gives an empty
            // string because Nullable ToString returns one when there is no value.
            var result = new BalanceSheetNotesDto()
            {
                Id = value.Id,
                ParentId = value.Parent?.Id,
                Name = value.Name ?? string.Empty,
                Company = value.Company,
                Counterparty = value.Counterparty,
                IntermediaryCode = value.IntermediaryCode,
                PortfolioCode = value.PortfolioCode,
                FolderCode = value.FolderCode,
                TrxCode = value.TrxCode,
                TrxNumber = value.TrxNumber,
                StartDate = value.StartDate,
                EndDate = value.EndDate,
                RateValue = value.RateValue,
                Periodicity = value.Periodicity == null ? string.Empty : LocalizationHelper.GetEnumElementCaption(value.Periodicity),
                Margin = value.Margin,
                OPAmount = value.OPAmount,
                TrxCurrency = value.TrxCurrency?.Id,
                TrxAmount = value.TrxAmount,
                DecimalNumbers = numbers ?? 2,
                RateType = value.RateType.ToString(),
                Description = value.Description
                
                
            };
            var propName = "Period1".TrimEndChar('1');

            // Periodicity also starts with the prefix and is excluded because its suffix would
            // fail int.Parse. Sorting by the parsed number puts Period10 after Period9 rather than
            // after Period1, and AfterPeriods does not match the prefix.
            var periods = typeof(BalanceSheetNotesDto).GetProperties().Where(x =>
                x.Name.StartsWith(propName, StringComparison.Ordinal) && x.Name != "Periodicity").OrderBy(x=> int.Parse(x.Name.Replace(propName,""))).ToList();

            var periodCount = value.Periods.Count;
            // Sum skips null values and includes the last, after-periods value, so percentages are
            // shares of the whole row total.
            var sum = value.Periods.Sum();
            // Every value but the last goes to Period1, Period2 and so on, so Periods may hold at
            // most 13 values or periods[i] runs out of range; properties past the count stay null.
            // Example with percentages on: values 1, 1, 1 give sum 3, Period1 and Period2 become
            // 33.33 and AfterPeriods 33.33, so the rounded shares need not add up to 100.
            for (int i = 0; i < periodCount - 1; i++)
            {
                var pValue = value.Periods[i];
                if (percentageDisplay)
                {
                    // With a zero total the values stay as raw amounts, which avoids a division by
                    // zero; decimal.Round rounds to two places using banker's rounding.
                    if (sum != null && sum!=0 && pValue != null)
                        pValue = decimal.Round(pValue.Value / sum.Value * 100, 2);
                }

                periods[i].SetValue(result, pValue);
            }

            // An empty Periods list leaves AfterPeriods and every Period property null.
            if (periodCount > 0)
            {
                var pValue = value.Periods[periodCount - 1];
                if (percentageDisplay)
                {
                    if (sum != null && sum!=0 && pValue != null)
                        pValue = decimal.Round(pValue.Value / sum.Value * 100, 2);
                }

                result.AfterPeriods = pValue;
            }

            return result;
        }
    }
}
