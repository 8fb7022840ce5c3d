/*
 * Base controller for report entities with attachments: it keeps all inherited grid, card and
 * attachment behaviour and only trims the user action list. Reports are left without the copy,
 * create, delete and delete-all commands.
 */
using System;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Controllers.AttachmentController;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.Reporting
{
    public class BaseBsdReportController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFileStorage, TFRContainer>
        : EntityWithAttachmentsController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFileStorage, TFRContainer>//Основной контроллер для всех отчетов
        where TEntity : class, IEntity<TId>, IEntityWithAttachments<TFileStorage>, new()
        where TVMEntity : Entity<TId>, IEntityWithAttachments<TFileStorage>, new()
        where TId : IEquatable<TId>
        where TGridModel : BaseReadOnlyModel<TVMEntity, TId>
        where TCardModel : MiroLin.Web.Models.CardModel.DefaultCardModel, new()
        where TFileStorage : IEntityWithAttachment<AttachedFileStore>, new()
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
    {

        /// <summary>
        /// The lazily created helper is passed straight to the attachment controller base; this
        /// class keeps no state of its own.
        /// </summary>
        public BaseBsdReportController(System.Lazy<IEntityWithAttachmentsControllerHelper<TEntity, TVMEntity, TId, TFileStorage>> controllerHelper)
            : base(controllerHelper)
        {
        }

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }
            // The base list must be filled first, because each RemoveAction below can only drop an
            // action that is already there.
            base.FillActions(model);

            // Drop one line and the matching command stays on report pages if the base list added
            // it.
            model.RemoveAction(() => Clone(default(TId))); //Копировать


            model.RemoveAction(() => Create()); //Создать


            model.RemoveAction(() => Delete(null)); //Удалить


            model.RemoveAction(() => DeleteAll(null, null, null, null)); //Удалить сразу все
        }
    }
}
