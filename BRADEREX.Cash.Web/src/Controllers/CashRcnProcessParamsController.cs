/*
 * Edit controller for automatic reconciliation configurations. The edit form gets a window.rcnDate
 * object holding the Account2Cash Id field path and the URL of the reconciliation-dates action,
 * followed by the card, sliding-date and date-control scripts. The index grid gets the
 * date-control script. Three POST actions return parameter items as JSON for a process, a set of
 * rules, or a single rule. A further action returns a configuration's reconciliation date formula.
 * ConfigSecurity gives the three parameter actions the same access policy as listing processes.
 */
using BRADEREX.Cash.BL.Reporting.Filters;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.Web.Models.Reports;
using BRADEREX.Cash.Web.Models.Setup;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Cash.Web.Helpers;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.ImportExport;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.Reconciliation;
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Modularity;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Класс-контроллер для представления основной формы редактирования Конфигурации автоматической сверки
    /// </summary>
    public class CashRcnProcessParamsController : BaseEditController<CashRcnProcessParams, CashRcnProcessParamsVM, long, CashRcnProcessParamsIndexModel, ConfiguredCardModel<CashRcnProcessParamsViewModelConfigurator>, CashRcnProcessParamsRights>
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса CashRcnProcessParamsController
        /// </summary>
        public CashRcnProcessParamsController(Lazy<IBaseEditControllerHelper<CashRcnProcessParams, CashRcnProcessParamsVM, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        /// <summary>
        /// Инициализирует скрипты для формы редактирования
        /// </summary>
        protected override void InitializeScriptsForEdit()
        {
            // The base scripts are registered before rcnDate is set up and the date scripts are
            // added.
            base.InitializeScriptsForEdit();

            var sb = MiroLin.Tools.PooledStringBuilder.Get(512);
            // The || {} keeps an rcnDate object that already exists, so fields set elsewhere are
            // not lost before the two properties below are assigned.
            sb.Append("window.rcnDate = window.rcnDate || {};");
            // The path is the full type name with dots turned into underscores, plus "_Id". For
            // example, a type named A.B.Account2Cash gives "A_B_Account2Cash_Id".
            sb.Append($"window.rcnDate.targetPropertyPath = \"{typeof(Account2Cash).FullName.Replace('.', '_')}_{nameof(Account2Cash.Id)}\";");
            // The link is built from an expression on
            // ManualRcnBnkFlowResultController.GetRcnDatesList and written into the script as a
            // string literal.
            sb.Append($"window.rcnDate.datesUrl = \"{ControllerTools.GetControllerActionLink<ManualRcnBnkFlowResultController>(controller => controller.GetRcnDatesList(null, null, null, null, 0))}\";");

            // The builder goes back to the pool here, after its text has been taken.
            JavascriptHelper.AddCustomCardScript(ViewData, "rcnDateScript", MiroLin.Tools.PooledStringBuilder.GetStringAndRelease(sb));

            JavascriptHelper.AddCardScript(ViewData, "rcnProcessParamsCard");

            JavascriptHelper.AddCardScript(ViewData, "slidingDate");
            JavascriptHelper.AddCardScript(ViewData, "rcnDateControl");
        }

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();

            // The index grid registers the same rcnDateControl script that the edit card uses.
            JavascriptHelper.AddGridScript(ViewData, "rcnDateControl");
        }

        /// <summary>
        /// Получить параметры выбранного Процесса
        /// </summary>
        /// <param name="id">Идентификатор процесса</param>
        /// <returns>Параметры</returns>
        [HttpPost]
        public ActionResult GetParamsByProcess(long? id)
        {
            // A null id is passed straight to the helper. Items are serialized with the current
            // controller context and returned as raw application/json content, not through Json().
            var json = ParamViewItemHelper.GetParamItemsJson(ParametersHelper.GetParamViewItemsForProcess(id), ControllerContext);
            return Content(json, "application/json");
        }

        /// <summary>
        /// Получить параметры для Процесса через его многие к многим с Правилами
        /// </summary>
        /// <param name="id">Идентификаторы Правил</param>
        /// <returns>Параметры</returns>
        [HttpPost]
        public ActionResult GetParamsByProc2Rules(long[] id)
        {
            // Each element of the array is a rule identifier, and all of them are passed to the
            // helper in one call.
            var json = ParamViewItemHelper.GetParamItemsJson(ParametersHelper.GetParamViewItemsForProc2Rules(id), ControllerContext);
            return Content(json, "application/json");
        }

        /// <summary>
        /// Получить параметры выбранного Правила
        /// </summary>
        /// <param name="id">Идентификатор правила</param>
        /// <returns>Параметры</returns>
        [HttpPost]
        public ActionResult GetParamsByRule(long? id)
        {
            var json = ParamViewItemHelper.GetParamItemsJson(ParametersHelper.GetParamViewItemsForRule(id), ControllerContext);
            return Content(json, "application/json");
        }

        /// <summary>
        /// Получить Формула расчёта даты сверки
        /// </summary>
        /// <param name="id">Идентификатор процесса</param>
        /// <returns>JSON-представление ответа</returns>
        [AcceptVerbs(HttpVerbs.Get | HttpVerbs.Post)]
        public virtual JsonResult GetGeneralRecDate(long id)
        {
            // The configuration is loaded without eager loading, and only its
            // ReconciliationDateFormula is read.
            var result = IocContainer.Get<IRepository<CashRcnProcessParams, long>>().Get(id, EagerLoadingMode.None).ReconciliationDateFormula;
            // AllowGet is needed because the action accepts GET as well as POST. The formula is
            // wrapped as the res field.
            return Json(new {res = result}, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Настраивает политики безопасности для действий контроллера
        /// </summary>
        /// <param name="configurator">Конфигуратор безопасности</param>
        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                // The null check runs before the base setup, so a missing configurator fails
                // before any policy is registered.
                throw new ArgumentNullException(nameof(configurator));
            }

            base.ConfigSecurity(configurator);

            // The argument in each lambda only selects the action. All three parameter actions get
            // the same policy as IRepository<CashRcnProcess, long>.GetAll, so a user who may list
            // processes may call them.
            configurator.For<CashRcnProcessParamsController>(x => x.GetParamsByProcess(0L))
                .TheSameAsRepositoryMethod<IRepository<CashRcnProcess, long>>(x => x.GetAll());
            configurator.For<CashRcnProcessParamsController>(x => x.GetParamsByProc2Rules(null))
                .TheSameAsRepositoryMethod<IRepository<CashRcnProcess, long>>(x => x.GetAll());
            configurator.For<CashRcnProcessParamsController>(x => x.GetParamsByRule(0L))
                .TheSameAsRepositoryMethod<IRepository<CashRcnProcess, long>>(x => x.GetAll());
        }
    }
}
