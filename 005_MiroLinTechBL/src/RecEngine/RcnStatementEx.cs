using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
    public static class RcnStatementEx
    {
        /// <summary>Whether the statement is being changed by a reconciliation (a ReconciliationContext is active).</summary>
        public static bool IsReconciliationContextActive(this IRcnStatement statement) =>
            IocContainer.Get<IOprnContext>().IsContextActiveByType(typeof(ReconciliationContext));
    }
}
