/*
 * Serves the web screens for cash-flow records on top of a generic edit-controller base. It adds
 * JavaScript settings for the edit and details cards, JSON endpoints those cards call, prefilling
 * of new records from query-string values, and an index filter driven by a reconciliation KPI
 * widget. InitializeScriptsForEdit writes the URLs of GetDefaultBudgetCode and GetFees into the
 * page, with the field names whose changes should trigger those calls. InitializeIntercoScripts
 * writes element ids and the GetChartModel URL for intercompany charts. The companion helper runs
 * every entity update inside an edit-from-GUI operation context, and a GET endpoint bulk-generates
 * synthetic flows for one account.
 */
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Intercompany;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Controllers.Widgets;
using BRADEREX.Cash.Web.Models.CashFlowModels;
using BRADEREX.Cash.Web.Models.Intercompany;
using BRADEREX.GeneralSetup.BL;
using Castle.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using MiroLin.BL;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Localization;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Controllers.ManualRcn;
using System.Collections;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Cash-flow controller; the base class supplies the CRUD actions, and this class overrides
    /// only the script setup, create/clone templates, related links and index filtering.
    /// </summary>
    [PrincipalEntityController]
    [DisplayEntityName("CashFlow", typeof(SR))]
    public class CashFlowController : BaseCashFlowController<CashFlow, CashFlowVM, CashFlowIndexModel<CashFlowVM>>
    {
        /// <summary>
        /// Resolved lazily, so the substitution repository is only created when
        /// GetDefaultBudgetCode actually runs; it is dropped in Dispose.
        /// </summary>
        private Lazy<IBudgetCodeSubstitutionRuleRepository> _substitutionRepo;

        private IBudgetCodeSubstitutionRuleRepository SubstitutionRepo => _substitutionRepo.Value;

        public CashFlowController(
            Lazy<IBaseEditControllerHelper<CashFlow, CashFlowVM, long>> controllerHelper,
            Lazy<IBudgetCodeSubstitutionRuleRepository> substitutionRepo)
            : base(controllerHelper)
        {
            _substitutionRepo = substitutionRepo;
        }

        /// <summary>
        /// Clears the lazy repository reference before the base disposal so the controller no
        /// longer holds it after the request.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _substitutionRepo = null;
            base.Dispose(disposing);
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            // Every string-typed property of CashFlow and CashFlowWithSepa is treated as a
            // budget-code trigger; Union removes names the two types share, so each name appears
            // once in the emitted array.
            IEnumerable<PropertyInfo> propsFlow = typeof(CashFlow).GetProperties().Where(p => p.PropertyType == typeof(string));
            IEnumerable<PropertyInfo> propsData = typeof(CashFlowWithSepa).GetProperties().Where(p => p.PropertyType == typeof(string));
            JavascriptHelper.AddCardScript(ViewData, "cashFlowCard");
            // Builds a literal JS object, e.g. getDefaultBudgetCodeUrl becomes '/' plus the action
            // link, and budgetCodeUpdateTriggerFields lists the quoted property names followed by
            // 'FlowCode' and 'Account'; the names must stay in sync with the card's field names.
            JavascriptHelper.AddCustomCardScript(ViewData, "cashFlowCardConst", @"window.cashFlowCardConst = {
    getDefaultBudgetCodeUrl : '/" + ControllerTools.GetActionLink<CashFlowController>(a => a.GetDefaultBudgetCode(null)) + @"',
    budgetCodeUpdateTriggerFields: [
         " + string.Join(",", propsFlow.Union(propsData).Select(p => $"'{p.Name}'")) + @",
        'FlowCode',
        'Account'
    ],
    getFeesUrl : '/" + ControllerTools.GetActionLink<CashFlowController>(a => a.GetFees(null)) + @"',
    feeUpdateTriggerFields: [
        'Account',
        'FlowCode',
        'TrnAmount',
        'Number'
    ],
    skipConversionOnEdit : 'Entity_SkipConversionOnEdit'
 }");
            // Edit and details cards both get the intercompany settings, so this runs after the
            // edit-specific script.
            InitializeIntercoScripts();
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeIntercoScripts();
        }

        /// <summary>
        /// The values are DOM element ids or names on the card, apart from doNotHighlightTab and
        /// getModelUrl, which the client script uses to read the intercompany fields and fetch
        /// chart models.
        /// </summary>
        protected void InitializeIntercoScripts()
        {
            // The builder comes from a pool and is returned by GetStringAndRelease below, so it
            // must not be used after that call.
            var s = PooledStringBuilder.Get(512);

            s = s.Append("window.intercoPayment = {")
                .AddJsProperty("doNotHighlightTab", "true").Append(',')
                .AddJsProperty("useIntercoChartId", "Entity_UseIntercoChart").Append(',')
                .AddJsProperty("getModelUrl", ControllerTools.GetControllerActionLink<CashFlowController>(a => a.GetChartModel(null, null))).Append(',')
                .AddJsProperty("fromId", "Entity_CmpId").Append(',')
                .AddJsProperty("toId", "Entity_ICntpCmp_SSL_Id").Append(',')
                .AddJsProperty("chartModelId", "Entity_ChartModel").Append(',')
                .AddJsProperty("chartId", "Entity_ChartId").Append(',')
                .AddJsProperty("virtualRoteId", "Entity_VirtualRoute").Append(',')
                .AddJsProperty("virtualAccsName", "Entity.VirtualAccs").Append(',')
                .AddJsProperty("accFromId", "Entity_IAcc_SSL_Id").Append(',')
                .AddJsProperty("accToId", "Entity_ICntpAcc_SSL_Id").Append(',')
                .AddJsProperty("isDebitId", "Entity_IsDebit").Append(',')
                .AddJsProperty("creditCodeId", "Entity_ICrCode_SSL_Id").Append(',')
                .AddJsProperty("debitCodeId", "Entity_IDbCode_SSL_Id").Append(',')
                .AddJsProperty("flowCodeId", "Entity_FlowCode_SSL_Id").Append(',')
                .Append("};");

            JavascriptHelper.AddCustomCardScript(ViewData, "cashFlowIntercoCardScript", PooledStringBuilder.GetStringAndRelease(s));
        }

        [HttpPost]
        public JsonResult GetDefaultBudgetCode(EntityWithExtenders<CashFlowVM, long> entity)
        {
            // Converts the posted view model into a domain entity with its extenders; the as-cast
            // yields null if the mapper returns a different type.
            var cf = ViewEntityWithExtenders<CashFlowVM, long>.GetMappedFromVM(entity, typeof(CashFlow)) as EntityWithExtenders<CashFlow, long>;
            var code = SubstitutionRepo.GetDefaultBudgetCode(cf);
            // Returns the code's id as an invariant string plus its code text, or an empty JSON
            // string when no substitution rule supplies a default.
            if (code != null)
                return Json(new { id = code.Id.ToStringInvariant(), name = code.Code });
            return Json(string.Empty);
        }

        [HttpPost]
        public ActionResult GetFees(EntityWithExtenders<CashFlowVM, long> entity)
        {
            // Unlike GetDefaultBudgetCode this uses a direct cast, so a mapping of another type
            // throws here instead of passing null on.
            var cf = (EntityWithExtenders<CashFlow, long>)ViewEntityWithExtenders<CashFlowVM, long>.GetMappedFromVM(entity, typeof(CashFlow));
            var fees = IocContainer.Get<IFeeBL>().GetFees(cf.Entity);
            var mapper = IocContainer.Get<IMapperHelper>().GlobalMapper;
            // Fee flows are mapped to tree-node view models for the client; when there are no fees
            // the response has no body at all.
            return fees.Count != 0 ? (ActionResult)Json(mapper.Map<IEnumerable<CashFlow>, IEnumerable<CashFlowTreeNodeVM>>(fees)) : new EmptyResult();
        }

        /// <summary>
        /// Finds the intercompany chart linking two companies; a null or zero id means that side is
        /// not constrained.
        /// </summary>
        public virtual ActionResult GetChartModel(int? from, int? to)
        {
            var result = DoActionWithJsonStatus(() =>
            {
                var model = new IntercoPaymentChartModel();

                var fromId = from.GetValueOrDefault();
                var toId = to.GetValueOrDefault();

                // Example: from=5, to=null gives toId=0, so the first chart whose companies
                // include company 5 is loaded; with both ids zero no query runs and chart stays
                // null.
                var chart = fromId != 0 || toId != 0 ? IocContainer.Get<IIntercoChartRepository>().GetChartByExpressionEager(x =>
                    (fromId == 0 || x.Companies.Any(c => c.Cmp.Id == fromId)) &&
                    (toId == 0 || x.Companies.Any(c => c.Cmp.Id == toId))) : null;

                // Called even when chart is null, so the model is filled in both cases.
                IntercoChartVM.InitChartModel(model, chart);

                // StringEnumConverter writes enum values by name; from and to are echoed back
                // exactly as received, including nulls.
                return JSON.SerializeObject(new
                {
                    chartModel = model,
                    chartId = chart?.Id.ToStringInvariant(),
                    from = from,
                    to = to
                }, new StringEnumConverter());
            });

            return Content(result, "application/json");
        }

        /// <summary>
        /// Creates the template for a new cash flow, then overrides fields from query-string keys
        /// named like the card's element ids, e.g. Entity_Account=42 loads account 42.
        /// </summary>
        protected override object GetEntityForCreate()
        {
            var entityWithExtenders = CreateNewTemplateWithExtenders(true);

            // Without an entity there is nothing to prefill, so the template is returned as it is.
            if (entityWithExtenders?.Entity == null)
                return entityWithExtenders;

            var propName = "Entity_Account";
            if (!string.IsNullOrWhiteSpace(Request.QueryString[propName]))
            {

                // long.Parse throws on a non-numeric value, and Get is called with the parsed id.
                entityWithExtenders.Entity.Account = IocContainer.Get<IRepository<Account2Cash, long>>()
                    .Get((long.Parse(Request.QueryString[propName])));
            }

            propName = "Entity_TrnCurrency";
            if (!string.IsNullOrWhiteSpace(Request.QueryString[propName]))
            {
                entityWithExtenders.Entity.TrnCurrency = IocContainer.Get<IRepository<Currency, string>>()
                    .Get(Request.QueryString[propName]);
            }

            propName = "Entity_FlowCode";
            if (!string.IsNullOrWhiteSpace(Request.QueryString[propName]))
            {
                // First throws when no flow code has that code text; the match is by code string,
                // not by id.
                entityWithExtenders.Entity.FlowCode = IocContainer.Get<IRepository<FlowCode, int>>().Queryable
                    .First(x => x.Code == Request.QueryString[propName]);

                // IsDebit follows the flow subcategory direction; if Entity_BudgetCode is also
                // given, the block below overwrites it with the budget category direction.
                entityWithExtenders.Entity.IsDebit = entityWithExtenders.Entity.FlowCode.FlowSubcategory.Direction == TrxDirection.Debit;
            }

            propName = "Entity_BudgetCode";
            if (!string.IsNullOrWhiteSpace(Request.QueryString[propName]))
            {
                entityWithExtenders.Entity.BudgetCode = IocContainer.Get<IRepository<BudgetCode, int>>().Queryable
                    .First(x => x.Code == Request.QueryString[propName]);
                entityWithExtenders.Entity.IsDebit = 
                    entityWithExtenders.Entity.BudgetCode.Category.Direction == BudgetCategoryDirection.Debit;
            }

            propName = "Entity_ValueDate";
            if (!string.IsNullOrWhiteSpace(Request.QueryString[propName]))
            {
                // The grid filter converter parses the date text, so the accepted formats are
                // those the index filters accept.
                entityWithExtenders.Entity.ValueDate = (DateTime)(new FilterParameterConverter(typeof(DateTime)))
                    .ConvertValue(Request.QueryString[propName], null);
            }

            propName = "Entity_TrnDate";
            if (!string.IsNullOrWhiteSpace(Request.QueryString[propName]))
            {
                entityWithExtenders.Entity.TrnDate = (DateTime)(new FilterParameterConverter(typeof(DateTime)))
                    .ConvertValue(Request.QueryString[propName], null);
            }

            propName = "Entity_Status";
            if (!string.IsNullOrWhiteSpace(Request.QueryString[propName]))
            {
                entityWithExtenders.Entity.Status = (CashFlowStatus)(new FilterParameterConverter(typeof(CashFlowStatus)))
                    .ConvertValue(Request.QueryString[propName], null);
            }

            return entityWithExtenders;
        }

        /// <summary>
        /// Related-task links shown beside the cash-flow list: bank transactions, reconciliation
        /// process parameters, manual reconciliation and cash accounts.
        /// </summary>
        protected override IEnumerable<LedgerRelatedLink> GetRelatedLinks()
        {
            return new List<LedgerRelatedLink>
           {
               new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(BankTransactionController)), ControllerTools.GetListTaskLink(typeof(BankTransactionController))),
               new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(CashRcnProcessParamsController)), ControllerTools.GetListTaskLink(typeof(CashRcnProcessParamsController))),
               new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(ManualRcnController)), ControllerTools.GetListTaskLink(typeof(ManualRcnController))),
               new LedgerRelatedLink(WebLocalizationHelper.GetControllerCaption(typeof(Account2CashController)), ControllerTools.GetListTaskLink(typeof(Account2CashController)))
            };
        }

        protected override object GetEntityForClone(long id)
        {
            var cashFlow = (EntityWithExtenders<CashFlowVM, long>)base.GetEntityForClone(id);
            // A copy starts out not reconciled, whatever the reconciliation state of the source
            // flow.
            cashFlow.Entity.RecState = MiroLin.Tech.BL.BalanceEngine.ReconciledEntityState.NotReconciled;

            return cashFlow;
        }

        /// <summary>
        /// GET endpoint returning the number of flows generated for the account code; an empty code
        /// returns an empty string instead.
        /// </summary>
        [HttpGet]
        public JsonResult GenerateFlowsTest(string account, int flowCount = 10000)
        {
            if (string.IsNullOrEmpty(account))
                return Json(string.Empty, JsonRequestBehavior.AllowGet);

            var newFlowsCount = GenerateCashFlowsForAcc(account, flowCount);

            return Json(newFlowsCount, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Generates synthetic flows over three months starting one month ago, 30 days per month,
        /// for every flow code except SYSTECH, saving one batch per code and day inside a single
        /// session.
        /// </summary>
        private static int GenerateCashFlowsForAcc(string accCode, int flowCount = 10000)
        {
            ISessionHelper ses = IocContainer.Get<ISessionHelper>();
            int res = 0;
            ses.OpenSessionPerAction(() =>
            {
                var accR = IocContainer.Get<IRepository<Account2Cash, long>>();
                var fcR = IocContainer.Get<IRepository<FlowCode, int>>();
                var bcR = IocContainer.Get<IRepository<BudgetCode, int>>();
                // Seeded from the current millisecond, so the seed is between 0 and 999.
                var r = new Random(DateTimeHelper.Now.Millisecond);

                // The master is fetched eagerly because each generated flow reads
                // acc.Master.Currency.
                Account2Cash acc = accR.Queryable.Where(a => a.Master.Code == accCode).Fetch(a => a.Master).FirstOrDefault();
                if (acc == null)
                    return;

                DateTime dt = DateTimeHelper.UtcNow.AddMonths(-1);

                var fcList = fcR.Queryable.Where(x => x.Code != "SYSTECH").Fetch(x => x.FlowSubcategory).ToList();
                // With no flow codes, zero flows are produced, which also avoids dividing by zero
                // below.
                if (fcList.Count == 0)
                    return;
                // Integer division: flowCount 10000 with 5 codes gives 10000/90=111, then
                // 111/5=22; the inner loop runs p from 0 to 22, so 23 flows per day and
                // 5*3*30*23=10350 in total.
                int flowsPer = flowCount / 90 / fcList.Count;

                // One budget code, possibly null, is shared by all generated flows.
                var bc = bcR.Queryable.FirstOrDefault();

                foreach (var fc in fcList)
                {

                    var cfR = IocContainer.Get<IRepository<CashFlow, long>>();

                    for (int m = 0; m < 3; m++)
                    {
                        var md = dt.AddMonths(m);
                        // Normalises to the first of the month, so TrnDate runs from day 1 to day
                        // 30; in shorter months the later days spill into the next month.
                        md = new DateTime(md.Year, md.Month, 1);

                        for (int i = 1; i <= 30; i++)
                        {
                            var lst = new List<CashFlow>();
                            for (int p = 0; p <= flowsPer; p++)
                            {
                                // The random amount is rounded to a whole number, and a zero is
                                // replaced with 10 so no flow has a zero amount.
                                var a = decimal.Round(r.NextDecimal());
                                if (a == 0)
                                    a = 10;
                                lst.Add(new CashFlow
                                {
                                    Account = acc,
                                    FlowCode = fc,
                                    BudgetCode = bc,
                                    Amount = a,
                                    TrnDate = md.AddDays(i - 1),
                                    IsDebit = fc.FlowSubcategory.Direction == TrxDirection.Debit,
                                    TrnAmount = a,
                                    TrnCurrency = acc.Master.Currency,
                                    ValueDate = md.AddDays(i)
                                });
                                res++;
                            }

                            // Saves the day's batch for this flow code in one call before the list
                            // is reused.
                            cfR.Update(lst);
                            lst.Clear();

                            // Evicting CashFlow instances after each batch keeps the session's
                            // first-level cache from growing with every saved flow.
                            ses.Evict1stLevelCacheByType<CashFlow>();

                        }
                    }
                }
            });
            // The count includes every flow built; it is 0 when the account or the flow codes are
            // missing.
            return res;
        }

        /// <summary>
        /// A KPI widget sends its handler's name as the filter operator; that case is turned into
        /// an Id-In filter and the plain filter arguments are cleared.
        /// </summary>
        protected override IReadOnlyList<ConfigurationFilterItem> GetIndexFilterParameters(string filterValue, string filterPropertyPath, string filterOperator, GridFilterModel filterModel, string viewId = null)
        {
            if (filterOperator == nameof(CashFlowReconciledKpiVirtualWidgetHandler))
            {
                var isManualRcnFilter = filterValue.Equals("ManualRcn", StringComparison.InvariantCulture);
                var isNotRcnFilter = filterValue.Equals("NotRcn", StringComparison.InvariantCulture);

                // "NotRcn" takes ids from the not-reconciled query; any other value uses the
                // reconciled query, with the manual flag set only for "ManualRcn".
                var ids = isNotRcnFilter ? CashFlowReconciledKpiVirtualWidgetHandler.GetNmbtOfNotReqQ().Select(e => e.Id):
                    CashFlowReconciledKpiVirtualWidgetHandler.GetNmbOfRecQ(isManualRcnFilter,isNotRcnFilter).Select(e => e.Ent.Id);
                // Creates the filter model and list when absent so the Id filter can always be
                // added.
                filterModel = filterModel ?? new GridFilterModel();
                filterModel.Filters = filterModel.Filters ?? new List<ConfigurationFilterItem>();

                // The ids are joined into one comma-separated value for the In operator on
                // CashFlow.Id.
                filterModel.Filters.Add(
                    new ConfigurationFilterItem(
                        new PropertyPathInfo(typeof(CashFlow), nameof(CashFlow.Id))
                        , string.Join(",", ids)
                        , FilterOperator.In
                        , false));

                // Cleared so the base class does not try to apply the widget name as a real
                // operator.
                filterOperator = null;
                filterPropertyPath = null;
                filterValue = null;
            }

            return base.GetIndexFilterParameters(filterValue, filterPropertyPath, filterOperator, filterModel, viewId);
        }

    }

    /// <summary>
    /// Edit helper used by the controller for cash-flow loads and saves.
    /// </summary>
    public class CashFlowControllerHelper : BaseEditControllerHelper<CashFlow, CashFlowVM, long>
    {
        
        public CashFlowControllerHelper(Lazy<ISessionHelper> sessionHelper, Lazy<IMvcSessionStorage> mvcSessionStorage, Lazy<IRepository<CashFlow, long>> repo, Lazy<IViewRepository<CashFlowVM, long>> viewRepository) : base(sessionHelper, mvcSessionStorage, repo, viewRepository)
        {
        }

        public override void UpdateEntity(EntityWithExtenders<CashFlow, long> entityWithExtenders)
        {
            // Updates from the edit screen run inside the EditFromGUI modification context, which
            // is disposed as soon as the base update returns or throws.
            using (IocContainer.Get<IOprnContext>().AddContext(CashFlowModificationContext.EditFromGUI, false))
            {
                base.UpdateEntity(entityWithExtenders);
            }
        }
    }
}
