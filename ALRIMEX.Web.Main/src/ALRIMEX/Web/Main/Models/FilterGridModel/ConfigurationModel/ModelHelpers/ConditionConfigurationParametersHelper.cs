/*
 * Converts between the condition-format parameters stored on an EntityViewParameters container and
 * the list items edited in the view. GetListItems builds the view items from the stored
 * parameters, sorted by Order, and caches them. SetConditionConfigurationItems applies edited
 * items in memory and replaces the container's set. SaveParameters instead writes deletions,
 * updates and additions through a repository. Both write paths use ProcessParameters, which
 * matches items by Id and takes each Order from the item's position in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.EntityProjectionSettings;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers {
	public class ConditionConfigurationParametersHelper: BaseConditionConfigurationParametersHelper<EntityViewConditionConfigurationParameter> {
		public ConditionConfigurationParametersHelper(Type entityType, EntityViewParameters parametersContainer)
			: base(entityType, parametersContainer) {
		}
	}


	public class BaseConditionConfigurationParametersHelper<TParameter> where TParameter:EntityViewConditionConfigurationParameter,new() {
		private IEnumerable<TParameter> _taskParameters;
		/// <summary>
		/// Resolved on first use, which is the first ProcessParameter call that looks up a real
		/// condition id.
		/// </summary>
		private readonly Lazy<IRepositoryExtended<EntityCondition, int>> _repo = new Lazy<IRepositoryExtended<EntityCondition, int>>(IocContainer.Get<IRepositoryExtended<EntityCondition, int>>);
		private readonly EntityViewParameters _container;
		/// <summary>
		/// Once assigned, GetListItems returns this list unchanged rather than rebuilding it.
		/// </summary>
		private List<ConditionConfigurationListItem> _conditionConfigurationItems;
		protected Type EntityType { get; }

		public BaseConditionConfigurationParametersHelper(Type entityType, EntityViewParameters parametersContainer) {
			_container = parametersContainer ?? throw new ArgumentNullException(nameof(parametersContainer));
			// Cast is deferred, so an element that is not a TParameter throws only when the
			// sequence is enumerated.
			_taskParameters = parametersContainer.ConditionConfigurations.Cast<TParameter>();
			EntityType = entityType;
		}

		public void SetConditionConfigurationItems(List<ConditionConfigurationListItem> items) {
			if (items == null)
				return;

			_conditionConfigurationItems = items;

			// deletedList is not used here; unmatched stored parameters drop out because they are
			// missing from resultList. Example: stored Ids 1 and 2, items with Id 2 and an
			// unmatched Id: 2 is updated, a new parameter is added, and 1 is no longer in the
			// container.
			ProcessParameters(items, out var updatedList, out var addedList, out var deletedList);
			var resultList = updatedList.Concat(addedList).ToList();
			_taskParameters = resultList;
			_container.ConditionConfigurations = new HashSet<EntityViewConditionConfigurationParameter>(resultList);
		}




		private void ProcessParameter(ConditionConfigurationListItem viewItem, EntityViewConditionConfigurationParameter taskParameter, int order) {
			// A ConditionId of int.MaxValue leaves Condition null; any other id is loaded from the
			// repository.
			taskParameter.Condition = viewItem.ConditionId == int.MaxValue ? null : _repo.Value.Get(viewItem.ConditionId);
			taskParameter.ConditionIsNot = viewItem.ConditionIsNot;
			taskParameter.ConditionIsRow = viewItem.ConditionIsRow;
			taskParameter.Format = viewItem.Format;
			taskParameter.Order = order;

			// A null or empty column list removes every column from the parameter.
			if (viewItem.Columns == null || !viewItem.Columns.Any()) {
				taskParameter.Columns.Clear();
				return;
			}

			// Removals are gathered first because the collection cannot be changed while it is
			// being enumerated. Example: stored A,B and view A,C leave A, remove B, then add C.
			var itemsToDelete = new List<EntityViewConditionColumnParameter>();
			foreach (var column in taskParameter.Columns.Where(column => viewItem.Columns.All(c => c != column.PropertyPath))) {
				itemsToDelete.Add(column);
			}
			foreach (var item in itemsToDelete) {
				taskParameter.Columns.Remove(item);
			}

			foreach (var column in
				viewItem.Columns.Where(c => taskParameter.Columns.All(column => column.PropertyPath != c))) {
				taskParameter.Columns.Add(new EntityViewConditionColumnParameter { PropertyPath = column,Owner=taskParameter});
			}
		}
		public List<ConditionConfigurationListItem> GetListItems() {
			// Format is URL-decoded on this read path, while ProcessParameter stores Format
			// exactly as received.
			return _conditionConfigurationItems ?? (_conditionConfigurationItems = _taskParameters
				.Select(x => new ConditionConfigurationListItem() {
					Id = x.Id,
					ConditionId = x.ConditionOrDefault.Id,
					ConditionIsNot = x.ConditionIsNot,
					ConditionIsRow = x.ConditionIsRow,
					Format = HttpUtility.UrlDecode(x.Format),
					Columns = x.Columns?.Select(c => c.PropertyPath),
					Order = x.Order
				})
				.OrderBy(t => t.Order)
				.ToList());
		}
		public string GetEntityConditionListJSON() {
			return 
				EntityConditionMethods.GetEntityConditionList(EntityType).Select(c => new {
					text = c.Code,
					value = c.Id
				}).ToJson();
		}

		/// <summary>
		/// When parameters is null, nothing is updated or added and every stored Id is reported as
		/// deleted.
		/// </summary>
		private void ProcessParameters(List<ConditionConfigurationListItem> parameters, out List<TParameter> updatedList, out List<TParameter> addedList, out List<long> deletedList) {
			updatedList = new List<TParameter>();
			addedList = new List<TParameter>();
			if (parameters != null) {
				foreach (var conditionConfiguration in parameters) {
					// When two items share an Id, the same stored parameter is processed twice and
					// listed twice, and the later item's values win.
					var storedParameter = _taskParameters.FirstOrDefault(t => t.Id.Equals(conditionConfiguration.Id));

					var parameterOrder = parameters.IndexOf(conditionConfiguration);

					if (storedParameter == null) {
						var parameter = new TParameter();
						ProcessParameter(conditionConfiguration, parameter, parameterOrder);
						parameter.Owner = _container;
						addedList.Add(parameter);
					}
					else {
						ProcessParameter(conditionConfiguration, storedParameter, parameterOrder);
						updatedList.Add(storedParameter);
					}
				}
				deletedList = _taskParameters.Where(t => !parameters.Any(p => t.Id.Equals(p.Id))).Select(t => t.Id).ToList();
			}
			else {
				deletedList = _taskParameters.Select(t => t.Id).ToList();
			}
		}

		/// <summary>
		/// Reads from _taskParameters but leaves the container set and the cached items unchanged.
		/// Stored parameters are modified in place before they are saved. Deletions run first, then
		/// one bulk update of existing parameters, then a separate update for each new one. Always
		/// returns true.
		/// </summary>
		public bool SaveParameters(List<ConditionConfigurationListItem> parameters) {
			var repo = IocContainer.Get<IRepository<TParameter, long>>();
			ProcessParameters(parameters, out var updatedList, out var addedList, out var deletedList);
			foreach (var id in deletedList)
				repo.Delete(id);
			repo.Update(updatedList);
			foreach (var parameter in addedList)
				repo.Update(parameter);
			return true;
		}
	}
}
