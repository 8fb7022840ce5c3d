using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;

namespace MiroLin.Tech.BL.Reporting
{
    /// <summary>
    /// Репозиторий для отчетов
    /// </summary>
    /// <typeparam name="TFilter">тип фильтра</typeparam>
    public interface IReportFilterRepository<TFilter>: IRepositoryExtended<TFilter, long>
        where TFilter: BaseEntityFilterParameters, new()
    {
        /// <summary>
        /// Получение сохраненного фильтра
        /// </summary>
        /// <param name="filterId">id фильтра</param>
        /// <returns>TFilter - найденный фильтр</returns>
        TFilter GetFilter(long? filterId);

        /// <summary>
        /// Сохранение фильтра
        /// </summary>
        /// <param name="filter">TFilter - сохраняемый фильтр</param>
        /// <param name="entityType">Для связки с другим фильтром</param>
        /// <param name="suffix">Для связки с другим фильтром</param>
        /// <returns>TFilter - сохраненный фильтр</returns>
        TFilter SaveFilter(TFilter filter, Type entityType, string suffix);
    }
}
