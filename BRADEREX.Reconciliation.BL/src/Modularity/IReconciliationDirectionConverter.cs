using MiroLin.Tech.BL.Modularity;

namespace BRADEREX.Reconciliation.BL.Modularity
{
    /// <summary>Debit/credit symbols of the reconciliation module (its direction settings).</summary>
    public interface IReconciliationDirectionConverter : IDefaultDirectionConverter
    {
        string GetDirectionIncomeSymbol();
        string GetDirectionExpenseSymbol();
    }
}
