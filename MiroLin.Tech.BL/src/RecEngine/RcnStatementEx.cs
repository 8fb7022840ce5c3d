using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
    public static class RcnStatementEx
    {
        /// <summary>Whether the statement is being changed by a reconciliation (a ReconciliationContext is active).</summary>
        public static bool IsReconciliationContextActive(this IRcnStatement statement) =>
            IocContainer.Get<IOprnContext>().IsContextActiveByType(typeof(ReconciliationContext));

        /// <summary>A statement that is reconciled, cancelled or proposed for either is read-only (see RcnStatementEditability).</summary>
        public static bool IsReadOnly(this IRcnStatement statement) => statement.RecState != BalanceEngine.ReconciledEntityState.NotReconciled;
    }
}
