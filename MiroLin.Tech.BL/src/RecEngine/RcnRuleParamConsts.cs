namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Зарезервированные имена параметров правил сверки
    /// </summary>
    public static class RcnRuleParamConsts
    {
        /// <summary>
        /// Название переменной при расчете, отвечающий за присвоение значения условия ID аккаунта
        /// </summary>
        public const string PRM_ACC = "Acc";

        /// <summary>
        /// Название переменной при расчете, отвечающий за направление сверки
        /// </summary>
        public const string PRM_RCN_DIRECTION = "ReconDir";
        
        /// <summary>
        /// Название переменной при расчете, отвечающий за присвоение значения даты сверки
        /// </summary>
        public const string PRM_RCN_DATE = "ReconDate";

        /// <summary>
        /// Название переменной при расчете, отвечающий за присвоение значения допустимого расхождения
        /// </summary>
        public const string PRM_RCN_DISREP_LIMIT = "DiscrepancyLimit";
    }
}
