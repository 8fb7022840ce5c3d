using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    /// <summary>
    /// Табличная модель с диаграммами
    /// </summary>
    /// <typeparam name="TModel">Тип модели записи</typeparam>
    /// <typeparam name="TDto">Тип дто из которой фронт строит модель</typeparam>
    public abstract class BaseCustomTreeListCellWithChartIndexModel<TCustomListCell, TModel, TDto>
            : BaseCustomTreeListCellIndexModel<TCustomListCell, TModel, TDto> where TCustomListCell : BaseCustomTreeListCell<TModel, TDto>, new()
            where TModel : class
    {
        /// <summary>
        /// Построение колонки кастом-колонок для шаблона serie
        /// </summary>
        /// <param name="field">Значение исследуемого критерия</param>
        /// <param name="cat">Название категории</param>
        /// <param name="unit">Серый хвост у элементов</param>
        /// <returns>Конфигурация колонки для конфигурации грида</returns>
        public SimpleGridColumn<TModel, TDto> SerieColumn(Expression<Func<TModel, object>> field,
                                                          Expression<Func<TModel, object>> cat,
                                                          Expression<Func<TModel, object>> unit)
        {
            // Same as the chart model's serie column: every member must appear in DependencyMap,
            // and repeated expressions are dropped by Union.
            IEnumerable<Expression<Func<TDto, object>>> deps = DependencyMap[StaticReflection.GetMemberName(field)]
                                                         .Union(DependencyMap[StaticReflection.GetMemberName(cat)])
                                                         .Union(DependencyMap[StaticReflection.GetMemberName(unit)]);

            return new SimpleGridColumn<TModel, TDto>
            {
                Builder = SerieBuilder,
                CellData = new SerieCellData<TModel>(field, cat, unit),
                Dependencies = deps
            };
        }       
    }
}
