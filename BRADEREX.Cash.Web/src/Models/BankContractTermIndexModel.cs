/*
 * Defines a read-only listing model over BankContractTermVM rows keyed by long. The constructor
 * only forwards the path suffix and the context-dependent filters to the base class. All column
 * setup is in the FillPredefinedSettingsView override, which adds seven columns read from
 * BankContractTerm properties.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.Cash.Web.Models
{

	public class BankContractTermIndexModel : BaseReadOnlyModel<BankContractTermVM, long>
	{
		public BankContractTermIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
		{
		}

		protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
		{
			// A null parameters object is rejected before any column is added.
			if (parametersView == null)
				throw new System.ArgumentNullException(nameof(parametersView));

			// Columns are added in this order: account master code, bank branch code, bank code,
			// company code, start date, end date, fee amount. The first column reaches through two
			// navigation properties, Account and then Master.
			parametersView.AddColumn<BankContractTerm, long>(entity => entity.Account.Master.Code);
			parametersView.AddColumn<BankContractTerm, long>(entity => entity.BankBranch.Code);
			parametersView.AddColumn<BankContractTerm, long>(entity => entity.Bank.Code);
			parametersView.AddColumn<BankContractTerm, long>(entity => entity.Company.Code);
			parametersView.AddColumn<BankContractTerm, long>(entity => entity.StartDate);
			parametersView.AddColumn<BankContractTerm, long>(entity => entity.DateEnd);
			parametersView.AddColumn<BankContractTerm, long>(entity => entity.FeeAmount);
		}
	}
}
