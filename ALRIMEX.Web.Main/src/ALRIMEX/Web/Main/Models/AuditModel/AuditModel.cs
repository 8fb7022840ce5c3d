/*
 * Drives the audit grid for one entity type, which lists entity rows and the revisions of each.
 * EntityIdKey links the two parts. BindIdColumnDynamic binds a hidden column under that name, and
 * RevisionsReadUrl embeds it as a placeholder, so each row reads revisions from
 * _RevisionsForAuditHierarchy with its own id. The revision grid gets localized columns for
 * RevisionModel's properties, a checkbox column and, when a detail task link exists, a view icon.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;

using Kendo.Mvc.UI.Fluent;

using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Envers;
using MiroLin.Tools;
using MiroLin.Web.Controllers.Tools;
using MiroLin.Web.Extenders;
using MiroLin.Web.ViewModelConfiguration;
using ALRIMEX.Web.Main.Models.FilterGridModel;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace ALRIMEX.Web.Main.Models.AuditModel
{
    public class AuditModel<TEntity, TId> : BaseReadOnlyModel<TEntity, TId>, IAuditModel, IGridInitializer
        where TEntity : IEntity<TId>
        where TId : System.IEquatable<TId>
    {
        private string _entityIdKey;

        public AuditModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        /// <summary>
        /// Computed on first read and cached in _entityIdKey. It is the business entity type's full
        /// name with dots turned into underscores, plus "_Id", so Shop.Order gives Shop_Order_Id.
        /// </summary>
        public string EntityIdKey => _entityIdKey
            ?? (_entityIdKey = typeof(TEntity).GetBusinessEntityTypeFromViewModel().FullName.Replace(@".", "_") + "_Id");

        /// <summary>
        /// Kendo fills #=...# from the row's field named EntityIdKey, so each row's revision read
        /// carries that row's entity id.
        /// </summary>
        public string RevisionsReadUrl =>
            "/" + this.GetAreaName() + "/" + this.GetControllerName() + "/_RevisionsForAuditHierarchy/#=" + this.EntityIdKey + "#";

        public IList EntitiesIds { get; set; }

        public bool ShowDeletedOnly { get; set; }

        #region IGridInitializer Members

        /// <summary>
        /// With no detail task link for the business entity type, the grid gets no view column.
        /// Otherwise the span's data attributes hold the action name and the revision's EntityId,
        /// RevisionId and SerialNumber, written as escaped Kendo placeholders.
        /// </summary>
        public void ConfigureViewRevisionCommandDynamic(GridColumnFactory<RevisionModel> columnFactory)
        {
            if (string.IsNullOrEmpty(ControllerTools.GetDetailTaskLink(
                    typeof(TEntity).GetBusinessEntityTypeFromViewModel().FullName,
                    string.Empty,
                    null)))
            {
                return;
            }

            if (columnFactory == null)
            {
                throw new ArgumentNullException(nameof(columnFactory));
            }

            columnFactory.Template(_ => string.Empty).Title(string.Empty)
                .Width(36)
                .ClientTemplate(
                    string.Format(Cult.Inv(),
                                  @"<span id='viewRevisionsButton' class='glyphicon glyphicon-file' data-url=""{0}"" data-entity-id=""\#={1}\#"" data-rev-id=""\#={2}\#"" data-rev-sn=""\#={3}\#""></span>",
                                  "RevisionDetails",
                                  nameof(RevisionModel.EntityId),
                                  nameof(RevisionModel.RevisionId),
                                  nameof(RevisionModel.SerialNumber)))
                .HtmlAttributes(new Dictionary<string, object> { { "title", SR.ViewRevisionDetails } });
        }
        
        public void BindRevisionIdColumnDynamic(GridColumnFactory<RevisionModel> col)
        {
            if (col == null)
            {
                throw new ArgumentNullException(nameof(col));
            }

            // The checkbox value joins EntityId, RevisionId and SerialNumber with &&, so a checked
            // revision posts one checkedRevisions value such as 5&&12&&3.
            col.Bound(r => r.SerialNumber).Title(string.Empty).Width(42)
                .ClientTemplate(@"<span class='icon checkbox'><input type='checkbox' class='revisionCheckbox' name='checkedRevisions' value='\#=EntityId\#&&\#=RevisionId\#&&\#=SerialNumber\#' /><span class='custom-checkmark'></span></span>");
        }

        public void BindRevisionColumnsDynamic(GridColumnFactory<RevisionModel> col)
        {
            if (col == null)
            {
                throw new ArgumentNullException(nameof(col));
            }

            var type = typeof(RevisionModel);
            // One column per public RevisionModel property, titled by its localized caption;
            // EntityId and RevisionId are bound but hidden.
            foreach (var prop in type.GetProperties())
            {
                var caption = LocalizationHelper.GetPropertyCaption(type, prop.Name);
                var columnBuilder = col.Bound(prop.Name).Title(caption);
                if (prop.Name.Equals(nameof(RevisionModel.EntityId), StringComparison.InvariantCulture)
                    || prop.Name.Equals(nameof(RevisionModel.RevisionId), StringComparison.InvariantCulture))
                {
                    columnBuilder.Hidden();
                }
            }
        }

        public override void BindIdColumnDynamic(GridColumnFactory<object> col)
        {
            if (col == null)
            {
                throw new ArgumentNullException(nameof(col));
            }

            var keyValue = this.EntityIdKey;
            // RevisionsReadUrl's placeholder reads this hidden field.
            col.Bound(keyValue).Width(10).Hidden();
        }

        #endregion

        protected override void ConfigureColumnWidth(
            GridBoundColumnBuilder<object> builder,
            PropertyPathInfo propertyPath,
            AggregateFunction aggregate,
            string caption,
            bool isFrozen,
            int shortTitleLength,
            bool columnWithBestFitWidth)
        {
            // Overrides whatever the caller passed, so no column in the audit grid is frozen.
            isFrozen = false; //for protection
            base.ConfigureColumnWidth(builder, propertyPath, aggregate, caption, isFrozen, shortTitleLength, columnWithBestFitWidth);
        }

        /// <summary>
        /// Looks up index model implementations for the business entity type and, if none are
        /// found, for TEntity itself. If both are empty it throws BLException; otherwise the first
        /// implementation is instantiated with "*" and its calc field factory returned.
        /// </summary>
        protected override ICalcFieldsConfig GetCalcFieldsConfigFactory()
        {
            var t = typeof(TEntity).GetBusinessEntityTypeFromViewModel();
            var implementations = BaseReadOnlyModelHlp.GetAllImplementationsForType(t);

            if (implementations.IsNullOrEmpty())
            {
                implementations = BaseReadOnlyModelHlp.GetAllImplementationsForType(typeof(TEntity));
            }

            if (implementations.IsNullOrEmpty())
            {
                throw new MiroLin.BL.BLException("No index model for " + t);
            }

            return BaseGridModel.Instance(implementations.First(), "*", null).CalcFieldsCfgFactory;
        }
    }
}
