/*
 * Supplies one dashboard KPI widget per bank, and each widget counts the bank statements imported
 * today for that bank. The factory builds one widget name per Bank row and resolves a
 * "FactoryTypeName#BankStmntsByBank{id}Handler" string back into a handler. The handler gets its
 * count from a query. Its click link opens the statement list with filters that repeat the same
 * criteria. The bank code is looked up once, cached, and used as the footer and in the display
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Security;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Widgets;
using BRADEREX.GeneralSetup;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.RightPolicy;
using MiroLin.Tech.BL.Security.Rights;
using ALRIMEX.Web.Main;
using SR = BRADEREX.Reconciliation.Web.SR;

namespace BRADEREX.Reconciliation.Web.Controllers.Widgets
{
	public class BankStmntsByBankKpiVirtualWidgetFactory : BaseKpiChildWidgetHandler, IVirtualWidgetProvider
	{
		private const string BASE_WIDGET_HANDLER_NAME = "BankStmntsByBank";
		private const string HANDLER_SUFFIX = "Handler";

		public IWidgetHandler GetVirtualWidget(string widgetName)
		{
			if (widgetName == null) { throw new ArgumentNullException("widgetName"); }

			var arr = widgetName.Split('#');
			if (arr.Length != 2)
			{
				return null;
			}
			if (arr[0] != GetType().Name)
			{
				return null;
			}
			return new BankStmntsByBankKpiVirtualWidgetHandler(arr[1], BASE_WIDGET_HANDLER_NAME, HANDLER_SUFFIX);
		}

		public IReadOnlyList<KeyValuePair<IWidgetHandler, string>> GetVirtualWidgets()
		{
			return GetVirtualWidgetsNames().Select(widgetName => new KeyValuePair<IWidgetHandler, string>(GetVirtualWidget(widgetName), widgetName)).ToList();
		}

		public IReadOnlyList<string> GetVirtualWidgetsNames()
		{
			// Builds one name per bank; for example, bank id 5 gives
			// "BankStmntsByBankKpiVirtualWidgetFactory#BankStmntsByBank5Handler". An empty Bank
			// table gives an empty list, and every name built here passes the prefix check in
			// GetVirtualWidget.
			return IocContainer.Get<IRepository<Bank, int>>().Queryable.Select(bnk => GetType().Name + "#" + BASE_WIDGET_HANDLER_NAME + bnk.Id.ToStringInvariant() + HANDLER_SUFFIX).ToList();

		}
	}


	public class BankStmntsByBankKpiVirtualWidgetHandler : BaseKpiVirtualWidgetHandler<BnkStatement, int>
	{
		private string _bankCode;

		public BankStmntsByBankKpiVirtualWidgetHandler()
			: base(null, null, null, null)
		{
		}

		/// <summary>
		/// The key parser maps a null, empty or whitespace string to 0 and otherwise uses
		/// int.Parse, which throws on non-numeric text.
		/// </summary>
		public BankStmntsByBankKpiVirtualWidgetHandler(string widgetName, string daseWidgetHandlerName, string handlerSuffix)
			: base(widgetName, daseWidgetHandlerName, handlerSuffix, (str) => string.IsNullOrWhiteSpace(str) ? 0 : int.Parse(str))
		{
		}

		protected override KpiChildWidgetModel GetKpiModel(IReadOnlyDictionary<string, string> parameters, UrlHelper urlHelper)
		{
			string lnk = ControllerTools.GetListTaskLink(typeof(BnkStatement).FullName, "/", null);

			var now = DateTimeHelper.UtcToday;
			// The day runs from today's UTC date through its last tick, for example from 00:00:00
			// up to 23:59:59.9999999. Both bounds are inclusive here.
			var endOfTheDay = now.Date.AddDays(1).AddTicks(-1);

			// These filters repeat the four conditions of the Count below, so the list opened by
			// ClickUrl shows the same statements the KPI counts. Values are passed as strings,
			// with dates in CSharpDateFormat.
			var flt = new[]
            {
                    new FilterInfo
                    {
                        PPI = PropertyPathInfo.Create<BnkStatement, DateTime>(b => b.CreationDateTime),
                        Operator = FilterOperator.GreaterThanOrEqual,
                        Value = now.ToString(BaseLocalizationHelper.CSharpDateFormat)
                    },
                    new FilterInfo
                    {
                        PPI = PropertyPathInfo.Create<BnkStatement, DateTime>(b => b.CreationDateTime),
                        Operator = FilterOperator.LessThanOrEqual,
                        Value = endOfTheDay.ToString(BaseLocalizationHelper.CSharpDateFormat)
                    },
                    new FilterInfo
                    {
                        PPI = PropertyPathInfo.Create<BnkStatement, byte>(b => b.Origin.Id),
                        Operator = FilterOperator.Equal,
                        Value = StatementOriginRec.Imported.Id.ToStringInvariant()
                    },
                    new FilterInfo
                    {
                        PPI = PropertyPathInfo.Create<BnkStatement, long>(b => b.Account.Master.Branch.Bank.Id),
                        Operator = FilterOperator.Equal,
							Value = KPIBy.ToStringInvariant()
                    }
                };

			// Counts statements created today with the Imported origin whose account's branch
			// belongs to the bank that KPIBy selects.
			int kpi = IocContainer.Get<IRepository<BnkStatement, long>>().Queryable.Count(
					b =>
						b.CreationDateTime >= now &&
						b.CreationDateTime <= endOfTheDay &&
						b.Origin.Id == StatementOriginRec.Imported.Id &&
						b.Account.Master.Branch.Bank.Id == KPIBy);

			return new KpiChildWidgetModel
			{
				Header = WidgetGroupDisplayName,
				KPIs = new List<string> { kpi.ToStringInvariant() },
				Footer = BankCode,
				ClickUrl = GetUrl(lnk, flt)
			};
		}

		/// <summary>
		/// The code is fetched on first use and kept in _bankCode. If no bank matches,
		/// FirstOrDefault yields null, and the lookup runs again on every access.
		/// </summary>
		protected string BankCode
		{
			get
			{
				return _bankCode ?? (_bankCode =
				IocContainer.Get<IRepository<Bank, int>>().Queryable.Where(bnk => bnk.Id == KPIBy).Select(bnk => bnk.Code).FirstOrDefault());
			}
		}

		public override string DisplayName
		{
			get { return string.Format(Cult.Inv(), ALRIMEX.Web.Main.SR.WidgetDisplayNameTemplate, WidgetGroupDisplayName, BankCode); }
		}

		public override string Description
		{
			get { return ALRIMEX.Web.Main.SR.WidgetToDisplay + DisplayName; }
		}

		public override string WidgetGroupDisplayName
		{
			get { return SR.BankStatementsImportedTodayByBank; }
		}

		/// <summary>
		/// The widget needs read rights on statements, accounts, branches and banks, which matches
		/// the path the count navigates. All of them must be granted.
		/// </summary>
		public override bool NeededRightsGranted
		{
			get
			{
				var checkList = new List<string>();

				checkList.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BnkStatementRights>(typeof(ReadRight)));
				checkList.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<AccountRights>(typeof(ReadRight)));
				checkList.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BankBranchRights>(typeof(ReadRight)));
				checkList.AddRange(FunctionalRightsContainer.FunctionalRightExpressions2Ids<BankRights>(typeof(ReadRight)));

				return !new RequireAllFunctionalRightPolicy(checkList)
						.Enforce(null, null).ViolationOccured;
			}
		}
	}
}
