/*
 * Prepares data for the report filter card. An instance keeps a filter id and entity ids to seed a
 * single-date filter model. The static method turns a saved filter id, an id list or both into
 * entity filter parameters.
 */
using System;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace ALRIMEX.Web.Main.Models.ReportModel
{
    public class ReportsFilterCardBuilderHelper
    {
        private readonly string _filterId;
        private readonly long[] _ids;

        public ReportsFilterCardBuilderHelper(string filterId, long[] ids)
        {
            _filterId = filterId;
            _ids = ids;
        }

        /// <summary>
        /// Отдает экземпляр модели для карточки формирования отчета по заявки
        /// </summary>
        /// <param name="a"> Не надо( </param>
        public object GetReportsFilterEntity(long a)
        {
            // The argument is ignored. Every call returns a new model dated today in UTC that
            // carries the stored filter id and ids.
            return new SingleDateReportsFilterModel
            {
                ReportDate = DateTimeHelper.UtcToday,
                FilterId = _filterId,
                Ids = _ids
            };
        }

        public static EntityFilterParameters GetEntityFilterParameters<TEntity, TId>(
        IBaseGridControllerHelper<TEntity, TId> gridControllerHelper, string filterId, TId[] ids)
        where TEntity : Entity<TId> where TId : IEquatable<TId>
        {
            // At least one source is required. When both are given, the loaded filter is narrowed
            // further by the ids.
            if (filterId == null && ids == null)
            {
                throw new ArgumentException("filterId and ids are both null", nameof(filterId));
            }

            EntityFilterParameters filterView = null;

            if (filterId != null)
            {
                if (gridControllerHelper == null)
                {
                    throw new ArgumentNullException(nameof(gridControllerHelper));
                }
            
                filterView = gridControllerHelper.LoadTaskSettingsFilter(filterId);
            }

            // This branch runs when there is no filterId or when the loader returned null, so the
            // id condition still has an object to go into.
            if (filterView == null)
            {
                filterView = new EntityFilterParameters();
            }

            if (ids != null)
            {
                // The ids become one In condition on Id; for example {3, 5, 8} yields "3,5,8".
                filterView.AddFilter<TEntity, TId>(t => t.Id, FilterOperator.In, string.Join(",", ids));
            }

            return filterView;
        }
    }
}
