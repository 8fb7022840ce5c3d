/*
 * Tree-list table model whose AddColumn stores each column as the cell type TCustomListCell, and
 * which adds a flat field column built with the base class's field template. Field looks the
 * member up in the base dependency map and returns a configuration. AddColumn then combines that
 * configuration's dependencies with any extra ones and stores the cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    /// <summary>
    /// Табличная модель дерева-списка с кастомными ячейками
    /// </summary>
    /// <typeparam name="TCustomListCell">Тип кастомной ячейки</typeparam>
    /// <typeparam name="TModel">Тип модели записи</typeparam>
    /// <typeparam name="TDto">Тип дто из которой фронт строит модель</typeparam>
    public abstract class BaseCustomTreeListCellIndexModel<TCustomListCell, TModel, TDto>
            : BaseCustomCellIndexModel<TModel, TDto> where TCustomListCell : BaseCustomTreeListCell<TModel, TDto>, new()
            where TModel : class
    {
        /// <summary>
        /// The cell is created through the new() constraint on TCustomListCell, so the derived cell
        /// type is chosen by the subclass while the shared fields are filled the same way as in the
        /// base class.
        /// </summary>
        public override void AddColumn(
                                       string code,
                                       Func<string> header,
                                       SimpleGridColumn<TModel, TDto> confColumn,
                                       IEnumerable<Expression<Func<TDto, object>>> additionalDeps = null)
        {
            if (confColumn == null)
            {
                throw new ArgumentNullException(nameof(confColumn));
            }

            IEnumerable<Expression<Func<TDto, object>>> deps = Enumerable.Empty<Expression<Func<TDto, object>>>();

            //Сбор колонки зависимостей, сначала определяет или обе или одна
            if (confColumn.Dependencies != null && additionalDeps != null)
            {
                deps = confColumn.Dependencies.Union(additionalDeps);
            }
            else
            {
                // Inside this branch at most one list is non-null, so the second check never
                // overwrites the first; if both are null, the empty sequence set above stays.
                if (confColumn.Dependencies != null)
                {
                    deps = confColumn.Dependencies;
                }

                if (additionalDeps != null)
                {
                    deps = additionalDeps;
                }
            }

            _columns.Add(new TCustomListCell
            {
                Code = code,
                LocalizedName = header,
                Type = confColumn.Builder.GetLocalizedType(),
                Dependencies = deps,
                Data = confColumn.CellData,
                Builder = confColumn.Builder
            });
        }
        /// <summary>
        /// Построение колонки поля (Плоского)
        /// </summary>
        /// <param name="field">Поле из модели, значение которого будет выведено в ячейке</param>
        /// <returns>Конфигурация колонки для конфигурации грида</returns>
        public SimpleGridColumn<TModel, TDto> Field(Expression<Func<TModel, object>> field)
        {
            string name = StaticReflection.GetMemberName(field);
            // The column receives the map's own array rather than a copy, and an unmapped member
            // makes the indexer throw KeyNotFoundException.
            Expression<Func<TDto, object>>[] deps = DependencyMap[name];

            return new SimpleGridColumn<TModel, TDto>
            {
                Builder = FieldBuilder,
                CellData = new TreeListCellData<TModel>(field),
                Dependencies = deps
            };
        }
        
    }
}
