/*
 * Serves report execution results through the attachment-capable edit controller base. Its only
 * customization is in FillActions, which removes the inherited Clone and Create toolbar actions.
 * Users therefore cannot clone or create results from the grid, while edit and the attachment
 * handling from the base stay available.
 */
using System;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.ReportExecutionResult;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Administration.Web.Controllers;

public class ReportExecutionResultController :
    BaseEntityWithAttachmentController<ReportExecutionResult, ReportExecutionResult, long,
        ReportExecutionResultIndexModel, ConfiguredCardModel<ReportExecutionResultViewModelConfigurator>,
        ReportExecutionResultRights>
{
    public ReportExecutionResultController(Lazy<IBaseEditControllerHelper<ReportExecutionResult, ReportExecutionResult, long>> controllerHelper)
        : base(controllerHelper)
    {
    }

    protected override void FillActions(UserActionsModel model)
    {
        // A null model is rejected before the base gets to fill it.
        if (model == null) throw new ArgumentNullException(nameof(model));
        base.FillActions(model);
        // Only Clone and Create are removed here, so the inherited Edit action stays in the
        // toolbar.
        model.RemoveAction(() => Clone(0));
        model.RemoveAction(() => Create());
    }
}
