using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.Web.Models.Data;
using MiroLin.Web.Controllers;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using MiroLin.BL.Filtering;
using BRADEREX.Cash.BL.Modularity;
using MiroLin.BL.EntityUsage;

namespace BRADEREX.Cash.Web.Controllers
{
    /// <summary>
    /// Базовый класс контроллера детального обзора оборотов по банку
    /// </summary>
    public abstract class BalanceImpactBnkController<TModel> : BaseReadOnlyWithExtentionsController<CashBnkBalanceImpactI, long, TModel, ConfiguredCardModel<MiroLin.Web.ViewModelConfiguration.ViewModelConfigurator<CashBnkBalanceImpactI, long>>, CashBnkBalanceImpactRights>
          where TModel : BalanceImpactBnkIndexModelBase
    {
        protected BalanceImpactBnkController(System.Lazy<IBaseGridControllerHelper<CashBnkBalanceImpactI, long>> gridControllerHelper) : base(gridControllerHelper)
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
        /// Base action filling is replaced with configuration, dashboard and extension actions
        /// only.
        /// </summary>
        protected override void FillActions(UserActionsModel model)
        {
            base.FillConfigurationActions(model);
            base.FillDashboardActions(model);
            base.FillExtensionActions(model);
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по банку в разрезе плановых операций (Виды документов)
    /// </summary>
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 22)]
    public class BalanceImpactBnkVController: BalanceImpactBnkController<BalanceImpactBnkIndexModelV>
    {
        public BalanceImpactBnkVController(System.Lazy<IBaseGridControllerHelper<CashBnkBalanceImpactI, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }

    /// <summary>
    /// Контроллер для детального обзора оборотов по банку в разрезе типов проводок
    /// </summary>
    [ControllerTaskCategory(typeof(BalanceCategoryCash), EntityUsage.None, order: 23)]
    public class BalanceImpactBnkTController : BalanceImpactBnkController<BalanceImpactBnkIndexModelT>
    {
        public BalanceImpactBnkTController(System.Lazy<IBaseGridControllerHelper<CashBnkBalanceImpactI, long>> gridControllerHelper) : base(gridControllerHelper)
        {
        }
    }
}
