/*
 * Runs multi-step approval tickets for entities. It checks which changed entities match a policy
 * condition, creates a ticket with its first step, and on each accept or decline either moves the
 * ticket to the next step, finalizes it or rejects it. Detection and activation share a
 * per-instance map from each entity to the right, conditions and extenders it matched.
 * CheckIfXEyeNeeded fills that map, and ActivateDetected or ActivateAllDetected read it to call
 * CreateAndSave, so detection has to run first. Finalizing or rejecting sets the entity's
 * XEyeState, after first restoring the entity from its shadow copy when the ticket has one.
 * Notifications go out through the helper after the ticket is saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Logging;
using MiroLin.BL.NhibTune;
using MiroLin.BL.Security;
using MiroLin.BL.ShadowCopy;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.XEye;

public class XEyeTicketRepository : RepositorySecured<XEyeTicket, long>,
    IXEyeTicketRepository
{
    /// <summary>
    /// Backing field for Logger, which creates the logger on first use and then reuses it for this
    /// instance.
    /// </summary>
    private Castle.Core.Logging.ILogger _logger;
    private Castle.Core.Logging.ILogger Logger => _logger ?? (_logger = LogTools.GetLogger(typeof(XEyeTicketRepository)));
    /// <summary>
    /// Resolved from the container on every access; it is not cached.
    /// </summary>
    private static IUserSession UserSession => IocContainer.Get<IUserSession>();

    /// <summary>
    /// Wrapped in Lazy so the helper is only resolved when the first notification is sent.
    /// </summary>
    private readonly Lazy<IXEyeTicketNotificationHelper> _notificationHelper;

    private IXEyeTicketNotificationHelper NotificationHelper => _notificationHelper.Value;

    /// <summary>
    /// Static cache shared by all repository instances and filled by UserGetterHelper on first
    /// access.
    /// </summary>
    private static IUserGetterHelper _userGetterHelper;

    /// <summary>
    /// On first access, scans the loaded assemblies whose full name contains "GeneralSetup.BL" for
    /// concrete types implementing IUserGetterHelper and creates the first one with its
    /// parameterless constructor. First throws if no such type is loaded at that moment.
    /// </summary>
    private static IUserGetterHelper UserGetterHelper
    {
        get
        {
            if (_userGetterHelper != null) return _userGetterHelper;
            _userGetterHelper = (IUserGetterHelper) Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies()
                    .Where(x => x.FullName.Contains("GeneralSetup.BL")).SelectMany(s => s.GetTypes())
                    .Where(p => typeof(IUserGetterHelper).IsAssignableFrom(p) && !p.IsInterface && !p.IsAbstract)
                    .First(), null);
            return _userGetterHelper;
        }
    }

    public XEyeTicketRepository(Lazy<IXEyeTicketNotificationHelper> notificationHelper)
    {
        _notificationHelper = notificationHelper;
    }

    /// <summary>
    /// Maps the CLR type to its class Guid and matches the string id, returning an InProgress
    /// ticket or null when there is none.
    /// </summary>
    public XEyeTicket GetActiveTicket(Type entityType, string id)
    {
        var classId = ClassesByIdRegistry.GetIdByTypeAsGuid(entityType);
        return Queryable.FirstOrDefault(x =>
            x.ClassId == classId && x.EntityId == id && x.Status == XEyeTicketStatus.InProgress);
    }

    /// <summary>
    /// Creates the ticket with the entity's audit revision and version (0 when the entity is not
    /// versioned), so the ticket records which state is under approval. It then adds step 1, marks
    /// the entity InProcess, saves, and notifies.
    /// </summary>
    public void CreateAndSave(XEyeProcessDefinition definition, IEntityWithXEye entity, FunctionalRight right,
        object shadowCopyId = null)
    {
        if (definition == null) throw new ArgumentNullException("definition");
        if (entity == null) throw new ArgumentNullException("entity");

        var ticket = new XEyeTicket
        {
            Definition = definition,
            Status = XEyeTicketStatus.InProgress,
            EntityType = entity.GetTypeUnproxied(),
            EntityId = entity.Id.ToString(),
            ShadowCopyId = shadowCopyId?.ToString(),
            EntityRevisionNumber = AuditHelper.GetEntityRevisionNumber(entity.GetTypeUnproxied(), entity.Id),
            EntityVersion = entity is IEntityVersioned ev ? ev.Ver : 0,
            Right = right,
            CreatedBy = UserSession.CurrentUser.Entity
        };

        // Single throws unless exactly one step has Order 1. Steps are numbered from 1, because
        // Accept looks up Order + 1 to find the next step.
        var firstOrderStep = definition.Steps.Single(x => x.Order == 1);
        ticket.Steps.Add(CreateTicketStep(ticket.CreatedBy, firstOrderStep));
        // ActivateDetected reads this state and skips entities already InProcess, which stops a
        // second ticket for the same entity.
        entity.XEyeState = MiroLin.BL.XEye.XEyeState.InProcess;

        // The ticket returned by Update is the one passed to the notifications.
        ticket = Update(ticket);

        NotificationHelper.Send(ticket.CreatedBy, ticket, XEyeEventType.Created);
        // The creator gets Created, and every open assignee of step 1 gets Assigned.
        NotificationHelper.Send(ticket.GetActiveUsers().ToList(), ticket, XEyeEventType.Assigned);
    }

    /// <summary>
    /// Builds the open actions for one step in this order: direct users, role users, managers and
    /// subordinates of the initiator, then delegatees. Role users, managers and subordinates are
    /// skipped when their Code is already present, so a user found twice keeps the origin of the
    /// first source that added them.
    /// </summary>
    private static XEyeTicketStep CreateTicketStep(Users.User createdBy, XEyeProcessOneStep step)
    {
        if (step == null) throw new ArgumentNullException("step");
        var ticket = new XEyeTicketStep
        {
            Status = XEyeTicketStatus.InProgress,
            StepDefinition = step
        };

        foreach (var u in step.GetUsers())
        {
            ticket.UsersActions.Add(new XEyeTicketStepUserAction
            {
                Action = StepUserAction.None,
                User = u,
                Origin = UserOrigin.DirectlySet
            });
        }

        foreach (var u in step.GetUsersByRoles())
        {
            if (ticket.UsersActions.All(x => x.User.Code != u.Code))
            {
                ticket.UsersActions.Add(new XEyeTicketStepUserAction
                {
                    Action = StepUserAction.None,
                    User = u,
                    Origin = UserOrigin.AsRole
                });
            }
        }

        if (step.ManagersOfInitiator)
            GetManagersOfInitiator(createdBy, ticket);

        if (step.SubordinatesOfInitiator)
            GetSubordinatesOfInitiator(createdBy, ticket);

        if (step.OnBehalfOfAllowed)
            GetOnBehalfUsers(ticket);

        // When the exclude-initiator setting is on, only the first action whose user Id matches
        // the initiator is removed. Example: a step whose only user is the initiator ends with 0
        // actions and throws. An All-type step throws whenever the initiator was present.
        if (IocContainer.Get<XEyeExcludeInitiatorSetting>().Value &&
            ticket.UsersActions.Any(u => u.User.Id == createdBy.Id))
        {
            ticket.UsersActions.Remove(ticket.UsersActions.First(u => u.User.Id == createdBy.Id));
            if (ticket.UsersActions.Count == 0 || step.ApprovalType == ApprovalType.All)
            {
                throw new BLException(string.Format(SR.XEyeProcessOneStepIncorrect, step.Owner.Code, step.Order));
            }
        }

        return ticket;
    }

    /// <summary>
    /// Gives every user already on the step an extra OnBehalfOf action for each of their
    /// delegatees. The new actions are gathered in a separate list because adding to UsersActions
    /// while the Select over it is being enumerated would break the enumeration. Delegatees are not
    /// checked against users already on the step.
    /// </summary>
    private static void GetOnBehalfUsers(XEyeTicketStep ticket)
    {
        var delegatees = new List<XEyeTicketStepUserAction>();
        foreach (var user in ticket.UsersActions.Select(x => x.User))
        {
            foreach (var u in UserGetterHelper.GetUserDelegatees(user))
            {
                delegatees.Add(new XEyeTicketStepUserAction
                {
                    Action = StepUserAction.None,
                    User = u,
                    Origin = UserOrigin.OnBehalfOf,
                    OnBehalfOf = user
                });
            }
        }

        foreach (var delegatee in delegatees)
        {
            ticket.UsersActions.Add(delegatee);
        }
    }

    /// <summary>
    /// Adds the initiator's managers as AsManager actions, skipping any Code already on the step.
    /// </summary>
    private static void GetManagersOfInitiator(Users.User createdBy, XEyeTicketStep ticket)
    {
        foreach (var u in UserGetterHelper.GetUserManagers(createdBy))
        {
            if (ticket.UsersActions.All(x => x.User.Code != u.Code))
            {
                ticket.UsersActions.Add(new XEyeTicketStepUserAction
                {
                    Action = StepUserAction.None,
                    User = u,
                    Origin = UserOrigin.AsManager
                });
            }
        }
    }

    /// <summary>
    /// Adds the initiator's subordinates as AsSubordinate actions, skipping any Code already on the
    /// step.
    /// </summary>
    private static void GetSubordinatesOfInitiator(Users.User createdBy,
        XEyeTicketStep ticket)
    {
        foreach (var u in UserGetterHelper.GetUserSubordinates(createdBy))
        {
            if (ticket.UsersActions.All(x => x.User.Code != u.Code))
            {
                ticket.UsersActions.Add(new XEyeTicketStepUserAction
                {
                    Action = StepUserAction.None,
                    User = u,
                    Origin = UserOrigin.AsSubordinate
                });
            }
        }
    }

    /// <summary>
    /// Lists only the users derived from the initiator (managers, subordinates and the initiator's
    /// own delegatees), without direct or role users. This differs from GetOnBehalfUsers, which
    /// takes delegatees of the step's users. Distinct relies on User equality.
    /// </summary>
    public static IEnumerable<Users.User> GetXEyeProcessStepCalculatedUsers(Users.User createdBy,
        XEyeProcessOneStep processStep)
    {
        if (processStep == null) throw new ArgumentNullException("processStep");
        if (createdBy == null) throw new ArgumentNullException("createdBy");
        var users = new List<Users.User>();

        if (processStep.ManagersOfInitiator)
            users.AddRange(UserGetterHelper.GetUserManagers(createdBy));

        if (processStep.SubordinatesOfInitiator)
            users.AddRange(UserGetterHelper.GetUserSubordinates(createdBy));

        if (processStep.OnBehalfOfAllowed)
            users.AddRange(UserGetterHelper.GetUserDelegatees(createdBy));

        return users.Distinct();
    }

    /// <summary>
    /// Loads the ticket by id and passes it to the overload below.
    /// </summary>
    public XEyeTicket Accept(long id, Users.User user, string comment, long actionId = 0)
    {
        return Accept(Get(id), user, comment, actionId);
    }

    /// <summary>
    /// Returns null when the user is not an active user of the ticket or has no open action. A
    /// non-zero actionId picks that specific open action of the user, for example one held on
    /// behalf of someone else. Otherwise the user's active action is used.
    /// </summary>
    public XEyeTicket Accept(XEyeTicket ticket, Users.User user, string comment, long actionId = 0)
    {
        if (user == null) throw new ArgumentNullException("user");

        // IsAccessToEntityAllowed loads the entity and takes a force lock on it, so this check
        // also bumps the entity's version.
        if (!IsAccessToEntityAllowed(ticket))
        {
            throw new BLException(SR.AccessToXEyeEntityNotAllowed);
        }

        if (ticket?.IsActiveUser(user) != true)
            return null;

        var step = ticket.GetActiveStep();
        var action = (actionId != 0
                         ? step?.UsersActions.FirstOrDefault(x => x.Id == actionId && x.User.Id == user.Id &&
                                                                  x.Action == StepUserAction.None)
                         : null)
                     ?? step?.GetActiveActionByUser(user);

        if (action == null)
            return null;

        action.Action = StepUserAction.Allow;
        action.DateTime = DateTimeHelper.UtcNow;
        action.Comment = comment;

        // Any: one allow closes the step, and the remaining open actions are removed. All: the
        // step is allowed only once no open action is left. Example: with three users on an All
        // step, after the second accept one action is still open, so the step stays InProgress and
        // only the ticket is saved.
        switch (step.StepDefinition.ApprovalType)
        {
            case ApprovalType.Any:
                foreach (var a in step.GetActiveActions().ToList())
                {
                    step.UsersActions.Remove(a);
                }

                step.Status = XEyeTicketStatus.Allow;
                break;
            case ApprovalType.All:
                if (!step.GetActiveActions().Any())
                {
                    step.Status = XEyeTicketStatus.Allow;
                }

                break;
            default:
                throw new NotImplementedException("Unknown approval type");
        }

        // A completed step is saved by SuccessFinalize or ActivateNextStep inside the transaction.
        // Only an incomplete step goes through the Update in the else branch.
        if (step.IsComplete())
        {
            // Example: completing the step with Order 2 looks for Order 3. If no such step exists,
            // the ticket is finalized.
            var nextStepOrder = step.StepDefinition.Order + 1;
            Ses.DoInTransaction(() =>
            {
                var nextStepDefinition =
                    ticket.Definition.Steps.SingleOrDefault(x => x.Order == nextStepOrder);
                if (nextStepDefinition == null)
                {
                    SuccessFinalize(ticket);
                }
                else
                {
                    ActivateNextStep(ticket, nextStepDefinition);
                }
            });
        }
        else
            ticket = Update(ticket);

        return ticket;
    }

    /// <summary>
    /// The new step's users are computed against the ticket's creator as initiator. The step's
    /// assignees are notified after the save.
    /// </summary>
    private void ActivateNextStep(XEyeTicket ticket, XEyeProcessOneStep nextStepDefinition)
    {
        ticket.Steps.Add(CreateTicketStep(ticket.CreatedBy, nextStepDefinition));
        ticket = Update(ticket);

        NotificationHelper.Send(ticket.GetActiveUsers().ToList(), ticket, XEyeEventType.Assigned);
    }

    /// <summary>
    /// Sets the ticket to Allow, loads the entity with a force lock, and works on the unproxied
    /// instance. With a shadow copy, the copy's state is applied to the entity under the
    /// XEyeInvolved context before the entity is released.
    /// </summary>
    private void SuccessFinalize(XEyeTicket ticket)
    {
        // Must come before ReleaseEntity, which reads Status to choose between Confirmed and
        // Rejected.
        ticket.Status = XEyeTicketStatus.Allow;
        var repo = GetEntityRepository(ticket);
        var entity = GetEntity(ticket, repo);

        if (entity.GetType().IsNHibProxy())
        {
            entity = (IEntityWithXEye) entity.UnProxy();
        }

        if (!string.IsNullOrEmpty(ticket.ShadowCopyId))
        {
            using (OperationCtx.AddContext(EntityWithXEyeModificationContext.XEyeInvolved))
            {
                RestoreEntityStateFromShadowCopy(entity, repo, ticket);
                ReleaseEntity(entity, repo, ticket);
            }
        }
        else
        {
            ReleaseEntity(entity, repo, ticket);
        }

        ticket = Update(ticket);
        NotificationHelper.Send(ticket.CreatedBy, ticket, XEyeEventType.Allowed);
    }

    /// <summary>
    /// Loads the copy past the filter, lets the shadow copy manager restore it, and copies its
    /// mapped properties onto the live entity. The copy is then evicted so the session no longer
    /// tracks or flushes it.
    /// </summary>
    private void RestoreEntityStateFromShadowCopy(IEntityWithXEye entity, IRepository entityRepo, XEyeTicket ticket)
    {
        var shadowCopy = GetShadowCopy(ticket, entityRepo);
        IocContainer.Get<IShadowCopyManager>().Restore(shadowCopy);
        entityRepo.CopyBasedOnNhibClassMapping(shadowCopy, entity);
        Ses.Evict(shadowCopy);
    }

    private static IEntityWithXEye GetEntity(XEyeTicket ticket)
    {
        return GetEntity(ticket, GetEntityRepository(ticket));
    }

    private static IEntityWithXEye GetEntity(XEyeTicket ticket, IRepository repo)
    {
        // The Force lock bumps the version column of the entity.
        var entity = (IEntityWithXEye) repo.Get(ticket.GetEntityIdObj(),
            eagerLoading: EagerLoadingMode.None);
        ((INHibSessionHelper)IocContainer.Get<ISessionHelper>()).NhibSession.Lock(entity, NHibernate.LockMode.Force);
        return entity;
    }

    /// <summary>
    /// Shadow copies are hidden by a session filter. The filter is switched off and security
    /// bypassed only for this load, and the finally block turns the filter back on even when Get
    /// throws.
    /// </summary>
    private IEntityWithXEye GetShadowCopy(XEyeTicket ticket, IRepository repo)
    {
        ShadowCopyNhibFilter.Disable(Ses);
        try
        {
            using (IocContainer.Get<ISecurityManager>().ExecWitoutSBy)
            {
                return (IEntityWithXEye) repo.Get(ticket.GetShadowCopyIdObj(),
                    eagerLoading: EagerLoadingMode.None);
            }
        }
        finally
        {
            ShadowCopyNhibFilter.Enable(Ses);
        }
    }

    private static IRepository GetEntityRepository(XEyeTicket ticket)
    {
        return RepositoryHelper.GetRepositoryByType(ticket.EntityType);
    }

    /// <summary>
    /// Access is allowed when the entity's repository returns the entity.
    /// </summary>
    public bool IsAccessToEntityAllowed(XEyeTicket ticket)
    {
        return GetEntity(ticket) != null;
    }

    /// <summary>
    /// Loads and force-locks the entity, then releases it with the ticket's status.
    /// </summary>
    private void ReleaseEntity(XEyeTicket ticket)
    {
        var repo = GetEntityRepository(ticket);
        var entity = GetEntity(ticket, repo);
        ReleaseEntity(entity, repo, ticket);
    }

    /// <summary>
    /// Both contexts are bound to this entity. The XEyeTicketStatus.None context makes
    /// CheckIfXEyeNeeded return false for it, so the update below does not start another ticket.
    /// Allow gives DeleteConfirmed or Confirmed; any other status gives CreateRejected or Rejected.
    /// </summary>
    private void ReleaseEntity(IEntityWithXEye entity, IRepository entityRepo, XEyeTicket ticket)
    {
        using (OperationCtx.AddContext(EntityWithXEyeModificationContext.XEyeResetStateAllowed, false, entity))
        using (OperationCtx.AddContext(XEyeTicketStatus.None, false, entity))
        {
            if (ticket.Status == XEyeTicketStatus.Allow)
            {
                entity.XEyeState = ticket.IsInitiatedByEntityDelete()
                    ? MiroLin.BL.XEye.XEyeState.DeleteConfirmed
                    : MiroLin.BL.XEye.XEyeState.Confirmed;
            }
            else
            {
                entity.XEyeState = ticket.IsInitiatedByEntityCreate()
                    ? MiroLin.BL.XEye.XEyeState.CreateRejected
                    : MiroLin.BL.XEye.XEyeState.Rejected;
            }

            entityRepo.Update(entity);
        }
    }

    /// <summary>
    /// Loads the ticket by id and passes it to the overload below.
    /// </summary>
    public XEyeTicket Decline(long id, Users.User user, string comment, long actionId = 0)
    {
        return Decline(Get(id), user, comment, actionId);
    }

    /// <summary>
    /// Picks the user's action the same way Accept does. A single reject rejects the whole step and
    /// ticket whatever the approval type. Recording the action, removing the other open actions,
    /// saving, releasing and notifying the creator all happen in one transaction.
    /// </summary>
    public XEyeTicket Decline(XEyeTicket ticket, Users.User user, string comment, long actionId = 0)
    {
        if (user == null) throw new ArgumentNullException("user");

        if (!IsAccessToEntityAllowed(ticket))
        {
            throw new BLException(SR.AccessToXEyeEntityNotAllowed);
        }

        if (ticket?.IsActiveUser(user) != true)
            return null;

        var activeStep = ticket.GetActiveStep();

        var action = (actionId != 0
                         ? activeStep?.UsersActions.FirstOrDefault(x => x.Id == actionId && x.User.Id == user.Id &&
                                                                        x.Action == StepUserAction.None)
                         : null)
                     ?? activeStep?.GetActiveActionByUser(user);

        if (action == null)
            return null;

        Ses.DoInTransaction(() =>
        {
            action.Action = StepUserAction.Reject;
            action.DateTime = DateTimeHelper.UtcNow;
            action.Comment = comment;
            foreach (var a in activeStep.GetActiveActions().ToList())
            {
                activeStep.UsersActions.Remove(a);
            }

            activeStep.Status = XEyeTicketStatus.Reject;
            ticket.Status = XEyeTicketStatus.Reject;
            ticket = Update(ticket);

            // Runs after Status was set to Reject, so the entity becomes Rejected or
            // CreateRejected.
            ReleaseEntity(ticket);

            NotificationHelper.Send(ticket.CreatedBy, ticket, XEyeEventType.Rejected);
        });

        return ticket;
    }

    /// <summary>
    /// Returns true when the entity matches one of the user's policy conditions for the right. The
    /// entity is registered on the first call even when no ticket is needed, so the activation
    /// methods can use it later.
    /// </summary>
    public bool CheckIfXEyeNeeded(IEntityWithXEye entity, FunctionalRight right)
    {
        if (entity == null) throw new ArgumentNullException("entity");
        if (right == null) throw new ArgumentNullException("right");
        // A CreateRejected entity being updated is checked against the create right of the same
        // container instead.
        if (entity.XEyeState == MiroLin.BL.XEye.XEyeState.CreateRejected &&
            right.SimpleRight.GetType() == typeof(UpdateRight))
        {
            right = FunctionalRightsContainer.FunctionalRightByType(right.RightsContainer.GetType(),
                typeof(CreateRight), false);
        }

        // No policy for this right in the user session means no approval is needed.
        if (!UserSession.XEyePolCondRightsIDs().TryGetValue(right.Id, out var rightConds))
            return false;

        // Inside ReleaseEntity's context, returns false when the context data is null or equals
        // this entity.
        if (OperationCtx.IsContextActiveData(XEyeTicketStatus.None) is var (inContext, value) && inContext)
        {
            if (value?.Equals(entity) ?? true)
                return false;
        }

        // Starts as true, so a failed dirty check (logged below) counts as a change.
        var isDirty = true;
        var isInsert = right.SimpleRight.GetType() == typeof(UpdateRight);
        if (isInsert)
        {
            try
            {
                isDirty = IsEntityDirty(entity, DirtyAnalysisMode.ColElementsState | DirtyAnalysisMode.CmpSimple);
            }
            catch (Exception e)
            {
                Logger.Error($"Error during checking IsEntityDirty: {e.Message}{Environment.NewLine}StackTrace: {e.StackTrace}");
            }
        }

        // Only the first call for an entity instance stores its right, conditions and extenders;
        // later calls reuse the stored conditions.
        if (!EntitiesToXEye.TryGetValue(entity, out var ep))
        {
            IDictionary<Type, IEntityExtender> extenders = null;
            if (OperationCtx.IsContextActiveData(EntityCheckContext.HasExtenders) is var (itIsIn, context) && itIsIn)
            {
                extenders = (IDictionary<Type, IEntityExtender>) context;
            }

            bool dontAdd = false;
            if (isInsert)
            {
                // With update rights, an entity that is not dirty is left out unless one of its
                // extenders is dirty.
                if (isDirty == false && extenders is { Count: > 0 })
                {
                    if (!extenders.Any(kv => IsEntityDirty(kv.Value, DirtyAnalysisMode.CmpSimple)))
                    {
                        dontAdd = true;
                    }
                }
                else if (isDirty == false)
                {
                    dontAdd = true;
                }
            }

            ep = new EntityToXEyeParams(right, rightConds.Conds, extenders);
            EntitiesToXEye.Add(entity, ep);

            // The entity stays registered, so ReCheckIfXEyeNeeded or the activation methods can
            // still evaluate it later.
            if (dontAdd) return false;
        }

        return ep.Conds.Any(c => CheckCondResult(c, entity));
    }

    /// <summary>
    /// Runs the check again with the stored right and drops the entry when it no longer applies.
    /// </summary>
    public bool ReCheckIfXEyeNeeded(IEntityWithXEye entity)
    {
        if (!EntitiesToXEye.ContainsKey(entity)) return false;

        var ep = EntitiesToXEye[entity];
        if (CheckIfXEyeNeeded(entity, ep.Right))
        {
            return true;
        }

        EntitiesToXEye.Remove(entity);

        return false;
    }
    /// <summary>
    /// Keyed by entity instance through the entity's equality and created on first use.
    /// ActivateAllDetected clears it; ActivateDetected and ReCheckIfXEyeNeeded remove single
    /// entries.
    /// </summary>
    private Dictionary<IEntityWithXEye, EntityToXEyeParams> _entitiesToXEye;

    private Dictionary<IEntityWithXEye, EntityToXEyeParams> EntitiesToXEye =>
        _entitiesToXEye ?? (_entitiesToXEye = new Dictionary<IEntityWithXEye, EntityToXEyeParams>());

    /// <summary>
    /// Returns false when nothing was ever registered; otherwise true if any registered entity
    /// meets any of its conditions.
    /// </summary>
    public bool IsXEyeActivationNeedDetected()
    {
        return _entitiesToXEye?.Any(p => p.Value.Conds.Any(c => CheckCondResult(c, p.Key))) ?? false;
    }

    /// <summary>
    /// Evaluates the stored conditions of one entity, returning false when that entity was never
    /// registered.
    /// </summary>
    public bool IsXEyeActivationNeedDetected(IEntityWithXEye entity)
    {
        if (_entitiesToXEye?.ContainsKey(entity) != true)
            return false;

        return _entitiesToXEye[entity].Conds.Any(c => CheckCondResult(c, entity));
    }

    /// <summary>
    /// Read right on SecurityPolicy, enabled only while process definitions and rights are loaded
    /// during activation.
    /// </summary>
    private static readonly ISimpleRight[] _readRightToEnable =
        {SimpleRight<ReadRight>.Inst};

    /// <summary>
    /// For each registered entity, the first matching condition's process creates a ticket with no
    /// shadow copy. Unlike ActivateDetected, this does not check the disabler or XEyeState. The map
    /// is dropped afterwards.
    /// </summary>
    public void ActivateAllDetected()
    {
        if (_entitiesToXEye == null) return;

        var xePolRepo = IocContainer.Get<IRepository<XEyeProcessDefinition, long>>();

        using (IocContainer.Get<IFunctionalRightProcessor>().TemporaryEnableRightsFor(typeof(SecurityPolicy),
                   _readRightToEnable))
        {
            var frRepo = IocContainer.Get<IRepository<FunctionalRight, string>>();
            foreach (var p in _entitiesToXEye)
            {
                var cond = p.Value.Conds.FirstOrDefault(c => CheckCondResult(c, p.Key));
                if (cond != null)
                {
                    CreateAndSave(xePolRepo.Get(cond.Process.Id), p.Key, frRepo.GetProxy(p.Value.Right.Id));
                }
            }
        }

        _entitiesToXEye = null;
    }

    /// <summary>
    /// Creates a ticket only when ticket creation is not disabled and the entity is not InProcess,
    /// or when isPrevStateDeclineCreation is set. The entry is removed whether or not a ticket was
    /// made.
    /// </summary>
    public void ActivateDetected(IEntityWithXEye entity, string shadowCopyId = null,
        bool isPrevStateDeclineCreation = false)
    {
        if (entity == null) throw new ArgumentNullException("entity");
        if (_entitiesToXEye == null) return;

        if (!_entitiesToXEye.TryGetValue(entity, out var ep))
            return;

        if (!XEyeDisablerHelper.IsXeyeTicketsCreationDisabled &&
            ((entity.XEyeState != MiroLin.BL.XEye.XEyeState.InProcess) | isPrevStateDeclineCreation))
        {
            var xePolRepo = IocContainer.Get<IRepository<XEyeProcessDefinition, long>>();

            using (IocContainer.Get<IFunctionalRightProcessor>()
                       .TemporaryEnableRightsFor(typeof(SecurityPolicy), _readRightToEnable))
            {
                var frRepo = IocContainer.Get<IRepository<FunctionalRight, string>>();
                var cond = ep.Conds.FirstOrDefault(c => CheckCondResult(c, entity));
                if (cond != null)
                {
                    CreateAndSave(xePolRepo.Get(cond.Process.Id), entity, frRepo.GetProxy(ep.Right.Id),
                        shadowCopyId);
                }
            }
        }

        _entitiesToXEye.Remove(entity);
    }

    /// <summary>
    /// Deletes the ticket's shadow copy, loaded past the filter, before deleting the ticket itself.
    /// </summary>
    protected override void DoDelete(XEyeTicket entity)
    {
        if (entity == null) throw new ArgumentNullException("entity");

        if (!string.IsNullOrEmpty(entity.ShadowCopyId))
        {
            var repo = GetEntityRepository(entity);
            var shadowCopy = GetShadowCopy(entity, repo);
            repo.Delete(shadowCopy);
        }
        base.DoDelete(entity);
    }

    /// <summary>
    /// True if an InProgress ticket of this type has an open action for the user on any of its
    /// steps, not just the active one. An unregistered type or a null user returns false.
    /// </summary>
    public bool IsEntityTypeUnderActiveXEye(Type entityType, Users.User user)
    {
        if (!ClassesByIdRegistry.IdByType.TryGetValue(entityType, out var ent) || user == null)
            return false;
        var classId = ent.Item1;
        var uid = user.Id;
        return Queryable.Where(x =>
                x.ClassId == classId && x.Status == XEyeTicketStatus.InProgress && x.Steps.Any(s =>
                    s.UsersActions.Any(a => a.User.Id == uid && a.Action == StepUserAction.None)))
            .Select(x => x.Id).NCacheable().Any();
    }

    /// <summary>
    /// Matches when the condition's result differs from IsNotApplic, unless it always applies.
    /// Example: IsNotApplic true and a condition that holds gives false.
    /// </summary>
    private bool CheckCondResult(XEyePolicyFuncRightCond cond, IEntityWithXEye entity)
    {
        return cond.IsApplicAlwaysTrue ||
               CheckCondOnEntByType(cond.Applic, cond, entity) != cond.IsNotApplic;
    }

    private bool CheckCondOnEntByType(EntityCondition cond, XEyePolicyFuncRightCond cn, IEntity entity)
    {
        // The policy's conditions stay loaded for the user's later requests: the condition (loaded lazily) is read in this one's session.
        cond = IocContainer.Get<ISessionHelper>().Get<EntityCondition>(cond.Id);
        bool IsTrueForInitState()
        {
            var cond0 = (IEntity) EntityDirtyStateHelper.GetOldState(IocContainer.Get<ISessionHelper>(), entity,
                DirtyAnalysisMode.ColElementsState | DirtyAnalysisMode.CmpSimple);
            return cond.IsTrueFor(cond0);
        }

        // Both: true if the current state matches; otherwise checks the old state, except for
        // InitialVsModified conditions. Initial checks only the old state, Current checks only the
        // current state, and any other check type gives false.
        bool RunCheck()
        {
            switch (cn.CheckType)
            {
                case CheckType.Both:
                    if (cond.IsTrueFor(entity))
                    {
                        return true;
                    }

                    if (cond is {IsAdvanced: true, AdvancedType: EntityConditionAdvancedType.InitialVsModified})
                    {
                        return false;
                    }

                    return IsTrueForInitState();
                case CheckType.Initial:
                    return IsTrueForInitState();
                case CheckType.Current:
                    return cond.IsTrueFor(entity);
            }

            return false;
        }

        // Every caller registers the entity in EntitiesToXEye before this point, so the indexer
        // finds it.
        var extenders = EntitiesToXEye[(IEntityWithXEye) entity].Extenders;

        // Extenders are published through the context for the condition evaluation, but only when
        // no such context is already active.
        if (!extenders.IsNullOrEmpty() && !OperationCtx.IsContextActive(EntityCheckContext.HasExtenders))
        {
            using (OperationCtx.AddContext(EntityCheckContext.HasExtenders, false, extenders))
            {
                return RunCheck();
            }
        }

        return RunCheck();
    }
}
