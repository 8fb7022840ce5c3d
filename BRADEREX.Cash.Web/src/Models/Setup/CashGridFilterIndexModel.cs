/*
 * Lists saved CashGridFilter records, keyed by Int64, in a read-only grid by overriding the base
 * model's hooks for calculated fields, default columns, quick filter and fixed filter. The
 * calculated-field config is a CashGridFilterFileConfig, and the column setup casts it back to
 * that type. The fixed filter shows only records for the CashFlow entity path and for the suffix
 * given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using BRADEREX.Cash.BL.Setup;





namespace BRADEREX.Cash.Web.Models.Setup
{
	public class CashGridFilterIndexModel : BaseReadOnlyModel<CashGridFilter, Int64>
	{
		/// <summary>
		/// The suffix stored by the base is read back as EntityPathSuffix in the fixed filter.
		/// </summary>
		public CashGridFilterIndexModel( String entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters )
			: base( entityPathSuffix, contextDependentFilters )
		{
			
		}

		protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
		{
			// This config type must match the cast in FillPredefinedSettingsView.
			return GetCalcFieldsConfig<CashGridFilterFileConfig, Object>();
		}

		protected override void FillPredefinedSettingsView( EntityViewParameters parametersView )
		{
			if ( parametersView == null )
				throw new ArgumentNullException( nameof( parametersView ) );

			// Throws InvalidCastException if the factory above ever returns another config type.
			var config = (CashGridFilterFileConfig)CalcFieldsConfig;
			
			// общая информация
			parametersView.AddColumn<CashGridFilter>( entity => entity.Code );

			parametersView.AddColumn<CashGridFilter>( entity => entity.IsDefault );
			parametersView.AddColumn<CashGridFilter>( entity => entity.DateType );
			parametersView.AddColumn<CashGridFilter>( entity => entity.TimeStep );
			
			// Sliding date bounds come from the calculated-field config, not from entity
			// properties, so they need AddCalcColumn.
			parametersView.AddCalcColumn( config, b => b.FromDateSliding );
			parametersView.AddCalcColumn( config, b => b.ToDateSliding );

			parametersView.AddColumn<CashGridFilter>( entity => entity.ViewType );	
			parametersView.AddColumn<CashGridFilter>( entity => entity.IncludeActual );
			parametersView.AddColumn<CashGridFilter>( entity => entity.IncludeConfirmed );
			parametersView.AddColumn<CashGridFilter>( entity => entity.IncludeOriginal );

			parametersView.AddSorting<CashGridFilter>( entity => entity.Code );
		}

		protected override void FillPredefinedQuickFilter( EntityFilterParameters parametersFilter )
		{
			if ( parametersFilter == null )
				throw new ArgumentNullException( nameof( parametersFilter ) );

			parametersFilter.AddFilter<CashGridFilter>( entity => entity.Code, FilterOperator.Contains, "" );
			// Only the column is given here, with no operator or value.
			parametersFilter.AddFilter<CashGridFilter>( entity => entity.DateType );
		}

		protected override void FillPredefinedSettingsFilter( EntityFilterParameters parameters, EntityViewParameters viewParameters = null )
		{
			if ( parameters == null )
				throw new ArgumentNullException( nameof( parameters ) );

			// The registry id of CashFlow, as a string, is compared with the stored EntityPath.
			var cashFlowTypeCode = ClassesByIdRegistry.GetIdByTypeAsStr( typeof( CashFlow ) );

			parameters.AddFilter<CashGridFilter>( t => t.EntityPath, FilterOperator.Equal, cashFlowTypeCode );
			// Records saved under another suffix stay hidden, even when they share the CashFlow
			// entity path.
			parameters.AddFilter<CashGridFilter>( t => t.EntityPathSuffix, FilterOperator.Equal, EntityPathSuffix );
		}
	}
}
