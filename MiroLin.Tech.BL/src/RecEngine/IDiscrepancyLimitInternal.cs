/*
 * A discrepancy limit amount and a flag marking it as a percentage.
 */
namespace MiroLin.Tech.BL.RecEngine
{
    public interface IDiscrepancyLimitInternal
    {
        decimal DiscrAmount { get; set; }
        bool DiscrIsPercentage { get; set; }
    }
}
