/*
 * Adds three delete actions to a read-only grid controller: one record by id, a batch of ids, and
 * every record matching a grid filter. Each path loads the entity with its extenders through the
 * helper and checks the user's rights for it. If allowed, it deletes through DeleteEntity, which
 * calls the helper's TryDeleteEntity. The batch action records a reason for each record it could
 * not delete and logs each one. It returns those reasons as grouped JSON errors on AJAX requests,
 * and otherwise through ledger warnings. FillActions puts the delete buttons on the grid, and
 * ConfigSecurityRepo requires DeleteRight for all three actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.Logging.UserActivity;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.FunctionalRights;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using FluentSecurity;
using FluentSecurity.Configuration;

namespace ALRIMEX.Web.Main.Controllers.EditController
{
    [Authorize]
    public class BaseDeleteController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFRContainer> :
        BaseReadOnlyWithExtentionsController<TVMEntity, TId, TGridModel, TCardModel, TFRContainer>
        where TEntity : class, IEntity<TId>, new()
        where TVMEntity : Entity<TId>, new()
        where TId : IEquatable<TId>
        where TGridModel : BaseReadOnlyModel<TVMEntity, TId>
        where TCardModel : DefaultCardModel, new()
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
    {
		#region .Initializations & Configuratios.

        /// <summary>
        /// Created on first use. The base controller gets a Lazy that reads this one's Value, so
        /// both end up using the same helper instance.
        /// </summary>
        private Lazy<IBaseDeleteControllerHelper<TEntity, TVMEntity, TId>> _controllerHelper;

        protected IBaseDeleteControllerHelper<TEntity, TVMEntity, TId> ControllerHelper
        {
            get { return _controllerHelper.Value; }
        }

        protected IEntityConfiguration EntityConfiguration { get; } = EntityConfigurationHelper.GetConfiguration(typeof(TVMEntity));

        /// <summary>
        /// The wrapping Lazy delays resolving the helper until the base class or this class first
        /// needs it.
        /// </summary>
        public BaseDeleteController(Lazy<IBaseDeleteControllerHelper<TEntity, TVMEntity, TId>> controllerHelper)
            : base(new Lazy<IBaseGridControllerHelper<TVMEntity, TId>>(() => controllerHelper.Value))
        {
            _controllerHelper = controllerHelper;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes the helper only if it was ever created, so an unused controller does
                // not build one just to dispose it.
                LazyHelper.DisposeIfInited(ref _controllerHelper);
            }
            base.Dispose(disposing);
        }

        #endregion

        #region .Private Methods.

        /// <summary>
        /// Starts with the not-allowed text and the exception message, then adds each non-empty
        /// message of every invalid entity on a new line. For example, "Delete not allowed.
        /// Invalid" plus entity messages "A" and "B" gives three lines. An entity whose message
        /// list is null adds nothing.
        /// </summary>
        private string GetValidationExceptionMessage(MethodBase currentMethod, ValidationException e)
        {
            var message = GetActionNotAlowedMessage(currentMethod) + ". " + e.Message;
            foreach (var invalidEntity in e.InvalidEntities)
            {
                // Aggregate seeds with the text built so far, and the ?? keeps that text when
                // Value is null.
                message = invalidEntity.Value?.Where(x => !string.IsNullOrEmpty(x.Message))
                    .Aggregate(message, (current, x) => current + Environment.NewLine + x.Message)
                          ?? message;
            }
            return message;
        }

        #endregion

        #region .Service Methods.

        /// <summary>
        /// Override point for custom delete logic. A false result means there was nothing to
        /// delete, and the batch action turns it into the "entity does not exist" warning.
        /// </summary>
        protected virtual bool DeleteEntity(EntityWithExtenders<TEntity, TId> entity)
        {
            return ControllerHelper.TryDeleteEntity(entity);
        }

        #endregion

        #region .Action Methods.

        [DisplayEntityName("Delete", typeof(SR))]
        [ValidationScope(ValidationScope.Delete)]
        [ActionTypeActivityLog(ActionType.Delete)]
        public virtual ActionResult DeleteSingle(TId id)
        {
            Logger.LogDeleteMessage($"on {GetAHrefForReferer()}");
            ActionResult result = null;
            var redirectUrl = GetRedirect();
            // First-level relations are loaded eagerly, so the rights check and the delete can use
            // related data.
            var entity = ControllerHelper.GetDBEntityWithExtenders(id, EagerLoadingMode.FirstLevelRelations);
            // A missing entity is sent through the normal exception handling as a 404. If that
            // handling returns no result, the user is redirected instead.
            if (entity == null)
                return DoActionWithExceptionsHandling(() => throw new HttpException(404, MiroLin.BL.SR.EntityNotFound),
                              id, false) ??
                       RedirectTo(redirectUrl, null, () => redirectUrl.Contains(id.ToString()));

            // The entity must be in the security context before TryDoActionWithoutRedirect checks
            // the rights for it.
            entity.AddEntityToSecurityContext();
            // Rights checks and messages use this method's name, not the name of the calling
            // action.
            CurrentMethod = new Func<TId, ActionResult>(DeleteSingle).Method;
            // An allowed entity is deleted inside exception handling, and a denied one gets the
            // denial result. A delete that succeeds leaves result null, which leads to the
            // redirect below.
            TryDoActionWithoutRedirect(CurrentMethod.Name, entity,
                ent => result = DoActionWithExceptionsHandling(() =>
                {
                    DeleteEntity(ent);
                    return null;
                }, id, true),
                deniedAvailability => result = OnExceptionAction(id, CurrentMethod, deniedAvailability, redirectUrl));
            return result ??
                   RedirectTo(redirectUrl, null, () => redirectUrl.Contains(id.ToString()));
        }

        [HttpPost]
        [GridAction]
        [DisplayEntityName("Delete", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Delete)]
        public virtual ActionResult Delete(TId[] ids)
        {
            if (ids == null) throw new ArgumentNullException(nameof(ids));
            Logger.LogDeleteMessage($"{ids.Length.ToStringInvariant()} items on {GetAHrefForReferer()}");
            CurrentMethod = new Func<TId[], ActionResult>(Delete).Method;
            // A RedirectUrl request parameter takes precedence over the default redirect.
            var redirectUrl = Request.Params["RedirectUrl"] ?? GetRedirect();

            // The rights check for each entity is keyed by the DeleteSingle action URL, so batch
            // deletion obeys the same rule as single deletion.
            var str = UserCardActionsModel.GetActionUrl<IBaseDeleteController<Guid>>(c => c.DeleteSingle(default(Guid)));

            // Maps each failed id to the reason shown to the user. An id given twice that fails
            // twice would make Add throw.
            var notDeletedEntities = new Dictionary<TId, string>();
            var currentMethod = CurrentMethod ?? MethodBase.GetCurrentMethod();
            var foreignKeyException = GetActionNotAlowedMessage(currentMethod) + ". " + SR.EntityAlreadyInUse;
            // Holds the text for the last entity whose DeleteEntity returned false. A later such
            // entity overwrites it.
            string warningMsg = string.Empty;

            // TryDoAction runs the first callback for each allowed entity and the second for each
            // denied one, with the reason it was denied.
            TryDoAction(str,
                GetEntities<TEntity, TId>(ControllerHelper.GetDBEntityWithExtenders, ids, EagerLoadingMode.FirstLevelRelations),
                entity =>
                {
                    entity.AddEntityToSecurityContext();
                    var currentSession = IocContainer.Get<ISessionHelper>();
                    try
                    {
                        // Each entity is deleted in its own DoInTransaction call, so a failure is
                        // caught per entity and the loop moves on.
                        currentSession.DoInTransaction(() =>
                        {
                            if (!DeleteEntity(entity))
                                warningMsg = GetActionNotAlowedMessage(currentMethod) + ". " + SR.EntityNotExist;
                        });
                    }
                    catch (TargetInvocationException ex) when (ex.InnerException is ConstraintViolationExException)
                    {
                        // The failure can come wrapped by reflection. A foreign-key violation
                        // clears the transaction helper so later entities start clean.
                        notDeletedEntities.Add(entity.Entity.Id,
                            foreignKeyException);
                        currentSession.GetTransactionHelper().Clear();
                    }
                    catch (TargetInvocationException ex) when (ex.InnerException as ValidationException != null)
                    {
                        // A wrapped validation failure is only reported, and no session state is
                        // reset.
                        notDeletedEntities.Add(entity.Entity.Id,
                            GetValidationExceptionMessage(currentMethod, (ValidationException)ex.InnerException));
                    }
                    catch (ConstraintViolationExException)
                    {
                        // An unwrapped constraint violation also evicts the entity, so the session
                        // no longer tracks the half-deleted object.
                        notDeletedEntities.Add(entity.Entity.Id, foreignKeyException);
                        currentSession.GetTransactionHelper().Clear();
                        currentSession.Evict(entity);
                    }
                    catch (ValidationException ex)
                    {
                        notDeletedEntities.Add(entity.Entity.Id, GetValidationExceptionMessage(currentMethod, ex));
                        // Validation failures end the whole session, unlike the other cases.
                        currentSession.EndSession();
                    }
                    catch (LockFailedException ex)
                    {
                        notDeletedEntities.Add(entity.Entity.Id, GetActionNotAlowedMessage(currentMethod) + ". " + ex.Message);
                        // A failed lock is reported with the lock's own message, and the entity is
                        // evicted.
                        currentSession.Evict(entity);
                    }
                    catch (NoFunctionalRightException ex)
                    {
                        // A missing functional right already carries a message meant for the user.
                        notDeletedEntities.Add(entity.Entity.Id, ex.Message);
                    }
                    catch (HttpException ex) when (ex.GetHttpCode() == 404)
                    {
                        // Ignore
                    }
                    catch (Exception)
                    {
                        ((ISesWrapper)currentSession).Clear();
                        // Any other error clears the session and aborts the whole batch.
                        throw;
                    }
                }, (entity, deniedAvailability) => notDeletedEntities.Add(entity.Entity.Id, GetNotAllowedActionMessage(currentMethod, deniedAvailability)));

            // The records not deleted are named in the action's activity log entry too, as the list's warning names them.
            foreach (var notDeleted in notDeletedEntities)
                Logger.LogAdditionlData(notDeleted.Key + ": " + notDeleted.Value);

            // Only AJAX requests with failures get JSON. Every other case, even one with no
            // failures, goes through GetWarningsForLedger.
            return Request.IsAjaxRequest() && notDeletedEntities.Count > 0
                ? JsonWithErrors(
                    new[] { new { DenyedGroupedMessages = GetGroupedMessagesFrom(notDeletedEntities) } })
                    : GetWarningsForLedger(notDeletedEntities, redirectUrl, warningMsg);
        }

        [HttpPost]
        [GridAction]
        [DisplayEntityName("DeleteAll", typeof(SR))]
        [ActionTypeActivityLog(ActionType.Delete)]
        public virtual ActionResult DeleteAll(GridFilterModel filterModel, string filterId, string viewId,
            string filter)
        {
            // Turns the filter into ids, so deleting everything follows exactly the same
            // per-entity rules as a batch delete.
            return Delete(GetIdsFromFilter(filterModel, filterId, viewId, filter));
        }
        #endregion

        #region .Configure Actions Definitions.

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null) throw new ArgumentNullException(nameof(model));
            base.FillActions(model);
            
            // Adds "delete all" to the More submenu under Management, behind a yes/no
            // confirmation. It is sent by POST because DeleteAll accepts only POST.
            model.AddSubmenuAction(() => DeleteAll(default(GridFilterModel), default(string),default(string),default(string)), ActionSelectionType.Filtered,
                        MiroLin.Web.SR.More, false, false, null, false, int.MinValue, int.MinValue, null, null,
                        ControllerNamespace, ControllerName).SetSubGroupName(() => MiroLin.Web.SR.Management)
                        .SetDialogChoosing(true, true)
                        .SetDialogText(() => SR.DoYouWantToDeleteAll)
                        .SetDialogButton(() => SR.Yes, true)
                        .SetDialogButton(() => SR.No, false)
                .SetUsePostMethod();



            // Adds the toolbar button for deleting the selected rows, with its own confirmation.
            model.AddToolBarAction(() => Delete(default(TId[])), ActionSelectionType.Multiple,
                false, ControllerNamespace, ControllerName).SetDialogChoosing(true, true).SetDialogText(() => SR.DoYouWantToDeleteSelected)
                .SetDialogButton(() => SR.Yes, true)
                .SetDialogButton(() => SR.No, false)
                .SetUsePostMethod();
        }

        #endregion

        #region .Policy.

        public override void ConfigSecurityRepo(ConfigurationExpression configurator)
        {
            if (configurator == null) throw new ArgumentNullException("configurator");
            base.ConfigSecurityRepo(configurator);

            // The expressions only name the three actions for the policy. Their arguments are
            // placeholders and the calls are never run.
            Expression<Func<BaseDeleteController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFRContainer>, object>>[] expressions = {
                x => x.Delete(null), x => x.DeleteSingle(default(TId)), x => x.DeleteAll(null, null, null, null) };
            foreach (var expression in expressions)
            {
                // GetType() registers the policy for the actual derived controller, not for this
                // generic base.
                ConfigureDeleteRights(configurator.For(GetType(), expression));
            }
        }

        /// <summary>
        /// Override this to change or add to the rights the delete actions require.
        /// </summary>
        protected virtual void ConfigureDeleteRights(IPolicyContainerConfiguration policyContainer)
        {
            policyContainer.RequireFunctionalRight<TFRContainer>(new[] { typeof(DeleteRight) });
        }

        #endregion
    }
}
