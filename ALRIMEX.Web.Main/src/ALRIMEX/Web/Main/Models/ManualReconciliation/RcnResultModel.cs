/*
 * Holds what the manual reconciliation results view needs: result rows, paging, a resolve flag,
 * the reconcile dialog model and one route per controller action. The shorter constructor takes
 * the area and controller names from the model context and forwards them to the longer one. The
 * longer constructor sets the page, a fixed page size of 10 and every route. Each
 * RcnResultGridItem pairs statement lines from two sides with their sums and discrepancy.
 * DetailsOf wraps one item in a details model built from this model's context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Routing;

using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;

namespace ALRIMEX.Web.Main.Models.ManualReconciliation
{
	public partial class RcnResultModel : RcnResultBaseGridModel
	{
		/// <summary>
		/// The null-conditional lets a null context get through the chained and base constructors,
		/// which run first; only then does the check below throw.
		/// </summary>
		public RcnResultModel(string entityPathSuffix, bool isFromResCard,
			ReadOnlyModel.BaseModelContext modelContext, Type entityTypeA, Type entityTypeB, Type rcnResultType, int page) : 
			this(entityPathSuffix, isFromResCard, modelContext, entityTypeA, entityTypeB, rcnResultType, modelContext?.AreaName, modelContext?.ControllerName, page)
		{
			if (modelContext == null)
			{
				throw new ArgumentNullException(nameof(modelContext));
			}
		}

		/// <summary>
		/// Routes point at the result controller's actions; page 0 or below loads all results unpaged.
		/// </summary>
		public RcnResultModel(string entityPathSuffix, bool isFromResCard, ReadOnlyModel.BaseModelContext modelContext,
			Type entityTypeA, Type entityTypeB, Type rcnResultType, string areaName, string controllerName, int page)
			: base(entityPathSuffix, isFromResCard, modelContext, entityTypeA, entityTypeB, rcnResultType)
		{
			PageNumber = page;
			PageSize = 10;
			// Each route shares the constructor's area and controller names and differs only in
			// its action name.
			RouteValueDictionary Route(string action) => new RouteValueDictionary { { "Area", areaName }, { "Controller", controllerName }, { "Action", action } };
			AcceptRcnResultRoute = Route("AcceptRcnResult");
			AddStatementRoute = Route("AddStatement");
			DeleteStatementRoute = Route("DeleteStatement");
			ReconcileRcnResultRoute = Route("ReconcileRcnResult");
			CreateRcnResultRoute = Route("CreateRcnResult");
			DeleteRcnResultRoute = Route("DeleteRcnResult");
			ReloadResultsRoute = Route("ReloadResults");
			ReloadDetailsRoute = Route("ReloadDetails");
		}

		public IEnumerable<RcnResultGridItem> Results { get; set; }
		/// <summary>A result's two sides as the details view (_RcnResultDetails) draws them.</summary>
		public ReconciliationResult.RcnResultDetailModel DetailsOf(RcnResultGridItem result) =>
			new ReconciliationResult.RcnResultDetailModel(EntityPathSuffix, IsFromResCard, MModelContext, EntityTypeA, EntityTypeB, RcnResultType) { Result = result };
		public override int PageNumber { get; }
		public int PageSize { get; set; }
		public bool ResolveMode { get; set; }
		public ReconcileDialogModel ReconcileModal { get; set; }

		/// <summary>
		/// This route and ReconcileRcnResultRoute have public setters; outside the class, the other
		/// routes can only be read.
		/// </summary>
		public RouteValueDictionary AcceptRcnResultRoute { get; set; }
		public RouteValueDictionary AddStatementRoute { get; private set; }
		public RouteValueDictionary DeleteStatementRoute { get; private set; }
		public RouteValueDictionary ReconcileRcnResultRoute { get; set; }
		public RouteValueDictionary CreateRcnResultRoute { get; private set; }
		public RouteValueDictionary DeleteRcnResultRoute { get; private set; }
		public RouteValueDictionary ReloadResultsRoute { get; private set; }
		public RouteValueDictionary ReloadDetailsRoute { get; private set; }
	}

	[DisplayResource(typeof(SR), typeof(SR))]
	public class RcnResultGridItem
	{
		public long Id { get; set; }

		[Display(Name = "Account", ResourceType = typeof(SR))]
		public string AccountCode { get; set; }

		public MiroLin.Tech.BL.RecEngine.RcnType ResTp { get; set; }

		public bool IsManual { get; set; }

		public int Ver { get; set; }

		public int CommentsCount { get; set; }

		/// <summary>
		/// Entities1 and Entities2 hold each side's statement lines; Sum1 and Sum2 are stored as
		/// given rather than computed from those lines here.
		/// </summary>
		public IEnumerable<RcnStatementGridItemForEntity1> Entities1 { get; set; }
		public IEnumerable<RcnStatementGridItemForEntity2> Entities2 { get; set; }

		public decimal Sum1 { get; set; }
		public decimal Sum2 { get; set; }

		public decimal Discrepancy { get; set; }

		public bool IsDebit { get; set; }

		public byte? DecimalsNumber { get; set; }
		/// <summary>
		/// Uses DecimalsNumber digits when it is set, and otherwise the user culture's default
		/// number of decimal digits. For example, a Discrepancy of 1234.5 with DecimalsNumber 2
		/// gives "1,234.50" in an English-style culture. That text is followed by a space and the
		/// income symbol when IsDebit is true, or the expense symbol when it is false.
		/// </summary>
		public string FormattedDiscrepancy
		{
			get
			{
				var culture = UserCultureLocalizationHelper.GetDateNumberCulture();
				byte precision = DecimalsNumber ?? (byte)culture.NumberFormat.NumberDecimalDigits;

				string sign = IsDebit ? DirectionIncomeSymbol : DirectionExpenseSymbol;

				return Discrepancy.ToString("N" + precision.ToStringInvariant(), culture) + " " + sign;
			}
		}

		public string DirectionIncomeSymbol { get; set; }
		public string DirectionExpenseSymbol { get; set; }
	}

	public abstract class RcnStatementGridItemBase
	{
		public long Id { get; set; }

		public string Code { get; set; }

		public DateTime TrnDate { get; set; }

		public decimal Amount { get; set; }

		public string CurrencyId { get; set; }

		public byte CurrencyDecimalsNumber { get; set; }

		/// <summary>
		/// A plain stored string, unlike FormattedDiscrepancy, which is computed on each read.
		/// </summary>
		public string FormattedAmount { get; set; }

		public string Description { get; set; }

		public bool IsDebit { get; set; }

		public DateTime ValueDate { get; set; }

		public long ResultId { get; set; }
	}

	[DisplayResource(typeof(SR), typeof(SR))]
	public class RcnStatementGridItemForEntity1 : RcnStatementGridItemBase
	{
		public string TransactionInstructionId { get; set; }
	}

	[DisplayResource(typeof(SR), typeof(SR))]
	public class RcnStatementGridItemForEntity2 : RcnStatementGridItemBase
	{
		public string VouncherNB { get; set; }
	}
}
