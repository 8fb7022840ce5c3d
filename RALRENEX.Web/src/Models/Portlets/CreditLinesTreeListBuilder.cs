/*
 * Builds a credit line tree list model by tying each CreditLinesPortletModel property to the
 * DiCreditLineDto property it is filled from, and lets callers hide columns by code.
 * InitDependencyMap hands that mapping to the base class, while HideCollumns sets a flag on
 * entries in the inherited _columns list. Hiding only flags columns, so it works only on codes
 * that are already present in _columns.
 */
using System;
using System.Linq;

using RALRENEX.BL.Data.Portlets.CreditLineReport;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace RALRENEX.Web.Models.Portlets
{
	/// <summary>
	/// Класс, который строит модель на основе вьюшки
	/// </summary>
	public class CreditLinesTreeListBuilder : BaseCreditLineTreeListCellIndexModel<CreditLinesPortletModel, DiCreditLineDto>
	{
		#region Hide columns

		/// <summary>
		/// Скрывает колонки
		/// </summary>
		public void HideCollumns(System.Collections.Generic.IList<string> codesToHide)
		{
			// A null list is rejected before any column is touched, while an empty list leaves
			// every column unchanged.
			if (codesToHide is null)
			{
				throw new ArgumentNullException(nameof(codesToHide));
			}

			foreach (var code in codesToHide)
			{
				// First throws InvalidOperationException when no column has the code, so an
				// unknown code ends the loop and the columns for earlier codes in the list stay
				// hidden. A code listed twice just sets the flag again.
				_columns.First(x => x.Code == code).IsHiden = true;
			}
		}

		#endregion Hide columns

		/// <summary>
		/// Each key selects a model property, and its value is an array of DTO selectors, so one
		/// model property may depend on several DTO properties. Here every array holds a single
		/// selector.
		/// </summary>
		protected override System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression<Func<CreditLinesPortletModel, object>>, System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[]> InitDependencyMap()
		{
			// The keys are expression instances, which Dictionary compares by reference, so Add
			// would not reject a second entry for the same property.
			var dependencyMap = new System.Collections.Generic.Dictionary<System.Linq.Expressions.Expression<Func<CreditLinesPortletModel, object>>, System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[]>();

			// Сопоставление вьюшки и адаптированной модели для отображения Gridtreelist
			dependencyMap.Add(t => t.Id, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Id });
			// All seventeen entries map a model property to the DTO property of the same name. Id
			// and ParentId are mapped the same way as the data fields.
			dependencyMap.Add(t => t.ParentId, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.ParentId });
			dependencyMap.Add(t => t.Code, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Code });
			dependencyMap.Add(t => t.Group, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Group });
			dependencyMap.Add(t => t.Description, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Description });
			dependencyMap.Add(t => t.SubCategory, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.SubCategory });
			dependencyMap.Add(t => t.TransactionCode, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.TransactionCode });
			dependencyMap.Add(t => t.Company, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Company });
			dependencyMap.Add(t => t.Counterparty, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Counterparty });
			dependencyMap.Add(t => t.ValidityPeriodFrom, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.ValidityPeriodFrom });
			dependencyMap.Add(t => t.ValidityPeriodTo, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.ValidityPeriodTo });
			dependencyMap.Add(t => t.Currency, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Currency });
			dependencyMap.Add(t => t.ReportCcy, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.ReportCcy });
			dependencyMap.Add(t => t.DecimalNumbers, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.DecimalNumbers });
			dependencyMap.Add(t => t.Authorization, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Authorization });
			dependencyMap.Add(t => t.Use, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Use });
			dependencyMap.Add(t => t.Available, new System.Linq.Expressions.Expression<Func<DiCreditLineDto, object>>[] { t => t.Available });

			return dependencyMap;
		}
	}
}
