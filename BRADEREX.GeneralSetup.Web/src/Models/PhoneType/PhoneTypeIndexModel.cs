/*
 * Defines the read-only list of phone types, keyed by short, with Code and Description columns
 * added after the base view settings.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.PhoneType
{
	public class PhoneTypeIndexModel : BaseReadOnlyModel<BL.PhoneType, short>
	{
		public PhoneTypeIndexModel(
				string entityPathSuffix,
				IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// A null parameter object throws before the base runs; this override adds no sort of its
		/// own.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");

			base.FillPredefinedSettingsView(parametersView);

			parametersView.AddColumn<BL.PhoneType, short>(
				entity =>
				entity.Code);

			parametersView.AddColumn<BL.PhoneType, short>(
				entity =>
				entity.Description);

		}
	}
}
