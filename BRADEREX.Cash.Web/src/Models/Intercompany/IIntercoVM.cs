namespace BRADEREX.Cash.Web.Models.Intercompany
{
    /// <summary>Form model of an intercompany transaction, with its chart.</summary>
    public interface IIntercoVM
    {
        IntercoPaymentChartModel ChartModel { get; set; }
        string[] VirtualAccs { get; set; }
    }
}
