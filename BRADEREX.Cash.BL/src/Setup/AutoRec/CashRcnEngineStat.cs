/*
 * Declares the reconciliation statistics entity for cash, which adds an Account link to the
 * generic statistics base, together with its supporting pieces. A rights class places it under the
 * analysis rights category and reports update, create and delete as always-allowed rights. A right
 * definition ties these rights to the cash statistics repository. A mapping class passes "CPRSTAT"
 * to the generic statistics map. A tree comparer sorts the main group by Account before the base
 * sort keys.
 */
using MiroLin.Tech.BL.Security;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.RecEngine;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.Security.Rights;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	[DisplayResource(typeof(SR))]
  [DisplayEntityName("RcnEngineStat", typeof(SR))]
  [ClassId ("3F76EB1F-77A4-40F2-96D2-88AEC155DD12")]  
  [EntityCategory(typeof(PortletCategoryCash), EntityUsage.AllPossible)]
  public class CashRcnEngineStat: RcnEngineStatisticsBase<CashRcnProcess, CashRcnRule>
  {
    public virtual Account2Cash Account { get; set; }
  }

  [ClassId("BF7A5BE1-F764-4398-B295-55B1D8987350")]
  public class CashRcnEngineStatRights : ReadEntityRights<CashRcnEngineStat>
  {
    public override string NodeName
    {
      get
      {
        return SR.RcnEngineStat;
      }
    }

    public override Type ParentNode
    {
      get
      {
        return typeof(MiroLin.Tech.BL.RightsCategoryAnalysis);
      }
    }

    /// <summary>
    /// One static array is shared by every instance, so the property below returns the same
    /// collection each time.
    /// </summary>
    private static readonly IReadOnlyCollection<ISimpleRight> _alwaysAllowedRights =
      new ISimpleRight[]
      {
        SimpleRight<UpdateRight>.Inst,
        SimpleRight<CreateRight>.Inst,
        SimpleRight<DeleteRight>.Inst,
      };

    public override IReadOnlyCollection<ISimpleRight> AlwaysAllowedRights
    {
      get { return _alwaysAllowedRights; }
    }
  }

  public class CashRcnEngineStatRightDef :
    ReadOnlyRepositoryFunctionalRightDef<CashRcnEngineStat, long, RcnEngineStatisticsBaseRepositoryCash, CashRcnEngineStatRights>
  {
  }
  public class CashRcnEngineStatisticsBaseNhibMap : RcnStatisticsBaseNhibMap<CashRcnEngineStat, CashRcnProcess, CashRcnRule>
  {
    public CashRcnEngineStatisticsBaseNhibMap() : base("CPRSTAT")
    {
    }
  }

  public class CashRcnEngineStatTreeComparer : RcnEngineStatisticsBaseTreeComparer<CashRcnEngineStat, CashRcnProcess, CashRcnRule>
  {
    protected override void ConfigureMainGrp(EntityTreeSortGroup<CashRcnEngineStat> mainGrp)
    {
      if (mainGrp == null)
        throw new ArgumentNullException("mainGrp");
      // Account is added before calling the base, so it becomes the first sort key and the base
      // properties follow it.
      mainGrp.AddProperty(e => e.Account);
      base.ConfigureMainGrp(mainGrp);
    }
  }
}
