/*
 * Defines the grid options for cash views: the period step, whether dates are value or transaction
 * dates, and the view layout. It also declares the loader contract and the period shape the grid
 * uses. Each enum is byte-backed and carries Display attributes, so its labels come from a
 * resource type. The loader takes a date range through PrepareData and answers per-key queries for
 * balances, grid items, ids, amounts and codes, most of them narrowed by a level and a list of
 * codes.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data.CPW
{
    /// <summary>
    /// The values run from the shortest step to the longest, Day = 0 up to Year = 7, so comparing
    /// the numbers compares step lengths.
    /// </summary>
    public enum CashDateStep : byte
    {
        [Display(Name = "Day", ResourceType = typeof(MiroLin.BL.SR))]
        Day = 0,
        [Display(Name = "Week", ResourceType = typeof(MiroLin.BL.SR))]
        Week = 1,
        [Display(Name = "TenDays", ResourceType = typeof(MiroLin.BL.SR))]
        TenDays = 2,
        [Display(Name = "TwoWeeks", ResourceType = typeof(MiroLin.BL.SR))]
        TwoWeeks = 3,
        [Display(Name = "Month", ResourceType = typeof(MiroLin.BL.SR))]
        Month = 4,
        [Display(Name = "Quarter", ResourceType = typeof(MiroLin.BL.SR))]
        Quarter = 5,
        [Display(Name = "SixMonths", ResourceType = typeof(MiroLin.BL.SR))]
        SixMonths = 6,
        [Display(Name = "Year", ResourceType = typeof(MiroLin.BL.SR))]
        Year = 7
    }


    public enum CashDateType : byte
    {
        [Display(Name = "DateTypeValue", ResourceType = typeof(SR))]
        Value = 0,

        [Display(Name = "DateTypeTransaction", ResourceType = typeof(SR))]
        Transaction = 1,
    }

    public enum CashViewType : byte
    {
        [Display(Name = "ViewTypeClassic", ResourceType = typeof(SR))]
        Classic = 0,
        [Display(Name = "ViewTypeBalance", ResourceType = typeof(SR))]
        Balance = 1,
        [Display(Name = "ViewTypeDayPosition", ResourceType = typeof(SR))]
        DayPosition = 2
    }

    public interface ICashDataLoader
    {
        void PrepareData(DateTime fromDate, DateTime toDate);
        IReadOnlyList<decimal> GetInitialBalance(string key, bool loadFull);
        CashGridDataItem GetInitialData(string key, TrxDirection direction, IReadOnlyList<string> codes, bool onlyHeader);
        IReadOnlyList<CashGridDataItem> GetDataByKey(string key, int level, IReadOnlyList<string> codes, bool onlyHeader);
        /// <summary>
        /// Unlike the other key lookups, this one is also narrowed to a single grid period.
        /// </summary>
        IReadOnlyList<long> GetIdsByKey(ICashGridPeriod date, string key, int level, IReadOnlyList<string> codes);
        IReadOnlyList<decimal> GetAmountsByKey(string key, int level, IReadOnlyList<string> codes);
        /// <summary>
        /// Returns the code entity for a key and level, and gives back the flow status through the
        /// out parameter.
        /// </summary>
        IEntityWithCode GetCodeByKey(string key, int level, IReadOnlyList<string> codes, out CashFlowStatus status);
    }

    /// <summary>
    /// Describes one span of the grid by its start date, end date and step, and GetName returns a
    /// name string for it.
    /// </summary>
    public interface ICashGridPeriod
    {
        DateTime StartDate { get; set; }
        CashDateStep Step { get; set; }
        DateTime EndDate { get; set; }
        string GetName();
    }
}
