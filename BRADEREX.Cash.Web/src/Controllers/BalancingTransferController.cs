/*
 * Drives the web form for a balancing transfer payment order, adding template-based creation and
 * an intercompany chart lookup to the generic payment-transfer controller it inherits from. A new
 * document comes either from the default template or from a template the user picks in a dialog
 * that lists the visible templates. Both paths build the card through the base action builders,
 * using InitializeCreate and a factory delegate that calls the template helper. The template
 * helper is the base ControllerHelper cast to the template interface, so the injected helper must
 * implement both interfaces or every template action throws InvalidCastException. SaveAsTemplate
 * runs the save in a transaction and returns any failures as JSON model-state errors, while
 * FillActions and ConfigSecurityRepo expose the template actions in the menu and put them under
 * create rights.
 */
namespace BRADEREX.Cash.Web.Controllers
{
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Web.Mvc;
    using Cash.BL.Intercompany;
    using Cash.BL.Data.Payment;
    using Cash.BL.Setup;
    using Cash.Web.Models.Intercompany;
    using GeneralSetup.BL;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using MiroLin.BL.Serialization;
    using MiroLin.Tech.BL.BatchTasks;
    using MiroLin.Tech.BL.Logging.UserActivity;
    using MiroLin.Tools;
    using MiroLin.Web.ActionFilters;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Controllers.BaseController;
    using MiroLin.Web.Controllers.Tools;
    using MiroLin.Web.Extenders;
    using MiroLin.Web.Models;
    using MiroLin.Web.Logging;
    using MiroLin.Web.Modularity;
    using FluentSecurity;
    using Models.Payment;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using ALRIMEX.Web.Main.Core;
    using ALRIMEX.Web.Main.Controllers.EditController;
    using CoreSR = MiroLin.Web.SR;


    /// <summary>
    /// Контроллер обработки формы "Платежное поручение на перемещение (Внутренняя производственная операция)".
    /// </summary>
    /// <remarks>
    /// <para>Классы <see cref="BalancingTransfer"/>, <see cref="BalancingTransferVM"/>.</para>
    /// </remarks>
    [PrincipalEntityController]
    public class BalancingTransferController :
        PaymentTransferBaseController<BalancingTransfer, BalancingTransferVM, BalancingTransferParticipants, BalancingTransferProperties,
            AccountBaseCompany, Account2Cash, BankAccountIdentifierC, BalancingTransferIndexModel, BalancingTransferViewModelConfigurator, BalancingTransferRights>,
        IEntityCreatedByTemplateController<int>
    {
        /// <summary>
        /// Helper создания шаблонов документа
        /// </summary>
        protected ITemplateControllerHelper<BalancingTransfer, BalancingTransferVM> TemplateControllerHelper { get { return (ITemplateControllerHelper<BalancingTransfer, BalancingTransferVM>)(object)base.ControllerHelper; } }

        /// <summary>
        /// 	Конструктор контроллера <see cref="BalancingTransferController"/>.
        /// </summary>
        /// <param name="controllerHelper">
        ///     Помощник контроллера для создания документа для текущей формы <see cref="PaymentTransferBaseController{TEntity,TEntityViewModel, TParticipants, TProperties, TAccountExtender,
        ///     TAccount, TBankAccountIdentifier, TIndexModel, TViewModelConfigurator, TRights}"/>.
        /// </param>
        public BalancingTransferController(Lazy<IBaseEditControllerHelper<BalancingTransfer, BalancingTransferVM, long>> controllerHelper) : base(controllerHelper) { }

        /// <summary>
        /// Формирует JSON данные модели счета кредита.
        /// </summary>
        /// <param name="accountId">Идентификатор счета, используемый в качестве кредита.</param>
        /// <returns>Результат действия в формате JSON.</returns>
        protected override JsonResult GetCreditBankAccountIdentifier(long accountId)
        {
            // The identifier data carries a nullable Id and a Value. When there is no Id, the
            // response holds only IsP2R. Otherwise it also holds the Id as a string and the Value.
            // IsP2R is always the string "False" for this document type.
            var identifierData = GetBankAccountIdentifierData(accountId);
            return !identifierData.Id.HasValue
            ? Json(new { IsP2R = false.ToString() })
            : Json(new { IdentifierSSLId = identifierData.Id.ToString(), IsP2R = false.ToString(), identifierData.Value });
        }

        /// <summary>
        /// Получает тип текущего контроллера.
        /// </summary>
        /// <returns>
        /// Тип текущего контроллера.
        /// </returns>
        protected override Type GetControllerType()
        {
            // GetType returns the runtime type, so a derived controller reports itself rather than
            // BalancingTransferController.
            return this.GetType();
        }

        /// <summary>
        /// Only the two treasury-transfer send handlers, multi and single, count as send tasks for
        /// this controller; every other job handler returns false.
        /// </summary>
        protected override bool IsSendBatchTask(IJobHandler jobH)
        {
            return jobH is Cash.BL.Handlers.SCServiceSendTreasuryTransfersHandlerMulti || jobH is Cash.BL.Handlers.SCServiceSendTresuryTransfersHandlerSingle;
        }

        /// <summary>
        /// Only the single-transfer status handler counts as a get-transfers task.
        /// </summary>
        protected override bool IsGetTransfersTask(IJobHandler jobH)
        {
            return jobH is Cash.BL.Handlers.SCServiceGetTreasuryTransfersStatusHandlerSingle;
        }

        /// <summary>
        /// Both accounts are resolved, their owner companies are looked up, and the chart whose
        /// company list contains both companies fills the model for the given currency. If either
        /// id is missing or either account is not found, an empty model with From and To set to 0
        /// is returned. The serialized string from DoActionWithJsonStatus is sent as
        /// application/json content.
        /// </summary>
        public virtual ActionResult GetChartModel(long? from, long? to, string ccy)
        {
            var action = DoActionWithJsonStatus(() =>
            {
                IntercoPaymentChartModel model = new IntercoPaymentChartModel();
                int cmpFrom = 0, cmpTo = 0;
                if (from.HasValue && to.HasValue)
                {
                    var accTrRepo = IocContainer.Get<IRepository<Account2Cash, long>>();
                    var accFrom = accTrRepo.Get(from.Value);
                    var accTo = accTrRepo.Get(to.Value);
                    if (accFrom != null && accTo != null)
                    {
                        // The company ids come from the owner of each account's master record, and
                        // these ids are what the chart filter matches.
                        cmpFrom = accFrom.Master.AccOwner.Id;
                        cmpTo = accTo.Master.AccOwner.Id;
                        // The filter needs each company to appear somewhere in the chart. When
                        // both accounts belong to the same company, any chart that contains that
                        // company matches.
                        var chart = IocContainer.Get<IIntercoChartRepository>().GetChartByExpressionEager(x => x.Companies.Any(c => c.Cmp.Id == cmpFrom) && x.Companies.Any(c => c.Cmp.Id == cmpTo));
                        IntercoChartVM.InitChartModel(model, chart, ccy);
                    }
                }
                // StringEnumConverter writes enum values by name instead of by number, so client
                // code compares names.
                return JSON.SerializeObject(new { Model = model, From = cmpFrom, To = cmpTo }, new StringEnumConverter());
            });
            return Content(action, "application/json");
        }

        /// <summary>
        /// Создает новый документ (Платежное поручение на перемещение (Внутреннее производственный операция)).
        /// </summary>
        /// <returns>Результат действия</returns>
        [DisplayEntityName("CreateByDefaultTemplate", typeof(CoreSR))]
        [ValidationScope(ValidationScope.Insert)]
        [ActionTypeActivityLog(ActionType.DataChange)]
        [HtmlFormSettings(SubmitUrlAction = "Create")]
        [ReadOnlyContext]
        [AllowFramesFilter]
        public ActionResult CreateByDefaultTemplate()
        {
            // Logs that the form was opened, with a link to the current URL for this action.
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(MethodInfo.GetCurrentMethod().Name));
            // CurrentMethod takes precedence when it is set, so a derived action calling this one
            // can pass its own method to the builder.
            MethodBase action = CurrentMethod ?? MethodBase.GetCurrentMethod();
            // The create builder takes no id, and its factory delegate produces the entity from
            // the default template.
            return CardCreateActionBuilder(action, InitializeCreate, GetEntityForCreateDefault);
        }

        protected virtual object GetEntityForCreateDefault()
        {
            // The helper falls back to a blank template-based document when no template is marked
            // as default.
            return TemplateControllerHelper.GetNewByDefaultTemplate();
        }

        /// <summary>
        /// Создает новый документ (Платежное поручение на перемещение (Внутреннее производственный операция)) на основе шаблона.
        /// </summary>
        /// <param name="id">Идентификатор шаблона</param>
        /// <returns></returns>
        [DisplayEntityName("CreateBySelectedTemplate", typeof(CoreSR))]
        [ValidationScope(ValidationScope.Insert)]
        [ActionTypeActivityLog(ActionType.DataChange)]
        [HtmlFormSettings(SubmitUrlAction = "Create")]
        [ReadOnlyContext]
        [AllowFramesFilter]
        public virtual ActionResult CreateBySelectedTemplate(int id)
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl(MethodInfo.GetCurrentMethod().Name));
            MethodBase action = CurrentMethod ?? MethodBase.GetCurrentMethod();
            // Unlike the default-template path, the handled builder also receives the template id
            // and passes it to the factory delegate.
            return CardHandledActionBuilder(action, InitializeCreate, GetEntityForCreateByTemplate, id);
        }
        
        protected virtual object GetEntityForCreateByTemplate(long id)
        {
            // Template ids are int while the factory delegate takes long, so the id is narrowed
            // back before the lookup.
            return TemplateControllerHelper.GetNewByTemplate((int)id);
        }


        /// <summary>
        /// Выдает перечень видимых пользователю шаблонов документа.
        /// </summary>
        /// <returns>Результат действия</returns>
        [DisplayEntityName("CreateByTemplate", typeof(CoreSR))]
        public ActionResult GetTemplates()
        {
            // Each listed template links to CreateBySelectedTemplate, and the dialog's empty-form
            // option goes to Create.
            return GetTemplates("CreateBySelectedTemplate", "Create");
        }

        protected ActionResult GetTemplates(string actionName, string emptyFormAction)
        {
            var templatesList = TemplateControllerHelper.GetTemplatesModelList(actionName);
            ViewData["EmptyFormAction"] = emptyFormAction;
            // Replace removes every occurrence of "Controller", so BalancingTransferController
            // becomes "BalancingTransfer", which is the name the dialog links use.
            ViewData["ControllerName"] = GetType().Name.Replace("Controller", string.Empty);
            // The area comes from the module data registered for this module's resource type, so
            // the links resolve inside that area.
            ViewData["AreaName"] = ModuleDataAttribute.GetCurrentModuleData(typeof(BRADEREX.Cash.Web.SR)).ModuleAreaName;
            return PartialDialogView("ListDialog", templatesList, null, CoreSR.SelectBalancingTransferTemplate);
        }

        /// <summary>
        /// Метод сохранения созданного документа (Платежное поручение на перемещение (Внутренняя производственная операция) в качестве шаблона.
        /// Вызывается со страницы ввода документа.
        /// </summary>
        /// <param name="entityWithExtenders">Документ</param>
        /// <param name="templateCode">Код шаблона</param>
        /// <param name="templateDescription">Описание шаблона</param>
        /// <param name="isPublic">Признак публичности шаблона</param>
        /// <param name="isDefault">Признак умолчанию</param>
        /// <param name="isOverwriteExistingTemplate">Признак перезаписи существующего шаблона</param>
        /// <param name="isReadOnly">Признак "Только просмотр"</param>
        /// <returns>Результат действия</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionTypeActivityLog(ActionType.DataChange)]
        [AllowFramesFilter]
        public JsonResult SaveAsTemplate(EntityWithExtenders<BalancingTransferVM, long> entityWithExtenders, [Bind(Prefix = "Entity.EntityTemplateIdentification.Code")] string templateCode
                                        , [Bind(Prefix = "Entity.EntityTemplateIdentification.Description")]string templateDescription, [Bind(Prefix = "Entity.EntityTemplateIdentification.IsPublic")] bool isPublic = false
                                        , [Bind(Prefix = "Entity.EntityTemplateIdentification.IsDefault")]bool isDefault = false, [Bind(Prefix = "Entity.EntityTemplateIdentification.IsOverwriteExistingTemplate")]bool isOverwriteExistingTemplate = false
                                        , [Bind(Prefix = "isReadOnly")] bool isReadOnly = false)
        {
            // This action uses its own MethodBase directly and does not consult CurrentMethod,
            // unlike the create actions.
            MethodBase action = MethodBase.GetCurrentMethod();

            // Clearing first drops any binding errors, so the final Count check reflects only
            // errors raised while saving.
            ModelState.Clear();
            // The redirect callback is empty, so nothing redirects, and the JSON reply is built
            // from ModelState afterwards.
            TryDoActionWithoutRedirect(action.Name, entityWithExtenders, ent =>
            {
                ControllerHelper.DoInTransaction(() =>
                {
                    try
                    {
                        // The view model is converted to the business entity with its extenders
                        // before the helper saves it as a template.
                        TemplateControllerHelper.SaveAsTemplate(ControllerHelper.GetBusinessEntityWithExtenders(entityWithExtenders), templateCode, templateDescription, isPublic, isDefault,
                                                        isOverwriteExistingTemplate, isReadOnly);
                    }
                    catch (ValidationException exc)
                    {
                        // Every validation result of every invalid entity becomes a model error
                        // under its property name, or under the empty key when it has none.
                        foreach (var invalidObj in exc.InvalidEntities)
                        {
                            foreach (var validRes in invalidObj.Value)
                            {
                                var message = validRes.Message;
                                // Validation results with a blank message fall back to the exception
                                // message, so the failure is still reported in the response.
                                if (!string.IsNullOrWhiteSpace(message))
                                {
                                    ModelState.AddModelError(validRes.PropertyName ?? string.Empty, message);
                                }
                                else
                                {
                                    ModelState.AddModelError(validRes.PropertyName ?? string.Empty, exc.Message ?? string.Empty);
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Any other failure becomes a form-level error. Because both handlers
                        // absorb the exception, nothing propagates out of the transaction
                        // delegate.
                        ModelState.AddModelError(string.Empty, exc.Message);
                    }
                    // Eviction runs after both a successful save and a caught failure, because the
                    // catch blocks handle every exception.
                    IocContainer.Get<ISessionHelper>().Evict(entityWithExtenders);
                });
            }, id => { });
            // An empty JSON string means success, and otherwise the client receives the collected
            // errors.
            return ModelState == null || ModelState.Count == 0 ? Json(string.Empty) : Json(GetErrorsFromModelState());
        }

        protected override void FillActions(UserActionsModel model)
        {
            // The argument is checked before the base actions are added, so a null model fails
            // here rather than inside the base call.
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            base.FillActions(model);
            // Both entries share the CreateByTemplate caption. This one creates straight from the
            // default template and opens the card (SetIsGoToCard), while the next one opens the
            // template list dialog; they also differ in the fifth argument and in the numeric
            // argument.
            model.AddSubmenuAction(() => CreateByDefaultTemplate(), default(ActionSelectionType), CoreSR.CreateByTemplate, false, false, null, true, 2147482637, int.MinValue, null, null, ControllerNamespace, ControllerName)
                .SetIsGoToCard(true).SetActionHtmlClasses("btn-entity-create").SetKeepCurrentContext(true);
            model.AddSubmenuAction(() => GetTemplates(), default(ActionSelectionType), CoreSR.CreateByTemplate, false, true, null, true, 2147482638, int.MinValue, null, null, ControllerNamespace, ControllerName)
                .SetActionHtmlClasses("btn-entity-create").SetKeepCurrentContext(true);
        }

        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }
            // The base rules are configured first, and then each template action is added under
            // create rights. The default(int) argument only selects the overload inside the
            // expression and is never evaluated as a call.
            base.ConfigSecurityRepo(configurator);
            foreach (var a in new Expression<Func<BalancingTransferController, object>>[]
                {
                    x => x.CreateByDefaultTemplate(), x => x.CreateBySelectedTemplate(default(int)), x => x.GetTemplates()
                })
            {
                ConfigureCreateRights(configurator.For<BalancingTransferController>(a));
            }
        }
    }
}
