namespace BRADEREX.Cash.BL.Data.Portlets.Reconciliation {
    using BRADEREX.Cash.BL.Setup;
    using NHibernate.Mapping.ByCode;
    using MiroLin.Tech.BL.EntityProjectionSettings;
    using MiroLin.BL;
    using MiroLin.BL.Localization;
    using System.Resources;

    //-----Manual non-generated code-----
    public class CashRcnResultFilterRepository : EntityProjectionSettingsRepository<CashRcnResultStatsFilter> {
    }
}
