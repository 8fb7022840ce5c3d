/*
 * CRUD rights for TransactionLimits; the rights node is labelled with the localized
 * SR.TransactionLimits string.
 */
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.Payment
{
	[ClassId("92620BF1-FF19-41DC-8B72-C39806638478")]
	public class TransactionLimitsRights : CrudRights<TransactionLimits>
	{
		public override string NodeName
		{
			get { return SR.TransactionLimits; }
		}
	}
}
