/*
 * Defines the read-only list of banking files. The constructor passes the path suffix and the
 * context filters to the base model. Two overrides fill the predefined column set and the quick
 * filters.
 */
namespace BRADEREX.Cash.Web.Models.Payment
{
	using System;
	using System.Collections.Generic;
	using MiroLin.Web.ViewModels;
	using MiroLin.Tech.BL.EntityProjectionSettings;	
	using MiroLin.BL;
	using ALRIMEX.Web.Main.Models.ReadOnlyModel;
	using BRADEREX.Cash.BL.Data.Payment;
	
	public class BankingFileIndexModel : BaseReadOnlyModel<BankingFileVM, long>
	{		
        public BankingFileIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
			: base(entityPathSuffix, contextDependentFilters)
		{
		}

		/// <summary>
		/// Adds four columns plus the Transfers detail. Every call passes long, the same key type
		/// the class gives its base.
		/// </summary>
		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			if (parametersView == null) throw new ArgumentNullException(nameof(parametersView));			
            
			parametersView.AddColumn<BankingFile, long>(e => e.FileId);
			parametersView.AddColumn<BankingFile, long>(e => e.StateDate);
			parametersView.AddColumn<BankingFile, long>(e => e.FileStatus);
			parametersView.AddColumn<BankingFile, long>(e => e.ErrorMessage);
			parametersView.AddDetail<BankingFile, long>(e => e.Transfers);			
		}

		protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
		{
			// Rejects a null parameter set, then offers quick filters on FileId and FileStatus.
			if (parametersFilter == null) throw new ArgumentNullException(nameof(parametersFilter));
			
			parametersFilter.AddFilter<BankingFile, long>(e => e.FileId);
			parametersFilter.AddFilter<BankingFile, long>(e => e.FileStatus);
		}			
	}
}
