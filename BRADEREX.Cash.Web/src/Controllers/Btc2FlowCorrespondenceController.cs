/*
 * Edits correspondence table records through the base edit controller, which handles loading and
 * saving, and the class requires an authorized user. Its only addition is the
 * btc2FlowCorrespondence card script, which is added in edit mode alone. The details page gets
 * just the base scripts.
 */
using System;
using System.Web.Mvc;
using FluentSecurity;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Controllers.EditController;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using MiroLin.BL;
using MiroLin.BL.Localization;
using BRADEREX.Cash.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Контроллер записи таблицы корресспонденции операций с оборотами между статьями денежных потоков
    /// </summary>
    [Authorize]
    public class Btc2FlowCorrespondenceController : BaseEditController<Btc2FlowCorrespondence, Btc2FlowCorrespondenceVM, long, Btc2FlowCorrespondenceIndexModel, ConfiguredCardModel<Btc2FlowCorrespondenceViewModelConfigurator>, Btc2FlowCorrespondenceRights>
    {
        public Btc2FlowCorrespondenceController(Lazy<IBaseEditControllerHelper<Btc2FlowCorrespondence, Btc2FlowCorrespondenceVM, long>> controllerHelper) : base(controllerHelper)
        {
        }

        /// <summary>
        /// Инициализировать скрипты для страницы в режиме редактирования
        /// </summary>
        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            JavascriptHelper.AddCardScript(ViewData, "btc2FlowCorrespondence");
        }
    }
}
