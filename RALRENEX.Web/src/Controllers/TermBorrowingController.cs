/*
 * Fixes the generic long-term transaction controller to the term borrowing types. It passes the
 * entity, view model, index and card models, tax, fee, penalty, setup, payment and schedule types,
 * file store and rights as type arguments. Its own code is a constructor that hands two helpers to
 * the base and one override that builds the schedule model from an entity.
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
	public class TermBorrowingController : LongTermTrnController<TermBorrowing, TermBorrowingVM, TermBorrowingIndexModel, TermBorrowingCardModel,
		TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment, TermBorrowingSchedule,
		TermBorrowingScheduleModel, TermBorrowingPaymentModel, TermBorrowingFileStore, TermBorrowingRights>
	{
		/// <summary>
		/// The helpers arrive wrapped in Lazy, so neither is created until its Value is first read.
		/// </summary>
		public TermBorrowingController(Lazy<IEntityWithAttachmentsControllerHelper<TermBorrowing, TermBorrowingVM, long, TermBorrowingFileStore>> attachmentsCntrollerHelper,
			Lazy<ITransactionControllerHelper> transactionControllerHelper)
			:base(attachmentsCntrollerHelper,transactionControllerHelper)
		{
		}

		protected override IBasePaymentScheduleModel GetScheduleModel(TermBorrowing entity) => entity.ToScheduleModel();
	}
}
