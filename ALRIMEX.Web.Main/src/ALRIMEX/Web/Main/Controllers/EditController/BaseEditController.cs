/*
 * Generic ASP.NET MVC controller base that adds create, clone, edit, batch-change, warning
 * re-validation and remote uniqueness-check actions on top of the delete controller it extends.
 * The business entity is TEntity and the card binds TVMEntity. GET actions build a card through
 * the base card builders, passing an initializer that sets the title and scripts, an entity getter
 * and a result builder. POST actions bind an EntityWithExtenders, add it to the security context
 * and hand it to the lazily resolved helper, which converts it to the business entity and saves
 * it, mostly inside the helper's transaction wrapper. FluentSecurity rights come from
 * ConfigSecurityRepo, and per-action availability comes from a lazily built ActionConfiguration.
 */
using FluentSecurity;
using FluentSecurity.Configuration;
using NHibernate;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Exceptions;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.UniqueValidation;
using MiroLin.BL.Validation.Editability;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.XEye;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.BatchUpdate;
using MiroLin.Web.Controllers;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Core;
using ALRIMEX.Web.Main.Models;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace ALRIMEX.Web.Main.Controllers.EditController
{
    /// <summary>
    /// TFRContainer supplies the Create and Update functional rights that ConfigSecurityRepo
    /// requires. TId must be equatable, because several paths compare the posted Id with
    /// default(TId) to tell a new record from a stored one.
    /// </summary>
    [Authorize]
    public class BaseEditController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFRContainer> : BaseDeleteController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFRContainer>, IEditController<TVMEntity, TId> 
        where TEntity : class, IEntity<TId>, new()
        where TVMEntity : Entity<TId>, new()
        where TId : IEquatable<TId>
        where TGridModel : BaseReadOnlyModel<TVMEntity, TId>
        where TCardModel : DefaultCardModel, new()
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
    {
        /// <summary>
        /// Used both as the TempData key and as its value, to carry a flag across the redirect from
        /// SaveAndClone to the Clone card.
        /// </summary>
        private const string SAVE_AND_CLONE = "SaveAndClone";

        /// <summary>
        /// Static fields of a generic class exist once per closed generic type, so this script text
        /// is built on the first call to InitializeScriptsForEdit for each combination of type
        /// arguments and then reused.
        /// </summary>
        private static string _baseGridCustomUrlJs;
        
        #region Конфигурация прав доступа
        /// <summary>
        /// The base policies are registered first, then each expression below is bound to a
        /// functional-right requirement. SaveAndEdit, SaveAndNew and SaveAndClone appear in both
        /// lists, so they pass through both ConfigureCreateRights and ConfigureUpdateRights.
        /// </summary>
        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            if (configurator == null)
            {
                throw new ArgumentNullException("configurator");
            }

            base.ConfigSecurityRepo(configurator);

            // The default and null arguments only pick the overload inside the expression tree;
            // FluentSecurity reads the method from the expression, and none of these actions is
            // invoked here.
            Expression<Func<BaseEditController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFRContainer>, object>>[] createActionsRights = {
                x => x.Create(),
                x => x.Create(default(EntityWithExtenders<TVMEntity, TId>)),
                x => x.SaveAndEdit(null),
                x => x.SaveAndNew(null),
                x => x.SaveAndClone(null),
                x => x.Clone(default(TId), default(EntityWithExtenders<TVMEntity, TId>)),
                x => x.Clone(default(TId))
            };
                        
            Expression<Func<BaseEditController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFRContainer>, object>>[] editActionsRights = {
                x => x.Edit(default(TId)),
                x => x.Edit(default(TId), null),
                x => x.SaveAndEdit(null),
                x => x.SaveAndNew(null),
                x => x.SaveAndClone(null),
                x => x.ChangeByBatch(null),
                x => x.ChangeByBatchConfirm(null, null),
                x => x.ValidateWarnings(null)
            };
            
            foreach (var createAction in createActionsRights)
            {
                // GetType() gives the runtime controller type, so the policy is registered for the
                // concrete derived controller and not for this generic base.
                ConfigureCreateRights(configurator.For(GetType(), createAction));
            }

            foreach (var updateAction in editActionsRights)
            {
                ConfigureUpdateRights(configurator.For(GetType(), updateAction));
            }
        }

        /// <summary>
        /// Конфигурация прав на создание сущности
        /// </summary>
        /// <param name="policyContainer">Контейнер с FluentSecurity конфигурацией</param>
        protected virtual void ConfigureCreateRights(IPolicyContainerConfiguration policyContainer)
        {
            // Virtual so that a derived controller can replace or extend the requirement for every
            // create-related action at once.
            policyContainer.RequireFunctionalRight<TFRContainer>(typeof(CreateRight));
        }

        /// <summary>
        /// Конфигурация прав на редактирование сущности
        /// </summary>
        /// <param name="policyContainer">Контейнер с FluentSecurity конфигурацией</param>
        protected virtual void ConfigureUpdateRights(IPolicyContainerConfiguration policyContainer)
        {
            // Applied to each edit-related action, including batch change and warning validation,
            // which also modify stored records.
            policyContainer.RequireFunctionalRight<TFRContainer>(typeof(UpdateRight));
        }
        #endregion

        #region ControllerHelper
        /// <summary>
        /// Kept lazy so the helper is resolved only on first use; the base class receives a wrapper
        /// around the same Lazy.
        /// </summary>
        private Lazy<IBaseEditControllerHelper<TEntity, TVMEntity, TId>> _controllerHelper;

        protected IBaseEditControllerHelper<TEntity, TVMEntity, TId> ControllerHelper
        {
            get { return _controllerHelper.Value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The base gets a new Lazy whose factory reads controllerHelper.Value. Whichever layer
        /// touches its helper first, both end up with the single instance created by this Lazy.
        /// </summary>
        public BaseEditController(Lazy<IBaseEditControllerHelper<TEntity, TVMEntity, TId>> controllerHelper)
            : base(
            new Lazy<IBaseDeleteControllerHelper<TEntity, TVMEntity, TId>>(() => controllerHelper.Value)
            ) {

            _controllerHelper = controllerHelper;
        }
        #endregion

        /// <summary>
        /// The helper Lazy is passed by ref to LazyHelper.DisposeIfInited. The action configuration
        /// is disposed and its field cleared, so a later read of ActionConfiguration would build a
        /// new one instead of returning a disposed object.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                LazyHelper.DisposeIfInited(ref _controllerHelper);

                if (_actionConfiguration != null)
                {
                    _actionConfiguration.Dispose();
                    _actionConfiguration = null;
                }
            }
            
            base.Dispose(disposing);
        }        

        #region Доп. методы работы с энтити
        /// <summary>
        /// Вернуть объект контейнера предопределенного состояния
        /// </summary>
        /// <param name="entity">Бизнес-объект или UI-объект</param>
        /// <param name="isPersisted">Взять сохраненного в базе данных</param>
        protected IHasPredefined GetPredefinedContainer(object entity, bool isPersisted = false)
        {
            // Accepts an EntityWithExtenders (its MasterEntity is used) or a bare Entity<TId>;
            // anything else yields null. For example, a posted card wrapper resolves to its master
            // record.
            Entity<TId> businessEntity = ((entity as IEntityWithExtenders)?.MasterEntity as Entity<TId>) ?? entity as Entity<TId>;

            if (businessEntity == null)
            {
                return null;
            }

            // With isPersisted set, the predefined state is read from the stored record rather
            // than from the in-memory object, which may already carry posted values.
            if (isPersisted && businessEntity is IHasPredefined)
            {
                // A default Id means the record was never saved, so there is no stored state to
                // read.
                bool isNew = Equals(businessEntity.Id, default(TId));
                if (isNew)
                {
                    return null;
                }

                var session = RepositoryHelper.GetSession();
                FlushMode prevFlushMode = session.FlushMode;
                // FlushMode.Never stops NHibernate from writing pending changes, such as posted
                // values bound onto a tracked entity, before it runs the read query. The finally
                // block restores the previous mode even if the read throws.
                session.FlushMode = FlushMode.Never;
                try
                {                    
                    var persistedEntity = GetEntityById(businessEntity.Id);
                    businessEntity = (persistedEntity as IEntityWithExtenders)?.MasterEntity as Entity<TId> ?? persistedEntity as Entity<TId>;
                }
                finally
                {
                    session.FlushMode = prevFlushMode;
                }
            }           

            // Returns null when the resolved entity does not implement IHasPredefined.
            return businessEntity as IHasPredefined;
        }
        #endregion


        #region ActionConfiguration
        /// <summary>
        /// The field is assigned before InitializeActionConfiguration runs. That method reads this
        /// property again, and the second read returns the half-built instance instead of recursing
        /// without end.
        /// </summary>
        protected ControllerActionConfiguration<TVMEntity> ActionConfiguration
        {
            get
            {
                if (_actionConfiguration != null)
                {
                    return _actionConfiguration;
                }

                _actionConfiguration = new ControllerActionConfiguration<TVMEntity>();

                InitializeActionConfiguration();

                return _actionConfiguration;
            }
        }

        /// <summary>
        /// When no availability filter is set (0), CardActionAvailability is used. Edit is then
        /// defined as available only when at least one field of the entity is editable, and
        /// SR.EntityIsNotEditable is the message when it is denied. Overrides can read
        /// ActionConfiguration safely here, because the field is already set.
        /// </summary>
        protected virtual void InitializeActionConfiguration()
        {
            var config = ActionConfiguration;

            if (config.ActionAvailabilityFilter == 0)
            {
                config.SetAvailabilityType(typeof (CardActionAvailability));
            }

            // The lambda only identifies the Edit(TId) action. The availability check maps the
            // runtime view-model type to its business type before asking which fields are
            // editable.
            config.Define(() => Edit(default(TId)))
                .SetAvailabilityMethod(entity => BaseEntityEditabilityBuilder.IsAnyFieldEditable((IEntity)entity, TypeExtension.GetBusinessEntityTypeFromViewModel(entity.GetType())))
                .SetErrorMessage(SR.EntityIsNotEditable);
        }

        private ControllerActionConfiguration<TVMEntity> _actionConfiguration;


        #region DenyErrorMessages
        /// <summary>
        /// Created on first read; keys are action method names and values are the messages to show
        /// when that action is denied.
        /// </summary>
        protected Dictionary<string, string> DenyErrorMessages
        {
            get { return _denyErrorMessages = _denyErrorMessages ?? new Dictionary<string, string>(); }
        }

        private Dictionary<string, string> _denyErrorMessages;

        /// <summary>
        /// A message registered under the current action's method name wins; otherwise the base
        /// message is used. For example, with DenyErrorMessages["Clone"] set, a denied Clone shows
        /// that text. Reading ActionConfiguration here also builds the configuration if it does not
        /// exist yet.
        /// </summary>
        protected override string GetDenyReasonMessage(MethodBase currentMethod, int? denyedAvailability)
        {
            if (currentMethod == null)
            {
                throw new ArgumentNullException("currentMethod");
            }
            
            if (ActionConfiguration == null)
            {
                return base.GetDenyReasonMessage(currentMethod, denyedAvailability);
            }

            var denyErrorMessageKey = currentMethod.Name;
            if (!DenyErrorMessages.ContainsKey(denyErrorMessageKey))
            {
                return base.GetDenyReasonMessage(currentMethod, denyedAvailability);
            }

            return DenyErrorMessages[denyErrorMessageKey];
        }

        #endregion


        #endregion
        #region CreateActions



        /// <summary>
        /// CurrentMethod is used when already set, so an override can pass its own method and
        /// attributes to the card builder; otherwise this method is used.
        /// </summary>
        [DisplayEntityName("Create", typeof(SR))]
        [ValidationScope(ValidationScope.Insert)]
        [ActionTypeActivityLog(ActionType.Edit)]
        [ReadOnlyContext]
        [AllowFramesFilter]
        public virtual ActionResult Create()
        {
            this.Logger.LogOpenMessage(GetAHrefForCurrentUrl("Create"));
            return CardCreateActionBuilder(CurrentMethod ?? MethodBase.GetCurrentMethod(),
                InitializeCreate,
                GetEntityForCreate);
        }

        /// <summary>
        /// Grid pages for entities with a predefined description get a flag in
        /// window.currentGridConfig that allows predefined rows to be edited.
        /// </summary>
        protected override void InitializeScriptsForIndex()
        {
            base.InitializeScriptsForIndex();
            if (typeof(IHasPredefinedDescription).IsAssignableFrom(typeof(TEntity)))
            {
                ViewData.AddCustomGridScript("predefinedEntityConfig", "window.currentGridConfig = window.currentGridConfig || { };window.currentGridConfig.predefinedAllowedForEdit = true;");
            }
        }

        /// <summary>
        /// Shared by the create, clone, edit and batch-change cards. It adds the comments and
        /// extenders scripts and the helper's own scripts, then a script that sets
        /// window.url.propertyTreeLegend to this controller's GetLegendForPropertyTree link.
        /// </summary>
        protected virtual void InitializeScriptsForEdit()
        {
            ViewData.AddCardScript("comments");
            ViewData.AddCardScript("extenders");
            ControllerHelper.InitializeScriptsForEdit(ViewData);

            ViewData.AddCustomCardScript("BaseGridCustomUrl",
                _baseGridCustomUrlJs ?? (_baseGridCustomUrlJs =
                    "window.url = window.url || { };\r\n window.url.propertyTreeLegend = \"" + ControllerTools.GetControllerActionLink(GetType(), "GetLegendForPropertyTree") + "\";\r\n "));
        }

        /// <summary>
        /// Passed to the card builder as the initializer for Create; an override can change the
        /// title or scripts without touching the action.
        /// </summary>
        protected virtual void InitializeCreate()
        {
            ViewData["Title"] = SR.Create;
            InitializeScriptsForEdit();
        }

        /// <summary>
        /// Also reused by GetEntityForChangeByBatch, so the batch-change card starts from the same
        /// blank template as a new record.
        /// </summary>
        protected virtual object GetEntityForCreate()
        {
            return CreateNewTemplateWithExtenders(false);
        }

        /// <summary>
        /// Invalid ModelState, for instance after RefuseAStoredKey added an error, returns the card
        /// again with its errors and nothing is saved. On success the lambda returns null, so a
        /// null result means "saved" and the caller chooses the redirect; any other result comes
        /// from DoActionWithExceptionsHandling.
        /// </summary>
        protected virtual ActionResult CreateEntityWithExtenders(EntityWithExtenders<TVMEntity, TId> entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }
            
            if (!ModelState.IsValid)
            {
                return GetValidatedView(entity);
            }

            return DoActionWithExceptionsHandling(() =>
            {
                CreateEntity(ControllerHelper.GetBusinessEntityWithExtenders(entity));
                return null;
            }, entity, true);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionTypeActivityLog(ActionType.Edit)]
        public virtual ActionResult Create(EntityWithExtenders<TVMEntity, TId> entity)
        {
            // The stored-key check runs before CreateEntityWithExtenders, so its ModelState error
            // makes that method return the validated view instead of saving.
            Logger.LogMessage("Save on " + GetAHrefForReferer("Create"));
            entity.AddEntityToSecurityContext();
            RefuseAStoredKey(entity);
            
            // A null result from CreateEntityWithExtenders means the save succeeded, so the
            // request redirects to the return URL.
            return CreateEntityWithExtenders(entity) ?? RedirectTo(GetRedirect());
        }

        /// <summary>A new record's card (create, clone) posted with the key of a stored record is refused, as the key's unique rule words
        /// it: an assigned key (a code, in any case) that is in the database makes the save take the new record for the stored one and update it.
        /// The card bound onto the stored record (a clone posted with its source's code: the record in the session) is not read
        /// again: the read's transaction would flush the card's values onto it.</summary>
        private void RefuseAStoredKey(EntityWithExtenders<TVMEntity, TId> entity)
        {
            // The || chain short-circuits. The session check comes first, the helper's database
            // read runs only when the entity is not in the session, and the code lookup runs only
            // when that read finds nothing and the key is a string. View-model cards and default
            // Ids are never refused. The error is attached to "Entity.Id".
            if (!EqualityComparer<TId>.Default.Equals(default(TId), entity.Entity.Id) && !(entity.Entity is IViewModel)
                && (IocContainer.Get<ISessionHelper>().Contains(entity.Entity) || ControllerHelper.GetEntityWithExtenders(entity.Entity.Id) != null
                    || entity.Entity.Id is string code && StoredCodes(code).Count > 0))
                ModelState.AddModelError("Entity.Id", string.Format(Cult.Inv(), MiroLin.BL.SR.Suchalreadyexists, "Id"));
        }

        /// <summary>
        /// Shared by SaveAndEdit, SaveAndNew and SaveAndClone. It returns false, with the create or
        /// edit result in failureRefult, when ModelState is invalid after the save attempt.
        /// Otherwise it adds a success toast and returns true; failureRefult still holds that
        /// result, but callers use it only on false.
        /// </summary>
        protected virtual bool TryPrepareSaveAndAction(EntityWithExtenders<TVMEntity, TId> entity, string logMessage, string successMeaage, out ActionResult failureRefult)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            Logger.LogMessage(logMessage);
            entity.AddEntityToSecurityContext();
            if (string.IsNullOrEmpty(RouteData.Values["id"]?.ToString())) // a new record's card (create, clone) posts to its buttons without its record's id (CardUserActionsPanel)
                RefuseAStoredKey(entity);

            // Dispatches on the posted Id: a default Id creates and any other Id edits, so all
            // three save-and buttons work for both new and stored records.
            failureRefult = CreateOrUpdateEntityAction(entity);
            if (!ModelState.IsValid)
            {
                return false;
            }

            AddActionSuccessMessage(successMeaage, entity);

            return true;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionTypeActivityLog(ActionType.Edit)]
        public virtual ActionResult SaveAndEdit(EntityWithExtenders<TVMEntity, TId> entity)
        {
            ActionResult failureResult;
            if (!TryPrepareSaveAndAction(entity, "Apply on " + GetAHrefForReferer("SaveAndEdit"), SR.ContinueEditing, out failureResult))
            {
                return failureResult;
            }

            // Opens the saved record's Edit card, with the same return URL, instead of leaving the
            // card.
            return Redirect(GetSecondActionUrl("Edit", entity));
        }

        /// <summary>
        /// For view-model cards the owning business entity names the record. The name is the code
        /// when IListEntity or IEntityWithCode provides a non-empty one, otherwise the Id. For
        /// example, code "A7" gives "Code 'A7'", and no code with Id 42 gives "ID '42'" in the
        /// localized labels. The action message becomes the toast's detail line.
        /// </summary>
        private static void AddActionSuccessMessage(string actionMessage, EntityWithExtenders<TVMEntity, TId> entityWithExtenders)
        {
            var viewModelEntity = entityWithExtenders.Entity as IViewModel;
            var entity = viewModelEntity != null ? viewModelEntity.Owner : (IEntity)entityWithExtenders.Entity;
            var code = (entity as IListEntity)?.Code ?? (entity as IEntityWithCode)?.Code;

            string entityName = !string.IsNullOrEmpty(code) ? SR.Code + " '" + code + "'" : $"{SR.ID} '{entity.Id}'";
            var entitySavedMessage = string.Format(Cult.Inv(), SR.EntityWasSavedTemplate, entityName);
            IocContainer.Get<IToastrHelper>().AddToast(entitySavedMessage, new[] { actionMessage }, ToastrType.Success);
        }

        /// <summary>
        /// The route parameter's name is taken from the action's overload that takes a single TId,
        /// so that overload must exist under actionName. For example, GetSecondActionUrl("Edit",
        /// entity) with Id 5 yields Edit with id=5, ret set from the request's redirect parameter,
        /// and the card-action flag set to true. Without an entity only ret and the flag are added.
        /// </summary>
        protected string GetSecondActionUrl(string actionName, EntityWithExtenders<TVMEntity, TId> entity = null)
        {
            var routeValues = new RouteValueDictionary();
            if (entity != null)
            {
                string entityArgumentName = (GetType().GetMethod(actionName, new[] { typeof(TId) }).GetParameters()[0]).Name;
                var entityId = ViewModelHelper.IsViewModel(typeof (TVMEntity)) ? ((IViewModel)entity.Entity).Owner.Id : ((Entity<TId>)entity.Entity).Id;
                routeValues.Add(entityArgumentName, entityId);
            }

            routeValues.Add("ret", Request.Params[RedirectUrl]);
            routeValues.Add(isCardAction, true);
            return Url.Action(actionName, routeValues);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionTypeActivityLog(ActionType.Edit)]
        public virtual ActionResult SaveAndNew(EntityWithExtenders<TVMEntity, TId> entity)
        {
            ActionResult failureResult;
            if (!TryPrepareSaveAndAction(entity, "Save and New new on " + GetAHrefForReferer("SaveAndNew"), SR.NewEntityCreationStarted, out failureResult))
            {
                return failureResult;
            }

            // No entity is passed, so the next card opens blank; the target action is "Create"
            // unless GetOnSaveActionRedirectUrl is overridden.
            return Redirect(GetSecondActionUrl(GetOnSaveActionRedirectUrl(entity)));
        }

        protected ActionResult CreateOrUpdateEntityAction(EntityWithExtenders<TVMEntity, TId> entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            // For example, with an int key, Id 0 goes to CreateEntityWithExtenders and Id 17 goes
            // to Edit(17, entity).
            return EqualityComparer<TId>.Default.Equals(default(TId), entity.Entity.Id)
                ? CreateEntityWithExtenders(entity)
                : Edit(entity.Entity.Id, entity);
        }

        /// <summary>
        /// Virtual so that a derived controller can send SaveAndNew to another action; the result
        /// is used as an action name, not as a full URL.
        /// </summary>
        protected virtual string GetOnSaveActionRedirectUrl(EntityWithExtenders<TVMEntity, TId> entity)
        {
            return "Create";
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionTypeActivityLog(ActionType.Edit)]
        public virtual ActionResult SaveAndClone(EntityWithExtenders<TVMEntity, TId> entity)
        {
            ActionResult failureResult;
            if (!TryPrepareSaveAndAction(entity, "Save and Clone new on " + GetAHrefForReferer(SAVE_AND_CLONE), SR.ChangeCodeAndContinue, out failureResult))
            {
                return failureResult;
            }

            // TempData survives the redirect to Clone, which copies the flag into ViewData for the
            // card. The ContainsKey guard avoids the exception that Add throws on a duplicate key.
            if (!TempData.ContainsKey(SAVE_AND_CLONE))
            {
                TempData.Add(SAVE_AND_CLONE, SAVE_AND_CLONE);
            }

            return Redirect(GetSecondActionUrl("Clone", entity));
        }
        #endregion

        #region CloneActions
        [GridAction]
        [DisplayEntityName("Clone", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Edit)]
        [ReadOnlyContext]
        public virtual ActionResult Clone(TId id)
        {
            Logger.LogOpenMessage(GetAHrefForCurrentUrl("Clone"));
            // Reading TempData marks the entry for removal after this request, so the flag appears
            // only on the first Clone card after SaveAndClone. The ViewData guard avoids a
            // duplicate-key exception.
            if (TempData.TryGetValue(SAVE_AND_CLONE, out object value) && !ViewData.ContainsKey(SAVE_AND_CLONE))
            {
                ViewData.Add(SAVE_AND_CLONE, value);
            }
            // isForInsert marks the clone card as a new-record card, even though its data is
            // copied from the record with this id.
            return CardHandledActionBuilder(CurrentMethod ?? MethodBase.GetCurrentMethod(),
                InitializeClone,
                GetEntityForClone,
                id,
                GetResultForClone, isForInsert: true, isDoExceptionHandling: true);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionTypeActivityLog(ActionType.Edit)]
        public virtual ActionResult Clone(TId id, EntityWithExtenders<TVMEntity, TId> entityWithExtenders)
        {
            if (entityWithExtenders == null)
            {
                throw new ArgumentNullException("entityWithExtenders");
            }
            // The route id is only logged; the save uses the Id posted in the card.
            Logger.LogSaveMessage(id + " on " + GetAHrefForReferer("Clone"));
            entityWithExtenders.AddEntityToSecurityContext();
            // The clone must not reuse a key that is already stored, such as the source record's
            // code, so the stored-key check runs before the edit path saves it.
            RefuseAStoredKey(entityWithExtenders);
            // The clone is saved through the edit path with the posted key; a key refused above
            // leaves ModelState invalid, so EditImpl redisplays the card instead of saving.
            return Edit(entityWithExtenders.Entity.Id, entityWithExtenders);
        }

        protected virtual void InitializeClone()
        {
            ViewData["Title"] = SR.Clone;
            InitializeScriptsForEdit();
        }

        /// <summary>
        /// A copy of a predefined record must not itself be predefined, so its flag is cleared.
        /// isPersisted is false, so the flag is read from the fresh copy and no database read
        /// happens.
        /// </summary>
        protected virtual object GetEntityForClone(TId id)
        {
            var entity = ControllerHelper.CloneEntity(id);
            var predefinedEntity = GetPredefinedContainer(entity, false);
            if (predefinedEntity != null)
            {
                predefinedEntity.IsPredefined = false;
            }
            return entity;
        }

        /// <summary>
        /// Hook for the clone card's result; by default it is rendered like any other card action.
        /// </summary>
        protected virtual ActionResult GetResultForClone(TCardModel cardModel, object entity)
        {
            return GetResultForAction(cardModel, entity);
        }
        #endregion

        #region EditActions
        [GridAction]
        [DisplayEntityName("Edit", typeof(SR))]
        [ValidationScope(ValidationScope.Update)]
        [ActionTypeActivityLog(ActionType.Edit)]
        [ReadOnlyContext]
        [AllowFramesFilter]
        public virtual ActionResult Edit(TId id)
        {
            // Only a GET is logged as opening the card; other requests that reach this action are
            // not logged as opens.
            if (String.Equals(Request.HttpMethod, "GET", StringComparison.InvariantCultureIgnoreCase))
            {
                Logger.LogOpenMessage(GetAHrefForCurrentUrl("Edit") + " for " + id);
            }
            
            ActionResult res = null;
            // Stored back into CurrentMethod so that the builder and later steps in this request
            // see the same method.
            CurrentMethod = CurrentMethod ?? MethodBase.GetCurrentMethod();
            
            // The card is built inside the helper's transaction; the result is passed out through
            // the captured res variable.
            ControllerHelper.DoInTransaction(() => res = CardHandledActionBuilder(CurrentMethod,
                InitializeEdit,
                GetEntityForEdit,
                id,
                GetResultForEdit));

            return res;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ActionTypeActivityLog(ActionType.Edit)]
        [AllowFramesFilter]
        public virtual ActionResult Edit(TId id, EntityWithExtenders<TVMEntity, TId> entityWithExtenders)
        {
            Logger.LogUpdateMessage(id + " on " + GetAHrefForReferer("Edit"));

            // The view model is converted to the business entity first, so the security context
            // holds the business entity. EditImpl receives both: the business entity to save and
            // the view model to redisplay on errors.
            var entityWithExtendersBL = ControllerHelper.GetBusinessEntityWithExtenders(entityWithExtenders);
            entityWithExtendersBL.AddEntityToSecurityContext();

            return EditImpl(id, entityWithExtendersBL, entityWithExtenders, MethodBase.GetCurrentMethod());
        }

        protected virtual void InitializeEdit()
        {
            ViewData["Title"] = SR.Edit;
            InitializeScriptsForEdit();
        }

        protected virtual object GetEntityForEdit(TId id)
        {
            return GetEntityById(id);
        }

        /// <summary>
        /// An AJAX request that is not a card action gets the "TaskItemPartialView" partial;
        /// anything else gets the full card result.
        /// </summary>
        protected virtual ActionResult GetResultForEdit(TCardModel cardModel, object entity)
        {
            return Request.IsAjaxRequest() && !IsAction() ? View("TaskItemPartialView", entity) : GetResultForAction(cardModel, entity);
        }

        /// <summary>
        /// Separate from UpdateEntity only as an override point; both delegate to the helper's
        /// UpdateEntity.
        /// </summary>
        protected virtual void CreateEntity(EntityWithExtenders<TEntity, TId> entity)
        {
            ControllerHelper.UpdateEntity(entity);
        }

        protected virtual void UpdateEntity(EntityWithExtenders<TEntity, TId> entity)
        {
            ControllerHelper.UpdateEntity(entity);
        }

        /// <summary>
        /// Called by EditImpl inside its transaction; ValidateWarnings calls the helper directly
        /// and bypasses this hook.
        /// </summary>
        protected virtual void EditEntityInTransaction(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders)
        {
            ControllerHelper.EditEntityInTransaction(id, entityWithExtenders);
        }

        /// <summary>
        /// Override point that delegates to the helper's non-transactional EditEntity.
        /// </summary>
        protected virtual void EditEntity(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders)
        {
            ControllerHelper.EditEntity(id, entityWithExtenders);
        }

        /// <summary>
        /// The redirect URL is read before any work, so it is still available when the card must be
        /// shown again. TryDoActionWithoutRedirect checks the action's availability by method name.
        /// If the action is allowed it runs the save; if it is denied, OnExceptionAction builds the
        /// result from the denied availability. A valid save redirects, and an invalid one
        /// redisplays the view-model card with the redirect URL kept in ViewData.
        /// </summary>
        protected virtual ActionResult EditImpl(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders, EntityWithExtenders<TVMEntity, TId> entityWithExtendersVM, MethodBase currentMethod)
        {
            if (currentMethod == null)
            {
                throw new ArgumentNullException("currentMethod");
            }


            ActionResult result = null;
            var redirectUrl = GetRedirect();
            TryDoActionWithoutRedirect(currentMethod.Name, entityWithExtenders, entityToEdit =>
            {
                result = DoActionWithExceptionsHandling(() =>
                {
                    ControllerHelper.DoInTransaction(() =>
                    {
                        // Errors for removed extenders must be known before the edit, because the
                        // next check decides whether to save at all.
                        ValidateDeletedExtenders(entityToEdit);

                        if (ModelState.IsValid)
                        {
                            EditEntityInTransaction(id, entityToEdit);
                        }
                        else
                        {
                            // When the card is invalid, the first-level cache is cleared, so the
                            // entity objects bound with the posted values are not written when the
                            // transaction ends.
                            IocContainer.Get<ISessionHelper>().Evict1stLevelCache();
                        }
                    });

                    return result;
                }, entityWithExtendersVM, true);

                if (ModelState.IsValid)
                {
                    result = result ?? RedirectTo(redirectUrl);
                }
                else
                {
                    ViewData[RedirectUrl] = redirectUrl;

                    result = result ?? GetValidatedView(entityWithExtendersVM);
                    if (result == null)
                    {
                        // Thrown when neither exception handling nor GetValidatedView produced a
                        // view to show.
                        throw new ControlRedirectException();
                    }
                }
            }, denyedAvailability => { result = OnExceptionAction(entityWithExtenders.Entity.Id, currentMethod, denyedAvailability, redirectUrl); });

            return result;
        }

        /// <summary>
        /// For each extender whose posted value is null, the stored extender with the same Id is
        /// loaded from that extender type's repository. If one exists, it is validated under the
        /// Update scope and each message is added to ModelState. The index counts every extender,
        /// null or not, so errors land on the matching form field. For example, if the third
        /// extender is null and its stored record fails two rules, two errors are added under
        /// "Extenders[2].Value".
        /// </summary>
        protected virtual void ValidateDeletedExtenders(EntityWithExtenders<TEntity, TId> entityWithExtenders)
        {
            if (entityWithExtenders == null)
            {
                throw new ArgumentNullException("entityWithExtenders");
            }

            var extenderIndex = 0;
            foreach (var extender in entityWithExtenders.Extenders)
            {
                var extenderEntity = extender.Value;
                if (extenderEntity == null)
                {
                    var extenderManager = RepositoryHelper.GetRepositoryByType(extender.Key);
                    extenderEntity = extenderManager.Get(entityWithExtenders.Entity.Id) as IEntityExtender;

                    if (extenderEntity != null)
                    {
                        IEnumerable<IValidationResult> results;
                        // The Update scope is active only while ValidateEntity runs; disposing the
                        // returned object leaves it.
                        using (IocContainer.Get<IOprnContext>().AddContext(ValidationScope.Update))
                        {
                            results = extenderManager.ValidateEntity(extenderEntity);
                        }

                        if (results != null)
                        {
                            foreach(var result in results)
                            {
                                ModelState.AddModelError("Extenders[" + extenderIndex.ToStringInvariant() + "].Value", result.Message);
                            }
                        }
                    }
                }

                extenderIndex++;
            }
        }

        /// <summary>
        /// The alert is passed both as ViewData["Alert"] and as the model of the "Alert" view.
        /// </summary>
        public virtual ActionResult Alert(AlertItem alert)
        {
            ViewData["Alert"] = alert;
            return View("Alert", alert);
        }
        #endregion

        #region Warnings
        /// <summary>
        /// Валидация объектов (Warnings)
        /// </summary>
        [HttpPost]
        [GridAction]
        [DisplayEntityName("ValidateWarnings", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Edit)]
        public ActionResult ValidateWarnings(TId[] ids)
        {
            // ids[0] is read when the entity type has no warnings support, so callers pass at
            // least one id.
            if (ids == null)
            {
                throw new ArgumentNullException("ids");
            }

            // A return URL passed with the request takes precedence over the default redirect.
            var originalRedirectUrl = (Request.Params[RedirectUrl] ?? GetRedirect());
            var actionUrl = UserCardActionsModel.GetActionUrl<BaseEditController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFRContainer>>(c => c.ValidateWarnings(null));
            var errors = new Dictionary<TId, string>();
            
            if (!typeof(TEntity).IsImplementInterface(typeof(IEntityWithWarnings)))
            {
                errors.Add(ids[0], "Entity does not support warnings management!");
                return this.GetWarningsForLedger(errors, originalRedirectUrl, "");
            }
            var currentMethod = MethodBase.GetCurrentMethod();
            // Records are loaded without eager loading, and each allowed one is saved again
            // unchanged through the helper's transactional edit. Each denied one gets a message
            // keyed by its Id. All messages go to GetWarningsForLedger, which builds the response
            // with the return URL.
            this.TryDoAction(actionUrl, GetEntities(ControllerHelper.GetEntityWithExtenders, ids, EagerLoadingMode.None), ewe =>
            {
                
                ControllerHelper.EditEntityInTransaction(ewe.Entity.Id, ewe);
            }, (entity, deniedAvailability) => { errors.Add(entity.Entity.Id, GetNotAllowedActionMessage(currentMethod, deniedAvailability)); });

            return this.GetWarningsForLedger(errors, originalRedirectUrl, "");

        }
        #region ChangeByBatchActions
        [HttpGet]
        public virtual ActionResult ChangeByBatch()
        {
            // The batch form is opened only by the POST overload with selected ids; a direct GET
            // just returns to the list.
            return RedirectTo(GetRedirect());
        }

        [HttpPost]
        [GridAction]
        [DisplayEntityName("ChangeByBatch", typeof(SR))]
        [HtmlFormSettings(SubmitUrlAction = "ChangeByBatchConfirm")]
        [ActionTypeActivityLog(ActionType.Edit)]
        [ReadOnlyContext]
        public virtual ActionResult ChangeByBatch(TId[] ids)
        {
            // The selected ids are copied into a new list, so a null array throws here. The card
            // is a blank create template, and GetEntityForChangeByBatch puts the ids in ViewData
            // for the form.
            ActionResult res = null;
            var currentMethod = CurrentMethod ?? MethodBase.GetCurrentMethod();
            Logger.LogMessage("Change selected by batch");
            ControllerHelper.DoInTransaction(
                () => res = CardHandledActionBuilder(currentMethod,
                    InitializeChangeByBatch,
                    GetEntityForChangeByBatch,
                    new List<TId>(ids),
                    GetResultForChangeByBatch));

            return res;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult ChangeByBatchConfirm(EntityWithExtenders<TVMEntity, TId> entity, BatchUpdateModel<TId> model)
        {
            // An HttpException whose exact type is HttpException and whose code is not 404 is
            // rethrown unchanged. Every other failure, including a 404 and subclasses of
            // HttpException, is rethrown as a BLException carrying the displayable message. On
            // success the batch result is shown in the card form layout.
            BatchUpdateResult result;
            try
            {
                result = ControllerHelper.ChangeByBatch(entity, model);
            }
            catch(Exception exception)
            {
                if (exception.GetType() == typeof(HttpException) && ((HttpException)exception).GetHttpCode() != 404)
                {
                    throw;
                }

                throw new BLException(exception.GetMessageToDisplay(true));
            }
            
            return View("BatchUpdateResults", "_CardFormLayout", result);
        }

        private void InitializeChangeByBatch()
        {
            ViewData["Title"] = SR.ChangeByBatch;
            InitializeScriptsForEdit();
        }

        private object GetEntityForChangeByBatch(IReadOnlyCollection<TId> ids)
        {
            // Ids are converted with ToString in the order of the collection, and the string array
            // is what the batch-change card posts back.
            var idArr = new string[ids.Count];
            var i = 0;
            ids.ForEach(item => idArr[i++] = item.ToString());
            ViewData["changeByBatchIndentifiers"] = idArr;
            return GetEntityForCreate();
        }

        private ActionResult GetResultForChangeByBatch(TCardModel cardModel, object entity)
        {
            // Same partial-view rule as GetResultForEdit, but full cards use the
            // "DefaultChangeByBatchCard" card.
            return Request.IsAjaxRequest() && !IsAction() ? View("TaskItemPartialView", entity) : GetResultForAction(cardModel, entity, "DefaultChangeByBatchCard");
        }
        #endregion
        #endregion

        #region ValidateUnique
        [ReadOnlyContext]
        public virtual ActionResult ValidateUnique()
        {
            string property = "";
            string propertyValueAsString = "";
            object id = null;
            // A key matches when its last dot-separated part, lowercased, is exactly "id". For
            // example, "id" and "Entity.Id" match, but "Entity.ParentId" does not.
            var regex = new Regex(@"^(.+\.)*id$");

            //query string hot fix
            string idKeyName = "";
            string idStringValue = "";

            // Every other key except "_" and "callback" names the property being checked, so with
            // several such keys the last one in the query string wins. Only the part after the
            // last dot is kept, as in "Entity.Code" giving "Code".
            foreach (var key in Request.QueryString.AllKeys)
            {
                if (regex.IsMatch(key.ToLowerInvariant()))
                {
                    //если это свойство имеет id, то захватываем его.
                    int separatorIndex = key.LastIndexOf('.');
                    idKeyName = separatorIndex >= 0 ? key.Substring(separatorIndex + 1) : key;
                    idStringValue = Request.QueryString[key];

                    string idString = Request.QueryString[key];
                    var idType = typeof(TId);

                    if (typeof(string) == idType)
                    {
                        id = idString;
                    }
                    else if (typeof(short) == idType || typeof(int) == idType)
                    {
                        int parsedId;
                        // A value that fails to parse leaves the default: 0 for numeric keys and
                        // Guid.Empty for Guid keys.
                        Int32.TryParse(idString, out parsedId);
                        id = parsedId;
                    }
                    else if (idType == typeof(long))
                    {
                        long parsedId;
                        Int64.TryParse(idString, out parsedId);
                        id = parsedId;
                    }
                    else if (typeof(Guid) == idType)
                    {
                        Guid parsedId;
                        Guid.TryParse(idString, out parsedId);
                        id = parsedId;
                    }
                    else
                    {
                        throw new BLException(String.Format("No conversion for id type '{0}' provided in ValidateUnique()", idType));
                    }
                }
                else if (!String.Equals(key, "_", StringComparison.InvariantCultureIgnoreCase) && !(String.Equals(key, "callback", StringComparison.InvariantCultureIgnoreCase)))
                {
                    int separatorIndex = key.LastIndexOf('.');
                    property = separatorIndex >= 0 ? key.Substring(separatorIndex + 1) : key;
                    propertyValueAsString = Request.QueryString[key];
                }
            }

            // When the only field sent is the key itself, the key's own value is checked for
            // uniqueness and id is cleared, as for a new record.
            if (String.IsNullOrEmpty(property) && (!String.IsNullOrEmpty(idKeyName)))
            {
                property = idKeyName;
                propertyValueAsString = idStringValue;
                id = null;
            }

            var envelopedEntity = ViewModelHelper.GetBusinessModelType(typeof (TVMEntity));
            var data = new KeyValuePair<string, object>(property, propertyValueAsString);

            // GetCount receives the business type behind TVMEntity, the record id (null in the
            // case above) and the property/value pair. A count of zero or less returns JSON true,
            // meaning the value is unique.
            return Json(UniqueValidator.GetCount(envelopedEntity, id, data) <= 0, JsonRequestBehavior.AllowGet);
        }
        #endregion

        protected ActionResult GetValidatedView<T, TCard>(EntityWithExtenders<T, TId> entityWithExtenders, string cardName = null, Type vmConfiguratorType = null)
            where T : Entity<TId>, new()
            where TCard : DefaultCardModel, new()
        {
            // HideScripts is set before rendering so that a redisplayed card after failed
            // validation is rendered without scripts.
            ViewData["HideScripts"] = true;
            return base.GetValidatedView<T, TId, TCard>(entityWithExtenders, cardName, vmConfiguratorType);
        }

        #region FormatActions
        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            // Create is added as a primary toolbar button before the base actions. The
            // actionZIndex arguments give the relative order values of these actions.
            model
                .AddToolBarAction(() => Create(), ActionSelectionType.None, controllerNamespace: this.ControllerNamespace, controllerName: ControllerName, toolbarButtonType: ButtonType.Primary, actionZIndex: int.MinValue + 4)
                    .SetIsGoToCard(true)
                    .SetActionHtmlClasses("btn-entity-create")
                    .SetKeepCurrentContext(true);

            base.FillActions(model);

            // Edit and Clone act on one selected row and sit under Management in the "More"
            // submenu.
            model
                .AddSubmenuAction(() => Edit(default(TId)), ActionSelectionType.Single, MiroLin.Web.SR.More, controllerNamespace: ControllerNamespace, controllerName: ControllerName, toolbarButtonType: ButtonType.Tetriary, actionZIndex: int.MinValue + 3)
                    .SetSubGroupName(() => MiroLin.Web.SR.Management)
                    .SetIsGoToCard(true)
                    .SetKeepCurrentContext(true);

            model
                .AddSubmenuAction(() => Clone(default(TId)), ActionSelectionType.Single, MiroLin.Web.SR.More, controllerNamespace: ControllerNamespace, controllerName: ControllerName, toolbarButtonType: ButtonType.Tetriary, actionZIndex: int.MinValue + 4)
                    .SetSubGroupName(() => MiroLin.Web.SR.Management)
                    .SetIsGoToCard(true)
                    .SetKeepCurrentContext(true);

            // Warning validation is offered only for entities that implement IEntityWithWarnings,
            // the same check that ValidateWarnings makes before doing any work.
            if (typeof(TEntity).IsImplementInterface(typeof(IEntityWithWarnings)))
            {
                model.
               AddSubmenuAction(() => this.ValidateWarnings(default(TId[])), ActionSelectionType.Multiple, MiroLin.Web.SR.More, controllerNamespace: ControllerNamespace, controllerName: ControllerName, toolbarButtonType: ButtonType.Tetriary, actionZIndex: int.MinValue + 4).
               SetSubGroupName(() => SR.Warnings).
               SetUsePostMethod(true, false);

            }

            // Batch change is hidden when either the entity configuration or TVMEntity carries
            // ExcludeFromBatchUpdateAttribute. A missing EntityConfiguration counts as not
            // excluded.
            if(EntityConfiguration?.HasEntityAttribute<ExcludeFromBatchUpdateAttribute>() != true && !EntityConfigurationAttribute.HasEntityAttribute<TVMEntity, ExcludeFromBatchUpdateAttribute>())
            {
                model.AddSubmenuAction(() => ChangeByBatch(default(TId[])), ActionSelectionType.SelectAll, MiroLin.Web.SR.More, controllerNamespace: ControllerNamespace, controllerName: ControllerName, toolbarButtonType: ButtonType.Tetriary, actionZIndex: int.MinValue + 4)
                         .SetSubGroupName(() => MiroLin.Web.SR.Management)
                         .SetIsGoToCard(true)
                         .SetUsePostMethod(true, false)
                         .SetKeepCurrentContext(true);
            }
        }
        #endregion
    }
}
