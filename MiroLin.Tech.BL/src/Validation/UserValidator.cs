using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.UserValidation;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode.Conformist;

namespace MiroLin.Tech.BL.Validation
{
    /// <summary>When a user validator runs: on save or on delete; Warning only warns.</summary>
    public enum BehaviourType
    {
        CanSave, CanDelete, Warning
    }

    /// <summary>How the conditions of a user validator combine.</summary>
    public enum ConditionsLogicOperation
    {
        AND, OR
    }

    /// <summary>A user-defined rule checked when entities of class ClassId are saved or deleted.</summary>
    [DisplayResource(typeof(SR))]
    [ClassId("6A1D8E3F-B42C-4F97-8D05-E3C7B91A2F48")]
    [EntityCategory(typeof(UndefinedCategory), default(EntityUsage), false, 100)]
    public class UserValidator : EntityVersioned<long>, IEntityActivable
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual Guid ClassId { get; set; }
        public virtual bool Active { get; set; } = true;
        public virtual DateTime? CloseDate { get; set; }
        public virtual BehaviourType Behaviour { get; set; }
        public virtual ConditionsLogicOperation LogicOp { get; set; }
        public virtual bool ConditionResultValue { get; set; }
        public virtual string Message { get; set; }
        public virtual string TargetUserProperty { get; set; }
        public virtual ISet<EntityCondition> Conds { get; set; } = new HashSet<EntityCondition>();
        public virtual ISet<User> TargetUsers { get; set; } = new HashSet<User>();
        public virtual ISet<UserRole> TargetUserRoles { get; set; } = new HashSet<UserRole>();

        public virtual bool CanDeactivate(out IList<string> reasonMessages)
        {
            reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyDeactivated };
            return Active;
        }

        public virtual bool CanActivate(out IList<string> reasonMessages)
        {
            reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyActivated };
            return !Active;
        }
    }

    /// <summary>A user or role is the target of many validators, a condition is shared by many: the conditions, target users and roles are links.</summary>
    public class UserValidatorNhibMap : ClassMapping<UserValidator>
    {
        public UserValidatorNhibMap()
        {
            Set(x => x.Conds, c => c.Inverse(false), m => m.ManyToMany());
            Set(x => x.TargetUsers, c => c.Inverse(false), m => m.ManyToMany());
            Set(x => x.TargetUserRoles, c => c.Inverse(false), m => m.ManyToMany());
        }
    }

    public class UserValidatorDeactivationModel : BaseDeativationModel<UserValidator, long>
    {
    }
}
