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
    /// Базовый класс контроллера детального обзора оборотов по банку - 2
    /// </summary>
    public abstract class BalanceImpact2BnkController<TModel> : BaseReadOnlyWithExtentionsController<CashBnkBalanceImpact2I, long, TModel, ConfiguredCardModel<MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<CashBnkBalanceImpactI, long>>, CashBnkBalanceImpactRights>
       where TModel : BalanceImpact2BnkIndexModelBase
    {
        protected BalanceImpact2BnkController(System.Lazy<IBaseGridControllerHelper<CashBnkBalanceImpact2I, long>> gridControllerHelper) : base(gridControllerHelper)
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
        /// Exposes only configuration, dashboard and extension actions.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            base.FillConfigurationActions(model);
            base.FillDashboardActions(model);
            base.FillExtensionActions(model);
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по банку в разрезе плановых операций (Виды документов) - 2
    /// </summary>
    [QFSyncWithRowFiltering(false)]
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 20)]
    public class BalanceImpact2BnkVController: BalanceImpact2BnkController<BalanceImpact2BnkIndexModelV>
    {
        public BalanceImpact2BnkVController(System.Lazy<IBaseGridControllerHelper<CashBnkBalanceImpact2I, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по банку в разрезе типов проводок - 2
    /// </summary>
    [QFSyncWithRowFiltering(false)]
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 21)]
    public class BalanceImpact2BnkTController : BalanceImpact2BnkController<BalanceImpact2BnkIndexModelT>
    {
        public BalanceImpact2BnkTController(System.Lazy<IBaseGridControllerHelper<CashBnkBalanceImpact2I, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
