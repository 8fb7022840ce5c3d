/*
 * Defines CRUD rights for payment transfer templates under a fixed class id, with a localized node
 * name for display.
 */
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Data.Payment
{
	#region public class PaymentTransferTemplateRights
	[ClassId("48F8B49D-967B-45A4-88D1-D3F3EA981F2B")]
	public class PaymentTransferTemplateRights : CrudRights<PaymentTransferTemplate>
	{
		#region interface implementations
		public override string NodeName { get { return SR.PaymentTransferTemplate; } }
		#endregion
	}
	#endregion
}
