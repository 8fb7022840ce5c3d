/*
 * Builds and edits the column list of a grid view from an EntityViewParameters container. The
 * constructor keys the container's non-filter columns by upper-cased property path into
 * TaskParameters. GetListItems turns the matching tree items into ColumnListItem rows, unless
 * SetColumnItems has already stored edited rows. SetColumnItems passes edited rows to
 * ProcessParameters and rebuilds TaskParameters and Container.Columns from the matched and added
 * parameters. GetNewParameter and UpdateParameter copy a ColumnListItem's settings, aggregates
 * included, onto a new or an existing column parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Web.Models;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
	public class ListParametersHelper : LayoutParametersHelper<EntityViewColumnParameter>
	{
		#region Public Properties
		public override BaseEntityTreeSettings TreeSettings { get; }
		#endregion

		/// <summary>
		/// Lazy defers the IoC lookup until a column with a ColumnExpression is first mapped, and
		/// then does it only once for this helper.
		/// </summary>
		private readonly Lazy<IMapper> _globalMapper =
			new Lazy<IMapper>(() => IocContainer.Get<IMapperHelper>().GlobalMapper);

		#region Constructors
		public ListParametersHelper(Type entityType, EntityViewParameters parametersContainer)
			: base(parametersContainer)
		{
			if (parametersContainer == null)
			{
				throw new ArgumentNullException("parametersContainer");
			}

			this.TreeSettings = new ColumnEntityTreeSettings(entityType);

			// Filter-only columns are left out. If Columns is null, TaskParameters is null. Two
			// columns whose paths differ only in case, such as "Name" and "NAME", make
			// ToDictionary throw.
			this.TaskParameters = parametersContainer.Columns?.Where(c => c.IsForFilter == false)
				.ToDictionary(x => x.GetPropertyPathInfo().ToString().ToUpper(CultureInfo.InvariantCulture));
		}
		#endregion
		
		#region Protected Properties
		/// <summary>
		/// Once this is set, GetListItems returns it as is, instead of building rows from the tree.
		/// </summary>
		protected List<ColumnListItem> ColumnItems { get; private set; }
		#endregion

		#region Public Methods
		/// <summary>
		/// A null list leaves ColumnItems, TaskParameters and the container untouched.
		/// </summary>
		public void SetColumnItems(List<ColumnListItem> items)
		{
			if (items == null)
			{
				return;
			}

			// этот код можно было бы просто перенести в конструктор, но что если ViewParameters - полностью новый объект?
			// здесь я уже не уверен, что состояние объекта полностью корректное
			// поэтому код проверки вынесен в отдельный метод
			this.ColumnItems = items;

			IList<EntityViewColumnParameter> matchedList;
			IList<EntityViewColumnParameter> addedList;
			IList<long> toRemove;
			// ProcessParameters splits the edited items into matched, new and removed parameters;
			// the matched and the new ones replace both the lookup and the stored column set.
			this.ProcessParameters(items.Cast<BaseTreeListNode>().ToList(), out matchedList, out addedList, out toRemove);
			// Distinct keeps a parameter only once if it comes back in both the matched and the
			// added lists.
			var updatedList = matchedList.Concat(addedList).Distinct().ToList();

			// The key is built the same way as in the constructor, so later lookups by upper-cased
			// tree item value still match.
			this.TaskParameters = updatedList.ToDictionary(x => x.GetPropertyPathInfo().ToString().ToUpper(CultureInfo.InvariantCulture));

			// The container's column set is replaced as a whole, so a column found in neither
			// matchedList nor addedList is no longer held by the container.
			this.Container.Columns = new HashSet<EntityViewColumnParameter>(updatedList);
		}

		/// <summary>
		/// This method hides the base GetListItems rather than overriding it, so a call made
		/// through a LayoutParametersHelper reference runs the base version.
		/// </summary>
		public List<ColumnListItem> GetListItems()
		{
			// Grouping by Value keeps only the first tree item for a path listed under several
			// tree nodes. The TaskParameters indexer cannot miss, because
			// IsTreeItemForColumnToShow has already required the key.
			return this.ColumnItems
				?? this.TreeSettings.EntityTreeListItems.SelectMany(entityTreeListItem => entityTreeListItem.Value.Where(this.IsTreeItemForColumnToShow))
					.GroupBy(entityTreeListItem => entityTreeListItem.Value)
					.Select(g => g.First())
					.Select(item => new { item = item, taskParam = this.TaskParameters[item.Value.ToUpper(CultureInfo.InvariantCulture)] })
					.Select(a => new ColumnListItem()
					{
						Order = a.taskParam.Order,
						FullName = a.item.HieroglyphName.HieroglyphNameLong,
						NonHieroglyphName = a.item.HieroglyphName.NonHieroglyphName,
						Type = a.item.Type,
						SqlTypeName = a.item.SqlTypeName,
						SubEntityType = a.item.SubEntityType,
						PropertyName = a.item.HieroglyphName.UserFriendlyName,
						Caption = a.taskParam.Caption,
						RelationType = a.item.RelationType,
						Id = a.item.Value,
						Aggregate = a.taskParam.Aggregate,
						AggregateFilterId = a.taskParam.AggregateFilterId,
						Aggregates = a.taskParam.Aggregates.ToList(),
						Modifier = a.taskParam.Modifier,
						VerticalColumnNum = a.taskParam.VerticalColumnNum,
						IsMultiRowColumn = a.taskParam.IsMultiRowColumn,
						IsFrozen = a.taskParam.IsFrozenColumn,
						IsFromDetail = a.item.IsFromDetail,
						AdditionalData = new Dictionary<string, object>
						{
							{"calc-column-view-type", a.item.CustomCalcColumnViewType},
							{"is-calculated", a.item.IsCalculated },
							{"is-udf", a.item.IsUdf }
						},
						IsMapped = a.taskParam.IsMappedColumn,
						ColumnFunctionData = a.taskParam.ColumnExpression == null ? null : this._globalMapper.Value.Map<ColumnFunctionDTO>(a.taskParam.ColumnExpression),
					})
					.ToList();
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// A column is shown only if it has a parameter that is not used for calculation, for
		/// filtering or for XEye mode.
		/// </summary>
		private bool IsTreeItemForColumnToShow(EntityTreeItem item)
		{
			EntityViewColumnParameter taskParameter;
			return this.TaskParameters.TryGetValue(item.Value.ToUpper(CultureInfo.InvariantCulture), out taskParameter)
				&& !taskParameter.IsForCalculation
				&& !taskParameter.IsForFilter
				&& !taskParameter.IsForXEyeMode;
		}

		protected override EntityViewColumnParameter GetNewParameter(BaseTreeListNode viewItem, int order)
		{
			if (viewItem == null)
			{
				throw new ArgumentNullException("viewItem");
			}

			var param = new EntityViewColumnParameter
			{
				Order = order,
				Owner = this.Container
			};
			var entityType = this.TreeSettings.EntityType;
			// An id such as "Type#Path" selects the extending type whose Name or FullName equals
			// "Type". An unknown prefix keeps TreeSettings.EntityType.
			if (viewItem.Id.Contains('#'))
			{
				string typeName = viewItem.Id.Split('#')[0];
				var extendesTypes = MappingConvention.GetExtendesTypes(this.TreeSettings.EntityType);
				var type = extendesTypes.FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
				if (type != null) entityType = type;
			}
			param.SetPropertyPath(viewItem.Id, entityType);

			// Each of these casts assumes that viewItem is a ColumnListItem. Any other
			// BaseTreeListNode throws InvalidCastException.
			param.Aggregate = ((ColumnListItem)viewItem).Aggregate;
			param.AggregateFilterId = ((ColumnListItem)viewItem).AggregateFilterId;
			// Because the list is cleared first, MapAggregates finds no existing aggregate to
			// match, so each incoming aggregate is added as a new one.
			param.Aggregates.Clear();
			MapAggregates(((ColumnListItem)viewItem).Aggregates, param);
			param.Caption = ((ColumnListItem)viewItem).Caption;
			param.Modifier = ((ColumnListItem) viewItem).Modifier;
			param.VerticalColumnNum = ((ColumnListItem)viewItem).VerticalColumnNum;
			param.IsMultiRowColumn = ((ColumnListItem) viewItem).IsMultiRowColumn;
			param.IsFrozenColumn = ((ColumnListItem)viewItem).IsFrozen;
			param.IsMappedColumn = ((ColumnListItem)viewItem).IsMapped;
			param.ProcessColumnWithFunction(((ColumnListItem)viewItem).ColumnFunctionData);

			return param;
		}

		protected override void UpdateParameter(BaseTreeListNode viewItem, int order, 
			EntityViewColumnParameter taskParameter, IList<EntityViewColumnParameter> updatedList)
		{
			if (viewItem == null)
			{
				throw new ArgumentNullException("viewItem");
			}

			if (taskParameter == null)
			{
				throw new ArgumentNullException("taskParameter");
			}

			if (updatedList == null)
			{
				throw new ArgumentNullException("updatedList");
			}

			taskParameter.Order = order;
			var entityType = this.TreeSettings.EntityType;
			if (viewItem.Id.Contains('#'))
			{
				string typeName = viewItem.Id.Split('#')[0];
				var extendesTypes = MappingConvention.GetExtendesTypes(this.TreeSettings.EntityType);
				var type = extendesTypes.FirstOrDefault(t => t.Name == typeName || t.FullName == typeName);
				if (type != null) entityType = type;
			}
			// Applies the same extending-type choice as GetNewParameter, so an edited column keeps
			// resolving its path against the same type.
			taskParameter.SetPropertyPath(viewItem.Id, entityType);

			taskParameter.Aggregate = ((ColumnListItem)viewItem).Aggregate;
			taskParameter.AggregateFilterId = ((ColumnListItem)viewItem).AggregateFilterId;
			MapAggregates(((ColumnListItem)viewItem).Aggregates, taskParameter);
			taskParameter.Caption = ((ColumnListItem) viewItem).Caption;
			taskParameter.Modifier = ((ColumnListItem) viewItem).Modifier;
			taskParameter.VerticalColumnNum = ((ColumnListItem)viewItem).VerticalColumnNum;
			taskParameter.IsMultiRowColumn = ((ColumnListItem) viewItem).IsMultiRowColumn;
			taskParameter.IsFrozenColumn = ((ColumnListItem)viewItem).IsFrozen;
			taskParameter.ProcessColumnWithFunction(((ColumnListItem)viewItem).ColumnFunctionData);

			// The caller collects the reused parameters through updatedList.
			updatedList.Add(taskParameter);
		}

		/// <summary>
		/// Reconciles the parameter's aggregates with the incoming ones by Id. For example, with
		/// stored Ids 1 and 2 and incoming Ids 1 and 0, aggregate 1 is edited in place, aggregate 2
		/// is removed, and a new aggregate is appended.
		/// </summary>
		private static void MapAggregates(List<EntityViewColumnAggregate> aggregates, EntityViewColumnParameter taskParameter)
		{
			var toCreate = new List<EntityViewColumnAggregate>();
			List<long> toUpdate = new List<long>();

			foreach (var item in aggregates)
			{
				var el = taskParameter.Aggregates.FirstOrDefault(x => x.Id == item.Id);
				// An incoming Id of 0, or an Id that is not stored, always yields a new aggregate,
				// even when a stored aggregate might otherwise match.
				if (item.Id == 0 || el == null)
				{
					el = new EntityViewColumnAggregate();
					toCreate.Add(el);
				}
				else
				{
					toUpdate.Add(el.Id);
				}

				el.Aggregate = item.Aggregate;
				el.Type = item.Type;
				el.Display = item.Display;
				el.Caption = item.Caption;
				el.ShowInLastGroup = item.ShowInLastGroup;
			}

			// ToList takes a snapshot first, so removing items does not change the collection
			// while it is being enumerated.
			foreach (var toRemove in taskParameter.Aggregates.Where(x => !toUpdate.Contains(x.Id)).ToList())
			{
				taskParameter.Aggregates.Remove(toRemove);
			}
			// New aggregates are added only after the removal pass, so that pass never sees them.
			foreach (var toAdd in toCreate)
			{
				taskParameter.Aggregates.Add(toAdd);
			}
		}
		#endregion
	}
}
