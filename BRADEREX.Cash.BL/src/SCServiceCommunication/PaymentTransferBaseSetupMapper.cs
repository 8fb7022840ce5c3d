/*
 * Maps the base transfer payload with no configuration beyond the inherited mapper.
 */
namespace BRADEREX.Cash.BL.SCServiceCommunication
{
	public class PaymentTransferBaseSetupMapper : PaymentTransferSetupMapperBase<PaymentTransferBaseJson>
	{
		public PaymentTransferBaseSetupMapper()
		{
		}
	}
}
