/*
 * Fixes the generic long-term transaction controller to the term loan types, with the same shape
 * of type arguments as the term borrowing controller: entity, view model, models, charges, setup,
 * payment, schedule, file store and rights. Its own code forwards two lazily created helpers to
 * the base and overrides how a loan becomes a schedule model.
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
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule.Term;
using RALRENEX.Web.Models;
using RALRENEX.Web.Models.Schedule;
using RALRENEX.Web.Models.Schedule.Payments;
using RALRENEX.Web.Models.Transactions.Term;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.Web;
using ALRIMEX.Web.Main.Controllers.AttachmentController;

namespace RALRENEX.Web.Controllers
{
	public class TermLoanController
	: LongTermTrnController<TermLoan, TermLoanVM, TermLoanIndexModel, TermLoanCardModel,
		TermLoanTax, TermLoanFee, TermLoanPenalty, TermLoanSetup, TermLoanPayment, TermLoanSchedule,
		TermLoanScheduleModel, TermLoanPaymentModel, TermLoanFileStore,TermLoanRights>
	{
		public TermLoanController(Lazy<IEntityWithAttachmentsControllerHelper<TermLoan, TermLoanVM, long, TermLoanFileStore>> attachmentsCntrollerHelper, Lazy<ITransactionControllerHelper> transactionControllerHelper)
		: base(attachmentsCntrollerHelper, transactionControllerHelper) {}

		/// <summary>
		/// Whatever the loan's ToScheduleModel call returns is passed back unchanged as the base
		/// interface type.
		/// </summary>
		protected override IBasePaymentScheduleModel GetScheduleModel(TermLoan entity) => entity.ToScheduleModel();
	}
}
