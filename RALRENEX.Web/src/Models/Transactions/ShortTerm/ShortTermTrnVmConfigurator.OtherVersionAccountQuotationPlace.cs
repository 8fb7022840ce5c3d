/*
 * Part of the short-term transaction view-model configurator that places a quotation-place
 * property on a card, driven by a chosen account. The card-building state it needs travels in a
 * CardContext struct passed by reference. The quotation-place helper reads only that struct's page
 * group and page.
 */
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.CashFlowsGeneration;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using BRADEREX.GeneralSetup.BL;
using DomainLogic = RALRENEX.BL.Data.Transactions.ShortTerm;

using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using System.Linq.Expressions;

using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using RALRENEX.BL;
using PropertyTemplates = RALRENEX.Web.Models.Transactions.PropertyTemplates;
using ToolsStrings = MiroLin.Tools.Strings;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.Web.Models.Schedule;

using BRADEREX.Cash.BL.Data.Transaction;

namespace RALRENEX.Web.Models.Transactions.ShortTerm
{
	public partial class ShortTermTrnVmConfigurator<TVM, TTrn, TTax, TFee, TPenalty, TSchedule, TSheduleModel>
		: BaseTransactionVmConfigurator<TVM>
		where TVM : TTrn, IShortTermTransactionVM<TSheduleModel>, ICashFlowsGeneratorVM<TVM>
		where TTrn : DomainLogic.ShortTermTransaction<TTrn, TSchedule, TTax, TFee, TPenalty>, new()
		where TTax : TaxBase<TTrn>
		where TFee : FlatFeeBase<TTrn>
		where TPenalty : PenaltyBase<TTrn>
		where TSchedule : PaymentScheduleBase<TSchedule, TTrn>, new()
		where TSheduleModel : ShortTermScheduleModel
	{
		/// <summary>
		/// The caller supplies the quotation-place, currency and account selectors, so the same
		/// helper serves both the debit and credit side, chosen by isDebit.
		/// </summary>
		private void ConfigureAccountQuotationPlace<TAccount>(ref int orderNo, PropertyGroup propertyGroup, Expression<Func<EntityWithExtenders<TVM, long>, QuotationPlace>> qpExpression, Expression<Func<EntityWithExtenders<TVM, long>, string>> ccyExpression, Expression<Func<EntityWithExtenders<TVM, long>, EntityExtender<TAccount, long>>> accountExpression, bool isDebit, ref CardContext context)
																	where TAccount : AccountBaseCompany
		{
			// Transaction amount, transaction currency and start date are always taken from the
			// view model's own properties, and only the three caller-supplied selectors vary;
			// orderNo is passed on by reference, so any ordering the template applies carries back
			// to the caller.
			PropertyTemplates.ConfigureQuotationPlaceByAccounts<TVM, long, TAccount>(this, ref orderNo, qpExpression, e => e.Entity.Properties.TrnAmount, e => e.Entity.Properties.TrnCcy, ccyExpression, e => e.Entity.Properties.StartDate, accountExpression, isDebit, 1, propertyGroup, context.pageGroup, context.page);
		}

		/// <summary>
		/// A struct, so callers pass it by ref to share one instance rather than copies.
		/// </summary>
		private struct CardContext
		{
			public ShortTermTrnVmConfigurator<TVM, TTrn, TTax, TFee, TPenalty, TSchedule, TSheduleModel> owner;
			/// <summary>
			/// Company-side and counterparty-side filters for intercompany accounts are kept as
			/// separate lists of property path and filter pairs.
			/// </summary>
			public List<(PropertyPathInfo, PropertyFilter)> intercoAccCompanyFilters;
			public List<(PropertyPathInfo, PropertyFilter)> intercoAccCounterpartyFilters;
			public PageGroup pageGroup;
			public Page page;
			/// <summary>
			/// Filter parameters are held apart for intercompany accounts and bank accounts.
			/// </summary>
			public EntityProjectionSettings.EntityFilterParameters intercoAccFilter;
			public EntityProjectionSettings.EntityFilterParameters bankAccFilter;
		}
	}
}
