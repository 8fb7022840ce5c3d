/*
 * Declares CRUD rights for interest rates, listed under the localized interest-rate name.
 */
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
	[ClassId("89402FFF-2E3D-4DC2-B6B0-4515F4AF3E68")]
	public class InterestRateRights: CrudRights<InterestRate>
	{
		public override string NodeName => SR.InterestRate;
	}
}
