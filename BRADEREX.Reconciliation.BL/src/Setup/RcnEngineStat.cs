/*
 * Declares a persisted statistics entity for the reconciliation engine, plus its rights node, a
 * functional right definition and its NHibernate mapping. RcnEngineStat adds an account reference
 * and a set of long counters to RcnEngineStatisticsBase, with RcnProcess and RcnRule as its type
 * arguments. RcnEngineStatRights places the entity under the analysis rights category.
 * RcnEngineStatRightDef binds the entity, its long key, the read-only statistics repository and
 * those rights together. The mapping class reuses the shared statistics base map.
 */
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using NHibernate.Linq;
using NHibernate.Mapping.ByCode.Conformist;
using NHibernate.Validator.Constraints;
using NHibernate.Validator.Engine;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace BRADEREX.Reconciliation.BL.Setup;

/// <summary>
/// Every member is a virtual auto-property so NHibernate can proxy the entity; the counters are
/// plain long values with no logic of their own.
/// </summary>
[DisplayResource(typeof(SR))]
[DisplayEntityName("RcnEngineStat", typeof(SR))]
[ClassId("CE0638A8-91B6-46BD-912D-63BEEB223586")]
[EntityCategory(typeof(PortletCategoryRec), MiroLin.BL.EntityUsage.EntityUsage.AllPossible, false, 10)]
public class RcnEngineStat : RcnEngineStatisticsBase<RcnProcess, RcnRule>
{
  public virtual Account2Rec Account { get; set; }
  public virtual long Cncl1Results { get; set; }

  public virtual long CnclEnt1 { get; set; }

  public virtual long PreCncl1Results { get; set; }

  public virtual long PreCnclEnt1 { get; set; }

  public virtual long Cncl2Results { get; set; }

  public virtual long CnclEnt2 { get; set; }

  public virtual long PreCncl2Results { get; set; }

  public virtual long PreCnclEnt2 { get; set; }

  public virtual long RecEnt2Bal { get; set; }

  public virtual long PreEnt2NewBal { get; set; }
}

[ClassId("6EB81CA6-036C-4DA5-AFDA-CFF49CC5C44B")]
public class RcnEngineStatRights : ReadEntityRights<RcnEngineStat>
{
  /// <summary>
  /// Built once as a static array and returned by AlwaysAllowedRights for every instance, so the
  /// create, update and delete rights listed here are the same for all callers.
  /// </summary>
  private static readonly IReadOnlyCollection<ISimpleRight> _alwaysAllowedRights = new ISimpleRight[]
                                                                                                      {
                                                                                                        SimpleRight<CreateRight>.Inst,
                                                                                                        SimpleRight<UpdateRight>.Inst,
                                                                                                        SimpleRight<DeleteRight>.Inst
                                                                                                      };

  public override string NodeName
  {
    get { return SR.RcnEngineStat; }
  }

  public override Type ParentNode
  {
    get { return typeof(MiroLin.Tech.BL.RightsCategoryAnalysis); }
  }

  public override IReadOnlyCollection<ISimpleRight> AlwaysAllowedRights
  {
    get { return _alwaysAllowedRights; }
  }
}

public class RcnEngineStatRightDef : ReadOnlyRepositoryFunctionalRightDef<RcnEngineStat, long, BRADEREX.Reconciliation.BL.RecEngine.RcnEngineStatisticsBaseRepositoryRec, RcnEngineStatRights>
{
}
/// <summary>
/// Adds no mappings of its own; it only hands the string RPRSTAT to the generic statistics base
/// constructor.
/// </summary>
public class RcnEngineStatisticsBaseNhibMap : RcnStatisticsBaseNhibMap<RcnEngineStat, RcnProcess, RcnRule>
{
  public RcnEngineStatisticsBaseNhibMap()
    : base("RPRSTAT")
  {
  }
}
