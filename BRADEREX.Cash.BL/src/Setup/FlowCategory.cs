/*
 * Defines the flow category entity, a coded list entry that has a description and can be marked
 * predefined, together with its full-text container and CRUD rights. The companion validator
 * requires a unique, non-empty code and a non-empty description. The rights definition links these
 * rights to the generic extended repository for categories keyed by int.
 */
using System.ComponentModel.DataAnnotations;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;

namespace BRADEREX.Cash.BL.Setup
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.Linq.Expressions;
	using JetBrains.Annotations;
	using MiroLin.BL;

	[DisplayResource(typeof (BRADEREX.GeneralSetup.BL.SR), typeof (SR))]
	[DisplayEntityName("FlowCategory",typeof(SR))]
	[ClassId("3EBC452C-DA6E-4CBD-8413-60E4201CA565")]
	[LookupEntity(false)]
	[EntityCategory(typeof (SetupModuleSpecificCategoryCash), EntityUsage.AllPossible, false, 40)]
	public class FlowCategory : EntityVersioned<int>, IListEntity, IHasPredefinedDescription
    {
        /// <summary>
        /// Категория операции.
        /// </summary>
        public virtual String Code { get; set; }

        /// <summary>
        /// The description is required and must not be empty, but unlike the code it does not have
        /// to be unique.
        /// </summary>
        public virtual String Description { get; set; }

        /// <summary>
        /// This flag comes from IHasPredefinedDescription, and the editability rules defined for
        /// predefined descriptions act on it.
        /// </summary>
        public virtual bool IsPredefined { get; set; }

        #region Constructors

        /// <summary>
        /// NHibernate needs a parameterless constructor to build proxies and loaded entities.
        /// </summary>
        public FlowCategory()
        {
        }

        #endregion
    }

    /// <summary>
    /// The container has no fields of its own, so no extra category fields are registered for
    /// full-text search.
    /// </summary>
    public class FlowCategoryFTFields : FullTextFieldsContainer<FlowCategory>
    {
        /// <summary>
        /// The constructor is empty, so nothing is added beyond what the base container provides.
        /// </summary>
        public FlowCategoryFTFields()
        {
        }
    }

    [ClassId("783CFBA4-FF16-45AC-B181-1D13DE6CAE6D")]
    public class FlowCategoryRights : CrudRights<FlowCategory>
    {
        /// <summary>
        /// The node name is the FlowCategory text from the cash module's resources.
        /// </summary>
        public override String NodeName
        {
            get { return BRADEREX.Cash.BL.SR.FlowCategory; }
        }
    }

    /// <summary>
    /// There is no dedicated repository. The rights apply to IRepositoryExtended&lt;FlowCategory,
    /// int&gt;, keyed by int.
    /// </summary>
    public class
        FlowCategoryRightDef :
        RepositoryFunctionalRightDef<FlowCategory, int, IRepositoryExtended<FlowCategory, int>, FlowCategoryRights>
    {
    }
}
