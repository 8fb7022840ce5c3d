/*
 * Ties the loan payment type to the shared term-transaction payment grid and mapping profile,
 * inheriting all of their behaviour unchanged.
 */
using AutoMapper;

using BRADEREX.GeneralSetup.BL;
using Kendo.Mvc.UI.Fluent;

using MiroLin.Tools;
using RALRENEX.BL.Data.Transactions.Term.Investment;
using RALRENEX.BL.Schedule;

using ALRIMEX.Web.Main;



namespace RALRENEX.Web.Models.Schedule.Payments
{
    public class TermLoanPaymentModel : TermTrnPaymentModel
    {
    }

    public class TermLoanPaymentMapper : TermTrnPaymentMapper<TermLoanPayment, TermLoan>
    {
    }
}
