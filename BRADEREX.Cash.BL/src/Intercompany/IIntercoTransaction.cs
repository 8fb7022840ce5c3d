using BRADEREX.Cash.BL.Data.Transaction;

namespace BRADEREX.Cash.BL.Intercompany
{
    /// <summary>A transaction between companies: its properties carry the route (IInterco).</summary>
    public interface IIntercoTransaction<T, TProperties> : IBaseTransactionProperties<TProperties>
        where T : IIntercoTransaction<T, TProperties>
        where TProperties : TransactionProperties, IInterco, new()
    {
    }
}
