namespace RALRENEX.BL.Setup.Transaction
{
    /// <summary>
    /// Срочность транзакции
    /// </summary>
    public enum DITransactionDurability : byte
    {
        /// <summary>
        /// Краткосрочные
        /// </summary>
        ShortTerm,

        /// <summary>
        /// Долгосрочные
        /// </summary>
        Term,
    }
}
