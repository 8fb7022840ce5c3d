/*
 * Builds the KPI tile for one payment transfer state. GetKpiModel uses KPIBy to pick a list filter
 * and a matching predicate, counts the matching transfers, totals their amounts in the reference
 * currency, and links to the list task filtered the same way. Subclasses supply the header through
 * GetHeaderByKpi, which the model and DisplayName both read via GetHeaderByFIleState. TRights is
 * used only for the read-rights check.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using ALRIMEX.Web.Main;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
	public class PaymentKpiVirtualWidgetHandlerBase<T, TParticipants, TProperties, TRights> : BaseKpiVirtualWidgetHandler<T, PaymentTransferState>
		where T : PaymentTransferBase<TParticipants, TProperties>
		where TParticipants : PaymentTransferBaseParticipants, new()
		where TProperties : PaymentTransferBaseProperties, new()
		where TRights : FunctionalRightsContainer
	{
		/// <summary>
		/// Passes null for every base argument, including the state parser.
		/// </summary>
		public PaymentKpiVirtualWidgetHandlerBase() : base(null, null, null, null) { }

		/// <summary>
		/// The lambda turns the state text taken from the widget name into a PaymentTransferState
		/// by member name.
		/// </summary>
		public PaymentKpiVirtualWidgetHandlerBase(string widgetName, string baseWidgetHandlerName, string handlerSuffix) :
			base(widgetName, baseWidgetHandlerName, handlerSuffix, (input) => FastEnumUtility.FastEnum.Parse<PaymentTransferState>(input))
		{ }

		protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, System.Web.Mvc.UrlHelper urlHelper)
		{
			FilterInfo[] filter = null;
			var kpi = String.Empty;

			var today = DateTimeHelper.CurrentUserToday;

			IQueryable<T> transactions = IocContainer.Get<IRepository<T, long>>().Queryable;
			NumberFormatInfo numberFormat = UserCultureLocalizationHelper.GetDateNumberCulture().NumberFormat;

			// Each case builds two things that must select the same rows: the FilterInfo list for
			// the click-through list and the predicate for the counted KPI. A state not listed
			// leaves filter null and kpi empty.
			switch (KPIBy)
			{
				case PaymentTransferState.ToComplete:
					filter = new[] {
						new FilterInfo { PPI  = PropertyPathInfo.Create<T, PaymentTransactionStatus>(b => b.LifecycleStatus), Operator=FilterOperator.Equal, Value= nameof(PaymentTransactionStatus.ToComplete) }
					};
					kpi = GetPaymentKpiByStatus(transactions, numberFormat,
						t => t.LifecycleStatus == PaymentTransactionStatus.ToComplete);
					break;
				case PaymentTransferState.Ready:
					// Ready and Sent also restrict to transfers dated today, with the date
					// formatted in the C# date format and current culture; ToComplete and Error
					// count every date.
					filter = new[] {
						new FilterInfo { PPI  = PropertyPathInfo.Create<T, DateTime>(t => t.Properties.TrnDate), Operator=FilterOperator.Equal, Value= today.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur()) },
						new FilterInfo { PPI  = PropertyPathInfo.Create<T, PaymentTransactionStatus>(b => b.LifecycleStatus), Operator=FilterOperator.Equal, Value= nameof(PaymentTransactionStatus.Ready) }
					};
					kpi = GetPaymentKpiByStatus(transactions, numberFormat,
						t => t.LifecycleStatus == PaymentTransactionStatus.Ready &&
							t.Properties.TrnDate == today);
					break;
				case PaymentTransferState.Error:
					// The In operator takes the four error statuses joined by semicolons, matching
					// the four-way OR in the predicate below.
					filter = new[] {
						new FilterInfo { PPI  = PropertyPathInfo.Create<T, PaymentTransactionStatus>(b => b.LifecycleStatus), Operator=FilterOperator.In, Value= string.Join(";",
							new[] { nameof(PaymentTransactionStatus.SendingError), nameof(PaymentTransactionStatus.SendError), nameof(PaymentTransactionStatus.BankingStatusError), nameof(PaymentTransactionStatus.GetBankingStatusError) }) }
					};
					kpi = GetPaymentKpiByStatus(transactions, numberFormat,
						t => t.LifecycleStatus == PaymentTransactionStatus.SendingError ||
							t.LifecycleStatus == PaymentTransactionStatus.SendError ||
							t.LifecycleStatus == PaymentTransactionStatus.BankingStatusError ||
							t.LifecycleStatus == PaymentTransactionStatus.GetBankingStatusError);
					break;
				case PaymentTransferState.Sent:
					filter = new[] {
						new FilterInfo { PPI  = PropertyPathInfo.Create<T, DateTime>(t => t.Properties.TrnDate), Operator=FilterOperator.Equal, Value= today.ToString(BaseLocalizationHelper.CSharpDateTimeFormat, Cult.Cur()) },
						new FilterInfo { PPI  = PropertyPathInfo.Create<T, PaymentTransactionStatus>(b => b.LifecycleStatus), Operator=FilterOperator.Equal, Value= nameof(PaymentTransactionStatus.Sent) }
					};
					kpi = GetPaymentKpiByStatus(transactions, numberFormat,
						t => t.LifecycleStatus == PaymentTransactionStatus.Sent &&
							t.Properties.TrnDate == today);
					break;
				default:
					break;
			}

			// The list task for T's full type name gets the same filter, so a click opens the rows
			// that were counted.
			var listTaskLink = ControllerTools.GetListTaskLink(typeof(T).FullName, "/");
			var url = GetUrl(listTaskLink, filter);

			return new KpiChildWidgetModel
			{
				Header = GetHeaderByFIleState,
				KPIs = new List<string> { kpi },
				Footer = SR.Keys_SR.GetString(KPIBy.ToStringEnum()),
				ClickUrl = url
			};
		}

		/// <summary>
		/// The predicate is a Func, so Count and Where bind to the LINQ-to-objects overloads: the
		/// queryable is enumerated in memory, once for the count and again for the total. For
		/// example, 3 transfers totalling 1234.5 give "3 (1,234.50" plus the currency Id and ")"
		/// under a format with comma grouping and two decimals.
		/// </summary>
		private static string GetPaymentKpiByStatus(IQueryable<T> transactions, NumberFormatInfo numberFormat, Func<T, bool> statusFilterFunc)
			=> transactions.Count(statusFilterFunc).ToStringInvariant() +
				" (" + GetTotalCtrvAmount(transactions.Where(statusFilterFunc), numberFormat) + ")";

		/// <summary>
		/// Returns N/A when the DefaultQPSetting value or the reference currency is null. Otherwise
		/// each CntrvAmount is multiplied by today's debit rate from the AccToDb master account
		/// currency to the reference currency; e.g. 100 at rate 1.1 plus 50 at rate 1 gives 160.
		/// </summary>
		private static string GetTotalCtrvAmount(IEnumerable<T> paymentTransfers, NumberFormatInfo numberFormat)
		{
			var tcc = IocContainer.Get<DefaultQPSetting>().Value;
			if (tcc == null)
			{
				return "N/A";
			}

			var refCurrency = IocContainer.Get<DefaultAreaSetting>().Value.RefCurrency;
			if (refCurrency == null)
			{
				return "N/A";
			}

			var transaction = paymentTransfers;
			var totalAmount = 0m;
			var today = DateTimeHelper.CurrentUserToday;
			foreach (var item in transaction)
			{
				totalAmount += item.Properties.CntrvAmount * CurrencyRateQuoteHelper.GetQuote(item.Participants.AccToDb.Master, item.Participants.AccToDb.Master.Currency, refCurrency, RateDirection.Debit, today, tcc).CalcRate;
			}
			return $"{totalAmount.ToString("N", numberFormat)}{refCurrency.Id}";
		}

		/// <summary>
		/// Fills the shared template with the subclass header and the state's caption, formatted
		/// with the invariant culture.
		/// </summary>
		public override string DisplayName
		{
			get
			{
				return string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate,
					GetHeaderByFIleState,
					KPIBy.GetEnumElementCaption());
			}
		}
		public override string Description
		{
			get
			{
				return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName;
			}
		}
		public override string WidgetGroupDisplayName { get { return SR.PaymentTransferStatuses; } }

		/// <summary>
		/// Collects the ids of the read rights declared on TRights and requires all of them; access
		/// is granted when enforcing the policy with null arguments reports no violation.
		/// </summary>
		public override bool NeededRightsGranted
		{
			get
			{
				var requiredRights = new List<string>(1);
				requiredRights.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<TRights>(typeof(ReadRight)));
				var requiredVPolicy = new RequireAllFunctionalRightPolicy(requiredRights);
				return !requiredVPolicy.Enforce(null, null).ViolationOccured;
			}
		}

		/// <summary>
		/// Forwards to the virtual GetHeaderByKpi, which returns null here unless a subclass
		/// overrides it.
		/// </summary>
		public string GetHeaderByFIleState { get { return GetHeaderByKpi(); } }

		protected virtual string GetHeaderByKpi() { return null; }
	}
}
