using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.EntityProjectionSettings
{
    public partial class EntityViewParameters
    {
        /// <summary>The conditional formats of the view, applied in Order.</summary>
        public virtual ISet<EntityViewConditionConfigurationParameter> ConditionConfigurations { get; set; } = new HashSet<EntityViewConditionConfigurationParameter>();
    }

    /// <summary>
    /// A conditional format of a view: Format is applied to the Columns (or the whole row with ConditionIsRow) of the rows for
    /// which Condition holds (or does not, with ConditionIsNot). Without a condition it applies to every row.
    /// </summary>
    [ClassId("00DF23F3-84A0-4A79-B4BE-5FC009A156EE")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class EntityViewConditionConfigurationParameter : Entity<long>
    {
        /// <summary>Stands for "no condition": its Id is int.MaxValue, the value the configuration screen posts for it.</summary>
        private static readonly EntityCondition _noCondition = new EntityCondition { Id = int.MaxValue };

        public virtual EntityViewParameters Owner { get; set; }
        public virtual EntityCondition Condition { get; set; }
        public virtual bool ConditionIsNot { get; set; }
        public virtual bool ConditionIsRow { get; set; }
        public virtual string Format { get; set; }
        public virtual int Order { get; set; }
        public virtual ISet<EntityViewConditionColumnParameter> Columns { get; set; } = new HashSet<EntityViewConditionColumnParameter>();

        [SkipPropertyInMapping]
        public virtual EntityCondition ConditionOrDefault => Condition ?? _noCondition;
    }

    /// <summary>A column a conditional format applies to.</summary>
    [ClassId("9D57BDB9-CDC6-440B-B79D-82E042E329A6")]
    [EntityCategory(typeof(UndefinedCategory), EntityUsage.None, false, 100)]
    public class EntityViewConditionColumnParameter : EntityProjectionSettingParameter
    {
        public virtual EntityViewConditionConfigurationParameter Owner { get; set; }

        [SkipPropertyInMapping]
        public virtual PropertyPathInfo PropertyPathInfo => GetPropertyPathInfo();
    }
}
