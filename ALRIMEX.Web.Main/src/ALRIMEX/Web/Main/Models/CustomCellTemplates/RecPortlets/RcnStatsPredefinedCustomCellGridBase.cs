/*
 * Provides the shared column-building helpers for reconciliation statistics grids. FillColumns
 * adds the bank-side columns and then the opposite-side ones through two virtual methods that
 * subclasses extend. Each helper registers a column through AddColumn under a name whose title is
 * read lazily from LocalizationForCells. Linked columns also need the abstract LinkForCells map,
 * which resolves the property holding a cell's double-click link.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.Tools;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main.Models.RecPortlets;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates.RecPortlets
{
    public abstract class RcnStatsPredefinedCustomCellGridBase<TFilterDto, TRcnFilterType, TRcnStatsModel, TRcnStatsDto>
        : BasePredefinedCustomCellGridConfig<TRcnStatsModel, TRcnStatsDto>
        where TFilterDto : RcnStatsFilterDtoBase<TRcnFilterType>
        where TRcnFilterType : struct, Enum
        where TRcnStatsModel : RcnStatsModelBase<TFilterDto, TRcnFilterType>
        where TRcnStatsDto : RcnStatsDtoBase
    {
        /// <summary>
        /// Maps column names to titles; every name the helpers below pass to AddColumn must be a
        /// key.
        /// </summary>
        protected abstract Dictionary<string, string> LocalizationForCells { get; }

        protected abstract Dictionary<string, Expression<Func<TRcnStatsModel, object>>> LinkForCells { get; }

        protected RcnStatsPredefinedCustomCellGridBase(string entityPathSuffix,
            BaseCustomCellIndexModel<TRcnStatsModel, TRcnStatsDto> gridBuilder, string portletName) : base(
            entityPathSuffix, gridBuilder, portletName)
        {
        }

        protected string GetNameFromExpression(Expression<Func<TRcnStatsModel, object>> expression) =>
            expression.GetMemberName();

        protected void AddColumnForGrid(Expression<Func<TRcnStatsModel, object>> memberExpr)
        {
            var name = GetNameFromExpression(memberExpr);
            // The title lookup sits inside a lambda, so a missing localization key surfaces only
            // when the title is read. LinkForCells[name] below runs immediately and throws if the
            // key is absent.
            AddColumn(name, () => LocalizationForCells[name],
                GridBuilder
                    .InfoColumn(memberExpr)
                    .SetDblClickLink("[[" + GetNameFromExpression(LinkForCells[name]) + ":notEncoded]]", true).Done());
        }

        protected void AddPlainColumn(Expression<Func<TRcnStatsModel, object>> memberExpr)
        {
            var name = GetNameFromExpression(memberExpr);
            AddColumn(name, () => LocalizationForCells[name],
                GridBuilder
                    .InfoColumn(memberExpr)
                    .Done());
        }

        /// <summary>
        /// Unlike the selector-based helpers, this one lets the caller choose the column name,
        /// which serves only as the localization key.
        /// </summary>
        protected void AddMultiInfoColumn(string name, Expression<Func<TRcnStatsModel, object>> firstCellFunc,
            Expression<Func<TRcnStatsModel, object>> secondCellFunc)
        {
            AddColumn(name, () => LocalizationForCells[name],
                GridBuilder.MultiInfoColumn(
                    firstCellFunc,
                    secondCellFunc
                )
            );
        }

        protected void AddSingleChartColumn(string name, Expression<Func<TRcnStatsModel, long>> totalFunc,
            Expression<Func<TRcnStatsModel, long>> fieldFunc)
        {
            AddColumn(name, () => LocalizationForCells[name],
                GridBuilder.SingleChartColumn(
                    totalFunc,
                    fieldFunc
                )
            );
        }

        protected virtual void FillCollumnsForBank()
        {
            // The not-reconciled-on-start and remaining counts are unlinked plain columns; the
            // four counts between them need LinkForCells entries in every subclass.
            AddPlainColumn(x => x.Bnk_NotRecOnStartCount);

            AddColumnForGrid(x => x.Bnk_ImportedCount);
            AddColumnForGrid(x => x.Bnk_EntriesCount);
            AddColumnForGrid(x => x.Bnk_AutoReconciledCount);
            AddColumnForGrid(x => x.Bnk_ManualReconciledCount);
            AddPlainColumn(x => x.Bnk_Remaining);
        }

        protected virtual void FillCollumnsForOpposite()
        {
            AddPlainColumn(x => x.Opp_NotRecOnStartCount);

            AddColumnForGrid(x => x.Opp_ImportedCount);
            AddColumnForGrid(x => x.Opp_EntriesCount);
            AddColumnForGrid(x => x.Opp_AutoReconciledCount);
            AddColumnForGrid(x => x.Opp_ManualReconciledCount);
            AddPlainColumn(x => x.Opp_Remaining);
        }
        
        protected override void FillColumns()
        {
            // Bank columns are always added before opposite-side columns.
            FillCollumnsForBank();
            FillCollumnsForOpposite();
        }
    }
}
