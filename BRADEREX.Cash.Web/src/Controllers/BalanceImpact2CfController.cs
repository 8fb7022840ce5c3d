using BRADEREX.Cash.BL.Data;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Cash.Web.Models.Data;
using MiroLin.BL.Filtering;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Базовый класс контроллера детального обзора оборотов по статьям - 2
    /// </summary>
    public abstract class BalanceImpact2CfController<TModel> : BaseReadOnlyWithExtentionsController<CashFlowBalanceImpact2I, long, TModel, ConfiguredCardModel<MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<CashFlowBalanceImpactI, long>>, CashFlowBalanceImpactRights>
          where TModel : BalanceImpact2CfIndexModelBase
    {
        protected BalanceImpact2CfController(System.Lazy<IBaseGridControllerHelper<CashFlowBalanceImpact2I, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }

        /// <summary>
        /// Обработка фильтра в момент запуска задачи
        /// </summary>
        protected override bool StartTaskInFilterMode()
        {
            return true;
        }

        /// <summary>
        /// Limits actions to configuration, dashboard and extension groups.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            base.FillConfigurationActions(model);
            base.FillDashboardActions(model);
            base.FillExtensionActions(model);
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по статьям в разрезе плановых операций (Видов документов), учитывает прогнозные операции - Forecast - 2
    /// </summary>
    [QFSyncWithRowFiltering(false)]
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 10)]
    public class BalanceImpact2CfVController : BalanceImpact2CfController<BalanceImpact2CfIndexModelV>
    {
        public BalanceImpact2CfVController(System.Lazy<IBaseGridControllerHelper<CashFlowBalanceImpact2I, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по статьям в разрезе типов проводок, учитывает прогнозные операции - Forecast - 2
    /// </summary>
    [QFSyncWithRowFiltering(false)]
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 11)]
    public class BalanceImpact2CfTController : BalanceImpact2CfController<BalanceImpact2CfIndexModelT>
    {
        public BalanceImpact2CfTController(System.Lazy<IBaseGridControllerHelper<CashFlowBalanceImpact2I, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
