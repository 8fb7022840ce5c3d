/*
 * A generic helper for edit controllers that loads business entities with their extenders, checks
 * that a persisted record exists before updating it, clones records, and runs batch updates. It
 * also maps posted view-model data back onto business entities, builds jQuery-style id selectors
 * for card fields, and registers a localization script for the rich-text editor. The business
 * repository comes from the base class. The view-model repositories are held lazily, and the
 * choice between them rests on a per-type static flag. Dispose clears both view-model
 * repositories, so no repository-based member should be called afterwards.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.BL.BatchUpdate;
using MiroLin.BL.Localization;
using MiroLin.BL.WindsorTools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tools;
using MiroLin.Web;
using MiroLin.Web.BatchUpdate;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration.Metadata;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
// ReSharper disable StaticMemberInGenericType
using static MiroLin.Web.JavascriptHelper;

#pragma warning disable 1591

namespace ALRIMEX.Web.Main.Controllers.EditController
{
    public class BaseEditControllerHelper<TEntity, TVMEntity, TId> : BaseDeleteControllerHelper<TEntity, TVMEntity, TId>, IBaseEditControllerHelper<TEntity, TVMEntity, TId>
        where TEntity : class, IEntity<TId>, new()
        where TVMEntity : Entity<TId>, new()
        where TId : IEquatable<TId>
    {
        /// <summary>
        /// Static in a generic class, so each closed combination of TEntity, TVMEntity and TId
        /// keeps its own cached flag; null means it has not been computed yet.
        /// </summary>
        private static bool? _isViewEntityWithExtenders;

        /// <summary>
        /// Gets the value indicating that there are extenders in the Business Model that have appropriate View Models. 
        /// </summary>
        private static bool GetIsViewEntityWithExtenders()
        {
            if (_isViewEntityWithExtenders != null)
                return _isViewEntityWithExtenders.Value;

            // True when the view model type differs from the business type, or when any extender
            // type of TEntity has a registered view model. For example, with TEntity equal to
            // TVMEntity and no such extender it is false, so ViewModelRepository falls back to
            // RepositoryOfVMtype.
            _isViewEntityWithExtenders = typeof(TEntity) != typeof(TVMEntity) || MappingConvention.GetExtendesTypes(typeof(TEntity)).Any(x => x.IsViewModelRegistered());
            return _isViewEntityWithExtenders.Value;
        }
        /// <summary>
        /// Indicates that there are extenders in the Business Model that have the appropriate View Models. 
        /// </summary>
        protected bool IsViewEntityWithExtenders => GetIsViewEntityWithExtenders();
        /// <summary>
        /// Gets the repository that should use for process View Model.
        /// </summary>
        protected IRepository<TVMEntity, TId> ViewModelRepository => IsViewEntityWithExtenders ? _viewRepositoryOfVMtype.Value : RepositoryOfVMtype.Value;
        /// <summary>
        /// Set through the public setter rather than the constructor; it is only read by
        /// ViewModelRepository when IsViewEntityWithExtenders is false.
        /// </summary>
        public Lazy<IRepository<TVMEntity, TId>> RepositoryOfVMtype { get; set; }
        private Lazy<IViewRepository<TVMEntity, TId>> _viewRepositoryOfVMtype;

        public BaseEditControllerHelper(
            Lazy<ISessionHelper> sessionHelper,
            Lazy<IMvcSessionStorage> mvcSessionStorage,
            Lazy<IRepository<TEntity, TId>> repo,
            Lazy<IViewRepository<TVMEntity, TId>> viewRepository
    )
            : base(sessionHelper, mvcSessionStorage, repo)
        {
            // Kept lazy so the view repository is only resolved when ViewModelRepository first
            // needs it.
            _viewRepositoryOfVMtype = viewRepository;
        }

        public override void Dispose()
        {
            // Both view-model repository references are dropped before the base disposal, so
            // ViewModelRepository cannot be used after Dispose.
            _viewRepositoryOfVMtype = null;
            RepositoryOfVMtype      = null;
            base.Dispose();
        }

        public void DoInTransaction(Action action)
        {
            // All transactional work in this helper goes through the session helper, so
            // EditEntityInTransaction runs the existence check and the update inside one
            // transaction.
            SessionHelper.DoInTransaction(action);
        }

        public EntityWithExtenders<TEntity, TId> GetEntityWithExtenders(TId id, EagerLoadingMode eagerLoading = EagerLoadingMode.None)
        {
            return Repository.GetWithExtenders(id, eagerLoading);
        }

        public virtual void EditEntityInTransaction(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders)
        {
            DoInTransaction(() => EditEntity(id, entityWithExtenders));
        }

        public virtual void EditEntity(TId id, EntityWithExtenders<TEntity, TId> entityWithExtenders)
        {
            if (entityWithExtenders == null)
                throw new ArgumentNullException(nameof(entityWithExtenders));

            // Only persisted business entities are checked. Transient (new) entities and view
            // models skip the lookup. A missing persisted record yields HTTP 404 before any update
            // runs. It is read by its own id: the route's id is lowercased (routes.LowercaseUrls).
            if (!entityWithExtenders.Entity.IsTransient() && !(entityWithExtenders.Entity is IViewModel) && Repository.GetWithExtenders(entityWithExtenders.Entity.Id, (EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations)) == null)
                throw new HttpException(404, MiroLin.BL.SR.EntityNotFound);

            // Runs only after the existence check has passed; overriding UpdateEntity changes how
            // an entity is saved without bypassing that check.
            UpdateEntity(entityWithExtenders);
        }

        public virtual void UpdateEntity(EntityWithExtenders<TEntity, TId> entityWithExtenders)
        {
            Repository.Update(entityWithExtenders);
        }

        public EntityWithExtenders<TVMEntity, TId> CloneEntity(TId id)
        {
            // Details and first-level relations are loaded eagerly so that the clone is built from
            // the full record and not only from its root entity.
            EntityWithExtenders<TEntity, TId> businessEntityWithExtenders = Repository.GetWithExtenders(id, (EagerLoadingMode.CascadeDetails | EagerLoadingMode.FirstLevelRelations));
            if (businessEntityWithExtenders == null)
            {
                throw new HttpException(404, MiroLin.BL.SR.EntityNotFound);
            }

            var cloned = Repository.Clone(businessEntityWithExtenders);
            // When the flag is false, TEntity and TVMEntity are the same type, so the as-cast
            // cannot yield null; otherwise the clone is wrapped as a view entity.
            return IsViewEntityWithExtenders ? ViewEntityWithExtenders<TVMEntity, TId>.Get(cloned) : cloned as EntityWithExtenders<TVMEntity, TId>;
        }

        #region BatchUpdate

        /// <summary>
        /// Rewrites the model's changed-property paths in place. Each dot-separated segment that is
        /// property-suffixed is replaced by its unsuffixed form, and the path is joined again with
        /// dots.
        /// </summary>
        private static void CorrectChangedProperties(BatchUpdateModel<TId> model)
        {
            for (int i = 0; i < model.ChangedProperties.Count; i++)
            {
                string property = model.ChangedProperties[i];
                var spesificWords = property.Split('.');
                bool changed = false;
                for (int j = 0; j < spesificWords.Length; j++)
                {
                    var word = spesificWords[j];
                    if (word.IsPropertySuffixed())
                    {
                        changed = true;
                        spesificWords[j] = word.GetPropertyWoSuffixes();
                    }
                }

                // The match on "Extenders" is ordinal and case-sensitive; paths without a changed
                // segment and without that word are left untouched.
                if (changed || property.IndexOf("Extenders", StringComparison.Ordinal) >= 0)
                {
                    model.ChangedProperties[i] = String.Join(".", spesificWords);
                }
            }
        }

        /// <summary>
        /// Throws when the model is null. The property paths are normalized first, and then every
        /// entity selected by the model is updated through the view-model repository.
        /// </summary>
        public BatchUpdateResult ChangeByBatch(EntityWithExtenders<TVMEntity, TId> entity, BatchUpdateModel<TId> model)
        {
            if (model == null)
                throw new ArgumentNullException(nameof(model));

            var updateResults = new BatchUpdateResult();
            // The identifier property is read before the paths are corrected, so the callback
            // reports results under the identifier as it was posted.
            var identifier = model.IdentifierProperty;

            CorrectChangedProperties(model);

            BatchUpdateHelper<TVMEntity, TId>.UpdateEntities(
                SessionHelper,
                ViewModelRepository,
                entity,
                model,
                (id, results, entityToUpdate) =>
                {
                    // Invoked by the batch helper once per updated entity, adding that entity's
                    // outcome to the shared result object that is returned.
                    updateResults.AddResult(entityToUpdate, identifier, id, results);
                }
            );

            return updateResults;
        }
        #endregion BatchUpdate

        /// <inheritdoc />
        public virtual void InitializeScriptsForEdit(ViewDataDictionary viewData)
        {
            // Registers the editor's localized strings under a fixed script key; the text is
            // looked up by the current user's culture in the memoized function.
            viewData.AddCustomCardScript("kendoEditorLocalization",
                BaseEditControllerHelperStatData.LocalizeJsFunc(LocalizationHelper.CurrentUserCultureInfo));
        }

        /// <summary>
        /// Builds a selector from the entity name and the property path with dots turned into
        /// underscores. With no wildcard, path "Address.City" gives "#&lt;entity&gt;_Address_City".
        /// With wildcard "^=" and element type "input" it gives
        /// "input[id^='&lt;entity&gt;_Address_City']".
        /// </summary>
        public string HtmlIdSelector(Expression<Func<TVMEntity, object>> exp, string wildCardSelector = "", string elementType = "")
        {
            var selector = PooledStringBuilder.Get(512);
            
            if (!string.IsNullOrEmpty(wildCardSelector))
                selector.Append(elementType).Append("[id").Append(wildCardSelector).Append("='");
            else
                selector.Append('#');

            var entityName = BasePropertyHelper.GetEntityNameOfEntityWithExtenders();
            var property = PropertyPathInfo.New(exp);
            var propertyPath = property.PropertyPathFromRoot;

            selector.Append(entityName).Append('_').Append(propertyPath.Replace('.', '_'));

            // Single-select lookup fields render their value in an element whose id carries this
            // extra suffix.
            if (property.PropertyType.IsSingleSelectLookup())
            {
                selector.Append("_SSL_Id");
            }

            if (!string.IsNullOrEmpty(wildCardSelector))
                selector.Append("']");

            // Returns the text and hands the builder back to the pool, so the builder must not be
            // touched after this call.
            return PooledStringBuilder.GetStringAndRelease(selector);
        }
        
        public EntityWithExtenders<TEntity, TId> GetBusinessEntityWithExtenders(EntityWithExtenders<TVMEntity, TId> vmEntityWithExtenders)
        {
            if (vmEntityWithExtenders == null) throw new ArgumentNullException(nameof(vmEntityWithExtenders));
            // A view model's card posts its values on the view model, an entity's card those of its view-model extenders
            // (a bound one has no Owner): they are mapped onto the business entity (a new template, or the stored one) and
            // its extenders, as ViewRepository saves it.
            if (typeof(TEntity) != typeof(TVMEntity) || vmEntityWithExtenders.Extenders.Keys.Any(t => t.IsViewModel()))
                return (EntityWithExtenders<TEntity, TId>)ViewEntityWithExtenders<TVMEntity, TId>.GetMappedFromVM(vmEntityWithExtenders, typeof(TEntity));
            // This branch is reached only when both type parameters are the same type, so the cast
            // through object always succeeds.
            var result = new EntityWithExtenders<TEntity, TId> { Entity = (TEntity)(object)vmEntityWithExtenders.Entity };
            foreach (var item in vmEntityWithExtenders.Extenders)
            {
                // A view-model extender is swapped for its Owner when it has one; otherwise the
                // posted value itself is kept. In either case, a non-null extender gets its Master
                // set to the new result entity.
                var extender = (IEntityExtender)((item.Value as IViewModel)?.Owner ?? item.Value);
                if (extender != null)
                    extender.Master = result.Entity;
                // Keys are converted to their business model types, so the result is keyed the way
                // the business repository expects.
                result.Extenders.Add(item.Key.GetBusinessModelType(), extender);
            }
            // User-defined field values are carried over unchanged from the posted view-model
            // entity.
            result.SetUdf(vmEntityWithExtenders.UDFs);
            return result;
        }
    }

    /// <summary>
    /// Kept outside the generic class so that a single memoized function and its cache are shared
    /// by every closed type of the helper.
    /// </summary>
    internal static class BaseEditControllerHelperStatData
    {
        /// <summary>
        /// Memoized globally under a fixed name, with the culture acting as the cache key. The
        /// lambda ignores its argument, so each entry holds the SR texts as they resolved when that
        /// entry was first built. The resulting JavaScript assigns an object literal of editor
        /// message keys to window.locale["kendoEditor"].
        /// </summary>
        internal static readonly Func<CultureInfo, string> LocalizeJsFunc = CacheHelper.MemoizeGlobal((CultureInfo _) =>
            @"window.locale[""kendoEditor""] =
{
    ""modifyGroup"": """ + SR.ModifyGroup + @""",
    ""empty"": """ + SR.Empty + @""",
    ""bold"": """ + MiroLin.Tech.BL.SR.Bold + @""",
    ""italic"": """ + MiroLin.Tech.BL.SR.Italic + @""",
    ""underline"": """ + MiroLin.Tech.BL.SR.Underline + @""",
    ""strikethrough"": """ + SR.Strikethrough + @""",
    ""superscript"": """ + SR.Superscript + @""",
    ""subscript"": """ + SR.Subscript + @""",
    ""justifyCenter"": """ + SR.JustifyCenter + @""",
    ""justifyLeft"": """ + SR.JustifyLeft + @""",
    ""justifyRight"": """ + SR.JustifyRight + @""",
    ""justifyFull"": """ + SR.JustifyFull + @""",
    ""insertUnorderedList"": """ + SR.InsertUnorderedList + @""",
    ""insertOrderedList"": """ + SR.InsertOrderedList + @""",
    ""indent"": """ + SR.Indent + @""",
    ""outdent"": """ + SR.Outdent + @""",
    ""createLink"": """ + SR.CreateLink + @""",
    ""unlink"": """ + SR.Unlink + @""",
    ""insertImage"": """ + SR.InsertImage + @""",
    ""insertHtml"": """ + SR.InsertHtml + @""",
    ""fontName"": """ + SR.FontName + @""",
    ""fontNameInherit"": """ + SR.FontNameInherit + @""",
    ""fontSize"": """ + SR.FontSize + @""",
    ""fontSizeInherit"": """ + SR.FontSizeInherit + @""",
    ""formatBlock"": """ + SR.FormatBlock + @""",
    ""style"": """ + SR.Style + @""",
    ""emptyFolder"": """ + SR.EmptyFolder + @""",
    ""uploadFile"": """ + SR.UploadFile + @""",
    ""orderBy"": """ + SR.OrderBy + @""",
    ""orderBySize"": """ + SR.OrderBySize + @""",
    ""orderByName"": """ + SR.OrderByName + @""",
    ""invalidFileType"": """ + SR.InvalidFileType + @""",
    ""deleteFile"": """ + SR.DeleteFile + @""",
    ""overwriteFile"": """ + SR.OverwriteFile + @""",
    ""directoryNotFound"": """ + SR.DirectoryNotFound + @""",
    ""imageWebAddress"": """ + SR.ImageWebAddress + @""",
    ""imageAltText"": """ + SR.ImageAltText + @""",
    ""linkWebAddress"": """ + SR.LinkWebAddress + @""",
    ""linkText"": """ + SR.LinkText + @""",
    ""linkToolTip"": """ + SR.LinkToolTip + @""",
    ""linkOpenInNewWindow"": """ + SR.LinkOpenInNewWindow + @""",
    ""dialogInsert"": """ + SR.DialogInsert + @""",
    ""dialogButtonSeparator"": """ + SR.DialogButtonSeparator + @""",
    ""dialogCancel"": """ + SR.Cancel + @"""
};", nameof(BaseEditControllerHelperStatData) + "_" + nameof(LocalizeJsFunc), true);
    }
}
