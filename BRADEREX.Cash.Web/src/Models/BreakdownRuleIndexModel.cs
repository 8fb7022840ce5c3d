using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup;
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.Interfaces;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Представляет модель данных, определяющую настройки визуализации
    /// представления **самой сущности**  Breakdown Rule на странице *Index*
    /// Она определяет схему разбиения на разделы, фильтры сущности и другие
    /// параметры обработки данных.
    /// </summary>
    public class BreakdownRuleIndexModel
        : BaseReadOnlyModel<BreakdownRuleVM, int>
    {
        #region Создание модели и заполнение схемы параметров
        /// <summary>
        /// Инициализирует модель представления страницы **самой сущности**
        /// Breakdown Rule *Index* с помощью заданных параметров
        /// </summary>
        /// <param name="entityPathSuffix">Суффикс пути к данной сущности для любых возможных
        /// использований в представлении (готов к использованию в функции HTML.BuildUrlFromExpression)</param>
        /// <param name="contextDependentFilters">Список контекстно-зависимых фильтров,
        /// которые следует применить к любому получаемому списку сущностей в
        /// сочетании со настройках, получаемыми в результате вызова метода
        /// <see cref="BaseModel{TView,TKeyView}.FillPredefinedSettingsView"/></param>
        public BreakdownRuleIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Заполняет модель представления настроек визуализации страницы
        /// **самой сущности** Breakdown Rule *Index* с учетом **стандартных**
        /// параметров. **Эти стандартные параметры соответствуют ЕДИНСТВЕННОЙ
        /// для такого рода сущностей ресурсной модели!** <br/>
        /// В случае отсутствия особых предпочтений в разработке пользовательского интерфейса
        /// сводки по данной сущности в этом методе можно удалить вызовы
        /// <see cref="FillPredefinedQuickFilter(MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters)"/>,
        /// <see cref="FillPredefinedFilterHorizontal(MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters)"/> и
        /// <see cref="FillPredefinedFilterVertical(MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters)"/> 
        /// описанных выше ресурсных сущностей.
        /// </summary>
        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Fails fast on a missing settings object, before any column or sorting is registered.
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            // Code and Description are the only list columns. The rows are then sorted by Code, as
            // set just below.
            parametersView.AddColumn<BreakdownRule, int>(entity => entity.Code);
            parametersView.AddColumn<BreakdownRule, int>(entity => entity.Description);
            // order
            parametersView.AddSorting<BreakdownRule, int>(entity => entity.Code);
        }
        /// <summary>
        /// Заполняет настройки быстрого фильтра <paramref name="parametersFilter"/>.
        /// </summary>
        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            // The quick filter needs its settings object. A null argument is rejected before any
            // filter is added.
            if (parametersFilter == null)
            {
                throw new ArgumentNullException(nameof(parametersFilter));
            }

            // Code uses the filter's default operator, since no operator is passed.
            parametersFilter.AddFilter<BreakdownRule, int>(entity => entity.Code);
            // Description is matched with Contains, so any substring of the description finds the
            // rule.
            parametersFilter.AddFilter<BreakdownRule, int>(entity => entity.Description, FilterOperator.Contains);
        }      


        #endregion
    }
}
