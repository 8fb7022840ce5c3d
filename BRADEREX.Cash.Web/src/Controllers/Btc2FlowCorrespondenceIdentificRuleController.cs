/*
 * Edits identification rules for correspondence records entirely through the base edit controller,
 * and the class requires an authorized user. The entity type also serves as its own view model, so
 * the card works directly on Btc2FlowCorrespondenceIdentificRule with a long key.
 */
using System;
using System.Web.Mvc;
using FluentSecurity;
using MiroLin.Web.Extenders;
using ALRIMEX.Web.Main.Controllers.EditController;
using MiroLin.BL;
using MiroLin.BL.Localization;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.Cash.BL.Setup;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Контроллер записи правила для идентификации операции
    /// </summary>
    [Authorize]
    public class Btc2FlowCorrespondenceIdentificRuleController : BaseEditController
        <Btc2FlowCorrespondenceIdentificRule,
        Btc2FlowCorrespondenceIdentificRule, long, Btc2FlowCorrespondenceIdentificRuleIndexModel,
        ConfiguredCardModel<Btc2FlowCorrespondenceidentificRuleVmConfigurator>, Btc2FlowCorrespondenceIdentificRuleRights>
    {
        public Btc2FlowCorrespondenceIdentificRuleController(Lazy<IBaseEditControllerHelper<Btc2FlowCorrespondenceIdentificRule, Btc2FlowCorrespondenceIdentificRule, long>> controllerHelper) : base(controllerHelper)
        {
        }
    }
}
