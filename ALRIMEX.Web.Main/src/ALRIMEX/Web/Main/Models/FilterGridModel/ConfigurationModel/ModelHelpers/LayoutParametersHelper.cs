/*
 * Holds layout parameters that an EntityViewParameters container keeps, looked up in
 * TaskParameters by property path upper-cased with the invariant culture. GetListItems walks every
 * list of tree items in TreeSettings and keeps the items whose Value, upper-cased the same way, is
 * a key there. Where that parameter is orderable, its Order is copied onto the item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System.Globalization;
using System.Runtime.CompilerServices;
using AutoMapper;
using MiroLin.BL.DB;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Web.Models;

namespace ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers
{
	public abstract class LayoutParametersHelper<TParameter> : BaseParametersHelper<TParameter, EntityViewParameters>
		where TParameter : EntityProjectionSettingParameter, new()
	{
		#region Constructors

		protected LayoutParametersHelper(EntityViewParameters container)
			: base(container)
		{
		}

		#endregion

		#region Protected Methods

		protected override TParameter GetNewParameter(BaseTreeListNode viewItem, int order)
		{
			// By default a layout helper builds no new parameter. ListParametersHelper overrides
			// this to build column parameters.
			return null;
		}
		#endregion

		#region Public Methods
		public virtual List<EntityTreeItem> GetListItems()
		{
			var result = new List<EntityTreeItem>();

			// Matching relies on both sides being upper-cased with the invariant culture, so an
			// item value "name" finds the key "NAME".
			foreach (var item in this.TreeSettings.EntityTreeListItems.SelectMany(entityTreeListItem => entityTreeListItem.Value.Where(el => this.TaskParameters.ContainsKey(el.Value.ToUpper(CultureInfo.InvariantCulture)))))
			{
				var orderableTaskParam = this.TaskParameters[item.Value.ToUpper(CultureInfo.InvariantCulture)] as IOrderedEntityViewParameter;
				if (orderableTaskParam != null)
				{
					// The order is written onto the tree item itself, so the item held by
					// TreeSettings is changed and not a copy of it.
					item.Order = orderableTaskParam.Order;
				}

				result.Add(item);
			}

			return result;
		}

		#endregion
	}
}
