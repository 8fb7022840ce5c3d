/*
 * Configures how a bank-transaction-to-cash-flow reconciliation result is shown on its card and
 * which actions that card offers. InitializeCustomDisplay places the header fields in one shared
 * table group in a fixed order and marks which are editable. It shows lookups by code or id, and
 * renders the three amounts with the account's currency and debit/credit direction. The two linked
 * record lists go in their own groups, and their rows can be deleted only under
 * IsDeletableOnlyResult. InitializeActions adds a resolve action, then adjusts the Edit action
 * that the base class contributes.
 */
using System;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.Web.Models.ViewModelConfiguration;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;
using ALRIMEX.Web.Main.Models.ManualReconciliation;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web.Models;
using MiroLin.Tech.BL.Users;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers.Reconciliation;
using MiroLin.Tech.BL;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers;
using BRADEREX.GeneralSetup.BL;
using System.Web.Mvc;
using CashSR = BRADEREX.Cash.BL.SR;
using CoreWebSR = MiroLin.Web.SR;

namespace BRADEREX.Cash.Web.Models.ManualReconciliation
{
	public class RcnBnkFlowResultViewModelConfigurator : RcnResBaseViewModelConfigurator<RcnBnkFlowResultVM, long>
	{
		/// <summary>
		/// Decides whether rows of the two linked lists may be deleted: true only for manual
		/// results whose type is not ReconProposition.
		/// </summary>
		private static bool IsDeletableOnlyResult(HtmlHelper html, object model)
		{
			// The result entity is taken from the "Entity" property metadata of the current view
			// data and cast to RcnBnkFlowResult.
			var result = (RcnBnkFlowResult)html.ViewData.ModelMetadata.GetPropertyMetadata("Entity", false).Model;
			return (result.ResTp == RcnType.Reconciliation || result.ResTp != RcnType.ReconProposition) && result.IsManual;
		}

		protected override void InitializeCustomDisplay()
		{
			base.InitializeCustomDisplay();

			var converter = IocContainer.Get<ICashDirectionConverter>();

			// Running display-order counter: Account gets 0 and every later property
			// pre-increments it. ReconciliationDate is 1, the three amount calls take 6 to 8, and
			// Entities2 ends at 14.
			var displayGroup = 0;

			// A single group shared by all header fields below, so they render together in one
			// table layout.
			var tableCardGroup = new PropertyGroup(null, new TableLayoutBuilder(new PropertiesLayoutBuilder(), false, null, 2));

			// Account is read-only and displays its master's Code instead of the referenced
			// object.
			Define(e => e.Entity.Account)
				.SetPropertyOrder(displayGroup)
				.SetEditable(false)
				.SetGroup(tableCardGroup)
				.SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.Account2Cash>(e => e.Master.Code);
			
			Define(e => e.Entity.ReconciliationDate)
				.SetPropertyOrder(++displayGroup)
				.SetEditable()
				.SetGroup(tableCardGroup);

			Define(e => e.Entity.ResTp)
				.SetPropertyOrder(++displayGroup)
				.SetEditable()
				.SetGroup(tableCardGroup);

			Define(e => e.Entity.IsManual)
				.SetPropertyOrder(++displayGroup)
				.SetEditable(false)
				.SetGroup(tableCardGroup);

			Define(e => e.Entity.Run.StartDateTime)
				.SetPropertyOrder(++displayGroup)
				.SetEditable()
				.SetGroup(tableCardGroup);

			Define(e => e.Entity.Run.Job.ExecuteUser)
				.SetPropertyOrder(++displayGroup)
				.SetEditable()
				.SetGroup(tableCardGroup)
				.SetLookupDisplayProperty((User e) => e.Code);

			// Each amount call consumes one order number and passes the absolute value, the
			// account master's currency and a debit flag. The converter uses these to present
			// direction, so Sum1, Sum2 and Discrepancy share one pattern.
			this.ConfigureCurrencyAmount(++displayGroup, e => e.Entity.Sum1Abs, e => e.Entity.Account.Master.Currency, e => e.Entity.IsSum1Debit, converter, amountLabel: CashSR.Sum1, categoryGoup: tableCardGroup);
			this.ConfigureCurrencyAmount(++displayGroup, e => e.Entity.Sum2Abs, e => e.Entity.Account.Master.Currency, e => e.Entity.IsSum2Debit, converter, amountLabel: CashSR.Sum2, categoryGoup: tableCardGroup);
			this.ConfigureCurrencyAmount(++displayGroup, e => e.Entity.Discrepancy, e => e.Entity.Account.Master.Currency, e => e.Entity.IsDiscrepancyDebit, converter, amountLabel: CashSR.TotalDiscrepancy, categoryGoup: tableCardGroup); 


			Define(e => e.Entity.Run)
				.SetPropertyOrder(++displayGroup)
				.SetEditable()
				.SetGroup(tableCardGroup)
				.SetLookupDisplayProperty<MiroLin.Tech.BL.RecEngine.OperationRegistry>(e => e.Id);
			
			Define(e => e.Entity.ResNum)
				.SetPropertyOrder(++displayGroup)
				.SetEditable()
				.SetGroup(tableCardGroup);

			Define(e => e.Entity.Rule)
				.SetPropertyOrder(++displayGroup)
				.SetEditable()
				.SetGroup(tableCardGroup)
				.SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.AutoRec.CashRcnRule>(e => e.Code);

			Define(e => e.Entity.Process)
				.SetPropertyOrder(++displayGroup)
				.SetEditable()
				.SetGroup(tableCardGroup)
				.SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.AutoRec.CashRcnProcess>(e => e.Code);

			// Bank transactions and cash flows each get a separate titled group, outside the
			// header table.
			var bankTransactionsGroup = new PropertyGroup(() => SR.BnkTransactions);

			// The grid cannot be edited in place, but its rows can be removed when
			// IsDeletableOnlyResult returns true for the current result. Its amount column uses
			// the gridAmountWithCurrency script in both Edit and View modes.
			Define(e => e.Entity.Entities1)
				.SetPropertyOrder(++displayGroup)
				.SetEditable(false)
				.SetDeletableOnly(IsDeletableOnlyResult)
				.SetDisplayName(SR.BnkTransactions)
				.SetJSfileStd("gridAmountWithCurrency", CardMode.Edit | CardMode.View)
				.SetGroup(bankTransactionsGroup);

			var cashflowsGroup = new PropertyGroup(() => CashSR.CashFlows);

			Define(e => e.Entity.Entities2)
				.SetPropertyOrder(++displayGroup)
				.SetEditable(false)
				.SetDeletableOnly(IsDeletableOnlyResult)
				.SetDisplayName(CashSR.CashFlows)
				.SetGroup(cashflowsGroup);

			// These values are carried as hidden inputs rather than displayed; the signed sums are
			// shown only through their absolute forms above.
			Define(e => e.Entity.Sum1).SetHiddenInput();
			Define(e => e.Entity.Sum2).SetHiddenInput();
			Define(e => e.Entity.Default).SetHiddenInput();
			Define(e => e.Entity.WithExtenders).SetHiddenInput();
			Define(e => e.Entity.UseVMValidationOnModelBind).SetHiddenInput();
		}

		protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
		{
			// A null model is rejected before any action is added.
			if (model == null)
				throw new ArgumentNullException(nameof(model));

			// The resolve action is added before the base actions and is always available,
			// regardless of card mode.
			model
				.AddCardAction<ManualRcnBnkFlowResultController>(c => c.ResolveRcnPropositions(0),
					controllerName: ActionsControllerName,
					controllerNamespace: ActionsControllerNamespace,
					controllerTypeName: ActionsControllerTypeName
					)
				.SetSubGroupName(() => CoreWebSR.Manage)
				.SetAvailabilityMode(AvailabilityMode.Always)
				.SetActionHtmlClasses("action-emphasize");

			base.InitializeActions(model, customAvailability);

			// This runs after the base call so that it can find the Edit action the base added. If
			// none has the Url "Edit", nothing changes; otherwise that action becomes available
			// only in Edit mode.
			var editAction = model.UserActionsList.FirstOrDefault((a) => a.Url == "Edit");
			if (editAction != null)
				editAction.SetAvailabilityMode(UserActionMode.Edit);

		}
	}
}
