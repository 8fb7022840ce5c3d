/*
 * Extends the base cell table model so that each added column is stored as the cell type TCell
 * rather than the base cell class, and adds a serie column builder. Column builders read the
 * lazily built dependency map of the base class and return a column configuration. AddColumn then
 * merges that configuration's dependencies with any extra ones before storing the cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.CustomCellTemplates.CellTypes;

namespace ALRIMEX.Web.Main.Models.CustomCellTemplates
{
    public abstract class BaseCustomChartCellIndexModel<TModel, TDto, TCell> : BaseCustomCellIndexModel<TModel, TDto>
            where TModel : class
            where TCell : CustomCell<TModel, TDto>, new()
    {
        /// <summary>
        /// Merges dependencies the same way as the base AddColumn, but stores a new TCell, which
        /// the new() constraint allows. With both lists present, Union drops repeats, so [a, b] and
        /// [b, c] give [a, b, c]; with one list, that one is used; with neither, the dependencies
        /// are empty.
        /// </summary>
        public override void AddColumn(string code,
                                       Func<string> header,
                                       SimpleGridColumn<TModel, TDto> confColumn,
                                       IEnumerable<Expression<Func<TDto, object>>> additionalDeps = null)
        {
            if (confColumn == null)
            {
                throw new ArgumentNullException(nameof(confColumn));
            }

            IEnumerable<Expression<Func<TDto, object>>> deps = Enumerable.Empty<Expression<Func<TDto, object>>>();

            if (confColumn.Dependencies != null && additionalDeps != null)
            {
                deps = confColumn.Dependencies.Union(additionalDeps);
            }
            else
            {
                if (confColumn.Dependencies != null)
                {
                    deps = confColumn.Dependencies;
                }

                if (additionalDeps != null)
                {
                    deps = additionalDeps;
                }
            }

            _columns.Add(new TCell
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
            // Each indexer call throws KeyNotFoundException if the field, category or unit member
            // was not a key of the map from InitDependencyMap. The lookups run here, while the
            // Union itself is deferred until the dependencies are enumerated.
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
