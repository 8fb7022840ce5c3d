using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.Data;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Базовый класс контроллера детального обзора оборотов по статьям
    /// </summary>
    public abstract class BalanceImpactCfController<TModel> : BaseReadOnlyWithExtentionsController<CashFlowBalanceImpactI, long, TModel, ConfiguredCardModel<MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<CashFlowBalanceImpactI, long>>, CashFlowBalanceImpactRights>
          where TModel : BalanceImpactCfIndexModelBase
    {
        protected BalanceImpactCfController(System.Lazy<IBaseGridControllerHelper<CashFlowBalanceImpactI, long>> gridControllerHelper) : base(gridControllerHelper)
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
        /// Only configuration, dashboard and extension actions are offered.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            base.FillConfigurationActions(model);
            base.FillDashboardActions(model);
            base.FillExtensionActions(model);
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по статьям в разрезе плановых операций (Видов документов), учитывает прогнозные операции - Forecast
    /// </summary>
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 12)]
    public class BalanceImpactCfVFController: BalanceImpactCfController<BalanceImpactCfIndexModelVF>
    {
        public BalanceImpactCfVFController(System.Lazy<IBaseGridControllerHelper<CashFlowBalanceImpactI, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по статьям в разрезе плановых операций (Видов документов), не учитывает прогнозные операции - BeyondForecast
    /// </summary>
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 13)]
    public class BalanceImpactCfVBController : BalanceImpactCfController<BalanceImpactCfIndexModelVB>
    {
        public BalanceImpactCfVBController(System.Lazy<IBaseGridControllerHelper<CashFlowBalanceImpactI, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по статьям в разрезе типов проводок, не учитывает прогнозные операции - BeyondForecast
    /// </summary>
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 15)]
    public class BalanceImpactCfTBController : BalanceImpactCfController<BalanceImpactCfIndexModelTB>
    {
        public BalanceImpactCfTBController(System.Lazy<IBaseGridControllerHelper<CashFlowBalanceImpactI, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по статьям в разрезе типов проводок, учитывает прогнозные операции - Forecast
    /// </summary>
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 14)]
    public class BalanceImpactCfTFController : BalanceImpactCfController<BalanceImpactCfIndexModelTF>
    {
        public BalanceImpactCfTFController(System.Lazy<IBaseGridControllerHelper<CashFlowBalanceImpactI, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
