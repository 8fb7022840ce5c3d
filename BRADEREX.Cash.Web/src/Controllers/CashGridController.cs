using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Models.CashGrid;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Web.Controllers;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// The cash grid over cash flows (suffix CASH_GRID, shared with its filter and structure screens); the cells' flow
    /// lists delete their flows and convert their amounts through it.
    /// </summary>
    [DisplayEntityName("CashGrid", typeof(SR))]
    [ControllerTaskCategory(typeof(PortletCategoryCash), EntityUsage.AllPossible, false, null, "CASH_GRID", 0)]
    public class CashGridController(
        Lazy<IBaseFilterControllerHelper<CashFlow, long, CashGridFilter, CashQFModel>> filterControllerHelper,
        Lazy<IEntityProjectionSettingsRepository<CashGridFilter>> filterRepo)
        : BaseCashGridController<CashQFModel, CashLedgerModel, CashGridModel>(filterControllerHelper, filterRepo)
    {
        /// <summary>Deletes a flow of a cell's flow list.</summary>
        [HttpPost]
        public ActionResult DeleteFlow(long id)
        {
            IocContainer.Get<ISessionHelper>().DoInTransaction(() => IocContainer.Get<IRepository<CashFlow, long>>().Delete(id));
            return Json(new { Id = id });
        }

        /// <summary>
        /// Creates the flows the periodic dialog posts, in its account's currency, and answers them with their fees; a
        /// simulation stores none. The repository saves each flow's fees (and their balance watermarks) as it makes them:
        /// the flows are made and saved in one transaction, which a simulation rolls back.
        /// </summary>
        [HttpPost]
        public JsonResult CreatePeriodicFlows(PeriodicDialogModel periodicModel, bool simulate)
        {
            var account = string.IsNullOrEmpty(periodicModel.Account) ? null : IocContainer.Get<IRepository<Account2Cash, long>>().Get(long.Parse(periodicModel.Account, CultureInfo.InvariantCulture));
            var flowCode = string.IsNullOrEmpty(periodicModel.FlowCode) ? null : IocContainer.Get<IRepository<FlowCode, int>>().Get(int.Parse(periodicModel.FlowCode, CultureInfo.InvariantCulture));
            var budgetCode = string.IsNullOrEmpty(periodicModel.BudgetCode) ? null : IocContainer.Get<IRepository<BudgetCode, int>>().Get(int.Parse(periodicModel.BudgetCode, CultureInfo.InvariantCulture));
            var repository = IocContainer.Get<ICashFlowRepository>();
            var models = new List<CashFlowModel>();
            var sessionHelper = IocContainer.Get<ISessionHelper>();
            var stored = false;
            sessionHelper.BeginTransaction();
            try
            {
                var flows = repository.GeneratePeriodicFlows(account, flowCode, budgetCode, account?.Master.Currency, periodicModel.Status, periodicModel.Amount,
                    periodicModel.StartDate, periodicModel.EndDate, periodicModel.FlowsNumber, periodicModel.Frequency, periodicModel.IncludeFirst);
                if (!simulate)
                    // The flows have their fees: the save of a new flow adds none in this context (as for the flows whose
                    // fees the automatic reconciliation makes).
                    using (IocContainer.Get<IOprnContext>().AddContext(CashReconciliationContext.AutoReconciliation))
                        foreach (var flow in flows)
                            repository.Update(flow);
                foreach (var flow in flows)
                {
                    // The map leaves a flow's fees to its caller.
                    var model = ViewModelHelper.Mapper.Map<CashFlowModel>(flow);
                    model.Fees = flow.Fees.Select(fee => ViewModelHelper.Mapper.Map<CashFlowModel>(fee)).ToList();
                    models.Add(model);
                }
                if (!simulate)
                {
                    sessionHelper.CommitTransaction();
                    stored = true;
                }
            }
            catch (ValidationException ex)
            {
                return JsonWithErrors(ex.InvalidEntities.SelectMany(e => e.Value).ToKeyValuePairs());
            }
            finally
            {
                if (!stored)
                    sessionHelper.RollbackTransaction();
            }
            return Json(new { Flows = models });
        }

        /// <summary>
        /// The rate of a flow of the cell's flow list: from its transaction currency to its account's currency at its
        /// transaction date, in the filter's quotation place.
        /// </summary>
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public JsonResult GetRate(string filterId, string viewId, CashQFModel qf, string currency, string account, DateTime trnDate)
        {
            var acc = IocContainer.Get<IRepository<Account2Cash, long>>().Queryable.First(x => x.Master.Code == account).Master;
            var quotationPlace = GetQFModel(GetDefaultFilter(filterId), qf, GetDefaultStructure(viewId)).GetQP();
            var rate = CurrencyRateQuoteHelper.GetQuote(acc, currency, acc.Currency.Id, RateDirection.Debit, trnDate, quotationPlace).CalcRate;
            return Json(new { Rate = rate }, JsonRequestBehavior.AllowGet);
        }
    }
}
