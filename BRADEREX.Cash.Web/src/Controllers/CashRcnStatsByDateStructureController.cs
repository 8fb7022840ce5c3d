namespace BRADEREX.Cash.Web.Controllers
{
    using BRADEREX.Cash.BL;
    using BRADEREX.Cash.BL.Data;
    using BRADEREX.Cash.BL.Data.Portlets.Reconciliation;
    using BRADEREX.Cash.BL.Modularity;
    using MiroLin.BL;
    using MiroLin.BL.EntityUsage;
    using MiroLin.BL.Localization;
    using MiroLin.Web.Controllers;
    using MiroLin.Web.Models.CardModel;
    using NHibernate;
    using ALRIMEX.Web.Main.Controllers.EditController;
    using ALRIMEX.Web.Main.Models.FilterGridModel;
    using System;


    /// <summary>
    /// Настройки структуры редактирования для <see cref="CashRcnStatsByDateStructure"/>
    /// </summary>
    [DisplayEntityName(nameof(BRADEREX.Cash.BL.SR.CashRcnStatsByDateStructure), typeof(BRADEREX.Cash.BL.SR))]
    [ControllerTaskCategory(typeof(SetupAnalysisCategoryCash), EntityUsage.AllPossible, false, null, "CASH_RCN_STATS_BY_DATE", 21)]
    public class CashRcnStatsByDateStructureController : BaseEditController
        <
            CashRcnStatsByDateStructure,
            CashRcnStatsByDateStructure, long,
            BaseEntityUnboundStructureIndexModel<RcnBnkFlowResult, CashRcnStatsByDateStructure>,
            ConfiguredCardModel<EntityUnboundStructureVmConfiguratorBase<CashRcnStatsByDateStructure>>,
            CashRcnStatsByDatePortletRights
        >
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CashRcnStatsByDateStructureController">CashRcnStatsByDateStructureController</see>.
        /// </summary>
        /// <param name="filterControllerHelper">Помощник контроллера фильтра</param>
        public CashRcnStatsByDateStructureController(Lazy<IBaseEditControllerHelper<CashRcnStatsByDateStructure, CashRcnStatsByDateStructure, long>> filterControllerHelper)
            : base(filterControllerHelper)
        {
        }

        /// <inheritdoc />
        protected override object GetEntityForEdit(long id)
        {
            // Чтобы получить фоксированные настройки портлета фильтра необходимо сбросить сессию
            EntityWithExtenders<CashRcnStatsByDateStructure, long> result = (EntityWithExtenders<CashRcnStatsByDateStructure, long>)base.GetEntityForEdit(id);
            // The card draws the columns and parameters after the eviction below, so they are
            // loaded while the session still holds the structure.
            NHibernateUtil.Initialize(result.Entity.Columns);
            NHibernateUtil.Initialize(result.Entity.EntitySpecificParameters);

            // The wrapper and the wrapped entity are both evicted, so neither stays attached to
            // the session after loading.
            ISessionHelper sessionHelper = IocContainer.Get<ISessionHelper>();
            sessionHelper.Evict(result);
            ((ISesWrapper)sessionHelper).Evict(result.Entity);

            return result;
        }
    }
}
