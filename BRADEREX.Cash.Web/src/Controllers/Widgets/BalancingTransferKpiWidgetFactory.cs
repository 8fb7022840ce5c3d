/*
 * Lets the generic payment KPI factory create balancing transfer handlers, passing widget name,
 * base handler name and suffix to the handler unchanged.
 */
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
	public class BalancingTransferKpiWidgetFactory : PaymentKpiWidgetFactoryBase<BalancingTransfer, BalancingTransferKpiVirtualWidgetHandler>
    {
		protected override BalancingTransferKpiVirtualWidgetHandler CreateKpiVirtualWidgetHandler(string widgetName, string baseWidgetHandlerName, string handlerSuffix)
		{
			return new BalancingTransferKpiVirtualWidgetHandler(widgetName, baseWidgetHandlerName, handlerSuffix);
		}
	}
}
