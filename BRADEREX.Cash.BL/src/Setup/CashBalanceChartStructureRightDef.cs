namespace BRADEREX.Cash.BL.Setup
{
    using MiroLin.Tech.BL.EntityProjectionSettings;

    /// <summary>
    /// Rights management on <see cref="CashBalanceChartStructureRepository"/>.
    /// </summary>
    public class CashBalanceChartStructureRightDef : EntityProjectionSettingsRepositoryViewDef<CashBalanceChartStructure, CashBalanceChartStructureRepository, CashBalancePortletRights>
    {
    }
}
