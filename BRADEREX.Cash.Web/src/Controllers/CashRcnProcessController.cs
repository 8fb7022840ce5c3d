/*
 * Edit and details controller for automatic reconciliation processes. On the edit form it writes a
 * window.rulesPropNames object, which maps recRulesPropName to "RulesR" and genRulesPropName to
 * "RulesG", before the rcnProcessCard script. The details form gets only that card script.
 * GetRulesMultiSelectLookup returns a multi-select lookup over CashRcnRule, limited by a prefilter
 * attribute that BuildPrefilterAttributeStr builds from serialized filter parameters.
 */
using BRADEREX.Cash.BL.Setup.AutoRec;
using BRADEREX.Cash.Web.Models;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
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
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.ViewModelConfiguration.ComponentBuilders;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Класс-контроллер для представления основной формы редактирования Процесса авторматической сверки
    /// </summary>
    public class CashRcnProcessController : BaseEditController<CashRcnProcess, CashRcnProcessVM, long, CashRcnProcessIndexModel, ConfiguredCardModel<CashRcnProcessViewModelConfigurator>, CashRcnProcessRights>
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса CashRcnProcessController
        /// </summary>
        public CashRcnProcessController(Lazy<IBaseEditControllerHelper<CashRcnProcess, CashRcnProcessVM, long>> controllerHelper)
            : base(controllerHelper)
        {
        }

        /// <summary>
        /// Инициализирует скрипты для формы редактирования 
        /// </summary>
        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();

            // A pooled builder with an initial capacity of 512 is used, and it is handed back to
            // the pool below.
            var sb = PooledStringBuilder.Get(512);
            sb
                .Append("window.rulesPropNames = {")
                .AddJsProperty("recRulesPropName", "RulesR").Append(',')
                .AddJsProperty("genRulesPropName", "RulesG").Append(',')
                .Append("};");

            // GetStringAndRelease returns the text and gives the builder back to the pool, so sb
            // must not be used after this line.
            JavascriptHelper.AddCustomCardScript(ViewData, "rulesPropsNamesScript", PooledStringBuilder.GetStringAndRelease(sb));

            JavascriptHelper.AddCardScript(ViewData, "rcnProcessCard");
        }

        /// <summary>
        /// Инициализирует скрипты для формы отображения
        /// </summary>
        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();

            // Only the card script is added for details; the rulesPropNames object is written only
            // on the edit form.
            JavascriptHelper.AddCardScript(ViewData, "rcnProcessCard");
        }

        /// <summary>
        /// Получить диалог выбора Правил через мультилукап
        /// </summary>
        /// <param name="propertyName">Имя свойства коллекции Правил на модели</param>
        /// <param name="isGen">признак генерации на модели</param>
        public virtual ActionResult GetRulesMultiSelectLookup(string propertyName, bool isGen)
        {
            try
            {
                // The lookup targets CashRcnRule with no preselected items. The prefilter
                // attribute string from BuildPrefilterAttributeStr is passed in as one argument.
                var model = new MultiSelectLookupModel(propertyName, typeof(CashRcnRule), string.Empty, Array.Empty<object>(),
                    true, false, null, null, null, null, null, null, $"{BuildPrefilterAttributeStr(isGen)}", null);

                return PartialView("MultiSelectLookup", model);
            }
            catch (Exception ex)
            {
                // Any exception becomes plain text content with its type name and message, so the
                // caller gets a normal response instead of an error status.
                return Content(ex.GetType().Name + ": " + ex.Message);
            }
        }

        protected virtual string BuildPrefilterAttributeStr(bool isGen)
        {
            var rTpFilter = new MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters();
            // The RuleType == Reconciliation filter is always added. It is marked required only
            // when isGen is true, so isGen false leaves it in the list but not required.
            rTpFilter.AddFilter(new PropertyPathInfo(typeof(CashRcnRule), nameof(CashRcnRule.RuleType)), FilterOperator.Equal, RuleType.Reconciliation.ToStringEnum(), typeof(RuleType)).IsRequired = isGen;

            //мета-правила не отображаем
            rTpFilter.AddFilter(new PropertyPathInfo(typeof(CashRcnRule), nameof(CashRcnRule.IsMetaRule)), FilterOperator.Equal, "true", typeof(bool)).IsRequired = true;
            
            // If the JSON is blank, an empty string is returned and no attribute is emitted.
            // Otherwise the JSON is HTML-attribute-encoded so that its quotes cannot end the
            // data-filterby-prefilter attribute.
            var preFilter = rTpFilter.SerializeJson();
            return string.IsNullOrWhiteSpace(preFilter)
                ? ""
                : $"data-filterby-prefilter=\"{HttpUtility.HtmlAttributeEncode(preFilter)}\"";
        }
    }
}
