/*
 * Defines a versioned budget-code lookup entity with an int key. It carries a code, a description,
 * a budget category and a predefined flag. The rest of the file sets up the CRUD rights class for
 * the entity and a functional right definition that binds the entity, its key, an extended
 * repository and those rights together as generic arguments.
 */
using MiroLin.BL;
using MiroLin.Tools;
using MiroLin.Tech.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL
{
    // Budget code of a budget category, written from its web index model, view model configurator and rights callers.
    [DisplayResource(typeof(SR), typeof(SR))]
    [DisplayEntityName(nameof(BudgetCode), typeof(SR))]
    [ClassId("98DCEF98-BE4D-412B-A98B-4F77DC7A6849")]
    [LookupEntity]
    [EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible)]
    public class BudgetCode : EntityVersioned<int>, IListEntity, IEntityWithCode, IHasPredefinedDescription
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual BudgetCategory Category { get; set; }
        public virtual bool IsPredefined { get; set; }
    }

    [ClassId("B268020D-573B-4550-B2C7-8D851045ED75")]
    public class BudgetCodeRights : CrudRights<BudgetCode>
    {
        /// <summary>
        /// The rights node takes its caption from the SR.BudgetCode resource string.
        /// </summary>
        public override string NodeName => SR.BudgetCode;
    }

    /// <summary>
    /// The body is empty, so every member comes from the generic base.
    /// </summary>
    [ClassId("A873512E-8DD2-4C7C-929A-AE10A8C46320")]
    public class BudgetCodeRightDef : RepositoryFunctionalRightDef<BudgetCode, int, IRepositoryExtended<BudgetCode, int>, BudgetCodeRights>
    {
    }
}
