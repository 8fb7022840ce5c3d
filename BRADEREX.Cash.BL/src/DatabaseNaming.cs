namespace BRADEREX.Cash.BL
{
    /// <summary>Names of the module's indexes and foreign keys that several mappings share.</summary>
    public static class DatabaseNaming
    {
        public const string I_ACC_VD = "I_ACC_VD";
        public const string I_ACC_TD = "I_ACC_TD";
        public const string I_ACC_BT_VD = "I_ACC_BT_VD";
        public const string I_ACC_BT_TD = "I_ACC_BT_TD";
        public const string R_CS_BKTRN_2_BNKSTTP = "R_CS_BKTRN_2_BNKSTTP";
    }
}
