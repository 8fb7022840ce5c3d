/*
 * Declares the full-text search field container for payment transfer templates, adding nothing to
 * its base class.
 */
#region using directives
using MiroLin.Tech.BL.FullText;
#endregion

namespace BRADEREX.Cash.BL.Data.Payment
{
	#region public class PaymentTransferTemplateFTFields
	public class PaymentTransferTemplateFTFields : FullTextFieldsContainer<PaymentTransferTemplate>
	{
		#region public constructors
		public PaymentTransferTemplateFTFields()
		{
		}
		#endregion
	}
	#endregion
}
