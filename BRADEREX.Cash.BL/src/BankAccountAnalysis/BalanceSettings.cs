/*
 * Immutable pair of balance options, the available-balance type and the balance-calculation type,
 * both set once in the constructor and exposed through get-only properties.
 */
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.BankAccountAnalysis
{
    public class BalanceSettings
    {
        public AvailableBalances AvailableBalancesType { get; }

        public CalculateBalances BalancesCalculationType { get; }

        public BalanceSettings(AvailableBalances avlblBalType, CalculateBalances balCalcType)
        {
            AvailableBalancesType = avlblBalType;
            BalancesCalculationType = balCalcType;
        }
    }
}
