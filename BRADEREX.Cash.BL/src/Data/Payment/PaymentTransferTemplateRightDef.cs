/*
 * Registers functional rights for payment transfer templates, tying the int-keyed template
 * repository to the CRUD rights class defined alongside it.
 */
#region using directives
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
#endregion

namespace BRADEREX.Cash.BL.Data.Payment
{
	#region public class PaymentTransferTemplateRightDef
	public class PaymentTransferTemplateRightDef : RepositoryFunctionalRightDef<PaymentTransferTemplate, int, IRepositoryExtended<PaymentTransferTemplate, int>, PaymentTransferTemplateRights>
	{
		#region public constructors
		public PaymentTransferTemplateRightDef()
		{
		}
		#endregion
	}
	#endregion
}
