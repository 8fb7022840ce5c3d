/*
 * Serves the admin grid and card for outgoing file records and turns them into a download-oriented
 * view. FillActions keeps the inherited action list but drops clone, create and edit, then adds a
 * toolbar action that downloads the attached file through AttachmentsController.
 * InitializeScriptsForIndex gives the grid page the field name of the file store id as the global
 * window.fileStoreIdFieldName. That name is built lazily from the FileStore.Id property path and
 * cached for the controller's lifetime.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.ExportImport;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Administration.Web.Controllers;

[PrincipalEntityController]
public class OutgoingFileController
    : BaseEditController<OutgoingFile, OutgoingFile, long, OutgoingFileIndexModel
        , ConfiguredCardModel<OutgoingFileViewModelConfigurator>, OutgoingFileRights> {
    public OutgoingFileController(
        Lazy<IBaseEditControllerHelper<OutgoingFile, OutgoingFile, long>> controllerHelper
        , Lazy<IViewEntityWithAttachmentsHelper<OutgoingFile>> viewEntWithAttHelper)
        : base(controllerHelper) { _viewEntWithAttHelper = viewEntWithAttHelper; }

    private readonly Lazy<IViewEntityWithAttachmentsHelper<OutgoingFile>> _viewEntWithAttHelper;
    protected IViewEntityWithAttachmentsHelper<OutgoingFile> ViewEntWithAttHelper => _viewEntWithAttHelper.Value;

    private string _fileStoreIdFieldName;

    public string FileStoreIdFieldName {
        get {
            // Computed on first access only and then reused. Because it comes from the f =>
            // f.FileStore.Id expression rather than a literal, renaming the property changes the
            // emitted field name with it.
            return _fileStoreIdFieldName ??= PropertyPathInfo.New<OutgoingFile>(f => f.FileStore.Id)
                .PropertyPath_AsFieldName;
        }
    }

    protected override void FillActions(UserActionsModel model) {
        if (model == null)
            throw new ArgumentNullException(nameof(model));

        base.FillActions(model);

        // These removals come after base.FillActions, so they act on the list the base has just
        // filled. Without them users could clone, create or edit outgoing files from the toolbar.
        model.RemoveAction(() => Clone(0, null));
        model.RemoveAction(() => Create());
        model.RemoveAction(() => Edit(0));

        // Single selection means the action is enabled for exactly one grid row. A browser-side
        // handler is attached by name, so the button's behaviour depends on that script being
        // loaded.
        model.AddToolBarAction<AttachmentsController>(
                c => c.DownloadFile(0), selectionType: ActionSelectionType.Single, false, null,
                null, ButtonType.Secondary, ALRIMEX.Web.Main.SR.DownloadContent)
            .SetClientFunction("braderex.moduleData[\"braderex.actions\"].onDownloadContentFromFile")
            .SetUrlWithoutParams(true);
    }

    protected override void InitializeScriptsForIndex() {
        base.InitializeScriptsForIndex();

        // The verbatim interpolated string turns each "" into one quote, so the page receives
        // window.fileStoreIdFieldName="<field name>" as a JavaScript string assignment.
        ViewData.AddCustomGridScript("outgoingFileDownloadContent",
            $@"window.fileStoreIdFieldName=""{FileStoreIdFieldName}""");
    }
}
