/*
 * Keeps a list view's sort settings in step across three places: the view container, a dictionary
 * of sort parameters keyed by upper-cased property path, and the sorting list shown in the editor.
 * Edited items go through SetSortingItems, which relies on the base ProcessParameters to split
 * them into matched and new parameters. It then rebuilds the dictionary and the container's
 * sortings from that split. Kendo grid sort descriptors are first mapped to column property paths
 * and turned into the same item type before taking that path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

using Kendo.Mvc;

using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Web.Models;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
    /// <summary>
    /// Хелпер сортировок в конфигурации представлений списка
    /// </summary>
    public class SortingParametersHelper : LayoutParametersHelper<EntityViewColumnForSortParameter>
    {

        #region Параметры конфигурации

        /// <summary>
        /// параметры представления списка (то что в конфиге)
        /// </summary>
        public override BaseEntityTreeSettings TreeSettings { get; }

        /// <summary>
        /// Сохраненные параметры сортировок в редакторе сортировок
        /// </summary>
        private List<SortingListItem> _sortingItems;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="entityType">Тип списка</param>
        /// <param name="parametersContainer">Контейнер, в котором лежат параметры отображения.</param>
        public SortingParametersHelper(Type entityType, EntityViewParameters parametersContainer) : base(parametersContainer)
        {
            if (parametersContainer == null)
            {
                throw new ArgumentNullException(nameof(parametersContainer));
            }

            TreeSettings = new SortingEntityTreeSettings(entityType);

            // Keys are the path text upper-cased with the invariant culture, so later lookups
            // ignore case. A null Sortings leaves TaskParameters null, and two sortings whose
            // paths differ only in case make ToDictionary throw ArgumentException.
            TaskParameters = parametersContainer.Sortings?
                                                .ToDictionary(
                                                              x => x.GetPropertyPathInfo().ToString().ToUpper(CultureInfo.InvariantCulture));
        }

        #endregion


        #region Установка элементов

        /// <summary>
        /// Сохраняем редактированные сортировки
        /// </summary>
        /// <param name="items">То, что приехало.</param>
        public void SetSortingItems(List<SortingListItem> items)
        {
            if (items == null)
            {
                // A null list leaves the saved items, the dictionary and the container unchanged.
                return;
            }

            // The list reference itself is kept, and from then on GetListItems returns it as is
            // instead of rebuilding items from the parameters.
            _sortingItems = items;

            // The matched and the new parameters make the updated list; the removed ids are
            // discarded.
            ProcessParameters(items.Cast<BaseTreeListNode>().ToList(),
                              out IList<EntityViewColumnForSortParameter> matchedList,
                              out IList<EntityViewColumnForSortParameter> addedList,
                              out _);
            // Distinct drops a parameter object that appears in both the matched and the new list,
            // so it is not keyed twice in the dictionary below.
            var updatedList = matchedList.Concat(addedList).Distinct().ToList();

            TaskParameters = updatedList.ToDictionary(x => x.GetPropertyPathInfo().ToString().ToUpper(CultureInfo.InvariantCulture));
            // The container's sortings are replaced by a new set built from the same parameter
            // objects, so the saved view and TaskParameters hold the same instances.
            Container.Sortings = new HashSet<EntityViewColumnForSortParameter>(updatedList);
        }

        #endregion

        #region Получение элементов

        /// <summary>
        /// Получает название элементов сортировок
        /// </summary>
        /// <returns>Названия сортировок</returns>
        public List<SortingListItem> GetListItems()
        {
            // The ?? covers the whole chain, so once items have been saved they are returned
            // untouched. Otherwise each base item is paired with its parameter by upper-cased
            // Value and the result is sorted by the parameter's Order; for example, Orders 2, 0, 1
            // come back as 0, 1, 2.
            return _sortingItems ?? base.GetListItems()
                                         .Select(item =>
                                                 {
                                                     // Requires TaskParameters to hold a parameter for
                                                     // every base item; a missing key throws
                                                     // KeyNotFoundException.
                                                     EntityViewColumnForSortParameter sortParameter = TaskParameters[item.Value.ToUpper(CultureInfo.InvariantCulture)];

                                                     return new SortingListItem
                                                     {
                                                         Order = sortParameter.Order,
                                                         Asc = sortParameter.OrderDirection,
                                                         FullName = item.HieroglyphName.HieroglyphNameLong,
                                                         NonHieroglyphName = item.HieroglyphName.NonHieroglyphName,
                                                         Type = item.Type,
                                                         SqlTypeName = item.SqlTypeName,
                                                         SubEntityType = item.SubEntityType,
                                                         Id = item.Value,
                                                         RelationType = item.RelationType
                                                     };
                                                 })
                                         .OrderBy(x => x.Order)
                                         .ToList();
        }

        /// <summary>
        /// Возвращаем сортировку для сохранения её в конфиг представления с заданным порядком
        /// </summary>
        /// <param name="viewItem">Запись</param>
        /// <param name="order">Требуемый порядок сортировки</param>
        /// <returns>параметр способа отображения для записи</returns>
        protected override EntityViewColumnForSortParameter GetNewParameter(BaseTreeListNode viewItem, int order)
        {
            if (viewItem == null)
            {
                throw new ArgumentNullException(nameof(viewItem));
            }

            // The item must be a SortingListItem, since the direction is read from its Asc flag;
            // the new parameter is owned by the same container that SetSortingItems later fills.
            EntityViewColumnForSortParameter columnParameter = new EntityViewColumnForSortParameter
            {
                Order = order,
                Owner = Container,
                PropertyPath = viewItem.Id,
                OrderDirection = ((SortingListItem)viewItem).Asc
            };

            return columnParameter;
        }

        /// <summary>
        /// Апдейтит порядок отображения сортировки, если создаем новый парметр - тригерит его в обновленный список.
        /// </summary>
        /// <param name="viewItem">Запись (сортировка)</param>
        /// <param name="order">Требуемый порядок</param>
        /// <param name="taskParameter">Параметр сортировки, ассоциированный с записью</param>
        /// <param name="updatedList">Список параметров, передаваемых на рендер таблицы</param>
        protected override void UpdateParameter(BaseTreeListNode viewItem, int order, EntityViewColumnForSortParameter taskParameter, IList<EntityViewColumnForSortParameter> updatedList)
        {
            if (viewItem == null)
            {
                throw new ArgumentNullException(nameof(viewItem));
            }

            if (taskParameter == null)
            {
                throw new ArgumentNullException(nameof(taskParameter));
            }

            if (updatedList == null)
            {
                throw new ArgumentNullException(nameof(updatedList));
            }

            // The existing parameter object is changed in place rather than replaced, so the
            // instance kept in the old dictionary and container also sees the new order, direction
            // and path.
            taskParameter.Order = order;
            taskParameter.OrderDirection = ((SortingListItem)viewItem).Asc;
            taskParameter.PropertyPath = viewItem.Id;

            updatedList.Add(taskParameter);
        }

        #endregion

        #region Функции для Kendo

        /// <summary>
        /// Устанавливает элементы сортировок из приехавших сортировок от kendo грид мвс
        /// </summary>
        /// <param name="sortingDescriptors">Приехавшие с kendo грид сортировки</param>
        public void SetKendoSortingItems(IList<SortDescriptor> sortingDescriptors)
        {
            List<SortingListItem> sortings = GetKendoSortings(sortingDescriptors);

            // A null or empty result returns early, so a grid request without sort descriptors
            // keeps the current sortings rather than clearing them.
            if(!(sortings?.Count > 0))
            {
                return;
            }

            // TaskParameters is emptied before SetSortingItems, which then rebuilds it, together
            // with the container's sortings, from the Kendo items, and the Kendo list becomes the
            // saved items.
            TaskParameters = new Dictionary<string, EntityViewColumnForSortParameter>();

            SetSortingItems(sortings);
        }

        private static void AddSortDescriptior(List<SortingListItem> result, SortDescriptor desc, PropertyPathInfo ppi = null)
        {
            PropertyPathInfo sortPpi = ppi ?? new PropertyPathInfo(desc.Member);

            // A descriptor is skipped when an item with the same Id is already listed, so for a
            // repeated member the first descriptor's direction is kept; Asc is true only for
            // Ascending.
            if (result.All(x => x.Id != sortPpi))
            {
                result.Add(new SortingListItem
                {
                    Id = sortPpi,
                    Asc = desc.SortDirection == ListSortDirection.Ascending
                });
            }
        }

        /// <summary>
        /// Получает приехавшие с kendo грид мвс сортировки
        /// </summary>
        /// <param name="sortingDescriptors">Сортировки с kendo</param>
        /// <returns>Сортировки</returns>
        public List<SortingListItem> GetKendoSortings(IList<SortDescriptor> sortingDescriptors)
        {
            List<SortingListItem> result = new List<SortingListItem>();

            // A null descriptor list gives an empty result, which SetKendoSortingItems treats as
            // nothing to apply.
            if (sortingDescriptors == null)
            {
                return result;
            }
            
            foreach (SortDescriptor desc in sortingDescriptors)
            {
                // Columns are matched by a case-sensitive, invariant-culture name comparison; a
                // descriptor with no matching column keeps its Member unchanged and is still
                // added.
                EntityViewColumnParameter column = Container.Columns.FirstOrDefault(col => col.GetColumnName().Equals(desc.Member, StringComparison.InvariantCulture));

                if (column != null)
                {
                    // This rewrites the caller's descriptor: a calculated column sorts by the
                    // field name of its main calculated property, and any other column sorts by
                    // its stored property path.
                    desc.Member = column.GetPropertyPathInfo().IsCalculated
                        ? column.GetPropertyPathInfo().MainCalcProperty.PropertyPath_AsFieldName
                        : column.PropertyPath;
                }

                AddSortDescriptior(result, desc);
            }

            return result;
        }
        #endregion

    }
}
