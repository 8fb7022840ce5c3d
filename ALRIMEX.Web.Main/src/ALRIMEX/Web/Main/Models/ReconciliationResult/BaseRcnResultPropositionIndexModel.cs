/*
 * Builds the predefined view for reconciliation result propositions. A three-parameter base only
 * forwards the path suffix. The five-parameter subclass adds the detail view id and fills the
 * view. FillView shows the result type, the manual flag and a comment count. It then attaches two
 * detail grids, one for the first-side links and one for the second-side links, both using the
 * same detail view id. The detail grids are shown one after another and load together with the
 * parent.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.RecEngine;

namespace ALRIMEX.Web.Main.Models.ReconciliationResult
{
    /// <summary>
    /// Хелпер для идов предустановленных представлений для результатов сверки
    /// </summary>
    public abstract class BaseRcnResultPropositionIndexModelHlp
    {
        /// <summary>
        /// The string constant mirrors this number, so the two must be changed together.
        /// </summary>
        public const int DEFAULT_PROPOSITION_VIEW_ID = 42;

        public const string DEFAULT_PROPOSITION_VIEW_ID_STR = "42";
    }

    /// <summary>
    /// Модель представления предложений от сервера для результатов сверки
    /// </summary>
    public abstract class BaseRcnResultPropositionIndexModel<TEntity, TEnt1Link, TEnt2Link> :
        BasePredefinedView<TEntity, EntityViewParameters>
        where TEntity : EntityVersioned<long>, IRcnResultBase<TEnt1Link, TEnt2Link>
    {
        /// <summary>
        /// ctor
        /// </summary>
        protected BaseRcnResultPropositionIndexModel(string entityPathSuffix)
            : base(entityPathSuffix)
        {
        }
    }

    /// <summary>
    /// Модель представления предложений от сервера для результатов сверки
    /// </summary>
    public abstract class BaseRcnResultPropositionIndexModel<TEntity, TEnt1Link, TEnt2Link, TEnt1, TEnt2> :
        BaseRcnResultPropositionIndexModel<TEntity, TEnt1Link, TEnt2Link>
        where TEntity : EntityVersioned<long>, IRcnResultBase<TEnt1Link, TEnt2Link>
        where TEnt1Link : Ent2Result<TEnt1, long, TEntity>
        where TEnt2Link : Ent2Result<TEnt2, long, TEntity>
        where TEnt1 : EntityVersioned<long>
        where TEnt2 : EntityVersioned<long>
    {
        /// <summary>
        /// This is the view id used for both detail grids. It is set once in the constructor.
        /// </summary>
        private readonly int _detailsId;

        /// <summary>
        /// ctor
        /// </summary>
        protected BaseRcnResultPropositionIndexModel(string entityPathSuffix, int detailsId)
            : base(entityPathSuffix)
        {
            _detailsId = detailsId;
        }

        protected override void FillView(EntityViewParameters parametersView, ICalcFieldsConfig calcFieldsConfig)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.PagingDisabled = true;
            // Paging is turned off and replaced by continuous scrolling, so rows keep loading as
            // the user scrolls.
            parametersView.ForeverScroll = true;

            parametersView.AddColumn<TEntity, long>(entity => entity.ResTp);
            parametersView.AddColumn<TEntity, long>(entity => entity.IsManual);
            // Counting EntityComment ids gives the number of comments attached to each result row.
            parametersView.AddColumn((EntityComment c) => c.Id, null, AggregateFunction.Count);

            #region Detail lines

            // Interpolation fills in the entity caption and the amount label now. The doubled
            // braces leave a literal {ent1} placeholder in the header. The header markup carries
            // the hidden class.
            parametersView.AddDetail<TEntity, long>(entity => entity.Entities1, _detailsId).DetailHeader =
                    $"<b class=\"hidden pull-right amount-discrepancy-info ent1\" style=\"white-space: normal;\">" +
                    $"{LocalizationHelper.GetEntityCaption(typeof(TEnt1))} {SR.Amount}: {{ent1}} </b>";

            // This header adds the total discrepancy label with a literal {total} placeholder,
            // followed by the second entity caption with a literal {ent2} placeholder.
            parametersView.AddDetail<TEntity, long>(entity => entity.Entities2, _detailsId).DetailHeader =
                    $"<b class=\"hidden pull-right amount-discrepancy-info ent2\" style=\"white-space: normal;\">" +
                    $"<span class=\"amount-discrepancy-info-value\">{MiroLin.Tech.BL.SR.TotalDiscrepancy}: {{total}}</span> | " +
                    $"{LocalizationHelper.GetEntityCaption(typeof(TEnt2))} {SR.Amount}: {{ent2}}</b>";

            // Details are laid out one after another and load with the parent row instead of on
            // demand.
            parametersView.DetailConfiguration = new DetailConfiguration
            {
                Mode = DetailMode.OneAfterAnother,
                LoadImmediately = true,
            };

            #endregion
        }
    }
}
