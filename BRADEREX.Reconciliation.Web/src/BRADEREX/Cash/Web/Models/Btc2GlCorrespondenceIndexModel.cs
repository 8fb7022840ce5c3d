/*
 * Defines the read-only list model for Btc2GlCorrespondence records keyed by long. It passes its
 * path suffix and context filters unchanged to the base and supplies the predefined view.
 */
using System.Collections.Generic;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;

namespace BRADEREX.Cash.Web.Models
{
	public class Btc2GlCorrespondenceIndexModel : BaseReadOnlyModel<Btc2GlCorrespondence, long>
	{
		public Btc2GlCorrespondenceIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
			{
				throw new ArgumentNullException(nameof(parametersView));
			}
			// The predefined view shows Code, Description and IsForArAndMr in that order and sorts
			// by Code; the long type argument is the entity key type, not the column type.
			parametersView.AddColumn<Btc2GlCorrespondence, long>(t => t.Code);
			parametersView.AddColumn<Btc2GlCorrespondence, long>(t => t.Description);
			parametersView.AddColumn<Btc2GlCorrespondence, long>(t => t.IsForArAndMr);
			parametersView.AddSorting<Btc2GlCorrespondence, long>(entity => entity.Code);
		}
	}
}
