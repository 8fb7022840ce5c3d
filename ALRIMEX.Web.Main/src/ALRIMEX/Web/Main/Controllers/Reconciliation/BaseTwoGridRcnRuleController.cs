/*
 * Base controller for editing reconciliation rules. It adds client-side globals to the pages: the
 * simplified-rule field name on the index grid, and localized rule messages plus two function
 * drop-down lists on detail and edit cards. Four create flows (reconciliation, bank cancellation,
 * GL cancellation, generation) each pair a GET that opens a card with a preset RuleType with a
 * POST that stamps the same RuleType before delegating to the base Create. ConfigSecurity then
 * requires CreateRight from TFRContainer on each create action.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using FluentSecurity;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Extenders;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Logging.UserActivity;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.Reconciliation
{
    /// <summary>
    /// TController is constrained to a subclass of this type, normally the concrete controller
    /// itself, so ConfigSecurity can write action expressions against that type.
    /// </summary>
    public abstract class BaseTwoGridRcnRuleController<TRuleVM, TRule, TId, TController, TGridModel, TCardModel, TFRContainer, TPrm, TRuleElement, TProcess, TProcess2Rule>
        : BaseEditController<TRule, TRuleVM, TId, TGridModel, ConfiguredCardModel<TCardModel>, TFRContainer>
        where TRuleVM : Entity<TId>, new()
        where TRule : RcnRuleBase<TRule, TPrm, TRuleElement, TProcess, TProcess2Rule>, IEntity<TId>, new()
        where TId : IEquatable<TId>
        where TController : BaseTwoGridRcnRuleController<TRuleVM, TRule, TId, TController, TGridModel, TCardModel, TFRContainer, TPrm, TRuleElement, TProcess, TProcess2Rule> // SELF
        where TGridModel : BaseReadOnlyModel<TRuleVM, TId>
        where TCardModel : ViewModelConfigurator<TRuleVM, TId>
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
        where TPrm : RcnRuleParamBase<TPrm, TRule>
        where TRuleElement : RcnRuleElementBase<TRule>
        where TProcess : RcnProcessBase<TProcess, TRule, TProcess2Rule>
        where TProcess2Rule : RcnProc2RuleBase<TProcess, TRule>
    {
        /// <summary>
        /// Computed on first read from the IsSimplifiedRule property path and then reused; the
        /// value depends only on TRule.
        /// </summary>
        private string _isSimplifiedRuleFieldName;
        protected string IsSimplifiedRuleFieldName => _isSimplifiedRuleFieldName ?? (_isSimplifiedRuleFieldName = PropertyPathInfo.New<TRule>(r => r.IsSimplifiedRule).PropertyPath_AsFieldName);

        protected BaseTwoGridRcnRuleController(Lazy<IBaseEditControllerHelper<TRule, TRuleVM, TId>> controllerHelper)
            : base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();

            var sb = PooledStringBuilder.Get(512);
            // The index grid receives only the field name, as a quoted string assigned to
            // window.isSimplifiedRuleFieldName.
            sb.Append("window.isSimplifiedRuleFieldName = '").Append(IsSimplifiedRuleFieldName).AppendLine("';");
            ViewData.AddCustomGridScript("rcnRuleGridScript", sb.GetStringAndRelease());
        }

        protected override void InitializeScriptsForDetails()
        {
            base.InitializeScriptsForDetails();
            // Details and edit share the same card scripts through InitializeScripts; the index
            // page does not get them.
            InitializeScripts();
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();
            InitializeScripts();
        }

        /// <summary>
        /// This method is virtual so a subclass can add to the card scripts. In each method here,
        /// every PooledStringBuilder.Get is paired with one GetStringAndRelease that yields the
        /// script text.
        /// </summary>
        protected virtual void InitializeScripts()
        {
            var sb = PooledStringBuilder.Get(512);
            sb
                .Append("window.rcnRuleErrors = {")
                .AddJsProperty("criteriaNameIsUnique", SR.CriteriaNameIsUnique).Append(',')
                .AddJsProperty("criteriaNameIsRequired", SR.CriteriaNameIsRequired).Append(',')
                .AddJsProperty("criteriaDependencyAlredyExists", SR.CriteriaDependencyAlredyExists).Append(',')
                .AddJsProperty("nonDeletableCriteriaUsedInCriteriaDependency", SR.NonDeletableCriteriaUsedInCriteriaDependency).Append(',')
                .AddJsProperty("usedCriterionIsNonDeletable", SR.UsedCriterionIsNonDeletable).Append(',')
                .AddJsProperty("nonInsertableCriteriaDependencies", SR.NonInsertableCriteriaDependencies).Append("};");
            sb.Append("window.rcnRuleUseCriterion = \"").Append(SR.UseOppositeCriterion).Append("\";");
            sb.Append("window.freeTextFunctionCode = \"").Append(MiroLin.Tech.BL.SR.FREETEXT).Append("\";");
            // This keeps any existing kendoDropDownList object, so the two assignments below add
            // to it rather than replace it.
            sb.Append("window.kendoDropDownList = window.kendoDropDownList || {};");
            // The returned text begins with "= [" and ends with "];", so the concatenation forms a
            // complete assignment statement.
            sb.Append("window.kendoDropDownList.rcnRuleCriterionFunctions ").Append(GetCustomDropDownListDataSource(true));
            sb.Append("window.kendoDropDownList.rcnRuleFilterFunctions ").Append(GetCustomDropDownListDataSource());
            ViewData.AddCustomCardScript("rcnRuleCardScript", sb.GetStringAndRelease());
            ViewData.AddCardScript("rcnRuleCard");
            ViewData.AddCardScript("propertyPathWithFunction");
        }

        /// <summary>
        /// Criterion lists leave out functions marked IsForFilterOnly, while filter lists keep
        /// every function. For example, with A filter-only and B not, the criterion list is [B] and
        /// the filter list is [A, B].
        /// </summary>
        private static string GetCustomDropDownListDataSource(bool isCriterion = false)
        {
            var funcRegistry = RcnRuleFuncRegistry.Instance.Funcs;
            if (isCriterion)
                funcRegistry = funcRegistry.Where(f => !f.IsForFilterOnly).ToList();

            var sb = PooledStringBuilder.Get(512);
            sb.Append("= [");

            foreach (var fun in funcRegistry)
            {
                // Each function becomes an object literal with text, value, funcType and
                // returnType. For two functions the result is "= [{...},{...}];".
                sb
                    .Append('{')
                    .AddJsProperty("text", fun.Name).Append(',')
                    .AddJsProperty("value", fun.Code).Append(',')
                    .AddJsProperty("funcType", fun.FuncTypeStr).Append(',')
                    .AddJsProperty("returnType", fun.ReturnTypeStr).Append('}')
                    .Append(',');
            }

            sb.Length -= 1; // Remove last ','
            sb.Append("];");

            return sb.GetStringAndRelease();
        }

        #region Create operations

        [DisplayEntityName(nameof(SR.CreateReconciliation), typeof(SR))]
        [ActionTypeActivityLog(ActionType.Create)]
        public override ActionResult Create()
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(SR.CreateReconciliation));
            // The method handed to the card builder is CurrentMethod when set, otherwise this
            // action itself.
            var currentMethod = CurrentMethod ?? MethodBase.GetCurrentMethod();
            return CreateReconciliationRule(currentMethod, RuleType.Reconciliation);
        }

        public override ActionResult Create(EntityWithExtenders<TRuleVM, TId> entity)
        {
            // The POST form of Create is overridden so a plain create always stores
            // RuleType.Reconciliation.
            return CreateRule(entity, RuleType.Reconciliation);
        }

        [DisplayEntityName(nameof(SR.CreateBankCancellation), typeof(SR))]
        [ActionTypeActivityLog(ActionType.Create)]
        public virtual ActionResult CreateBankCancellation()
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(SR.CreateBankCancellation));
            var currentMethod = CurrentMethod ?? MethodBase.GetCurrentMethod();
            return CreateReconciliationRule(currentMethod, RuleType.Ent1Cancellation);
        }

        [FRSecurity]
        [HttpPost]
        public ActionResult CreateBankCancellation(EntityWithExtenders<TRuleVM, TId> entity)
        {
            return CreateRule(entity, RuleType.Ent1Cancellation);
        }

        [FRSecurity]
        [DisplayEntityName(nameof(SR.CreateGlCancellation), typeof(SR))]
        [ActionTypeActivityLog(ActionType.Create)]
        public virtual ActionResult CreateGlCancellation()
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(SR.CreateGlCancellation));
            var currentMethod = CurrentMethod ?? MethodBase.GetCurrentMethod();
            return CreateReconciliationRule(currentMethod, RuleType.Ent2Cancellation);
        }

        [FRSecurity]
        [HttpPost]
        [ActionTypeActivityLog(ActionType.Create)]
        public ActionResult CreateGlCancellation(EntityWithExtenders<TRuleVM, TId> entity)
        {
            return CreateRule(entity, RuleType.Ent2Cancellation);
        }

        [DisplayEntityName(nameof(SR.CreateGeneration), typeof(SR))]
        [ActionTypeActivityLog(ActionType.Create)]
        public virtual ActionResult CreateGeneration()
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(SR.CreateGeneration));
            var currentMethod = CurrentMethod ?? MethodBase.GetCurrentMethod();
            return CreateReconciliationRule(currentMethod, RuleType.Generation);
        }

        [FRSecurity]
        [HttpPost]
        public ActionResult CreateGeneration(EntityWithExtenders<TRuleVM, TId> entity)
        {
            return CreateRule(entity, RuleType.Generation);
        }

        /// <summary>
        /// Saves a posted rule with the type its create action gives it.
        /// </summary>
        private ActionResult CreateRule(EntityWithExtenders<TRuleVM, TId> entity, RuleType ruleType)
        {
            ((TRule)(object)(entity ?? throw new ArgumentNullException(nameof(entity))).Entity).RuleType = ruleType;
            // RuleType is set on the posted entity before base.Create runs, so any value the form
            // sent is replaced by the action's type. The cast goes through object because TRuleVM
            // and TRule are unrelated generics; at runtime Entity must be a TRule, or an
            // InvalidCastException is thrown.
            return base.Create(entity);
        }

        private ActionResult CreateReconciliationRule(System.Reflection.MethodBase currentMethod, RuleType ruleType)
        {
            // The builder gets two delegates: one for initialization and one producing the card
            // entity. The second presets RuleType so the new card opens with the right type.
            return CardCreateActionBuilder(currentMethod,
                () => InitializeCreate(),
                () =>
                    {
                        var entity = GetEntityForCreate();
                        return SetDefaultEntRuleFieldsForCreate(entity, ruleType);
                    });
        }

        /// <summary>
        /// This override hook expects an EntityWithExtenders of TRuleVM and TId whose Entity is a
        /// TRule; any other object fails the casts.
        /// </summary>
        protected virtual object SetDefaultEntRuleFieldsForCreate(object entity, RuleType ruleType)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            ((TRule)(object)((EntityWithExtenders<TRuleVM, TId>)entity).Entity).RuleType = ruleType;

            return entity;
        }
        #endregion

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            // A Create toolbar action that opens the card, labelled CreateReconciliation, is added
            // before the base adds its own actions.
            model.AddToolBarAction(() => Create(), default(ActionSelectionType), false, ControllerNamespace, ControllerName).SetIsGoToCard(true)
                .SetDisplayText(() => SR.CreateReconciliation);
            base.FillActions(model);

            // After the base actions exist, the action whose Url is "Clone" gets a client-side
            // duplicate handler.
            model.UserActionsList.FirstOrDefault(a => a.Url == "Clone")
                .SetClientFunction("braderex.moduleData[\"braderex.actions\"].onRecRuleDuplicate");
        }

        public override void ConfigSecurity(ConfigurationExpression configurator)
        {
            if (configurator == null)
                throw new ArgumentNullException(nameof(configurator));

            base.ConfigSecurity(configurator);

            // These are expression trees that only name each overload. Passing null selects the
            // POST overload by its signature.
            Expression<Func<TController, object>>[] actions = {
                x => x.CreateGeneration(),
                x => x.CreateGeneration(null),
                x => x.CreateBankCancellation(),
                x => x.CreateBankCancellation(null),
                x => x.CreateGlCancellation(),
                x => x.CreateGlCancellation(null),
                x => x.Create()
            };

            // The base rules are set first. Each of the seven expressions then requires
            // CreateRight, registered for GetType(), the runtime controller type.
            foreach (var action in actions)
                configurator.For(GetType(), action).RequireFunctionalRight<TFRContainer>(typeof(CreateRight));
        }

    }
}
