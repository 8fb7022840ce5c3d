/*
 * Binds the shared payment KPI handler to payment transfers, their participants, properties and
 * rights, and picks a payment-specific header text for each of the four transfer states.
 */
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
	public class PaymentTransferKpiVirtualWidgetHandler : PaymentKpiVirtualWidgetHandlerBase<PaymentTransfer, PaymentTransferParticipants, PaymentTransferProperties, PaymentTransferRights>
	{
		public PaymentTransferKpiVirtualWidgetHandler() : base() { }
		public PaymentTransferKpiVirtualWidgetHandler(string widgetName, string baseWidgetHandlerName, string handlerSuffix) : base(widgetName, baseWidgetHandlerName, handlerSuffix) { }

		protected override string GetHeaderByKpi()
		{
			switch (KPIBy)
			{
				case PaymentTransferState.ToComplete:
					return SR.ToCompletePayment;
				case PaymentTransferState.Ready:
					return SR.ReadyPayment;
				case PaymentTransferState.Error:
					return SR.ErrorPayment;
				case PaymentTransferState.Sent:
					return SR.SentPayment;
				// Any other state yields a null header, which then reaches both the tile header
				// and DisplayName.
				default:
					return null;
			}
		}
	}
}
