/*
 * Declares a functional rights category with a fixed ClassId. Its tree node name is the
 * RightsCategory_SetupMarket resource from MiroLin.Tech.BL.SR, not from this module's SR.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using BRADEREX.GeneralSetup.BL.EconomicType;


namespace BRADEREX.GeneralSetup.BL.Modularity
{
  /// <summary>
  /// Category = Setup Market Entities SEtup
  /// </summary>
[ClassId("9DB13159-05E3-4897-A120-547A5402152E")]
public class RightsCategorySetupMarketEntities: BaseFunctionalCategory
{
  /// <summary>
  /// The parameterless constructor only forwards to the base constructor.
  /// </summary>
  public RightsCategorySetupMarketEntities() : base()
  {
  }
  
  public override string NodeName
  {
    get { return MiroLin.Tech.BL.SR.RightsCategory_SetupMarket; }
  }
}

}
