/*
 * Serves the create, edit and details pages for availability conditions and answers an Ajax
 * request that computes a value date from them. Edit and details add the same rolling-date scripts
 * through one shared helper. Creation can prefill the account from the query string. GetValueDate
 * either takes the rolling-step formulas from the request or loads them, with bank and branch,
 * from the condition stored for a flow code and account. It then looks up a calendar and lets the
 * repository shift the transaction date.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.Web.Controllers;
using MiroLin.Tools;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.Tech.BL.Localization;
using ALRIMEX.Web.Main.Localization;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace BRADEREX.Cash.Web.Controllers
{
    [DisplayResource(typeof(SR))]
    [DisplayEntityName("AvailabilityCondition", typeof(SR))]
	public class AvailabilityConditionController : BaseEditController
		<AvailabilityCondition, AvailabilityConditionVM, long, AvailabilityConditionIndexModel, ConfiguredCardModel<AvailabilityConditionVmConfigurator>, AvailabilityConditionRights>
    {
        /// <summary>
        /// Both repositories are wrapped in Lazy and unwrapped by the properties below, so each is
        /// resolved only when first used. In this class only GetValueDate uses them.
        /// </summary>
        private readonly Lazy<IAvailabilityConditionRepository> _avlblCondRepo;
        private readonly Lazy<IBranchCalendarRepository> _brCalendarRepo;
        private IAvailabilityConditionRepository AvlblConditionRepo => _avlblCondRepo.Value;
        private IBranchCalendarRepository BranchCalendarRepo => _brCalendarRepo.Value;

        public AvailabilityConditionController(Lazy<IBaseEditControllerHelper<AvailabilityCondition, AvailabilityConditionVM, long>> controllerHelper, Lazy<IAvailabilityConditionRepository> avlblCondRepo, Lazy<IBranchCalendarRepository> brCalendarRepo)
            : base(controllerHelper)
        {
            _avlblCondRepo = avlblCondRepo;
            _brCalendarRepo = brCalendarRepo;
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            InitializeScriptsForComponent();
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            InitializeScriptsForComponent();
        }

        /// <summary>
        /// Called by both the edit and details overrides after their base calls. The inline script
        /// is added after the three card scripts and reads
        /// window.braderex.moduleData['braderex.rollingdate'].instance directly, so it throws in
        /// the browser if that entry is absent when it runs.
        /// </summary>
        private void InitializeScriptsForComponent()
        {
            JavascriptHelper.AddCardScript(ViewData, "slidingDate");
            JavascriptHelper.AddCardScript(ViewData, "paramValue");
            JavascriptHelper.AddCardScript(ViewData, "rollingDate");
            JavascriptHelper.AddCustomCardScript(ViewData, "initParamsScript", "window.braderex.moduleData['braderex.rollingdate'].instance.registerRollingdateContainer('.rollingdate-field');");
        }

        protected override object GetEntityForCreate()
        {
            var entity = base.GetEntityForCreate();
            // The account is prefilled only when the base result wraps a non-null
            // AvailabilityCondition. Any other result is returned unchanged.
            if (!(entity is EntityWithExtenders<AvailabilityCondition, long> extenderBase) || extenderBase.Entity == null)
            {
                return entity;
            }
            // When Entity_Account is present it must be a number, since long.Parse throws on
            // anything else. The account is loaded through an IRepository resolved from the
            // container.
            if (!Request.QueryString["Entity_Account"].IsNullOrWhiteSpace())
                (extenderBase.Entity).Account = IocContainer.Get<IRepository<Account2Cash, long>>().Get(long.Parse(Request.QueryString["Entity_Account"]));
            return entity;
        }

        /// <summary>
        /// Ajax-метод для получения внутренней даты по условию погашения
        /// </summary>
        /// <param name="transactionDate"></param>
        /// <param name="flowCodeId"> статья денежного потока</param>
        /// <param name="accountId">Счёт РС</param>
        /// <param name="branchId">Организационное отделение</param>
        /// <param name="bankId">Банк</param>
        /// <param name="formulas">формулы для скользящих этапов</param>
        /// <returns></returns>
        [HttpPost]
        public JsonResult GetValueDate(string transactionDate, int? flowCodeId, long? accountId, int? branchId, int? bankId,
            int? a,
            string[] formulas)
        {
            // The date must match the user's short date format exactly, or ParseExact throws
            // FormatException.
            var transDate = DateTime.ParseExact(transactionDate, UserCultureLocalizationHelper.ShortDateFormat, null);

            AvailabilityCondition entity;
            // Formulas sent by the client win, together with the branch and bank sent with them.
            // Only when no formulas are sent is the stored condition used, and then its branch and
            // bank replace the request values, even with null when the condition has none. If no
            // condition matches, formulas stays null and the request's branch and bank are used.
            if (formulas == null)
            {
                entity = AvlblConditionRepo.GetAvailabilityConditionByAccountFlowCode(flowCodeId, accountId);

                if (entity != null)
                {
                    branchId = entity.BankBranch?.Id;
                    bankId = entity.Bank?.Id;
                    // Steps are ordered by Id, so the formula array follows step Id order.
                    formulas = entity.RlSteps?.OrderBy(x => x.Id).Select(x => x.Formula).ToArray();
                }
            }

            var calendar = BranchCalendarRepo.GetMappedCalendarForRollingDate(branchId, bankId);
            transDate = AvlblConditionRepo.GetValueDateForAvlblCondition(calendar, transDate, formulas);

            // The response carries "-" as the calendar code when no calendar was mapped for the
            // branch and bank.
            var code = calendar == null ? "-" : calendar.Code;

            return Json(new { Date = transDate.ToString(UserCultureLocalizationHelper.ShortDateFormat), CalRmCode = code });
        }
    }
}
