/*
 * Lets the generic payment KPI factory create payment transfer handlers, passing widget name, base
 * handler name and suffix to the handler unchanged.
 */
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
	public class PaymentTransferKpiWidgetFactory : PaymentKpiWidgetFactoryBase<PaymentTransfer, PaymentTransferKpiVirtualWidgetHandler>
	{
		protected override PaymentTransferKpiVirtualWidgetHandler CreateKpiVirtualWidgetHandler(string widgetName, string baseWidgetHandlerName, string handlerSuffix)
		{
			return new PaymentTransferKpiVirtualWidgetHandler(widgetName, baseWidgetHandlerName, handlerSuffix);
		}
	}
}
