/*
 * Adds the result-statistics columns to a reconciliation portlet grid, on top of the bank and
 * opposite-side columns its base class builds. LinkForCells maps each linked count column to the
 * model property that holds its drill-down link. The FillCollumns overrides first call the base
 * and then append count columns, paired multi-info columns and a multi-chart column for each side.
 * Subclasses still supply LocalizationForCells, which must hold a title for every column name used
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.RecPortlets;
using ALRIMEX.Web.Main.Models.RecPortlets.RecResultStats;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets
{
    public abstract class
        RcnResultStatsPredefinedCustomCellGridBase<TFilter, TAccount, TFilterDto, TRcnFilterType, TRcnStatsModel,
            TRcnStatsDto, TFRContainer> : RcnStatsPredefinedCustomCellGridBase<TFilterDto, TRcnFilterType, TRcnStatsModel
            , TRcnStatsDto>
        where TFilter : RcnStatsFilterBase<TAccount, TRcnFilterType, TFRContainer>
        where TAccount : Entity<long>, IEntityExtender
        where TFilterDto : RcnResultStatsFilterDtoBase<TRcnFilterType>
        where TRcnFilterType : struct, Enum
        where TRcnStatsModel : RcnResultStatsModelBase<TFilterDto, TRcnFilterType>
        where TRcnStatsDto : RcnResultStatsDtoBase<TFilter, TAccount, TRcnFilterType, TFRContainer>
        where TFRContainer : FunctionalRightsContainer
    {
        /// <summary>
        /// Keys are the names AddColumnForGrid derives from its selector. Every column added
        /// through AddColumnForGrid, here or in the base class, needs an entry, or the lookup
        /// throws KeyNotFoundException while the columns are filled. The base's imported, entries,
        /// automatic and manual reconciled counts are covered here, along with the start, proposal
        /// and non-reconciled counts added below.
        /// </summary>
        protected override Dictionary<string, Expression<Func<TRcnStatsModel, object>>> LinkForCells { get; } = new()
        {
            {
                "Bnk_EntriesOnStartCount",
                x => x.Bnk_LinkToEntriesOnStart
            },
            {
                "Bnk_RecOnStartCount",
                x => x.Bnk_LinkToRecOnStart
            },
            {
                "Bnk_NotRecOnStartCount",
                x => x.Bnk_LinkToNotRecOnStart
            },
            {
                "Bnk_ImportedCount",
                x => x.Bnk_LinkToImported
            },
            {
                "Bnk_EntriesCount",
                x => x.Bnk_LinkToEntries
            },
            {
                "Bnk_NonReconciledCount",
                x => x.Bnk_LinkToNotRec
            },
            {
                "Bnk_AutoReconciledCount",
                x => x.Bnk_LinkToARRec
            },
            {
                "Bnk_ManualReconciledCount",
                x => x.Bnk_LinkToMRRec
            },
            {
                "Bnk_ProposalsCount",
                x => x.Bnk_LinkToProposals
            },
            {
                "Opp_EntriesOnStartCount",
                x => x.Opp_LinkToEntriesOnStart
            },
            {
                "Opp_RecOnStartCount",
                x => x.Opp_LinkToRecOnStart
            },
            {
                "Opp_NotRecOnStartCount",
                x => x.Opp_LinkToNotRecOnStart
            },
            {
                "Opp_ImportedCount",
                x => x.Opp_LinkToImported
            },
            {
                "Opp_EntriesCount",
                x => x.Opp_LinkToEntries
            },
            {
                "Opp_NonReconciledCount",
                x => x.Opp_LinkToNotRec
            },
            {
                "Opp_AutoReconciledCount",
                x => x.Opp_LinkToARRec
            },
            {
                "Opp_ManualReconciledCount",
                x => x.Opp_LinkToMRRec
            },
            {
                "Opp_ProposalsCount",
                x => x.Opp_LinkToProposals
            }
        };

        /// <summary>
        /// Passes all arguments straight to the shared statistics grid base.
        /// </summary>
        protected RcnResultStatsPredefinedCustomCellGridBase(string entityPathSuffix,
            BaseCustomCellIndexModel<TRcnStatsModel, TRcnStatsDto> gridBuilder, string portletName) : base(
            entityPathSuffix, gridBuilder, portletName)
        {
        }

        protected override void FillCollumnsForBank()
        {
            // Calling the base first means its bank columns are added before the ones below.
            base.FillCollumnsForBank();
            // The start-of-period, proposal and non-reconciled counts are linked columns, so each
            // one relies on the matching LinkForCells key.
            AddColumnForGrid(x => x.Bnk_EntriesOnStartCount);
            AddColumnForGrid(x => x.Bnk_RecOnStartCount);
            AddColumnForGrid(x => x.Bnk_ProposalsCount);
            AddColumnForGrid(x => x.Bnk_NonReconciledCount);
            // Multi-info columns take an explicit name rather than one derived from a selector, so
            // that name is the LocalizationForCells key and needs no LinkForCells entry.
            AddMultiInfoColumn("Bnk_ReconciledARMRMultipleInfo",
                x => x.Bnk_AutoReconciledCount, x => x.Bnk_ManualReconciledCount);
            // Pairs the automatically reconciled count with the remaining count under one column;
            // the entries that follow use the same pattern for manual counts and for entry totals.
            AddMultiInfoColumn("Bnk_ImportedCount2ARCount",
                t => t.Bnk_AutoReconciledCount, t => t.Bnk_Remaining);
            AddMultiInfoColumn("Bnk_ImportedCount2MRCount",
                t => t.Bnk_ManualReconciledCount, t => t.Bnk_Remaining);
            AddMultiInfoColumn("Bnk_Entries2MRCount",
                t => t.Bnk_ManualReconciledCount, t => t.Bnk_EntriesCount);
            AddMultiInfoColumn("Bnk_Entries2ARCount",
                t => t.Bnk_AutoReconciledCount, t => t.Bnk_EntriesCount);
            // Built with AddColumn directly because none of the helpers builds multi-chart
            // columns; each chart entry pairs the remaining count with either the automatic or the
            // manual reconciled count.
            AddColumn("Bnk_ImportedCount2ARMRMultiChart",
                () => LocalizationForCells["Bnk_ImportedCount2ARMRMultiChart"],
                GridBuilder.MultiChartColumn(
                    new List<ExpressionChartData<TRcnStatsModel>>
                    {
                        new (t => t.Bnk_Remaining, t => t.Bnk_AutoReconciledCount),
                        new (t => t.Bnk_Remaining, t => t.Bnk_ManualReconciledCount)
                    }));
        }

        protected override void FillCollumnsForOpposite()
        {
            // Mirrors the bank side with Opp_ members, again appending after the base's
            // opposite-side columns.
            base.FillCollumnsForOpposite();
            AddColumnForGrid(x => x.Opp_EntriesOnStartCount);
            AddColumnForGrid(x => x.Opp_RecOnStartCount);
            AddColumnForGrid(x => x.Opp_ProposalsCount);
            AddColumnForGrid(x => x.Opp_NonReconciledCount);
            AddMultiInfoColumn("Opp_ReconciledARMRMultipleInfo",
                t => t.Opp_AutoReconciledCount, t => t.Opp_ManualReconciledCount);
            AddMultiInfoColumn("Opp_ImportedCount2ARCount",
                t => t.Opp_AutoReconciledCount, t => t.Opp_Remaining);
            AddMultiInfoColumn("Opp_ImportedCount2MRCount",
                t => t.Opp_ManualReconciledCount, t => t.Opp_Remaining);
            AddMultiInfoColumn("Opp_Entries2MRCount",
                t => t.Opp_ManualReconciledCount, t => t.Opp_EntriesCount);
            AddMultiInfoColumn("Opp_Entries2ARCount",
                t => t.Opp_AutoReconciledCount, t => t.Opp_EntriesCount);
            // The column name and its localization key are both Opp_ImportedCount2ARMR, so
            // LocalizationForCells must use that exact key for this chart.
            AddColumn("Opp_ImportedCount2ARMR", () => LocalizationForCells["Opp_ImportedCount2ARMR"],
                GridBuilder.MultiChartColumn(
                    new List<ExpressionChartData<TRcnStatsModel>>
                    {
                        new (t => t.Opp_Remaining, t => t.Opp_AutoReconciledCount),
                        new (t => t.Opp_Remaining, t => t.Opp_ManualReconciledCount)
                    }));
        }
    }
}
