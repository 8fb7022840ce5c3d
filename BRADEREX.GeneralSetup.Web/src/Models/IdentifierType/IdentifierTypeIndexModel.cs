/*
 * Configures the read-only list of identifier types keyed by short. The base model takes the path
 * suffix and context-dependent filters, and the two overrides fill the view columns, the default
 * sort and the quick filter fields.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.IdentifierType
{
	public class IdentifierTypeIndexModel : BaseReadOnlyModel<BL.IdentifierType, short>
	{
		public IdentifierTypeIndexModel(
				string entityPathSuffix,
				IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters) 	
		{
		}

		/// <summary>
		/// Shows Code, Description, MaxLength, Mask and IsPredefined in that order, sorted by Code
		/// ascending; a null parameter object throws ArgumentNullException.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");

			parametersView.AddColumn<BL.IdentifierType, short>(
				entity =>
				entity.Code);

			parametersView.AddColumn<BL.IdentifierType, short>(
				entity =>
				entity.Description);			

			parametersView.AddColumn<BL.IdentifierType, short>(
				entity =>
				entity.MaxLength);

			parametersView.AddColumn<BL.IdentifierType, short>(
				entity =>
				entity.Mask);

			parametersView.AddColumn<BL.IdentifierType, short>(
				entity =>
				entity.IsPredefined);

			parametersView.AddSorting<BL.IdentifierType, short>(
				entity =>
				entity.Code,
				OrderDirection.Asc);
		}

		/// <summary>
		/// Code and Description become Contains filters with empty initial values; the short Code
		/// is given the same Contains operator as the text field.
		/// </summary>
		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			if (parametersFilter == null)
				throw new ArgumentNullException("parametersFilter");

			parametersFilter.AddFilter<BL.IdentifierType, short>(
				entity =>
				entity.Code,
				FilterOperator.Contains,
				string.Empty);
			parametersFilter.AddFilter<BL.IdentifierType, short>(
				entity =>
				entity.Description,
				FilterOperator.Contains,
				string.Empty);
		}
	}
}
