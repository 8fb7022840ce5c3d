/*
 * Registers validation for CashGridStructure: each row must pass its own validation, and one
 * instance rule checks how the groupings are combined. The rule runs every check and adds a
 * message for each failure instead of stopping at the first one. It returns false if any message
 * was added.
 */
using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using NHibernate.Validator.Engine;
using System.Linq;

namespace BRADEREX.Cash.BL.Setup
{
	public class CashGridStructureValidator : BaseSettingParametersValidator<CashGridStructure>
	{
		public CashGridStructureValidator()
		{
			this.Define(x => x.Rows).HasValidElements();
			ValidateInstance
				.By((structure, validationContext) =>
				{
					var res = true;
					// Only one message is raised for the whole collection, even when several types
					// are duplicated.
					if (structure.Groupings.Count(x => x.Type == CashGridGroupingType.SubCategory) > 1 ||
					    structure.Groupings.Count(x => x.Type == CashGridGroupingType.Status) > 1 ||
					    structure.Groupings.Count(x => x.Type == CashGridGroupingType.Code) > 1)
					{
						res = false;
						validationContext.AddInvalid(SR.ValidationErrOnlyOneGrouping, $"Groupings[]");
					}
					
					if (structure.AccountsGroupings.Count(x => x.Type == CashGridAccountsGroupingType.Company) > 1 || 
					    structure.AccountsGroupings.Count(x => x.Type == CashGridAccountsGroupingType.Bank) > 1 || 
					    structure.AccountsGroupings.Count(x => x.Type == CashGridAccountsGroupingType.Currency) > 1 || 
					    structure.AccountsGroupings.Count(x => x.Type == CashGridAccountsGroupingType.BankGroup) > 1|| 
					    structure.AccountsGroupings.Count(x => x.Type == CashGridAccountsGroupingType.AccountGroup) > 1|| 
					    structure.AccountsGroupings.Count(x => x.Type == CashGridAccountsGroupingType.CompanyGroup) > 1)
					{
						res = false;
						validationContext.AddInvalid(SR.ValidationErrOnlyOneAccountsGrouping, $"AccountsGroupings[]");
					}
					
					var codeGrouping = structure.Groupings.FirstOrDefault(x => x.Type == CashGridGroupingType.Code);
					// A Code grouping is required only for the CASH_GRID suffix; other suffixes
					// may omit it.
					if (structure.EntityPathSuffix == "CASH_GRID")
					{
						if (codeGrouping == null)
						{
							res = false;
							validationContext.AddInvalid(SR.ValidationErrCodeGroupingRequired, $"Groupings[]");
						}
					}

					var subCatGrouping = structure.Groupings.FirstOrDefault(x => x.Type == CashGridGroupingType.SubCategory);
					if (subCatGrouping != null)
					{
						// Budget structures never allow a SubCategory grouping, and the error path
						// uses that grouping's Order as its index.
						if (structure.Type == CashGridType.Budget)
						{
							res = false;
							validationContext.AddInvalid(SR.ValidationErrBudgetSubCatGrouping, $"Groupings[{subCatGrouping.Order}].Type");
						}
						else if (codeGrouping!=null)
						{
							if (subCatGrouping.Order >= codeGrouping.Order)
							{
								res = false;
								validationContext.AddInvalid(SR.ValidationErrCodeSubCatGrouping, $"Groupings[]");
							}
						}
					}

					// Both balance-grid suffixes need at least one balance row, while other grids
					// may have none.
					if (structure.EntityPathSuffix == "CASH_BALANCE_GRID" || structure.EntityPathSuffix == "AF_BALANCE_GRID")
					{
						if (structure.BalanceRows.Count==0)
						{
							res = false;
							validationContext.AddInvalid(SR.ValidationErrBalanceRowsRequired, $"BalanceRows[]");
						}
					}

					return res;
				});
		}
	}
}
