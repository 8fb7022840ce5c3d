/*
 * Generic edit controller shared by bank transaction entity types, using one card configurator and
 * one rights class for all of them. On the index view it injects two inline scripts before the
 * grid script: one maps the direction flag to expense and income symbols taken from the cash
 * direction converter, and the other defines discrepancy constant strings. bankTransactionGrid is
 * registered after both.
 */
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.Web.Helpers;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.Data;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL;
using MiroLin.Web;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Базовый контроллер для банковских транзакций
    /// </summary>
    public class BaseBankTransactionController<TBankTransaction, TBankTransactionVM, TGridModel>
        : BaseEditController<TBankTransaction, TBankTransactionVM, long, TGridModel,
              ConfiguredCardModel<BankTransactionViewModelConfigurator>, BankTransactionRights>
        where TBankTransaction : BankTransaction, new()
        where TBankTransactionVM : BankTransaction, new()
        where TGridModel : BankTransactionIndexModelBase<TBankTransactionVM>
    {

        public BaseBankTransactionController(
            Lazy<IBaseEditControllerHelper<TBankTransaction, TBankTransactionVM, long>> controllerHelper) : base(
            controllerHelper)
        {
        }


        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();

            // Resolved on each index render, so the grid shows whatever symbols the converter
            // returns at that time.
            var directionConverter = IocContainer.Get<ICashDirectionConverter>();

            // Each level is merged with "|| {}", so window.locale content set by other scripts is
            // kept. The key true maps to the expense symbol and false to the income symbol, and
            // both are inserted inside single-quoted JavaScript literals.
            JavascriptHelper.AddCustomGridScript(ViewData, "direction", @"
 window.locale = window.locale || { };
 window.locale.direction = window.locale.direction || { };
 window.locale.direction.true = '" + directionConverter.GetDirectionExpenseSymbol() + @"';
 window.locale.direction.false = '" + directionConverter.GetDirectionIncomeSymbol() + @"';
 ");

            // Adds fixed string keys for the commission and value date discrepancy kinds and for
            // the three discrepancy states to window.consts, merging with any existing object.
            JavascriptHelper.AddCustomGridScript(ViewData, "discrepancyConstants", @"
 window.consts = window.consts || { };
 window.consts.commissionDiscrepancy = 'commissionDiscrepancy';
 window.consts.valueDateDiscrepancy = 'valueDateDiscrepancy';

 window.consts.discrepancyAppropriate = 'appropriate';
 window.consts.discrepancyNotAppropriate = 'notAppropriate';
 window.consts.discrepancyNotCommunicated = 'notCommunicated';
 ");

            // Registered after the two custom scripts.
            JavascriptHelper.AddGridScript(ViewData, "bankTransactionGrid");
        }
    }
}
