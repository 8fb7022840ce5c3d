/*
 * Builds the action bar of a report filter card with two actions. The first is a show-report
 * action whose server target each derived class supplies through GetShowReportAction. The second
 * is a save-to-favorites dialog action. Both are added to the model in the order written, with the
 * show-report action first.
 */
using System;
using System.Linq.Expressions;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Models;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.MSDataAnnotationsPropertyDescriptors;

namespace ALRIMEX.Web.Main.Models.ReportModel
{
    /// <summary>
    /// Описание полей карточек для формирования отчета по заявке
    /// </summary>
    public abstract class BaseReportsFilterVmConfigurator<TController, TModel> : VMConfigurator<TModel, long>
        where TController : IxnedorBaseController
    {
        protected override void InitializeActions(UserCardActionsModel model, int customAvailability = 0)
        {
            if (model == null)
            {
                throw new ArgumentNullException(nameof(model));
            }

            #region [ Сформировать отчет по заявке ]

            // The expression from GetShowReportAction names the controller action. A click is
            // handled by the named client-side reporting function, the request is sent as POST,
            // and the element gets the html id actionShowReport.
            _ = ((((model.AddCardAction(GetShowReportAction())
                .SetDisplayText(() => SR.GetReport))
                .SetActionHtmlId("actionShowReport"))
                .SetClientFunction("braderex.moduleData[\"braderex.Reporting\"].instance.ShowReport"))
                .SetUsePostMethod(true));

            #endregion [ Сформировать отчет над заявкой ]

            #region [ сохранить фильтр отчета над заявкой в избранное]

            // Availability is 6 combined bitwise with customAvailability, so callers can only add
            // flags: a customAvailability of 1 gives 7. The dialog has a Save button wired to a
            // client handler and a Cancel button with no handler.
            _ = ((((((((model.AddCardAction<IBaseReadOnlyController<long>>(c => c.SaveCardLinkToFavorites(0, 0, 0, 0),
                            ActionsControllerTypeName, ActionsControllerNamespace, ActionsControllerName, true)
                            .SetAvailabilityMode(6 | customAvailability))
                            .SetDialogTitle(() => SR.SaveReportToFavorites))
                            .SetDialogButton(() => SR.Save, false, "braderex.moduleData[\"braderex.actions\"].onSaveReportLinkToFavorites",
                                ButtonOrderPriority.Minor))
                            .SetDialogButton(() => SR.Cancel, false, null,
                                ButtonOrderPriority.Minor))
                            .SetDialogChoosing())
                            .SetSubGroupName(() => MiroLin.Web.SR.CustomizeUI))
                            .SetDisplayText(() => SR.SaveToFavorites)));

            #endregion [ сохранить фильтр отчета над заявкой в избранное]
        }

        protected abstract Expression<Func<TController, System.Web.Mvc.ActionResult>> GetShowReportAction();
    }
}
