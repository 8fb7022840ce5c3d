using System;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Web.ActionFilters;
using MiroLin.Web.Models;
using MiroLin.Web.Models.CardModel;
using ALRIMEX.Web.Main.Controllers.ReadOnlyController;
using ALRIMEX.Web.Main.Models.AuditModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using ALRIMEX.Web.Main.UI;

namespace ALRIMEX.Web.Main.Controllers.ExtentionController
{
    /// <summary>
    /// Audit of an entity's changes: the audit grid of the chosen (or of the deleted) entities, each row's revisions and
    /// the details of one revision, read from the audit tables.
    /// </summary>
    public class AuditController<TEntity, TId, TFRContainer, TModel, TCardModel> : BaseExtentionController<TEntity, TId, TFRContainer, TModel, TCardModel>, IAuditController<TId>
        where TEntity : class, IEntity<TId>, new()
        where TId : IEquatable<TId>
        where TFRContainer : FunctionalRightsContainer, IReadRights
        where TModel : BaseReadOnlyModel<TEntity, TId>
        where TCardModel : DefaultCardModel, new()
    {
        private const string AuditGridView = "~/Views/FilterGrid/Audit/_AuditGrid.cshtml";
        private readonly Lazy<IBaseGridControllerHelper<TEntity, TId>> _gridControllerHelper;

        public AuditController(Lazy<IBaseGridControllerHelper<TEntity, TId>> gridControllerHelper)
        {
            _gridControllerHelper = gridControllerHelper;
        }

        protected override void FillActions(UserActionsModel model)
        {
            base.FillActions(model);
            model.AddToolBarAction(() => Audit(null, null), ActionSelectionType.Multiple);
            model.AddToolBarAction(() => DeletedAudit(null));
        }

        private AuditModel<TEntity, TId> CreateAuditModel(string viewId, TId[] ids, bool deletedOnly)
        {
            var model = new AuditModel<TEntity, TId>(SavedConfigSuffix, null) { EntitiesIds = ids, ShowDeletedOnly = deletedOnly };
            model.Init(new BaseModelContext(GetUrlPrefix(), ControllerArea, ControllerName, RouteData?.Values["action"] as string),
                _gridControllerHelper.Value.LoadTaskSettingsView(viewId), null, GridShowMode.Grid, loadData: false, viewId: viewId);
            return model;
        }

        [ReadOnlyContext]
        public virtual ActionResult Audit(TId[] ids, string viewId) => View(AuditGridView, CreateAuditModel(viewId, ids, false));

        [ReadOnlyContext]
        public virtual ActionResult DeletedAudit(string viewId) => View(AuditGridView, CreateAuditModel(viewId, null, true));

        /// <summary>The audit grid's rows: the entities of the ids (comma-separated) as they are now, as the grid's rows are (id and the view's columns).</summary>
        [ReadOnlyContext]
        public virtual ActionResult _RevisionsList(string ids, string viewSettingsId)
        {
            var entityIds = (ids ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => (TId)Convert.ChangeType(s.Trim(), typeof(TId), CultureInfo.InvariantCulture)).ToArray();
            var model = CreateAuditModel(viewSettingsId, entityIds, false);
            var view = model.GetParametersView();
            var rows = AuditHelper<TEntity, TId>.GetAuditedEntitiesList(entityIds, view);
            return GetSecureJsonResult(new { Data = rows.Select(r => AuditRow(r, view, model.EntityIdKey)), Total = rows.Count });
        }

        /// <summary>One page (from 1) of the deleted entities in their last audited state.</summary>
        [ReadOnlyContext]
        public virtual ActionResult _DeletedRevisionsList(string viewId, int page, int pageSize)
        {
            var model = CreateAuditModel(viewId, null, true);
            var view = model.GetParametersView();
            var rows = AuditHelper<TEntity, TId>.GetAuditedEntitiesListOfDeleted(view, Math.Max(page - 1, 0) * pageSize, pageSize, out var count);
            return GetSecureJsonResult(new { Data = rows.Select(r => AuditRow(r, view, model.EntityIdKey)), Total = count });
        }

        /// <summary>The grid's row, its id also under the field the page's id column and revisions address read (the model's EntityIdKey).</summary>
        private static System.Collections.Generic.Dictionary<string, object> AuditRow(object r, MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters view, string idKey)
        {
            var row = BaseGridController<TEntity, TId, TModel, TFRContainer>.GridRow(r, view);
            row[idKey] = row[nameof(IEntity.Id)];
            return row;
        }

        /// <summary>One page (from 1) of the entity's revisions.</summary>
        [ReadOnlyContext]
        public virtual ActionResult _RevisionsForAuditHierarchy(TId id, int page, int pageSize)
        {
            var rows = AuditHelper<TEntity, TId>.GetRevisionsListForEntity(id, Math.Max(page - 1, 0) * pageSize, pageSize, out var count);
            return GetSecureJsonResult(new { Data = rows, Total = count });
        }

        /// <summary>The entity as the revision left it.</summary>
        [ReadOnlyContext]
        public virtual ActionResult RevisionDetails(TId id, int revisionId, int revNumber, bool isSourceRevision = false) =>
            View("TaskItemPartialView", AuditHelper<TEntity, TId>.GetRevisionViewModel(id, revisionId, revNumber, isSourceRevision));

        /// <summary>The entity as the revision left it, as JSON (the audit page's Compare reads two revisions so): its loaded values, and the references left unloaded by their keys, as the JSON exports write them.</summary>
        [ReadOnlyContext]
        public virtual ActionResult RevisionJsonDetails(TId id, int revisionId, int revNumber, bool isSourceRevision = false) =>
            Content(MiroLin.BL.Serialization.JSON.SerializeObject(AuditHelper<TEntity, TId>.GetRevisionViewModel(id, revisionId, revNumber, isSourceRevision),
                MiroLin.BL.Serialization.JSON.GetSettings(null, true, true, referencesByKey: true)), "application/json");
    }
}
