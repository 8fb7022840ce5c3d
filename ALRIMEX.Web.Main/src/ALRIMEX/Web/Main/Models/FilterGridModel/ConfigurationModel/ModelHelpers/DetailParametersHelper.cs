/*
 * Keeps an entity view's detail parameters in step with the detail list items edited in the UI, in
 * both directions. The constructor indexes the container's existing Details into TaskParameters,
 * keyed by upper-cased property path. GetListItems turns those parameters back into DetailListItem
 * objects by matching them against the entity tree, unless SetDetailItems has already stored a
 * list. SetDetailItems runs the inherited ProcessParameters over the items, then rebuilds
 * TaskParameters and replaces Container.Details with the result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Web.Models;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
	public class DetailParametersHelper : LayoutParametersHelper<EntityViewDetailParameter>
	{
		public DetailParametersHelper(Type entityType, EntityViewParameters parametersContainer)
			: base(parametersContainer)
		{
			if (parametersContainer == null)
				throw new ArgumentNullException(nameof(parametersContainer));

			TreeSettings = new DetailEntityTreeSettings(entityType);
			// Details may be null, which leaves TaskParameters null. Two paths that differ only in
			// case produce the same key and make ToDictionary throw.
			TaskParameters = parametersContainer.Details?.ToDictionary(x => x.GetPropertyPathInfo().ToString().ToUpperInvariant());
		}

		/// <summary>
		/// Set by SetDetailItems; once set, GetListItems returns this list as is instead of
		/// rebuilding it from the tree.
		/// </summary>
		private List<DetailListItem> _etailItems;

		public override BaseEntityTreeSettings TreeSettings { get; }

		public void SetDetailItems(List<DetailListItem> items)
		{
			// A null list leaves the stored items, TaskParameters and Container untouched.
			if (items == null)
				return;

			_etailItems = items;
			IList<EntityViewDetailParameter> addedList;
			IList<long> deletedListIds;
			IList<EntityViewDetailParameter> matchedList;
			ProcessParameters(items.Cast<BaseTreeListNode>().ToList(), out matchedList, out addedList,
				out deletedListIds);
			// A parameter that is both matched and added appears only once.
			var updatedList = matchedList.Concat(addedList).Distinct().ToList();

			foreach (var item in updatedList)
			{
				// Each parameter's PropertyPath must equal some item Id exactly, or First throws.
				var relatedItem = items.First(t =>
					string.Equals(t.Id, item.PropertyPath, StringComparison.InvariantCulture));

				// PageId decides the page here and replaces the Page copied by GetNewParameter or
				// UpdateParameter. PageId 0 means no page, and PageId 5 becomes a new
				// DetailPageConfiguration with Id 5.
				item.Page = relatedItem.PageId == 0
					? null
					: new DetailPageConfiguration { Id = relatedItem.PageId };
			}

			TaskParameters = updatedList.ToDictionary(x => x.GetPropertyPathInfo().ToString().ToUpperInvariant());
			// Writes the outcome back to the shared container, so earlier detail parameters that
			// are not in the updated list drop out.
			Container.Details = new HashSet<EntityViewDetailParameter>(updatedList);
		}

		/// <summary>
		/// A tree node is kept only if its upper-cased Value is a TaskParameters key. A null
		/// LayoutId, FilterId or Page becomes 0 on the item.
		/// </summary>
		public List<DetailListItem> GetListItems() => _etailItems ?? TreeSettings.EntityTreeListItems
			.SelectMany(entityTreeListItem => entityTreeListItem.Value.Where(el => TaskParameters.ContainsKey(el.Value.ToUpperInvariant())))
			.Select(item => new
			{
				item,
				taskParam = TaskParameters[item.Value.ToUpper(CultureInfo.InvariantCulture)]
			})
			.Select(a => new DetailListItem
			{
				Order = a.taskParam.Order,
				RelationType = a.item.RelationType,
				FullName = a.item.HieroglyphName.HieroglyphNameLong,
				NonHieroglyphName = a.item.HieroglyphName.NonHieroglyphName,
				Type = a.item.Type,
				SqlTypeName = a.item.SqlTypeName,
				SubEntityType = a.item.SubEntityType,
				Id = a.item.Value,
				LayoutConfigId = a.taskParam.LayoutId ?? 0,
				FilterConfigId = a.taskParam.FilterId ?? 0,
				PageId = a.taskParam.Page?.Id ?? 0
			}).ToList();

		/// <summary>
		/// viewItem must be a DetailListItem; any other node type throws InvalidCastException.
		/// </summary>
		protected override EntityViewDetailParameter GetNewParameter(BaseTreeListNode viewItem, int order)
		{
			if (viewItem == null)
				throw new ArgumentNullException(nameof(viewItem));

			return new EntityViewDetailParameter
			{
				Order = order,
				Owner = Container,
				PropertyPath = viewItem.Id,
				LayoutId = ((DetailListItem)viewItem).LayoutConfigId,
				FilterId = ((DetailListItem)viewItem).FilterConfigId,
				Page = ((DetailListItem)viewItem).Page
			};
		}

		protected override void UpdateParameter(BaseTreeListNode viewItem, int order, EntityViewDetailParameter taskParameter,
			IList<EntityViewDetailParameter> updatedList)
		{
			if (viewItem == null)
				throw new ArgumentNullException(nameof(viewItem));

			if (taskParameter == null)
				throw new ArgumentNullException(nameof(taskParameter));

			if (updatedList == null)
				throw new ArgumentNullException(nameof(updatedList));

			taskParameter.Order = order;
			taskParameter.PropertyPath = viewItem.Id;
			taskParameter.LayoutId = ((DetailListItem)viewItem).LayoutConfigId;
			taskParameter.FilterId = ((DetailListItem)viewItem).FilterConfigId;
			taskParameter.Page = ((DetailListItem)viewItem).Page;
			updatedList.Add(taskParameter);
		}
	}
}
