/*
 * Defines the read-only list of net address types, keyed by short, by adding columns and a sort on
 * top of the base view settings.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.GeneralSetup.Web.Models.NetAddressType
{
	public class NetAddressTypeIndexModel : BaseReadOnlyModel<BL.NetAddressType, short>
	{
		public NetAddressTypeIndexModel(
				string entityPathSuffix,
				IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Runs the base settings after the null check and before adding Code, Description and
		/// Mask, so those columns follow whatever the base adds; rows sort by Code ascending.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null)
				throw new ArgumentNullException("parametersView");

			base.FillPredefinedSettingsView(parametersView);

			parametersView.AddColumn<BL.NetAddressType, short>(
				entity =>
				entity.Code);

			parametersView.AddColumn<BL.NetAddressType, short>(
				entity =>
				entity.Description);

			parametersView.AddColumn<BL.NetAddressType, short>(
				entity =>
				entity.Mask);

			parametersView.AddSorting<BL.NetAddressType, short>(
				entity =>
				entity.Code,
				OrderDirection.Asc);
		}
	}
}
