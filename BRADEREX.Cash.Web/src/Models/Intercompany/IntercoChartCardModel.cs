using MiroLin.Web.Models.CardModel;

namespace BRADEREX.Cash.Web.Models.Intercompany
{
    /// <summary>
    /// Card of an intercompany chart; its layout comes from IntercoChartViewModelConfigurator.
    /// </summary>
    public class IntercoChartCardModel : ConfiguredCardModel<IntercoChartViewModelConfigurator>
    {
    }
}
