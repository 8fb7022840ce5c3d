/*
 * Connects stored projection parameters to a tree of selectable entity items. It copies saved
 * order values onto tree items for display, and it turns a submitted list of tree nodes into
 * repository deletes, updates and inserts. Stored parameters are looked up in TaskParameters by
 * the invariant upper-cased form of a node id or item value, so that dictionary needs upper-cased
 * keys. SaveParameters calls ProcessParameters to sort nodes into three lists, and
 * ProcessParameters calls UpdateParameter for known nodes and the derived GetNewParameter for
 * unknown ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tools;
using MiroLin.Web.Models;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
    public abstract class BaseParametersHelper<TParameter,TContainer> 
        where TParameter : EntityProjectionSettingParameter, new()
        where TContainer : EntityProjectionSettingParameters
    {
        protected TContainer Container { get; }
        public abstract BaseEntityTreeSettings TreeSettings { get; }
        /// <summary>
        /// Keyed by upper-cased property path. The constructor does not set it, so a derived class
        /// must assign it before GetTreeListItemsOrdered or ProcessParameters runs; both
        /// dereference it.
        /// </summary>
        protected Dictionary<string, TParameter> TaskParameters { get; set; }

        protected BaseParametersHelper(TContainer container)
        {
            Container = container;
        }
        

        /// <summary>
        /// Changes the tree items in place and returns the same dictionary. An item with no
        /// matching parameter, or whose parameter is not an IOrderedEntityViewParameter, keeps its
        /// existing Order.
        /// </summary>
        public Dictionary<string, List<MiroLin.Tech.BL.EntityTree.EntityTreeItem>> GetTreeListItemsOrdered()
        {
            foreach (var pair in TreeSettings.EntityTreeListItems)
            {
                foreach (var item in pair.Value)
                {
                    TParameter parameter;
                    if (TaskParameters.TryGetValue(item.Value.ToUpper(CultureInfo.InvariantCulture),
                        out parameter))
                    {
                        var orderedParameter = parameter as IOrderedEntityViewParameter;
                        if (orderedParameter != null)
                        {
                            item.Order = orderedParameter.Order;
                        }
                    }
                }
            }
            return TreeSettings.EntityTreeListItems;
        }

        /// <summary>
        /// Deletes run first, then the batch of updated parameters, then each new parameter goes
        /// through the single-item Update. The result is true whenever no exception escapes.
        /// </summary>
        public virtual bool SaveParameters(List<BaseTreeListNode> parameters)
        {
            var repo = IocContainer.Get<IRepository<TParameter,long>>();
            IList<TParameter> updatedList;
            IList<TParameter> addedList;
            IList<long> deletedList;
            ProcessParameters(parameters, out updatedList, out addedList, out deletedList);

            foreach (var id in deletedList)
            {
                repo.Delete(id);
            }
            repo.Update(updatedList);
            foreach (var param in addedList)
            {
                repo.Update(param);
            }
            
            return true;
        }

        protected virtual void ProcessParameters(IReadOnlyList<BaseTreeListNode> parameters,
            out IList<TParameter> updatedList, out IList<TParameter> addedList, out IList<long> deletedList)
        {
            updatedList = new List<TParameter>();
            addedList = new List<TParameter>();
            if (parameters != null)
            {
                foreach (var viewItem in parameters)
                {
                    TParameter taskParameter;
                    if (TaskParameters.TryGetValue(viewItem.Id.ToUpper(CultureInfo.InvariantCulture), out taskParameter))
                    {
                        // The order is the node's position in the submitted list. IndexOf returns
                        // the first match, so the same node instance listed twice gets the earlier
                        // index both times.
                        UpdateParameter(viewItem, parameters.IndexOf(viewItem), taskParameter, updatedList);
                    }
                    else
                    {
                        var newParam = GetNewParameter(viewItem, parameters.IndexOf(viewItem));
                        var param = newParam as EntityViewColumnParameter;
                        // Only columns without a calculation expression get IsMappedColumn set
                        // from their property path. Calculated columns keep whatever value
                        // GetNewParameter gave them.
                        if (param != null && param.GetPropertyPathInfo().CalculationExpression == null)
                        {
                            param.IsMappedColumn = param.GetPropertyPathInfo().IsPropertyMapped();
                        }
                        addedList.Add(newParam);
                    }
                }
                // A stored parameter is marked for deletion when no submitted node has an Id equal
                // to its GetPropertyPathInfo() result. This test uses plain equality, not the
                // upper-cased key lookup used above.
                deletedList = TaskParameters.Values
                    .Select(parameter => new {parameter, paramToDelete = parameters.FirstOrDefault(par => par.Id == parameter.GetPropertyPathInfo())})
                    .Where(t => t.paramToDelete == null)
                    .Select(t => t.parameter.Id)
                    .ToList();
            }
            else
            {
                // A null node list keeps nothing, so every stored parameter is marked for deletion
                // and the added and updated lists stay empty.
                deletedList = TaskParameters.Values.Select(param => param.Id).ToList();
            }
        }

        protected abstract TParameter GetNewParameter(BaseTreeListNode viewItem, int order);

        protected virtual void UpdateParameter(BaseTreeListNode viewItem, int order,
            TParameter taskParameter, IList<TParameter> updatedList)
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
            // Only PropertyPath is taken from the node, using its Id as submitted rather than
            // upper-cased, before the parameter is queued for the batch update.
            taskParameter.PropertyPath = viewItem.Id;
            updatedList.Add(taskParameter);
        }
    }
}
