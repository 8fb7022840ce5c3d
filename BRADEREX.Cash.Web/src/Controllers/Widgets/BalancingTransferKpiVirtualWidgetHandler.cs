/*
 * Gives balancing transfers the shared payment KPI tile behaviour by binding the generic handler
 * to the balancing transfer types and rights, and supplies a treasury header text for each
 * transfer state.
 */
using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.Web.Controllers.Widgets
{
	public class BalancingTransferKpiVirtualWidgetHandler : PaymentKpiVirtualWidgetHandlerBase<BalancingTransfer, BalancingTransferParticipants, BalancingTransferProperties, BalancingTransferRights>
	{
		public BalancingTransferKpiVirtualWidgetHandler() : base() { }
		public BalancingTransferKpiVirtualWidgetHandler(string widgetName, string baseWidgetHandlerName, string handlerSuffix) : base(widgetName, baseWidgetHandlerName, handlerSuffix) { }

		protected override string GetHeaderByKpi()
		{
			switch (KPIBy)
			{
				case PaymentTransferState.ToComplete:
					return SR.ToCompleteTreasury;
				case PaymentTransferState.Ready:
					return SR.ReadyTreasury;
				case PaymentTransferState.Error:
					return SR.ErrorTreasury;
				case PaymentTransferState.Sent:
					return SR.SentTreasury;
				// Any other state gets no header, so the tile header and DisplayName receive null.
				default:
					return null;
			}
		}
	}
}
