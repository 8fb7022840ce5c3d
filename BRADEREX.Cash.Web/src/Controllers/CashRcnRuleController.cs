using BRADEREX.Cash.BL.Setup.AutoRec;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Web;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Controllers.Reconciliation;
using BRADEREX.Cash.Web.Helpers;
using MiroLin.BL.ImportExport;
using MiroLin.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using System;
using BRADEREX.Cash.Web.Models;
using BRADEREX.Cash.BL.Setup.CopySchemeConfig;
using System.Linq;
using System.Web.Mvc;
using MiroLin.Web.FunctionalRights;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Класс-контроллер для представления основной формы редактирования Правил автоматической сверки
    /// </summary>
    public class CashRcnRuleController : BaseTwoGridRcnRuleController<CashRcnRuleVM, CashRcnRule, long, CashRcnRuleController, CashReconciliationRuleIndexModel, 
        CashReconciliationRuleViewModelConfigurator, CashRcnRuleRights, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule>
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса CashRcnRuleController
        /// </summary>
        public CashRcnRuleController(Lazy<IBaseEditControllerHelper<CashRcnRule, CashRcnRuleVM, long>> controllerHelper) :
            base(controllerHelper)
        {
        }
        
        /// <summary>
        /// Получает схему копирования, выбранную по умолчанию для типа правила
        /// </summary>
        /// <param name="ruleTp">Тип правила автоматической сверки</param>
        /// <returns>Схема копирования</returns>
        private static CopyScheme GetDefaultCopyScheme(RuleType ruleTp)
        {
            // Returns the first default copy scheme whose type matches the rule type, or null for
            // any other rule type or when none is marked default.
            var queryable = IocContainer.Get<ICopySchemeRepository>().Queryable;
            switch (ruleTp)
            {
                case RuleType.Reconciliation:
                    // FirstOrDefault without ordering: if several schemes are marked default,
                    // which one is returned is not defined.
                    return queryable.FirstOrDefault(c => c.IsDefault && c.CopySchemeType == CopySchemeType.Reconciliation);
                case RuleType.Generation:
                    return queryable.FirstOrDefault(c => c.IsDefault && c.CopySchemeType == CopySchemeType.Generation);
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Определяет значения полей правила сверки по умолчанию при создании
        /// </summary>        
        /// <param name="entity">Сущность с расширением, которую нужно установить по умолчанию</param>
        /// <returns>Сущность с расширением</returns>
        protected override object SetDefaultEntRuleFieldsForCreate(object entity, RuleType ruleType)
        {
            // The cast below assumes the wrapper holds a CashRcnRuleVM; any other type throws
            // InvalidCastException.
            if (entity == null)
            {
                throw new ArgumentNullException(nameof(entity));
            }
            ((EntityWithExtenders<CashRcnRuleVM, long>)entity).Entity.CopyScheme = GetDefaultCopyScheme(ruleType);
            return base.SetDefaultEntRuleFieldsForCreate(entity, ruleType);
        }

        /// <summary>
        /// Инициализирует скрипты для формы
        /// </summary>
        protected override void InitializeScripts()
        {
            // cashInit is registered before the base scripts so that it loads ahead of them.
            JavascriptHelper.AddCardScript(ViewData, "cashInit");

            base.InitializeScripts();
        }


        /// <summary>
        /// Заполняет возможности пользователя на странице редактирования
        /// </summary>
        /// <param name="model">Модель возможностей пользователя на странице</param>
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            base.FillActions(model);

            // Adds a toolbar action that creates a Generation rule and opens its card, next to the
            // base creation actions.
            model.AddToolBarAction(() => CreateGeneration(), default(ActionSelectionType), false, ControllerNamespace, ControllerName)
                .SetIsGoToCard(true)
                .SetSubGroupName(() => SR.CreateGeneration);
        }

        /// <summary>
        /// Получить адрес страницы переадресации после сохранения сущности 
        /// </summary>
        /// <param name="entity">Сохраняемая сущность</param>
        /// <returns>Адрес страницы переадресации</returns>
        protected override string GetOnSaveActionRedirectUrl(EntityWithExtenders<CashRcnRuleVM, long> entity)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));

            // Only Reconciliation and Generation are handled; any other rule type throws.
            switch (entity.Entity.RuleType)
            {
                case RuleType.Reconciliation:
                    return base.GetOnSaveActionRedirectUrl(entity);
                case RuleType.Generation:
                    // After a Generation rule is saved, the redirect goes to the create generation
                    // address instead of the base redirect.
                    return nameof(CreateGeneration);
                default:
                    throw new NotImplementedException($@"{nameof(RuleType)} правила сверки не может быть {RuleType.Generation.ToStringEnum()}");
            }
        }
    }
}
