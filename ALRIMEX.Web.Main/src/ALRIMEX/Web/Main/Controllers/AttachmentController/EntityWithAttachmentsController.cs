/*
 * MVC controller for entities that own a Files collection of attachments, built on the generic
 * edit controller. One lazily created helper is given to the base as its edit helper and is also
 * kept here for attachment work: type lists, uploads, deletions and copying attachments on clone.
 * The details, create and edit loaders fetch the entity and then push attachment data and scripts
 * into ViewData. Create copies each posted file's bytes into its file store before saving. Edit
 * runs inside a transaction and, during Clone, copies the source entity's attachments afterwards.
 * Separate JSON endpoints upload or delete individual files.
 */
using System;
using MiroLin.Tools.ExtensionClasses;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.Extensions;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.Controllers.AttachmentController;
using MiroLin.Web.Controllers.BaseController;
using MiroLin.Web.Extenders;
using MiroLin.Web.Models.AttachmentModel;
using MiroLin.Web.Models.CardModel;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.EditController;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Controllers.AttachmentController
{
    public class EntityWithAttachmentsController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFileStorage, TFRContainer>
        : BaseEntityWithAttachmentController<TEntity, TVMEntity, TId, TGridModel, TCardModel, TFRContainer>, IEntityWithAttachmentsController
        where TEntity : class, IEntity<TId>, IEntityWithAttachments<TFileStorage>, new()
        where TVMEntity : Entity<TId>, IEntityWithAttachments<TFileStorage>, new()
        where TId : IEquatable<TId>
        where TGridModel : BaseReadOnlyModel<TVMEntity, TId>
        where TCardModel : DefaultCardModel, new()
        where TFileStorage : IEntityWithAttachment<AttachedFileStore>, new()
        where TFRContainer : FunctionalRightsContainer, ICRUDRights
    {
        /// <summary>
        /// Shared with the base class, which wraps it in a second Lazy. Whichever side reads first
        /// creates the helper, and both then use that same instance.
        /// </summary>
        private Lazy<IEntityWithAttachmentsControllerHelper<TEntity, TVMEntity, TId, TFileStorage>> _withAttachmentControllerHelper;

        protected IEntityWithAttachmentsControllerHelper<TEntity, TVMEntity, TId, TFileStorage> WithAttachmentControllerHelper
        {
            get { return _withAttachmentControllerHelper.Value; }
        }

        public EntityWithAttachmentsController(
            Lazy<IEntityWithAttachmentsControllerHelper<TEntity, TVMEntity, TId, TFileStorage>> controllerHelper)
            : base(new Lazy<IBaseEditControllerHelper<TEntity, TVMEntity, TId>>(() => controllerHelper.Value))
        {
            _withAttachmentControllerHelper = controllerHelper;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                LazyHelper.DisposeIfInited(ref _withAttachmentControllerHelper);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Created on first access with the parameterless constructor and reused for the rest of
        /// this controller's life.
        /// </summary>
        private TCardModel _cardModel;

        protected TCardModel CardModel
        {
            get { return _cardModel ?? (_cardModel = new TCardModel()); }
        }

        /// <summary>
        /// Only card models that implement IConfiguredCardModel supply a title; any other model
        /// yields an empty string.
        /// </summary>
        private string GetTitle()
        {
            if (CardModel is IConfiguredCardModel configuredCardModel)
                return configuredCardModel.GetEntityTitle();
            return string.Empty;
        }

        protected virtual void SetFileLinkId()
        {
            // Stores true only when the card model implements IWithAttachemntsCardModel and
            // reports that it uses file link ids. Otherwise it stores null rather than false.
            ViewData["SetFileLinkId"] = (CardModel as IWithAttachemntsCardModel)?.IsFileLinkIdUsed() == true ? true : default(bool?);
        }

        /// <summary>
        /// Runs after the base initialization in create, details and edit. A title already placed
        /// in ViewData is kept and is only filled in when missing.
        /// </summary>
        protected virtual void Initialize()
        {
            ViewData["Title"] = ViewData["Title"] ?? GetTitle();
            SetFileLinkId();
        }

        protected override void InitializeCreate()
        {
            base.InitializeCreate();

            Initialize();
        }

        protected override void InitializeDetails()
        {
            base.InitializeDetails();

            Initialize();
        }

        protected override void InitializeEdit()
        {
            base.InitializeEdit();

            Initialize();
        }

        protected override EntityWithExtenders<TVMEntity, TId> GetEntityById(TId id)
        {
            // Loads first-level relations and cascade details eagerly, so Files arrives filled
            // with the entity.
            var entity = IocContainer.Get<IViewRepository<TVMEntity, TId>>().GetWithExtenders(id, EagerLoadingMode.FirstLevelRelations | EagerLoadingMode.CascadeDetails);

            // Both a null wrapper and an empty wrapper turn into HTTP 404.
            if (entity?.Entity == null)
                throw new HttpException(404, MiroLin.BL.SR.EntityNotFound);

            // Only an evented Files collection is walked; each attachment is asked to unproxy its
            // FileStore property. Other collection types are returned unchanged.
            if (entity.Entity.Files is IEventedCollection items)
                foreach (var item in items)
                    item.UnproxyObjectProperties(new[] { nameof(IEntityWithAttachment<AttachedFileStore>.FileStore) });

            return entity;
        }

        protected override ActionResult CreateEntityWithExtenders(EntityWithExtenders<TVMEntity, TId> entity)
        {
            // Converts the view entity to the business entity, moves every posted upload into its
            // store, creates the entity and returns no view of its own.
            ActionResult DoActionOne()
            {
                var businessEntity = ControllerHelper.GetBusinessEntityWithExtenders(entity);
                foreach (var file in businessEntity.Entity.Files)
                {
                    if (file.FileStore.File != null)
                    {
                        // The buffer is sized from ContentLength; for example, a 2048-byte upload
                        // gives a 2048-byte array that ReadFully fills from the request stream,
                        // and FileSize becomes 2048.
                        var postedFileBytes = new byte[file.FileStore.File.ContentLength];
                        file.FileStore.File.InputStream.ReadFully(postedFileBytes);
                        file.FileStore.SetContent(postedFileBytes);
                        file.FileStore.FileSize = file.FileStore.File.ContentLength;
                        // After the bytes are copied, File is cleared, so only the stored content
                        // and size stay on the entity.
                        file.FileStore.File = null;
                    }
                }

                CreateEntity(businessEntity);
                return null;
            }

            // An invalid model goes straight back to the validated view, without conversion or
            // saving.
            if (!ModelState.IsValid)
                return GetValidatedView(entity);
            else
                return DoActionWithExceptionsHandling(DoActionOne, entity);
        }

        /// <summary>
        /// T is the concrete controller type, which selects which HtmlExtender&lt;T&gt; supplies
        /// the script writer.
        /// </summary>
        protected static Action<StringBuilder, string, object> GetFileUploadJSvaliablesAction<T>()
            where T : IEntityWithAttachmentsController => HtmlExtender<T>.GetFileUploadJSvaliables;

        /// <summary>
        /// Invokes GetFileUploadJSvaliablesAction by reflection with the runtime controller type as
        /// its type argument. The delegate therefore comes from HtmlExtender of the actual
        /// subclass, not of the interface named in the lambda.
        /// </summary>
        protected Action<StringBuilder, string, object> GetCustomFileUploadJSvaliablesAction() =>
            GenericTools.CallGenericStaticMethod<Action<StringBuilder, string, object>>(GetType(),
                () => GetFileUploadJSvaliablesAction<IEntityWithAttachmentsController>(), new[] { GetType() }, new object[0]);

        protected void SetAttachmentData(object entity)
        {
            // Wrapped entities are unwrapped to their inner view entity so that the stored id
            // belongs to the entity itself.
            var modelEntity = entity != null && EntityExtenderHelperEx.IsEntityExtender(entity.GetType()) ? ((EntityWithExtenders<TVMEntity, TId>)entity).Entity : entity;
            ViewData["ModelEntityId"] = modelEntity.GetEntityId();
            // A blank or whitespace area is stored as null.
            ViewData["ControllerArea"] = string.IsNullOrWhiteSpace(ControllerArea) ? null : ControllerArea;
            ViewData["FileUploadJSvaliablesAction"] = GetCustomFileUploadJSvaliablesAction();
            MiroLin.Web.JavascriptHelper.AddCardScript(ViewData, "fileupload");
            SetAttachmentTypesScript();
        }

        protected void SetAttachmentTypesScript()
        {
            var attachmentTypes = WithAttachmentControllerHelper.GetAttachmentTypeExtentions();
            // With no attachment types configured, no fileuploadTypes script is added at all.
            if (attachmentTypes.Count == 0)
                return;

            var builderTypes = PooledStringBuilder.Get(512);
            builderTypes.Append('[');
            // Builds a JavaScript array of [key, label] pairs, with the label HTML-encoded. For
            // example, two types give [["pdf", "PDF"],["doc", "Word"]] once the last comma is
            // removed.
            foreach (var item in attachmentTypes)
                builderTypes.Append("[\"").Append(item.Key).Append("\", \"").Append(HttpUtility.HtmlEncode(item.Value)).Append("\"],");
            // The empty case returned above, so there is always a trailing comma here to cut.
            builderTypes.Length--;
            builderTypes.Append(']');

            var types = PooledStringBuilder.GetStringAndRelease(builderTypes);

            var builderScript = PooledStringBuilder.Get(512);
            builderScript.Append("window.fileupload = {").AddJsPropertyObj("attachmentTypes", types).Append("};");
            JavascriptHelper.AddCustomCardScript(ViewData, "fileuploadTypes", PooledStringBuilder.GetStringAndRelease(builderScript));
        }

        /// <summary>
        /// Each of the three card loaders lets the base load the entity and then adds the
        /// attachment ViewData and scripts.
        /// </summary>
        protected override object GetEntityForDetails(TId id)
        {
            var entity = base.GetEntityForDetails(id);
            SetAttachmentData(entity);
            return entity;
        }

        protected override object GetEntityForCreate()
        {
            var entity = base.GetEntityForCreate();
            SetAttachmentData(entity);
            return entity;
        }

        protected override object GetEntityForEdit(TId id)
        {
            var entity = base.GetEntityForEdit(id);
            SetAttachmentData(entity);
            return entity;
        }

        /// <summary>
        /// Set only for the duration of one Clone call, so that EditEntityInTransaction, if reached
        /// from base.Clone, can tell it is cloning and knows the source id.
        /// </summary>
        private bool _isClone;

        private TId _clonedId;

        [HttpPost]
        public override ActionResult Clone(TId id, EntityWithExtenders<TVMEntity, TId> entityWithExtenders)
        {
            if (entityWithExtenders == null)
                throw new ArgumentNullException(nameof(entityWithExtenders));

            _isClone = true;
            _clonedId = id;
            try
            {
                // The base receives the id carried by the posted entity, while the route id stays
                // in _clonedId as the source of the attachments to copy.
                return base.Clone(entityWithExtenders.Entity.Id, entityWithExtenders);
            }
            finally
            {
                // The finally block resets the clone state even when base.Clone throws, so later
                // calls on this controller do not see a stale clone.
                _clonedId = default;
                _isClone = false;
            }

        }

        /// <summary>
        /// An invalid model skips the helper entirely.
        /// </summary>
        protected virtual void EditEntityWithAttachment(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders, TEntity prevVerEntity)
        {
            if (ModelState.IsValid)
                WithAttachmentControllerHelper.EditEntityWithAttachment(id, entityWithExtenders, prevVerEntity);
        }

        /// <summary>
        /// A plain edit only updates the entity; attachment handling runs through
        /// EditEntityInTransaction.
        /// </summary>
        protected override void EditEntity(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders)
        {
            UpdateEntity(entityWithExtenders);
        }

        protected override void EditEntityInTransaction(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders)
        {
            if (entityWithExtenders == null)
                throw new ArgumentNullException(nameof(entityWithExtenders));

            // The attachment edit runs inside the helper's transaction and gets no previous
            // version.
            ControllerHelper.DoInTransaction(() =>
            {
                EditEntityWithAttachment(id, entityWithExtenders, null);
            });
            // Attachments are copied after the transaction, and only while cloning when the id
            // passed in equals default(TId), for example 0 for a long id.
            if (_isClone)
            {//если клонирование то надо копировать вложения
                if (EqualityComparer<TId>.Default.Equals(id, default))
                {
                    WithAttachmentControllerHelper.CloneAttachments(_clonedId, entityWithExtenders.Entity);
                }
            }
        }

        protected virtual IReadOnlyList<TFileStorage> AttachFilesToEntity(EntityWithExtenders<TVMEntity, TId> entity, TVMEntity prevVerEntity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            // The helper attaches the files and returns those it removed. Each file left without a
            // FileStore then gets a model error keyed by its position; the third file, for
            // example, gives entityWithExtenders.Entity.Files[2].File.
            var removedFilesList = WithAttachmentControllerHelper.AttachFilesToEntity(entity.Entity, prevVerEntity);
            var index = 0;
            foreach (var item in entity.Entity.Files)
            {
                if (item.FileStore == null)
                {
                    var modelError = new ModelState();
                    modelError.Errors.Add(SR.ErrorFileShouldBeAttached);
                    ModelState.Add($"entityWithExtenders.Entity.Files[{index.ToStringInvariant()}].File", modelError);
                }

                index++;
            }

            return removedFilesList;
        }

        protected virtual TId GetIdFromString(string id)
        {
            // A string id passes through unchanged. Other types need a public static
            // Parse(string), so "42" becomes 42 through long.Parse; a type without one yields
            // default(TId), and a failing Parse surfaces wrapped in TargetInvocationException.
            if (typeof(TId) == typeof(string))
                return (TId)(object)id;

            var method = typeof(TId).GetMethod("Parse", new[] { typeof(string) });
            if (method != null)
                return (TId)method.Invoke(null, new object[] { id });
            return default;
        }

        protected override bool DeleteEntity(EntityWithExtenders<TEntity, TId> entity)
        {
            if (entity == null)
                throw new ArgumentNullException(nameof(entity));

            // Empties Files on the entity before the base deletes it.
            entity.Entity.Files.Clear();

            return base.DeleteEntity(entity);
        }

        /// <summary>
        /// Throws only when an X-File-Name header is present and the request does not carry exactly
        /// one file; requests without the header pass.
        /// </summary>
        protected void CheckRequest()
        {
            // this condition is supposed to give Flow.js a fatal error (in theory, it might break if Flow.js is switched to use the other upload method (via content-md5 query param)
            if (!string.IsNullOrEmpty(Request.Headers["X-File-Name"]) && Request.Files.Count != 1)
                throw new HttpRequestValidationException("Attempt to upload chunked file containing more than one fragment per request");
        }

        [HttpPost]
        public virtual JsonResult UploadFiles(string id, string type, string role, string fileDescription)
        {
            // With no posted files, an empty JSON list is returned and neither CheckRequest nor
            // the helper runs.
            if (!Request.Files.Cast<string>().Any())
                return Json(new List<AttachmentInfoModel>());

            JsonResult result;
            try
            {
                CheckRequest();
                result = Json(WithAttachmentControllerHelper.UploadFiles(Request.Files, id, type, role, fileDescription));
                // The JSON body is sent with a text/plain content type.
                result.ContentType = "text/plain";
            }
            catch (Exception e)
            {
                // When a Response exists, a failure becomes status 400 with the raw exception
                // message as the body and a null result. Otherwise the message goes back as a JSON
                // object.
                if (Response != null)
                {
                    Response.StatusCode = 400;
                    Response.Write(e.Message);
                    result = null;
                }
                else
                {
                    result = Json(new
                    {
                        e.Message,
                    }, JsonRequestBehavior.AllowGet);
                    result.ContentType = "text/plain";
                }
            }

            return result;
        }

        [HttpPost]
        public JsonResult DeleteFile(string id, long? fileId)
        {
            JsonResult result;
            try
            {
                result = Json(WithAttachmentControllerHelper.TryDeleteFile(id, fileId));
                result.ContentType = "text/plain";
            }
            catch (Exception e)
            {
                // Unlike UploadFiles, a failure here always returns a JSON object holding Message,
                // together with status 400.
                Response.StatusCode = 400;
                return Json(new
                {
                    e.Message
                });
            }

            return result;
        }

        [HttpPost]
        public void DeleteDraftFiles(string id, long[] filesIds)
        {
            // A null or empty id array returns without calling the helper.
            if (filesIds == null || filesIds.Length == 0)
                return;

            WithAttachmentControllerHelper.TryDeleteFiles(id, filesIds);
        }
    }
}
