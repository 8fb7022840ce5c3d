/*
 * Extends the base group index with interco accounts: the view parameters load the EntitiesInterco
 * detail and add a column counting interco account Ids per group, captioned by SR.IntercoAccount.
 */
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web.Models.GroupsBase;
using BRADEREX.GeneralSetup.BL.Intercompany;
using System.Linq.Expressions;
using MiroLin.BL;

namespace BRADEREX.GeneralSetup.Web.Models.AccountGroup
{
	public class AccountGroupIndexModel : GroupBaseIndexModel<BRADEREX.GeneralSetup.BL.AccountGroup, BRADEREX.GeneralSetup.BL.Account, Int64>
	{
		public AccountGroupIndexModel(String entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters) { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
			// Base settings come first, so the interco detail and column are added on top of them.
			base.FillPredefinedSettingsView(parametersView);
			parametersView.AddDetail<BL.AccountGroup, Int64>(entity => entity.EntitiesInterco);
			parametersView.AddColumnDetailAggregate<BL.AccountGroup, Int64, IntercoAccount, Int64>(entity => entity.EntitiesInterco, detail => detail.Id, BL.SR.IntercoAccount, AggregateFunction.Count);
		}
    }
}
