using BRADEREX.GeneralSetup.BL;
using MiroLin.Tech.BL.Security;



namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Права на счет ДЕБЕТОР/КРЕДИТОР
	/// </summary>
	public class GlAccount2RecRightDef : RepositoryFunctionalRightDef<GlAccount2Rec, long, GlAccount2RecRepository, GlAccountRights>
	{
	}
}
