/*
 * Generic base for rate edit controllers that adds a batch-edit card to the standard edit
 * controller. FillActions appends an EditByBatch toolbar action in the Manage subgroup. When that
 * action runs, EditByBatch calls CardCreateActionBuilder inside a transaction, supplying
 * InitializeEditByBatch for the title and edit scripts, a fresh TBatchEditModel as the model and
 * TBatchEditViewModel as its configurator. The result is rendered by GetActionResult as the
 * _BatchEdit view.
 */
#region using

using System;
using System.Reflection;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

#endregion using

// ReSharper disable once CheckNamespace
namespace BRADEREX.GeneralSetup.Web.Controllers
{
    /// <summary>
    /// Базовый контроллер сущности тарифа
    /// </summary>
    /// <typeparam name="TEntity">Тип финальной сущности</typeparam>
    /// <typeparam name="TVMEntity">Тип View Model сущности</typeparam>
    /// <typeparam name="TId">Тип Id сущности</typeparam>
    /// <typeparam name="TGridModel">Тип модели для грида</typeparam>
    /// <typeparam name="TCardModel">Тип базовой модели карточки</typeparam>
    public abstract class BaseRateController<
            TEntity, TVMEntity, TId,
            TGridModel, TCardModel, TFRContainer,
            TBatchEditModel, TBatchEditViewModel>
        : BaseEditController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFRContainer>
        where TEntity : class, IEntity<TId>, new()
        where TVMEntity : Entity<TId>, new()
        where TId : IEquatable<TId>
        where TGridModel : BaseReadOnlyModel<TVMEntity, TId>
        where TCardModel : DefaultCardModel, new()
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
        where TBatchEditModel : new()
        where TBatchEditViewModel : BaseViewModelConfigurator<TBatchEditModel>
    {
        #region Constructors

        protected BaseRateController(Lazy<IBaseEditControllerHelper<TEntity, TVMEntity, TId>> controllerHelper)
            : base(controllerHelper)
        {
        }

        #endregion Constructors

        #region Protected virtual methods

        protected override void FillActions(UserActionsModel model)
        {
            // Null is rejected up front because the chain below calls AddToolBarAction on the
            // model.
            if (model == null)
            {
                // ReSharper disable once LocalizableElement
                throw new ArgumentNullException(nameof(model));
            }
            base.FillActions(model);
            // The batch-edit action is added to the actions the base filled in, with the default
            // ActionSelectionType and false, under this controller's namespace and name. It is
            // then put in the Manage subgroup and flagged with SetIsGoToCard(true).
            model
                .AddToolBarAction(() =>
                        EditByBatch(),
                    default(ActionSelectionType), false, ControllerNamespace, ControllerName)
                .SetSubGroupName(() => MiroLin.Web.SR.Manage)
                .SetIsGoToCard(true);
        }

        #endregion Protected virtual methods

        #region Actions

        /// <summary>
        /// Карточка пакетного редактирования
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [GridActionAttribute]
        [MiroLin.BL.Localization.DisplayEntityName(nameof(SR.BatchEdit), typeof(SR))]
        public virtual ActionResult EditByBatch()
        {
            ActionResult res = null;
            // CurrentMethod wins when set, so a derived override can supply its own method;
            // otherwise reflection gives this EditByBatch. It is captured before the lambda,
            // because calling GetCurrentMethod inside the lambda would return the lambda's
            // compiled method instead.
            MethodBase currentMethod = CurrentMethod ?? MethodInfo.GetCurrentMethod();
            // res is assigned inside the transaction delegate and returned afterwards; if the
            // delegate never runs, null is returned.
            ControllerHelper.DoInTransaction(() =>
            {
                // The false flag and the TBatchEditViewModel type are passed straight through to
                // the builder.
                res = CardCreateActionBuilder(currentMethod,
                    InitializeEditByBatch,
                    () => new TBatchEditModel(),
                    GetActionResult,
                    false, typeof(TBatchEditViewModel));
            });
            return res;
        }

        /// <summary>
        /// Получить действие
        /// </summary>
        private ActionResult GetActionResult(TCardModel cardModel, object entity)
        {
            // Only the entity object reaches the _BatchEdit view; the card model argument is
            // ignored.
            return View("_BatchEdit", entity);
        }
        #endregion Actions

        #region Private methods

        private void InitializeEditByBatch()
        {
            // SR.BatchEdit is used both as the page title here and as the display name on
            // EditByBatch.
            ViewData["Title"] = SR.BatchEdit;
            InitializeScriptsForEdit();
        }

        #endregion Private methods
    }
}
