/*
 * Extends the generic cash flow generator logic with setting and clearing a transaction number on
 * the entity.
 */
namespace BRADEREX.Cash.BL.Data.CashFlowsGeneration
{
    public interface ITransactionCashFlowsGeneratorBL<T> : ICashFlowsGeneratorBL<T>, ICashFlowsGeneratorBL where T : CashFlowsGenerator
    {
        void SetTransactionNumber(T entity);
        void ClearTransactionNumber(T entity);
    }
}
