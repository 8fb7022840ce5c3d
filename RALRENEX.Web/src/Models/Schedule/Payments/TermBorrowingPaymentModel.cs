/*
 * Ties the borrowing payment type to the shared term-transaction payment grid and mapping profile,
 * adding no columns or mapping rules of its own.
 */
using AutoMapper;
using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI.Fluent;
using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions.Term.Financing;
using RALRENEX.BL.Schedule;
using ALRIMEX.Web.Main;


namespace RALRENEX.Web.Models.Schedule.Payments
{
    public class TermBorrowingPaymentModel : TermTrnPaymentModel
    {
    }

    public class TermBorrowingPaymentMapper : TermTrnPaymentMapper<TermBorrowingPayment, TermBorrowing>
    {
    }
}
