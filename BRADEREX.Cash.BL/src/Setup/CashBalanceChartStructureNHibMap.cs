namespace BRADEREX.Cash.BL.Setup
{
    using JetBrains.Annotations;

    using NHibernate.Mapping.ByCode.Conformist;

    using MiroLin.BL;
    using MiroLin.Tech.BL.EntityProjectionSettings;

    /// <summary>
    /// Classe de mapping de l'entité des structures de cash balance.
    /// </summary>
    public class CashBalanceChartStructureNHibMap : EntityUnboundStructureNhibMapBase<CashBalanceChartStructure>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CashBalanceChartStructureNHibMap"/> class.
        /// </summary>
        public CashBalanceChartStructureNHibMap()
            : base("CSH_CHRT")
        {
        }
    }
}
