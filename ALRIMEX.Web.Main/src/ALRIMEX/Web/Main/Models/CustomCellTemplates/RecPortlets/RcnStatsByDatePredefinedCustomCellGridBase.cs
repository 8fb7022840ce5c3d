/*
 * Adds the by-date statistics columns to a reconciliation portlet grid. It supplies the link map
 * for the linked count columns. It extends the base bank and opposite-side columns with a combined
 * automatic-and-manual reconciled count, a multi-info split of that count and a single chart of
 * reconciled against remaining. Subclasses supply LocalizationForCells with titles for every
 * column name.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.RecPortlets;
using ALRIMEX.Web.Main.Models.RecPortlets.RecStatsByDate;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets
{
    public abstract class
        RcnStatsByDatePredefinedCustomCellGridBase<
            TFilterDto, TFilter, TAccount, TRcnFilterType, TRcnStatsModel,
            TRcnStatsDto, TFRContainer> :
            RcnStatsPredefinedCustomCellGridBase<TFilterDto, TRcnFilterType, TRcnStatsModel, TRcnStatsDto>
        where TFilterDto : RcnStatsByDateFilterDtoBase<TRcnFilterType>
        where TFilter : RcnStatsByDateFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TRcnFilterType : struct, Enum
        where TRcnStatsModel : RcnStatsByDateModelBase<TFilterDto, TRcnFilterType>
        where TRcnStatsDto : RcnStatsByDateDtoBase<TFilter, TAccount, TRcnFilterType, TFRContainer>
        where TFRContainer : FunctionalRightsContainer
    {
        /// <summary>
        /// Holds only the five linked counts per side that AddColumnForGrid uses here and in the
        /// base class. Columns added with AddPlainColumn, AddMultiInfoColumn or
        /// AddSingleChartColumn need no entry. A missing key throws when the columns are filled.
        /// </summary>
        protected override Dictionary<string, Expression<Func<TRcnStatsModel, object>>> LinkForCells { get; } = new()
        {
            {
                "Bnk_ImportedCount",
                x => x.Bnk_ImportedCountLink
            },
            {
                "Bnk_AutoReconciledCount",
                x => x.Bnk_AutoReconciledCountLink
            },
            {
                "Bnk_ManualReconciledCount",
                x => x.Bnk_ManualReconciledCountLink
            },
            {
                "Bnk_EntriesCount",
                x => x.Bnk_EntriesCountLink
            },
            {
                "Bnk_ArAndMrReconciled",
                x => x.Bnk_ArAndMrReconciledLink
            },
            {
                "Opp_ImportedCount",
                x => x.Opp_ImportedCountLink
            },
            {
                "Opp_AutoReconciledCount",
                x => x.Opp_AutoReconciledCountLink
            },
            {
                "Opp_ManualReconciledCount",
                x => x.Opp_ManualReconciledCountLink
            },
            {
                "Opp_EntriesCount",
                x => x.Opp_EntriesCountLink
            },
            {
                "Opp_ArAndMrReconciled",
                x => x.Opp_ArAndMrReconciledLink
            }
        };

        /// <summary>
        /// Forwards its arguments unchanged to the shared statistics grid base.
        /// </summary>
        protected RcnStatsByDatePredefinedCustomCellGridBase(string entityPathSuffix,
            BaseCustomCellIndexModel<TRcnStatsModel, TRcnStatsDto> gridBuilder, string portletName) : base(
            entityPathSuffix, gridBuilder, portletName)
        {
        }

        protected override void FillCollumnsForBank()
        {
            base.FillCollumnsForBank();
            // The period name is a plain column placed after the base's bank columns, and it
            // appears only on the bank side; the opposite side adds no such column.
            AddPlainColumn(x => x.FriendlyPeriodName);
            AddColumnForGrid(x => x.Bnk_ArAndMrReconciled);
            AddMultiInfoColumn("Bnk_ArAndMrReconciledMultiInfo",
                t => t.Bnk_AutoReconciledCount, t => t.Bnk_ManualReconciledCount);
            // The single chart takes long selectors, with the remaining count as the total and the
            // combined reconciled count as the charted value.
            AddSingleChartColumn(
                "Bnk_RecToRemaining", t => t.Bnk_Remaining, t => t.Bnk_ArAndMrReconciled);
        }

        protected override void FillCollumnsForOpposite()
        {
            base.FillCollumnsForOpposite();
            // Follows the same sequence as the bank side, without the period column.
            AddColumnForGrid(x => x.Opp_ArAndMrReconciled);
            AddMultiInfoColumn("Opp_ArAndMrReconciledMultiInfo",
                t => t.Opp_AutoReconciledCount, t => t.Opp_ManualReconciledCount);
            AddSingleChartColumn(
                "Opp_RecToRemaining", t => t.Opp_Remaining, t => t.Opp_ArAndMrReconciled);
        }
    }
}
