/*
 * Fixes the generic short-term transaction controller to the term deposit types. Unlike the
 * long-term controllers, it takes no setup, payment or payment model type arguments. Its own code
 * forwards the two lazily created helpers to the base and overrides the step that builds a
 * schedule model from a deposit.
 */
using System;
using System.Web;
using System.Web.Mvc;
using MiroLin.Tools;
using MiroLin.Web;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using Kendo.Mvc.UI.Fluent;
using Newtonsoft.Json;
using BRADEREX.Cash.Web;
using RALRENEX.BL.Data.Transactions;
using RALRENEX.BL.Data.Transactions.ShortTerm.Investment;
using RALRENEX.BL.Schedule.ShortTerm;
using RALRENEX.Web.Models;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Transactions.ShortTerm;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace RALRENEX.Web.Controllers
{
	public class TermDepositController : ShortTermTrnController<TermDeposit,TermDepositVM,TermDepositIndexModel,TermDepositCardModel,
		TermDepositTax,TermDepositFee,TermDepositPenalty,TermDepositSchedule,TermDepositScheduleModel,TermDepositFileStore,TermDepositRights>
	{
		public TermDepositController(Lazy<IEntityWithAttachmentsControllerHelper<TermDeposit, TermDepositVM, long, TermDepositFileStore>> controllerHelper,
			Lazy<ITransactionControllerHelper> transactionControllerHelper):base(controllerHelper, transactionControllerHelper){}

		/// <summary>
		/// The deposit's own conversion result is returned as the base schedule interface type.
		/// </summary>
		protected override IBasePaymentScheduleModel GetScheduleModel(TermDeposit entity) => entity.ToScheduleModel();
	}
}
