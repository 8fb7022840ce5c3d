using MiroLin.Tools;
using MiroLin.Tech.BL.Security;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Setup
{
	/// <summary>
	/// Описание права доступа GeneralFeeIdentificationRule (T4)
	/// </summary>
	public class GeneralFeeIdentificationRuleRightDef : RepositoryFunctionalRightDef<GeneralFeeIdentificationRule, int, GeneralFeeIdentificationRuleRepository, GeneralFeeIdentificationRuleRights>
	{
	}
}
