namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Implicit values from 0; appending members keeps existing values, inserting shifts them.
    /// </summary>
    public enum ReconciliationContext
    {
        /// <summary>
        /// Сверка
        /// </summary>
        Reconciliation,
        /// <summary>
        /// Предварительная сверка
        /// </summary>
        PreReconciliation,
        /// <summary>
        /// Отмена сверки
        /// </summary>
        Cancelation,
        /// <summary>
        /// Отмена предварительной сверки
        /// </summary>
        PreCancelation,
        /// <summary>
        /// Расформирование
        /// </summary>
        UnRec,
        /// <summary>
        /// Операция добавления/удаления выписки в/из предложения
        /// </summary>
        AddOrRemoveStmntFromProposal,
        TPLocking,
        DesyncReconciledEntities,
        CancelRecMovement
    }
}
