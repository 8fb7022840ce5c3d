/*
 * Declares the controller contracts for transactions. The base contract has three actions that
 * each work on one record by id, and the generic contract inherits it and adds a
 * regulated-interests data action typed to a transaction view model. A separate helper contract
 * builds an HTML id selector. Anyone implementing the generic contract must supply all four
 * actions.
 */
namespace RALRENEX.Web.Controllers
{
    using Kendo.Mvc.UI;
    using MiroLin.BL.Localization;
    using RALRENEX.BL.Data.Transactions;
    using System.Linq.Expressions;
    using System;
    using System.Web.Mvc;
    using MiroLin.BL;
    using RALRENEX.Web.Models.Transactions;
    using RALRENEX.Web.Models.Schedule;
    using MiroLin.Web.ViewModels;
    using MiroLin.Web.Controllers.BaseController;
    using MiroLin.Web.Models;

    public interface ITransactionDIController
    {
        [DisplayEntityName("UpdateCurrencyRates", typeof(SR))]
        ActionResult UpdateCurrencyRatesSingle(long id, bool updateFees);

        [DisplayEntityName("UpdateInterestRates", typeof(SR))]
        ActionResult UpdateInterestRatesSingle(long id, bool updateFees);

        [DisplayEntityName("PostCashFlows", typeof(SR))]
        ActionResult PostCashFlowsSingle(long id, DateTime maturityFrom, DateTime maturityTo);
    }

    public interface ITransactionControllerHelper : IControllerHelper
    {
        /// <summary>
        /// The selector is built from the property that exp picks. T must be a class that
        /// implements IEntity, and both optional strings default to empty.
        /// </summary>
        string HtmlIdSelector<T>(Expression<Func<T, object>> exp, string wildCardSelector = "", string elementType = "")
            where T : class, IEntity;
    }

    
    public interface ITransactionController<TTrnVM> : ITransactionDIController where TTrnVM : BaseTransactionDI, IViewModel
    {
        ActionResult GetRegulatedInterestsData(EntityWithExtenders<TTrnVM, long> trn, bool? isAmount);
    }
}
