/*
 * A persistent link between a manager and a subordinate employee. It holds a relation type and two
 * flags about delegating in each direction.
 */
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.GeneralSetup.BL
{
    [EntityCategory(typeof(TypeCategoryStp))]
    [DisplayResource(typeof(SR))]
    [ClassId("FFC5D950-7D87-4153-925C-7AE8C4E4F554")]
    [DisplayEntityName("EmployeeRelation", typeof(SR))]
    public class EmployeeRelation : Entity<long>
    {
        public virtual Employee Subordinate { get; set; }
        public virtual Employee Manager { get; set; }
        public virtual EmployeeRelationType RelationType { get; set; }
        public virtual bool CanDelegateToSubordinate { get; set; }
        public virtual bool CanBeDelegatedBySubordinate { get; set; }
    }
}
