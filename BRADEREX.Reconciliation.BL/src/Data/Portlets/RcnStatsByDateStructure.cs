/*
 * Declares an unbound entity structure tied to RcnBnkGlResult and the set of classes that plug it
 * into the framework: a map class, a mapping class, a repository, a view definition and a
 * validator. Every class here only closes a generic base over RcnStatsByDateStructure and adds no
 * members, so all behaviour comes from those bases. The structure passes its suffix constant and
 * target type to its base constructor. The view definition joins the repository with the same
 * rights type that the structure uses as its generic argument.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using MiroLin.Tools;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityUsage;
using BRADEREX.Reconciliation.BL.Modularity;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Reconciliation.BL.Data.Portlets
{
    #region Domen
    [ClassId("7C6F4771-A3F6-42DE-8885-6C018F6282D4")]
    [DisplayEntityName("RcnStatsByDateStructure", typeof(SR))]
    [EntityCategory(typeof(SetupAnalysisCategoryRec), EntityUsage.AllPossible, false, (Byte)21)]
    public class RcnStatsByDateStructure : EntityUnboundStructure< RcnStatsByDateRights >
    {
        /// <summary>
        /// Suffix key given to the base constructor; every instance uses this same value.
        /// </summary>
        public const string SUFFIX = "RCN_STATS_BY_DATE";
        /// <summary>
        /// Entity type the structure is built for, shared by every instance and passed to the base
        /// with SUFFIX.
        /// </summary>
        public static readonly Type STRUCTURE_FOR_TYPE = typeof(RcnBnkGlResult);

        public RcnStatsByDateStructure()
            : base(SUFFIX, STRUCTURE_FOR_TYPE)
        {
        }
    }
    #endregion
    #region NhibMap
    public class RcnStatsByDateStructureNHibMap : EntityUnboundStructureNhibMap<RcnStatsByDateStructure>
    {
    }
    #endregion
    #region Mapping
    public class RcnStatsByDateStructureMap : EntityUnboundStructureBaseMap<RcnStatsByDateStructure>
    {
        public RcnStatsByDateStructureMap()
            : base()
        {
        }
    }
    #endregion
    #region Repository
    public class RcnStatsByDateStructureRepository : EntityUnboundStructureRepositoryBase<RcnStatsByDateStructure>
    {

        public RcnStatsByDateStructureRepository()
            : base()
        {
        }
    }
    #endregion
    #region DEF
    /// <summary>
    /// Uses RcnStatsByDateRights, the same rights type as the structure's base, so that the view
    /// and the structure work with one set of rights.
    /// </summary>
    public class RcnStatsByDateStructureRightDef : EntityProjectionSettingsRepositoryViewDef<RcnStatsByDateStructure, RcnStatsByDateStructureRepository , RcnStatsByDateRights>
    {
        public RcnStatsByDateStructureRightDef()
            : base() { }
    }
    #endregion

    #region Validator
    public class RcnStatsByDateStructureValidator : EntityUnboundStructureValidatorBase<RcnStatsByDateStructure>
    {
    }
    #endregion

}
