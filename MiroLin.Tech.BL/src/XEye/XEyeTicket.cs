using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.XEye;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using NH = NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.XEye
{
    public enum XEyeTicketStatus : byte { None = 0, InProgress = 1, Allow = 2, Reject = 3 }

    public enum StepUserAction : byte { None = 0, Allow = 1, Reject = 2 }

    /// <summary>Why a user got an action on a ticket step.</summary>
    public enum UserOrigin : byte { DirectlySet, AsRole, AsManager, AsSubordinate, OnBehalfOf }

    /// <summary>Any: one approval completes the step; All: every user must approve.</summary>
    public enum ApprovalType : byte { Any = 0, All = 1 }

    public enum XEyeEventType : byte { Created, Assigned, Allowed, Rejected }

    public class XEyeCategory : BaseEntityCategory
    {
        public override string ModuleCode => "Core";
        public override Guid CategoryUID { get; } = new Guid("5C0E7A3B-2D41-4F8E-9B61-3A7D2E9C4F18");
        public override string CategoryCode => "xeye";
        public override System.Linq.Expressions.Expression<Func<string>> LocalizationExpr() => () => SR.XEyeCategory;
    }

    /// <summary>Approval ticket of one entity version, run through the steps of its process definition.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("6E2B9C41-7F35-4A0D-8C12-B5E4D7A9F360")]
    [DisplayEntityName("XEyeTicket", typeof(SR))]
    [EntityCategory(typeof(XEyeCategory), EntityUsage.None, false, 35)]
    public class XEyeTicket : EntityVersioned<long>
    {
        public virtual XEyeProcessDefinition Definition { get; set; }
        public virtual XEyeTicketStatus Status { get; set; }
        public virtual Guid ClassId { get; set; }
        public virtual string EntityId { get; set; }
        public virtual string ShadowCopyId { get; set; }
        public virtual long EntityRevisionNumber { get; set; }
        public virtual int EntityVersion { get; set; }
        public virtual FunctionalRight Right { get; set; }
        public virtual User CreatedBy { get; set; }
        public virtual DateTime CreationDateTime { get; set; } = DateTimeHelper.UtcNow;

        [SkipPropertyInMapping]
        public virtual Type EntityType
        {
            get => ClassesByIdRegistry.GetTypeById(ClassId);
            set => ClassId = ClassesByIdRegistry.GetIdByTypeAsGuid(value);
        }

        private ISet<XEyeTicketStep> _steps;
        private EventedSetWrapper<XEyeTicketStep> _wrappedSteps;

        /// <summary>The ticket's steps; a step added gets the ticket as its owner (the step holds the key: the set is the inverse side).</summary>
        public virtual ISet<XEyeTicketStep> Steps
        {
            get => EventedCollectionExtensions.ConfigureRelationForMasterDetail<XEyeTicketStep, long, XEyeTicket>(ref _steps, ref _wrappedSteps, this);
            set => EventedCollectionExtensions.SetContainer(ref _steps, ref _wrappedSteps, value, this);
        }

        public virtual XEyeTicketStep GetActiveStep() => Status != XEyeTicketStatus.InProgress ? null : Steps.FirstOrDefault(s => !s.IsComplete());

        public virtual IEnumerable<User> GetActiveUsers() => GetActiveStep()?.GetActiveUsers() ?? Enumerable.Empty<User>();

        public virtual bool IsActiveUser(User user) => GetActiveUsers().Any(u => u.Id == user.Id);

        public virtual object GetEntityIdObj() => ToIdObj(EntityId);

        public virtual object GetShadowCopyIdObj() => ToIdObj(ShadowCopyId);

        private object ToIdObj(string id) => id == null ? null : Convert.ChangeType(id, MappingConvention.GetIdType(EntityType));

        public virtual bool IsInitiatedByEntityDelete() => RightKind() is DeleteRight;

        public virtual bool IsInitiatedByEntityCreate() => RightKind() is CreateRight;

        /// <summary>The simple right of the ticket's right: a right read from the database has none (not mapped), the declared right of its id has.</summary>
        private ISimpleRight RightKind() => Right == null ? null
            : Right.SimpleRight ?? (FunctionalRightRepository.GetDefinedRights().TryGetValue(Right.Id, out var declared) ? declared.SimpleRight : null);
    }

    public class XEyeTicketNHibMap : NH.ClassMapping<XEyeTicket>
    {
        public XEyeTicketNHibMap()
        {
            Set(x => x.Steps, m => { m.Inverse(true); m.Cascade(NHibernate.Mapping.ByCode.Cascade.All | NHibernate.Mapping.ByCode.Cascade.DeleteOrphans); });
        }
    }

    [DisplayResource(typeof(SR))]
    [ClassId("0B7D4E92-5A61-4C3F-A8E7-2F9C1D6B3E45")]
    [DisplayEntityName("XEyeProcessDefinition", typeof(SR))]
    [EntityCategory(typeof(XEyeCategory), EntityUsage.None, false, 35)]
    public class XEyeProcessDefinition : EntityWithWarnAndXEye<long>
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual string Notes { get; set; }

        public virtual ISet<XEyeProcessOneStep> Steps { get; set; } = new HashSet<XEyeProcessOneStep>();
    }

    [DisplayResource(typeof(SR))]
    [ClassId("A4C81F36-9E27-4B5D-B03A-7D6E2C8F1954")]
    [DisplayEntityName("XEyeProcessOneStep", typeof(SR))]
    [EntityCategory(typeof(XEyeCategory), EntityUsage.None, false, 35)]
    public class XEyeProcessOneStep : CmpPsevdoOwned<long, XEyeProcessDefinition>
    {
        public virtual int Order { get; set; }
        public virtual string Description { get; set; }
        public virtual ApprovalType ApprovalType { get; set; }
        public virtual ISet<User> TargetUsers { get; set; } = new HashSet<User>();
        public virtual ISet<UserRole> TargetRoles { get; set; } = new HashSet<UserRole>();
        public virtual bool ManagersOfInitiator { get; set; }
        public virtual bool SubordinatesOfInitiator { get; set; }
        public virtual bool OnBehalfOfAllowed { get; set; }

        public virtual IEnumerable<User> GetUsers() => TargetUsers.Where(u => u.Active);

        public virtual IEnumerable<User> GetUsersByRoles() => TargetRoles.SelectMany(r => r.Users).Where(u => u.Active).Distinct();
    }

    /// <summary>A user or role approves in many steps: the step's users and roles are links.</summary>
    public class XEyeProcessOneStepNHibMap : NH.ClassMapping<XEyeProcessOneStep>
    {
        public XEyeProcessOneStepNHibMap()
        {
            Set(x => x.TargetUsers, c => c.Inverse(false), m => m.ManyToMany());
            Set(x => x.TargetRoles, c => c.Inverse(false), m => m.ManyToMany());
        }
    }

    /// <summary>Approval policy: the rights whose use opens a ticket, global or for its roles.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("F2E63A18-4B9C-4D07-9A5E-C81B7D3F6A29")]
    [DisplayEntityName("XEyePolicy", typeof(SR))]
    [EntityCategory(typeof(XEyeCategory), EntityUsage.None, false, 35)]
    public class XEyePolicy : EntityVersioned<long>, IEntityWithWarnAndXEye
    {
        public virtual bool HasWarnings { get; set; }
        public virtual MiroLin.BL.XEye.XEyeState XEyeState { get; set; }
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual bool IsGlobal { get; set; }
        public virtual string Notes { get; set; }
        public virtual ISet<XEyePolicyFuncRight> Rights { get; set; } = new HashSet<XEyePolicyFuncRight>();
    }

    [ClassId("3D9A6C57-E1B4-4F28-8D03-6B2F5E7C9A14")]
    [EntityCategory(typeof(XEyeCategory), EntityUsage.None, false, 35)]
    public class XEyePolicyFuncRight : CmpPsevdoOwned<long, XEyePolicy>, ITreeNode, IListEntity
    {
        /// <summary>The policy card's rights tree (a tree of list entities) holds functional rights: the card's binder loads the posted ones and hands each to a new item's Tag.</summary>
        public static Type TagType => typeof(FunctionalRight);

        public virtual FunctionalRight Right { get; set; }
        /// <summary>Code (its id) and tag of the right in the policy's rights tree.</summary>
        public virtual string Code { get; set; }
        [SkipPropertyInMapping]
        public virtual FunctionalRight Tag { get => Right; set { Right = value; Code = value?.Id; } }
        public virtual ISet<XEyePolicyFuncRightCond> Conds { get; set; } = new HashSet<XEyePolicyFuncRightCond>();

        /// <summary>The right's conditions as the card posts them after its id ("id=value"): the URL-encoded JSON of its condition pairs.</summary>
        public static string Serialize(XEyePolicyFuncRight item) => Uri.EscapeDataString(MiroLin.BL.Serialization.JSON.SerializeObject(item.Conds.Select(c => new XEyePolCondsPair
            { Id = c.Id, CheckType = c.CheckType, ProcessId = c.Process?.Id, Applic = c.IsApplicAlwaysTrue ? null : c.Applic?.Id.ToString(), IsNotApplic = c.IsNotApplic }).ToList()));

        /// <summary>Gives the item the conditions posted for it (<see cref="Serialize"/>); a pair without a condition always applies.</summary>
        public static void Deserialize(XEyePolicyFuncRight item, string value)
        {
            if (string.IsNullOrEmpty(value)) return;
            foreach (var p in MiroLin.BL.Serialization.JSON.DeserializeObject<List<XEyePolCondsPair>>(Uri.UnescapeDataString(value)) ?? new List<XEyePolCondsPair>())
                item.Conds.Add(new XEyePolicyFuncRightCond { Owner = item, CheckType = p.CheckType, IsNotApplic = p.IsNotApplic, IsApplicAlwaysTrue = string.IsNullOrEmpty(p.Applic),
                    Applic = string.IsNullOrEmpty(p.Applic) ? null : IocContainer.Get<IRepository<EntityCondition, int>>().GetProxy(int.Parse(p.Applic)),
                    Process = p.ProcessId == null ? null : IocContainer.Get<IRepository<XEyeProcessDefinition, long>>().GetProxy(p.ProcessId.Value) });
        }
    }

    /// <summary>Opens a ticket of Process when Applic holds (or always), checked on the initial and/or current state.</summary>
    [ClassId("7B1E5F93-2C68-4A4D-B9E0-4F3A8D6C2B71")]
    [EntityCategory(typeof(XEyeCategory), EntityUsage.None, false, 35)]
    public class XEyePolicyFuncRightCond : CmpPsevdoOwned<long, XEyePolicyFuncRight>
    {
        public virtual XEyeProcessDefinition Process { get; set; }
        public virtual CheckType CheckType { get; set; }
        public virtual EntityCondition Applic { get; set; }
        public virtual bool IsApplicAlwaysTrue { get; set; }
        public virtual bool IsNotApplic { get; set; }
    }

    /// <summary>A condition of a right in an X-eye policy as its card edits it (JSON): the process its ticket opens when Applic holds.</summary>
    public class XEyePolCondsPair
    {
        public long Id { get; set; }
        public CheckType CheckType { get; set; }
        public long? ProcessId { get; set; }
        public string Applic { get; set; }
        public bool IsNotApplic { get; set; }
    }

    public class XEyeExcludeInitiatorSetting : BaseSetting<bool>
    {
        public XEyeExcludeInitiatorSetting()
            : base(new Guid(@"9E4C2A71-6B3D-4F85-A1E9-D7C05B8F3264"), SettingDefLevel.Public, false, SR.Keys_SR.GetString, SR.Keys_SR.SettingsXEyeCategory, SR.Keys_SR.SettingXEyeExcludeInitiator)
        {
        }

        public override bool DefaultValue => false;

        public override bool ValueFromString(string str) => bool.Parse(str);
    }

    public interface IXEyeTicketNotificationHelper
    {
        void Send(User user, XEyeTicket ticket, XEyeEventType eventType);
        void Send(IReadOnlyCollection<User> users, XEyeTicket ticket, XEyeEventType eventType);
    }

    /// <summary>Finds the managers, subordinates and delegatees of a user (implemented by the general setup module).</summary>
    public interface IUserGetterHelper
    {
        IList<User> GetUserManagers(User entity);
        IList<User> GetUserSubordinates(User entity);
        IList<User> GetUserDelegatees(User entity);
    }

    /// <summary>While a returned scope is open, no approval tickets are created.</summary>
    public static class XEyeDisablerHelper
    {
        [ThreadStatic] private static int _disabled;

        public static bool IsXeyeTicketsCreationDisabled => _disabled > 0;

        public static IDisposable TemporaryDisableTicketsCreation()
        {
            _disabled++;
            return new Scope();
        }

        private sealed class Scope : IDisposable
        {
            private bool _done;
            public void Dispose() { if (!_done) { _done = true; _disabled--; } }
        }
    }
}

namespace MiroLin.Tech.BL.XEye
{
    public interface IXEyeTicketRepository : IRepositoryExtended<XEyeTicket, long>
    {
        XEyeTicket GetActiveTicket(Type entityType, string id);
        void CreateAndSave(XEyeProcessDefinition definition, IEntityWithXEye entity, FunctionalRight right, object shadowCopyId = null);
        XEyeTicket Accept(long id, User user, string comment, long actionId = 0);
        XEyeTicket Accept(XEyeTicket ticket, User user, string comment, long actionId = 0);
        XEyeTicket Decline(long id, User user, string comment, long actionId = 0);
        XEyeTicket Decline(XEyeTicket ticket, User user, string comment, long actionId = 0);
        bool IsAccessToEntityAllowed(XEyeTicket ticket);
        bool CheckIfXEyeNeeded(IEntityWithXEye entity, FunctionalRight right);
        bool ReCheckIfXEyeNeeded(IEntityWithXEye entity);
        bool IsXEyeActivationNeedDetected();
        bool IsXEyeActivationNeedDetected(IEntityWithXEye entity);
        void ActivateAllDetected();
        void ActivateDetected(IEntityWithXEye entity, string shadowCopyId = null, bool isPrevStateDeclineCreation = false);
        bool IsEntityTypeUnderActiveXEye(Type entityType, User user);
    }
}
