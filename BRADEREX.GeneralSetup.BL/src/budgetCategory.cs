/*
 * Declares the budget category lookup entity, keyed by int, with a Code, Description, Direction
 * and predefined flag, plus its full-text container and CRUD rights. Access rights go through the
 * generic IRepositoryExtended repository, and the rights node is named from SR.BudgetCategory.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.FullText;
using MiroLin.BL.EntityUsage;
using BRADEREX.GeneralSetup.BL.Modularity;

namespace BRADEREX.GeneralSetup.BL
{
    /// <summary>
    /// DisplayResource is given SR twice. The entity name key comes from nameof, so renaming the
    /// class changes the key.
    /// </summary>
    [DisplayResource(typeof(SR), typeof(SR))]
    [DisplayEntityName(nameof(BudgetCategory), typeof(SR))]
    [ClassId("26F67472-A32E-480F-BD07-539D3E5B0DAA")]
    [LookupEntity]
    [EntityCategory(typeof(CompayDataCategoryStp), EntityUsage.AllPossible)]
    public class BudgetCategory : EntityVersioned<int>, IListEntity, IHasPredefinedDescription
    {
        public virtual string Code { get; set; }
        public virtual string Description { get; set; }
        public virtual BudgetCategoryDirection Direction { get; set; }
        /// <summary>
        /// Together with Description this implements IHasPredefinedDescription.
        /// </summary>
        public virtual bool IsPredefined { get; set; }
    }

    #region FullTextSearch

    public class BudgetCategoryFTFields : FullTextFieldsContainer<BudgetCategory>
    {
    }
    #endregion FullTextSearch

    #region Security

    [ClassId("63761739-5299-4E57-B545-62BA1FA7DB6D")]
    public class BudgetCategoryRights : CrudRights<BudgetCategory>
    {
        public override string NodeName
        {
            get
            {
                return SR.BudgetCategory;
            }
        }
    }

    [ClassId("F9BA3993-0549-44F8-B857-FC94F9038931")]
    public class BudgetCategoryRightDef : RepositoryFunctionalRightDef<BudgetCategory, int, IRepositoryExtended<BudgetCategory, int>, BudgetCategoryRights>
    {

    }

    #endregion Security
}
