/*
 * Sets up the read-only listing of saved DiTreasuryFilter records. The base receives the path
 * suffix and the context filters unchanged. When asked for the predefined view, the override adds
 * eight filter fields as columns and sorts by Code.
 */
using System;
using System.Collections.Generic;
using MiroLin.Tech.BL.EntityProjectionSettings;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace RALRENEX.Web.Models.Portlets
{
	public class DiTreasuryFilterIndexModel : BaseReadOnlyModel<DiTreasuryFilter, long>
	{
		#region constructors
		public DiTreasuryFilterIndexModel( string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters )
			: base( entityPathSuffix, contextDependentFilters )
		{ }
		#endregion

		#region methods
		/// <summary>
		/// Columns are added in call order, starting with Code and ending with IsDefault, and every
		/// call uses long as the entity key type.
		/// </summary>
		protected override void FillPredefinedSettingsView( EntityViewParameters parametersView )
		{
			// Rejects a null view before any column is added, so no partial set of columns is left
			// behind.
			if (parametersView == null)
				throw new ArgumentNullException( "parametersView" );

			parametersView.AddColumn<DiTreasuryFilter, long>( entity => entity.Code );
					
			parametersView.AddColumn<DiTreasuryFilter, long>( entity => entity.Totalization );

			parametersView.AddColumn<DiTreasuryFilter, long>( entity => entity.DateFrom );

			parametersView.AddColumn<DiTreasuryFilter, long>( entity => entity.DateTo );

			parametersView.AddColumn<DiTreasuryFilter, long>( entity => entity.UseBankAccountBalance );

			parametersView.AddColumn<DiTreasuryFilter, long>( entity => entity.UseIntercoAccountBalance );

			parametersView.AddColumn<DiTreasuryFilter, long>( entity => entity.UseOutstandingBalance );

			parametersView.AddColumn<DiTreasuryFilter, long>( entity => entity.IsDefault );
					
			// Code is the only sort key, so records with the same Code have no defined order.
			parametersView.AddSorting<DiTreasuryFilter, long>( entity => entity.Code );
		}
		#endregion
	}
}
