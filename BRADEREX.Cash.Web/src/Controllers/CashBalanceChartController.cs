/*
 * Describes the cash balance chart grid. CashBalanceChartBuilder maps each CashBalanceModel
 * property to the chart DTO property of the same name. CashBalanceCustomCellsConfiguration
 * registers that builder under the CASH_BALANCE_CHART key and adds one Balance column, built as a
 * series over date and currency.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Data.Portlets;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models.CashBalancePortlet;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using ALRIMEX.Web.Main.Controllers.Widgets;
using ALRIMEX.Web.Main.Models.CustomCellTemplates;

namespace BRADEREX.Cash.Web.Controllers
{
	public class CashBalanceChartBuilder : BaseCustomChartCellIndexModel<CashBalanceModel, CashBalanceChartDto, CustomChartCell<CashBalanceModel, CashBalanceChartDto>>
	{
		/// <summary>
		/// Each entry is one-to-one: a model property maps to a one-element array holding the DTO
		/// property of the same name, for Balance, BalanceRecDec, BalanceExpDec, Date and Ccy.
		/// </summary>
		protected override Dictionary<Expression<Func<CashBalanceModel, object>>, Expression<Func<CashBalanceChartDto, object>>[]> InitDependencyMap()
		{
			var res = new Dictionary<Expression<Func<CashBalanceModel, object>>, Expression<Func<CashBalanceChartDto, object>>[]>();
			res.Add(t => t.Balance, new Expression<Func<CashBalanceChartDto, object>>[] { t => t.Balance });
			res.Add(t => t.BalanceRecDec, new Expression<Func<CashBalanceChartDto, object>>[] { t => t.BalanceRecDec });
			res.Add(t => t.BalanceExpDec, new Expression<Func<CashBalanceChartDto, object>>[] { t => t.BalanceExpDec });
			res.Add(t => t.Date, new Expression<Func<CashBalanceChartDto, object>>[] { t => t.Date });
			res.Add(t => t.Ccy, new Expression<Func<CashBalanceChartDto, object>>[] { t => t.Ccy });
			return res;
		}
	}

	public class CashBalanceCustomCellsConfiguration : BasePredefinedCustomCellGridConfig<CashBalanceModel, CashBalanceChartDto>
	{
		public const string BALANCE = "Balance";
		public const string DATE = "Date";

		public CashBalanceCustomCellsConfiguration()
				: base("CASH_BALANCE_CHART", new CashBalanceChartBuilder(), "CashBalancePortlet")
		{

		}

		protected override void FillColumns()
		{
			// The cast relies on GridBuilder being the CashBalanceChartBuilder handed to the base
			// constructor; a builder of another type would throw InvalidCastException here.
			var balanceGridSeriesBuilder = (CashBalanceChartBuilder)GridBuilder;

			// The caption is given as a lambda, so SR.Balance is read when the caption is needed
			// rather than when the column is added.
			AddColumn(BALANCE,
				() => SR.Balance,
				balanceGridSeriesBuilder
						.SerieColumn(t => t.Balance, t => t.Date, t => t.Ccy));
		}
	}
}
