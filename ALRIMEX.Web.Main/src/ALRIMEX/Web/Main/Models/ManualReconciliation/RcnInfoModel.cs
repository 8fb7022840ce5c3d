/*
 * Supplies the reconciliation info panel with dates in user and C# formats, button texts, number
 * precision, account fields and discrepancy limits. Init fills the culture-based values and a
 * RefreshRoute back to the current controller's "RefreshInfo" action. The generic subclass calls
 * the base Init first, then finds the account filter through a helper from the IoC container. It
 * calls InitOneAccInfo only when that filter selects a single numeric id. DiscrepancyInfo turns
 * lists of amount and percentage limits into one summary string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.RecEngine.Helpers;
using MiroLin.Tools;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;

namespace ALRIMEX.Web.Main.Models.ManualReconciliation
{
	public class DiscrepancyInfo
	{
		public string AccountId { get; set; }
		public string AccountCurrencyId { get; set; }
		public IReadOnlyCollection<decimal> DiscrepancyLimitsAmount { get; set; }
		public IReadOnlyCollection<decimal> DiscrepancyLimitsPercentage { get; set; }
		/// <summary>
		/// Computed on every read from the current limit lists and currency.
		/// </summary>
		public string DiscrLimitStr => GetDiscrepancyLimitString(DiscrepancyLimitsAmount, DiscrepancyLimitsPercentage, AccountCurrencyId);
		/// <summary>
		/// For amounts {5, 10}, percentages {1} and currency "EUR" it returns "Total: 3 (5 EUR - 10
		/// EUR) OR (1 %)"; for amounts {2.5, 2.5} alone it returns "Total: 2 (2.5 EUR)". The total
		/// counts entries, including duplicates.
		/// </summary>
		private static string GetDiscrepancyLimitString(IReadOnlyCollection<decimal> amountLimits,
			IReadOnlyCollection<decimal> percentageLimits, string currency)
		{
			if (amountLimits.IsNullOrEmpty() && percentageLimits.IsNullOrEmpty())
			{
				return string.Empty;
			}
			// The pooled builder goes back to the pool in GetStringAndRelease, so it must not be
			// touched after the return.
			var sb = PooledStringBuilder.Get(512);
			sb.Append("Total: ").Append((amountLimits?.Count ?? 0) + (percentageLimits?.Count ?? 0)).Append(' ');
			if (!amountLimits.IsNullOrEmpty())
			{
				// Min and max are compared after formatting to three decimals, so 1.0001 and
				// 1.0002 both become "1" and print as a single value.
				var min = amountLimits.Min().ToString("0.###", CultureInfo.InvariantCulture);
				var max = amountLimits.Max().ToString("0.###", CultureInfo.InvariantCulture);
				if (min != max)
				{
					sb.Append('(').Append(min).Append(' ').Append(currency).Append(" - ").Append(max).Append(' ').Append(currency).Append(')');
				}
				else
				{
					sb.Append('(').Append(min).Append(' ').Append(currency).Append(')');
				}
			}
			if (!percentageLimits.IsNullOrEmpty())
			{
				var min = percentageLimits.Min().ToString("0.###", CultureInfo.InvariantCulture);
				var max = percentageLimits.Max().ToString("0.###", CultureInfo.InvariantCulture);
				// " OR " is written only when an amount part was already written before the
				// percentage part.
				if (!amountLimits.IsNullOrEmpty())
				{
					sb.Append(" OR ");
				}
				if (min != max)
				{
					sb.Append('(').Append(min).Append(" % - ").Append(max).Append(" %)");
				}
				else
				{
					sb.Append('(').Append(min).Append(" %)");
				}
			}
			return sb.GetStringAndRelease();
		}
	}
	public abstract class RcnInfoModel<TSharedStatement, TId> : RcnInfoModel
		where TSharedStatement : class, IEntity<TId>
		where TId : IEquatable<TId>
	{
		protected abstract void InitOneAccInfo(FilterItem filter);
		public override void Init(ControllerContext context, GridFilterModel filterModel)
		{
			base.Init(context, filterModel);
			// When the helper finds no account filter, only the base values are set.
			var filter = IocContainer.Get<IReconciliationSharedStatementHelper<TSharedStatement, TId>>().GetAccountExtIdFilterItem(filterModel);
			// The parsed account id is discarded here; InitOneAccInfo receives the filter itself.
			if (filter == null || !IsOneItemFilter(filter, out _))
			{
				return;
			}
			InitOneAccInfo(filter);
		}
	}
	public class RcnInfoModel
	{
		public string RenderViewName { get; set; }
		public RouteValueDictionary RefreshRoute { get; set; }
		public DateTime ReconciliationDate { get; set; }
		public string ReconciliationDateStr => ReconciliationDate.ToString(UserCultureLocalizationHelper.ShortDateFormat);
		public string ReconciliationDateCS => ReconciliationDate.ToString(BaseLocalizationHelper.CSharpDateFormat);
		public string ShowRecResultBtnText { get; set; }
		public string HideRecResultBtnText { get; set; }
		public DateTime TransactionDate { get; set; }
		public string TransactionDateStr => TransactionDate.ToString(UserCultureLocalizationHelper.ShortDateFormat);
		public string TransactionDateCS => TransactionDate.ToString(BaseLocalizationHelper.CSharpDateFormat);
		public bool IsOppositeDirection { get; set; }
		public byte DecimalsNumber { get; set; }
		public List<DiscrepancyInfo> Discrepancy { get; set; }
		public string AccountCode { get; set; }
		public string AccountId { get; set; }
		public string AccountCurrencyId { get; set; }

		/// <summary>
		/// Returns true only for a non-negated Equal or In filter whose whole value parses as a
		/// long. An In value such as "1,2" fails the parse and returns false, with accId left at 0.
		/// </summary>
		protected virtual bool IsOneItemFilter(FilterItem filter, out long accId)
		{
			accId = 0;
			if (filter.IsNot)
			{
				return false;
			}
			if (filter.Operator == FilterOperator.Equal ||
				filter.Operator == FilterOperator.In)
			{
				if (long.TryParse(filter.FilterValue, out accId))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Derived overrides call this first, so RefreshRoute and the texts are set before any
		/// account-specific initialization.
		/// </summary>
		public virtual void Init(ControllerContext context, GridFilterModel filterModel)
		{
			if (context == null)
			{
				throw new System.ArgumentNullException("context");
			}
			ShowRecResultBtnText = SR.ShowPropositions;
			HideRecResultBtnText = SR.HidePropositions;
			// The culture's decimal digit count is narrowed to a byte.
			DecimalsNumber = (byte)UserCultureLocalizationHelper.GetDateNumberCulture().NumberFormat.NumberDecimalDigits;
			RefreshRoute = new RouteValueDictionary
			{
				{ "Area", context.RouteData.DataTokens["area"] },
				{ "Controller", context.RouteData.Values["controller"] },
				{ "Action", "RefreshInfo" }
			};
		}

	}
}
