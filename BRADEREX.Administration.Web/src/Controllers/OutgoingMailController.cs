/*
 * Serves the admin grid and card for outgoing mail records and adds a TestEmail grid action that
 * resends a stored mail. TestEmail logs the call with a link to the referring page and loads the
 * mail by id, eagerly including cascading details and first-level relations. It then sends the
 * mail through Mailer with its recipients, subject, HTML-decoded body, CC and BCC. The outcome is
 * shown in a partial dialog. FillActions registers that action as a single-row toolbar button
 * routed to this controller.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using BRADEREX.Administration.Web.Models.ExportImport;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.Modularity;
using MiroLin.Tech.BL.EMail;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Web.Extenders;
using MiroLin.Web.Logging;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.Modularity;
using ALRIMEX.Web.Main.Controllers.EditController;

namespace BRADEREX.Administration.Web.Controllers;

public class OutgoingMailController
    : BaseEditController<OutgoingMail, OutgoingMail, long, OutgoingMailIndexModel
        , ConfiguredCardModel<OutgoingMailViewModelConfigurator>, OutgoingMailRights> {
    public OutgoingMailController(
        Lazy<IBaseEditControllerHelper<OutgoingMail, OutgoingMail, long>> controllerHelper)
        : base(controllerHelper) { }

    /// <summary>
    /// Besides being a grid action, each call is recorded in the user activity log as an Update.
    /// Its display name comes from the SR.TestEmail resource.
    /// </summary>
    [GridAction]
    [DisplayEntityName(nameof(TestEmail), typeof(SR))]
    [ActionTypeActivityLog(MiroLin.Tech.BL.Logging.UserActivity.ActionType.Update)]
    public ActionResult TestEmail(long id) {
        Logger.LogMessage($"{SR.TestEmail} on {GetAHrefForReferer(null)}");

        var mail = IocContainer.Get<IRepository<OutgoingMail, long>>().Get(id,
            EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations);
        // The body is HTML-decoded before sending. The out value eMailSenderResult is used only to
        // build the failure text below.
        var sent = Mailer.SendEMail(null, mail.ToEmail, mail.EmailSubject, mail.EmailText.HtmlDecode(), out var eMailSenderResult, ccEmail: mail.CCEmail, bccEmail: mail.BCCEmail);
        // For example, if SendEMail returns false, the dialog shows "Test Email not sent: "
        // followed by the sender result and a pointer to the log file.
        var message = sent
            ? "Test Email sent successfully"
            : $"Test Email not sent: {eMailSenderResult} Please see details in log file";

        return PartialDialogView(dialogMessage: message);
    }

    protected override void FillActions(UserActionsModel model) {
        base.FillActions(model);

        // The null-conditional skips adding the button when model is null, whereas the sibling
        // controllers throw in that case.
        model?.AddToolBarAction(
            () => TestEmail(0), selectionType: ActionSelectionType.Single,
            controllerNamespace: ControllerNamespace,
            controllerName: ControllerName);
    }
}
