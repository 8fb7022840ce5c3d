/*
 * Edit controller for the parameters of automatic reconciliation rules. The base edit controller
 * does the editing, and this class adds the rcnRuleParamCard script. It also overrides action
 * availability: for a parameter whose stored record is marked IsPredefined, every action gets the
 * fixed value 8 instead of the base result. Each availability check looks the parameter up again
 * by Id through a repository taken from the IoC container.
 */
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.Web.Helpers;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.ImportExport;
using MiroLin.Tools;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using System;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Models.ManualReconciliation;
using MiroLin.Web.FunctionalRights;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Класс-контроллер для представления основной формы редактирования Параметров Правил автоматической сверки
    /// </summary>
    public class CashRcnPrmController : BaseEditController<CashRcnPrm, CashRcnPrm, long, CashRcnParamIndexModel, ConfiguredCardModel<CashRcnParamViewModelConfigurator>, CashRcnPrmRights>
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса CashRcnPrmController
        /// </summary>
        public CashRcnPrmController(Lazy<IBaseEditControllerHelper<CashRcnPrm, CashRcnPrm, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        /// <summary>
        /// Инициализирует скрипты для формы редактирования
        /// </summary>
        protected override void InitializeScriptsForEdit()
        {
            // The base edit scripts go in before the card script.
            base.InitializeScriptsForEdit();

            JavascriptHelper.AddCardScript(ViewData, "rcnRuleParamCard");
        }

        /// <summary>
        /// Является ли параметр предоределенным
        /// </summary>
        /// <param name="id">Идентификатор параметра</param>
        /// <param name="spRepository">Репозиторий Параметров Правил Автоматической Сверки</param>
        /// <returns>Является ли параметр предоределенным</returns>
        private static bool IsPaeamPredefined(long id, IRepository<CashRcnPrm, long> spRepository = null)
        {
            // A repository passed in is used as is; otherwise one is taken from the container on
            // each call. If Get finds no entity, the null-conditional and ?? yield false, so an
            // unknown id counts as not predefined.
            return (spRepository ?? IocContainer.Get<IRepository<CashRcnPrm, long>>()).Get(id, EagerLoadingMode.None)?.IsPredefined ?? false;
        }

        protected override int? GetActionsAvailability(object entity, int? defaultAvailability, string actionName)
        {
            var castEntity = entity as EntityWithExtenders<CashRcnPrm, long>;
            // The base result is used when the object is not an EntityWithExtenders<CashRcnPrm,
            // long>, when it has no Entity, or when the stored parameter is not predefined. For
            // example, Id 5 with IsPredefined true skips the base call and returns 8 for every
            // actionName.
            if (castEntity?.Entity == null || !IsPaeamPredefined(castEntity.Entity.Id))
            {
                return base.GetActionsAvailability(entity, defaultAvailability, actionName);
            }

            return 8;
        }
    }
}
