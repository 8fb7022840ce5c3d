/*
 * Builds the read-only list for full-text search configurations keyed by Int32. The constructor
 * passes the entity path suffix and context-dependent filters straight to the base model, and the
 * two overrides supply the predefined list setup. Both overrides reject a null argument before
 * using it, and each registers only the IsActive property: once as a column and once as a quick
 * filter.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.FullText;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Web.Mvc;

namespace BRADEREX.Administration.Web.Models.SearchConfiguration
{
    /// <summary>
    /// Модель индекса для SearchConfiguration
    /// </summary>
    public class SearchConfigurationIndexModel : BaseReadOnlyModel<MiroLin.Tech.BL.FullText.SearchConfiguration, Int32>
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public SearchConfigurationIndexModel(
            String entityPathSuffix,
            IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Добавление предопределённых столбцов плоского списка
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // A null settings object fails fast with ArgumentNullException here rather than as a
            // NullReferenceException inside AddColumn.
            if (parametersView == null)
                throw new ArgumentNullException(nameof(parametersView));

            #region Предопределённые свойства
            parametersView.AddColumn<MiroLin.Tech.BL.FullText.SearchConfiguration, Int32>(entity => entity.IsActive);
            #endregion
        }

        /// <summary>
        /// Добавление предопределённых фильтров плоского списка
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter == null)
                throw new ArgumentNullException(nameof(parametersFilter));

            #region Предопределённые фильтры
            // The filter uses the same entity and key types as the column, so the single property
            // shown in the list is also the one it can be quickly filtered on.
            parametersFilter.AddFilter<MiroLin.Tech.BL.FullText.SearchConfiguration, Int32>(entity => entity.IsActive);
            #endregion
        }
    }
}
