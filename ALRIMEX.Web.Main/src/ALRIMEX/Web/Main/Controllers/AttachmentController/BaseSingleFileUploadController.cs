/*
 * Edit controller for entities that carry a single attachment through IEntityWithAttachment. When
 * the edit card is set up, it first adds the base scripts and then adds a client script defining
 * window.fileUploadConst.getAttachmentRegExp. That function reads the view model's RegExp value
 * from the form and turns it into a case-insensitive regular expression. The card's action list
 * also loses the clone, save-and-edit and save-and-new actions.
 */
using System;
using System.Linq.Expressions;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Extensions;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.AttachmentController
{
    public class BaseSingleFileUploadController<TViewModel, TEntity, TId, TGridModel, TCardModel, TRContainer>
        : BaseEntityWithAttachmentController<TEntity, TViewModel, TId, TGridModel, TCardModel, TRContainer>
        where TEntity : EntityVersioned<TId>, IEntityWithAttachment<AttachedFileStore>, new()
        where TViewModel : EntityVersioned<TId>, IEntityWithAttachment<AttachedFileStore>, IViewModelWithAttachment, new()
        where TId : IEquatable<TId>
        where TGridModel : BaseReadOnlyModel<TViewModel, TId>
        where TCardModel : DefaultCardModel, new()
        where TRContainer : FunctionalRightsContainer, ICRUDRights
    {
        public BaseSingleFileUploadController(Lazy<IBaseEditControllerHelper<TEntity, TViewModel, TId>> controllerHelper) : base(controllerHelper)
        {
        }

        protected override void InitializeScriptsForEdit()
        {
            base.InitializeScriptsForEdit();

            JavascriptHelper.AddCustomCardScript(ViewData, "singleFileUploadHelperScript", GetSingleFileUploadScript());
        }

        private static string GetSingleFileUploadScript()
        {
            var builder = PooledStringBuilder.Get(512);

            // The || guard keeps a fileUploadConst object that another script already created, so
            // this script only adds one member to it.
            builder.Append("window.fileUploadConst = window.fileUploadConst || {};");

            // The selector matches any input whose name ends with the RegExp property path, so a
            // prefix in front of the path still matches. An empty or absent input makes the
            // function return that falsy value instead of a RegExp.
            builder.Append("window.fileUploadConst.getAttachmentRegExp = function() { var input = $('input[name$=\"")
                .Append(PropertyPathInfo.Create((TViewModel e) => e.RegExp).PropertyPathFromRoot)
                .Append("\"]').val(); return input && new RegExp(input, 'i'); }");
            return PooledStringBuilder.GetStringAndRelease(builder);
        }

        protected override void FillActions(UserActionsModel model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            base.FillActions(model);

            // The base fills the full action set first, and these three are then taken out. The
            // lambda arguments only identify which action to remove.
            model.RemoveAction(() => Clone(default, null));
            model.RemoveAction(() => SaveAndEdit(null));
            model.RemoveAction(() => SaveAndNew(null));
        }
    }
}
