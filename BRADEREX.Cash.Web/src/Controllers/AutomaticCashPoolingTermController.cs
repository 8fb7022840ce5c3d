/*
 * Runs the edit and details cards for automatic cash pooling terms. Both card modes register the
 * card script and an inline script. That script defines window.automaticCashPoolingTermCard, which
 * gives the client the GetAuthorizationLimit URL, the view-model field names the script works
 * with, and the BankContractTerm field names listed as authLimitTriggerFields.
 * GetAuthorizationLimit asks the bank contract term repository for the posted term's authorization
 * limit as of the server's current date.
 */
using AutoMapper;
using Kendo.Mvc.Extensions;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models.AutomaticBalancing;
using MiroLin.BL.EntityUsage;
using MiroLin.Web.Controllers.Tools;
using MiroLin.BL.Serialization;

using NHibernate.Criterion;
using BRADEREX.Cash.BL;
using FluentSecurity;

namespace BRADEREX.Cash.Web.Controllers {
	using IxnedorBaseController = MiroLin.Web.Controllers.BaseController.IxnedorBaseController;

	public class AutomaticCashPoolingTermController :
		BaseEditController<BRADEREX.Cash.BL.Setup.AutomaticCashPoolingTerm, BRADEREX.Cash.Web.Models.AutomaticCashPoolingTermVM, long,
		BRADEREX.Cash.Web.Models.AutomaticCashPoolingTermIndexModel,
		ConfiguredCardModel<BRADEREX.Cash.Web.Models.AutomaticCashPoolingTermVMConfigurator>,
		BRADEREX.Cash.BL.Setup.AutomaticCashPoolingTermRights> {

		private readonly Lazy<IBankContractTermRepository> _bankContractTermRepo;
		//--------------------------------------
		//		Properties
		//--------------------------------------	
		protected IBankContractTermRepository BankContractTermRepo => _bankContractTermRepo.Value;


		public AutomaticCashPoolingTermController(
			Lazy<IBaseEditControllerHelper<BRADEREX.Cash.BL.Setup.AutomaticCashPoolingTerm, BRADEREX.Cash.Web.Models.AutomaticCashPoolingTermVM, long>> controllerHelper,
			Lazy<IBankContractTermRepository> bankContractTermRepo)
			: base(controllerHelper) {
			_bankContractTermRepo = bankContractTermRepo;
		}

		/// <summary>
		/// Both edit and details call base first and then the shared InitializeScripts, so the card
		/// script is present in either mode.
		/// </summary>
		protected override void InitializeScriptsForEdit() {
			base.InitializeScriptsForEdit();
			InitializeScripts();
		}

		protected override void InitializeScriptsForDetails() {
			base.InitializeScriptsForDetails();
			InitializeScripts();
		}

		[HttpGet]
		public decimal GetAuthorizationLimit(EntityWithExtenders<AutomaticCashPoolingTerm, long> entityWithExtenders) {
			if(entityWithExtenders == null) {
				throw new ArgumentNullException(nameof(entityWithExtenders));
			}
			// DateTime.Now.Date is the server's local date with the time set to midnight, so the
			// limit asked for is today's.
			return BankContractTermRepo.GetAuthLimitByAutoCshPoolTerm(entityWithExtenders.Entity, DateTime.Now.Date);
		}

		private void InitializeScripts() {
			//call init js method
			JavascriptHelper.AddCardScript(ViewData, "automaticCashPoolingTermCard");
			// The constant script is added after the card script is registered.
			JavascriptHelper.AddCustomCardScript(ViewData, "constScript", GetConstScript());
		}

		/// <summary>
		/// Property values come from nameof, so renaming a view-model property also changes the
		/// name the script receives.
		/// </summary>
		private static string GetConstScript() {
			var sb = PooledStringBuilder.Get(512);
			sb.Append("window.automaticCashPoolingTermCard= {")
				.AddJsProperty("getAuthLimitUrl", ControllerTools.GetControllerActionLink<AutomaticCashPoolingTermController>(
					c => c.GetAuthorizationLimit(null))).Append(',')

				.AddJsProperty("currencyField", nameof(AutomaticCashPoolingTermVM.Currency)).Append(',')

				.AddJsProperty("balancingTypeRadioButton", nameof(AutomaticCashPoolingTermVM.BalancingType)).Append(',')
				.AddJsProperty("debitAmountProviderRadioButton", nameof(AutomaticCashPoolingTermVM.DebitAmountProvider)).Append(',')
				.AddJsProperty("debitBalToRetainField", nameof(AutomaticCashPoolingTermVM.DebitBalanceToRetain)).Append(',')
				.AddJsProperty("creditBalToRetainField", nameof(AutomaticCashPoolingTermVM.CreditBalanceToRetain)).Append(',')
				.AddJsProperty("creditToleranceField", nameof(AutomaticCashPoolingTermVM.CreditTolerance)).Append(',')
				.AddJsProperty("debitToleranceField", nameof(AutomaticCashPoolingTermVM.DebitTolerance)).Append(',')
				.AddJsProperty("balanceToRetainChoise", nameof(AutomaticCashPoolingTermVM.BalanceToRetain)).Append(',')

				.AddJsArray("authLimitTriggerFields", () => {
					// These names come from BankContractTerm, not the view model; each one is
					// wrapped in double quotes to form a string literal inside the array.
					sb.Append('"' + nameof(BankContractTerm.Account) + '"').Append(',')
						.Append('"' + nameof(BankContractTerm.BankBranch) + '"').Append(',')
						.Append('"' + nameof(BankContractTerm.Bank) + '"').Append(',')
						.Append('"' + nameof(BankContractTerm.Company) + '"').Append(',')
						.Append('"' + nameof(BankContractTerm.AuthCurr) + '"').Append(',');
				});
			// Closes the object literal opened above; after GetStringAndRelease the builder
			// belongs to the pool again and must not be used.
			sb.Append("};");
			return PooledStringBuilder.GetStringAndRelease(sb);
		}


	}
}
