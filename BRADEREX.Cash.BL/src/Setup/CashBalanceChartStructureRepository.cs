namespace BRADEREX.Cash.BL.Setup
{
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.Tech.BL.Security;

    /// <summary>
    /// Class CashBalanceStructureRepository, represents a repository allowing to access to entities <see cref="CashBalanceChartStructure"/>.
    /// </summary>
    public class CashBalanceChartStructureRepository : EntityUnboundStructureRepositoryBase<CashBalanceChartStructure>
    {
    }
}
