/*
 * Converts between an entity view's grouping parameters and the grouping list items edited for
 * them. The constructor keys the container's groupings by their upper-cased property path.
 * GetListItems uses those keys to join the base class's list items back to their stored
 * parameters. SetGroupingItems runs incoming items through the base ProcessParameters, for which
 * this class supplies GetNewParameter and UpdateParameter. It then replaces both TaskParameters
 * and Container.Groupings with the result.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.DB;
using MiroLin.BL.Exceptions;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using MiroLin.Web.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Web.Configuration;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
    public class GroupingParametersHelper : LayoutParametersHelper<EntityViewColumnForXGroupParameter>
    {
        /// <summary>
        /// Set by SetGroupingItems; while it is non-null, GetListItems returns it instead of
        /// rebuilding the list from TaskParameters.
        /// </summary>
        private List<GroupingListItem> _groupingItems;
        public override BaseEntityTreeSettings TreeSettings { get; }
        
        /// <summary>
        /// The mapper is fetched from the IoC container only the first time a grouping with a
        /// ColumnExpression is listed.
        /// </summary>
        private readonly Lazy<IMapper> _globalMapper = new Lazy<IMapper>(() =>
            IocContainer.Get<IMapperHelper>().GlobalMapper);

        public GroupingParametersHelper(Type entityType, EntityViewParameters parametersContainer) : base(parametersContainer)
        {
            if (parametersContainer == null)
                throw new ArgumentNullException(nameof(parametersContainer));

            TreeSettings = new GroupingEntityTreeSettings(entityType);
            // Upper-casing with the invariant culture makes the keys case-insensitive, so paths
            // must be unique ignoring case; a repeat makes ToDictionary throw ArgumentException.
            TaskParameters = parametersContainer.Groupings?.ToDictionary(x => x.GetPropertyPathInfo().ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture));
        }

        public void SetGroupingItems(List<GroupingListItem>? items)
        {
            if (items == null)
                return;

            _groupingItems = items;

            // The matched and the added parameters from the base processing make the new grouping set.
            ProcessParameters(items.Cast<BaseTreeListNode>().ToList(), out var matched, out var added, out _);
            // Distinct drops repeated entries before they are keyed, since a repeated key would
            // make ToDictionary throw.
            var kept = matched.Concat(added).Distinct().ToList();

            TaskParameters = kept.ToDictionary(x => x.GetPropertyPathInfo().ToString().ToUpper(System.Globalization.CultureInfo.InvariantCulture));

            Container.Groupings = new HashSet<EntityViewColumnForXGroupParameter>(kept);
        }

        public List<GroupingListItem> GetListItems()
        {
            var listItems = _groupingItems;
            if (listItems == null)
            {
                // With no task parameters an empty list is returned without consulting the base
                // list items.
                if (TaskParameters.Count != 0)
                {
                    listItems = base.GetListItems()
                        .Select(item =>
                        {
                            // Every base list item's Value must be a stored grouping path, or the
                            // indexer throws KeyNotFoundException. The built items are then sorted
                            // by the stored Order, not by the base list order.
                            var gr = TaskParameters[item.Value.ToUpper(System.Globalization.CultureInfo.InvariantCulture)];
                            return new GroupingListItem
                            {
                                Order = gr.Order,
                                FullName = item.HieroglyphName.HieroglyphNameLong,
                                NonHieroglyphName = item.HieroglyphName.NonHieroglyphName,
                                RelationType = item.RelationType,
                                SqlTypeName = item.SqlTypeName,
                                Type = item.Type,
                                SubEntityType = item.SubEntityType,
                                Id = item.Value,
                                IsCollapsed = gr.IsCollapsed,
                                Caption = gr.Caption,
                                ColumnFunctionData = gr.ColumnExpression == null ? null : _globalMapper.Value.Map<ColumnFunctionDTO>(gr.ColumnExpression),
                            };
                        })
                        .OrderBy(gr => gr.Order)
                        .ToList();
                }
                else
                {
                    listItems = new List<GroupingListItem>();
                }
            }
            return listItems;
        }

        /// <summary>
        /// The node must be a GroupingListItem or the casts throw InvalidCastException. The order
        /// comes from the caller, and the node's Id becomes the property path.
        /// </summary>
        protected override EntityViewColumnForXGroupParameter GetNewParameter(BaseTreeListNode? viewItem, int order)
        {
            if (viewItem == null)
                throw new ArgumentNullException(nameof(viewItem));

            var viewColumnForXGroupParameter = new EntityViewColumnForXGroupParameter
            {
                Order = order,
                IsCollapsed = ((GroupingListItem)viewItem).IsCollapsed,
                Owner = Container,
                PropertyPath = viewItem.Id,
                Caption = ((GroupingListItem)viewItem).Caption
            };
            viewColumnForXGroupParameter.ProcessColumnWithFunction(((GroupingListItem)viewItem).ColumnFunctionData);
            return viewColumnForXGroupParameter;
        }

        protected override void UpdateParameter(BaseTreeListNode? viewItem, int order, EntityViewColumnForXGroupParameter? taskParameter,
            IList<EntityViewColumnForXGroupParameter> updatedList)
        {
            if (viewItem == null)
                throw new ArgumentNullException(nameof(viewItem));
            if (taskParameter == null)
                throw new ArgumentNullException(nameof(taskParameter));
            if (updatedList == null)
                throw new ArgumentNullException(nameof(updatedList));

            // Every editable field is overwritten, so reordering, collapsing, renaming or changing
            // the function of a grouping keeps the same parameter object and its identity.
            taskParameter.Order = order;
            taskParameter.IsCollapsed = ((GroupingListItem)viewItem).IsCollapsed;
            taskParameter.PropertyPath = viewItem.Id;
            taskParameter.Caption = ((GroupingListItem)viewItem).Caption;
            taskParameter.ProcessColumnWithFunction(((GroupingListItem)viewItem).ColumnFunctionData);
            updatedList.Add(taskParameter);
        }
    }
}
