/*
 * Declares which DTO members each model member of the treasury chart-and-grid cell depends on.
 * InitDependencyMap builds a dictionary whose keys are lambdas selecting a DiTreasuryModel
 * property and whose values are arrays of lambdas selecting DiTreasuryDto properties. Every entry
 * pairs a model property with the DTO property of the same name. A new dictionary is built on each
 * call and returned to the base class unchanged.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using RALRENEX.BL.Data.Portlets.NetTreasury;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace RALRENEX.Web.Models.Portlets
{
	public class DiTreasuryChartNGridBuilder : BaseCustomChartCellIndexModel<DiTreasuryModel, DiTreasuryDto, StackedCustomChartCell<DiTreasuryModel, DiTreasuryDto>>
	{
		/// <summary>
		/// Expression keys compare by reference, so adding a second lambda for the same model
		/// property does not throw; it creates a separate entry.
		/// </summary>
		protected override Dictionary<Expression<System.Func<DiTreasuryModel, object>>, Expression<System.Func<DiTreasuryDto, object>>[]> InitDependencyMap()
		{
			var dependencyMap = new Dictionary<Expression<System.Func<DiTreasuryModel, object>>, Expression<System.Func<DiTreasuryDto, object>>[]>();
		    // Each value is an array, so one model member could list several DTO members; every
		    // array here has one element.
		    dependencyMap.Add(t => t.Name, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.Name });
		    dependencyMap.Add(t => t.OverdraftAuthority, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.OverdraftAuthority });
		    dependencyMap.Add(t => t.BankAccountOverdraft, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.BankAccountOverdraft });
		    dependencyMap.Add(t => t.BankAvailability, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.BankAvailability });
		    dependencyMap.Add(t => t.CreditAuthorization, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.CreditAuthorization });
		    dependencyMap.Add(t => t.FinancingOutstranding, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.FinancingOutstranding });
		    dependencyMap.Add(t => t.InvestmentOutstranding, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.InvestmentOutstranding });
		    dependencyMap.Add(t => t.FinancingAndInvestmentAvaliability, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.FinancingAndInvestmentAvaliability });
		    dependencyMap.Add(t => t.IntercoOverdraftAuthorization, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.IntercoOverdraftAuthorization });
		    dependencyMap.Add(t => t.IntercoAccountBalances, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.IntercoAccountBalances });
		    dependencyMap.Add(t => t.IntercoAvaliability, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.IntercoAvaliability });
		    // Property names are used exactly as declared on both types; the lambdas bind to real
		    // members, so renaming a property on either side breaks compilation here.
		    dependencyMap.Add(t => t.ImmeditateAvailability, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.ImmeditateAvailability });
		    dependencyMap.Add(t => t.TheoreticalAvailability, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.TheoreticalAvailability });
		    dependencyMap.Add(t => t.RealAvailability, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.RealAvailability });
		    dependencyMap.Add(t => t.InvestmentAuthorization, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.InvestmentAuthorization });
            dependencyMap.Add(t => t.FinancingAuthorization, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.FinancingAuthorization });
            dependencyMap.Add(t => t.InvestmentAvaliability, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.InvestmentAvaliability });
            // This is the last of eighteen entries; a model member that needs DTO data gets its
            // own Add with a matching pair of lambdas.
            dependencyMap.Add(t => t.FinancingAvaliability, new Expression<System.Func<DiTreasuryDto, object>>[] { t => t.FinancingAvaliability });

            return dependencyMap;
		}
	}
}
