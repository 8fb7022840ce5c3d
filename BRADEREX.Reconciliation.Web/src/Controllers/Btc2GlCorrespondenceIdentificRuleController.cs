/*
 * Declares the edit controller for Btc2GlCorrespondenceIdentificRule records, keyed by long, with
 * the same type serving as both entity and edit model. It adds no actions or overrides of its own.
 * All behaviour comes from BaseEditController through the helper, and the index model, the
 * Btc2GlCorrespondenceidentificRuleVmConfigurator card and the rights class are set only as type
 * arguments.
 */
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using BRADEREX.Reconciliation.Web.Models;
using MiroLin.Web;
using ALRIMEX.Web.Main.Controllers.EditController;
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using BRADEREX.Cash.Web.Models;
using MiroLin.Tech.BL.Security;
using MiroLin.Web.Models.CardModel;
using BRADEREX.Reconciliation.BL.Data;
using MiroLin.Tech.BL.RecEngine;
using ALRIMEX.Web.Main;
using MiroLin.Tech.BL.Validation;

namespace BRADEREX.Reconciliation.Web.Controllers
{
    /// <summary>
    /// Only signed-in users may use this controller, and edits are further checked by
    /// Btc2GlCorrespondenceIdentificRuleRights.
    /// </summary>
    [Authorize]
    public class Btc2GlCorrespondenceIdentificRuleController : BaseEditController<Btc2GlCorrespondenceIdentificRule, Btc2GlCorrespondenceIdentificRule, long, Btc2GlCorrespondenceIdentificRuleIndexModel, ConfiguredCardModel<Btc2GlCorrespondenceidentificRuleVmConfigurator>, Btc2GlCorrespondenceIdentificRuleRights>
    {
        /// <summary>
        /// The helper is passed unchanged to the base constructor. Its entity, model and long key
        /// types must match the controller's own type arguments.
        /// </summary>
        public Btc2GlCorrespondenceIdentificRuleController(Lazy<IBaseEditControllerHelper<Btc2GlCorrespondenceIdentificRule, Btc2GlCorrespondenceIdentificRule, long>> controllerHelper)
            : base(controllerHelper)
        {
        }
    }
}
