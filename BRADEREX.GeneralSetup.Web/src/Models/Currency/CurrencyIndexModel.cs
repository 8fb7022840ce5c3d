/*
 * Configures the read-only list of currencies: which columns appear, their default order, and
 * which fields the quick filter offers. The base model receives the path suffix and
 * context-dependent filters in its constructor, and these protected overrides fill the view and
 * filter parameter objects it passes in.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.Currency
{
	public class CurrencyIndexModel : BaseReadOnlyModel<BL.Currency, string>
	{
		public CurrencyIndexModel(
				string entityPathSuffix,
				IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Adds four columns in display order Id, Description, Symbol, NumCode and sorts rows by Id
		/// ascending; a null parameter object throws before anything is added.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");

			parametersView.AddColumn<BL.Currency, string>(
				entity =>
				entity.Id);

			parametersView.AddColumn<BL.Currency, string>(
				entity =>
				entity.Description);

			parametersView.AddColumn<BL.Currency, string>(
				entity =>
				entity.Symbol);

			parametersView.AddColumn<BL.Currency, string>(
				entity =>
				entity.NumCode);

			parametersView.AddSorting<BL.Currency, string>(
				entity =>
				entity.Id,
				OrderDirection.Asc);
		}

		/// <summary>
		/// Offers Id and Description as Contains filters, each supplied with an empty initial
		/// value; a null parameter object throws first.
		/// </summary>
		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
				throw new ArgumentNullException("parametersFilter");

			parametersFilter.AddFilter<BL.Currency, string>(
				entity =>
				entity.Id,
				FilterOperator.Contains,
				string.Empty);
			parametersFilter.AddFilter<BL.Currency, string>(
				entity =>
				entity.Description,
				FilterOperator.Contains,
				string.Empty);
		}

		protected override void FillPredefinedSettingsFilterLookup(EntityFilterParameters parametersFilter, EntityViewParameters viewParameters = null)
		{			
		}
	}
}
