/*
 * Editability of the bank transaction view model comes wholly from RcnStatementEditability, with
 * an empty constructor.
 */
using System.Linq.Expressions;
using Kendo.Mvc.UI;
using Newtonsoft.Json.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.GeneralSetup.BL.BankArea;

namespace BRADEREX.Cash.Web.Models {
    public class BankTransactionVMEditability : RcnStatementEditability<BankTransactionVM> {
        public BankTransactionVMEditability() : base() {

        }
    }
}
