/*
 * Builds a read-only list model for DocumentVM over Document records. Its predefined view shows
 * the code, the description, the file name and the file size, sorted by code in ascending order,
 * and its quick filter offers the code and the description. The constructor passes the path suffix
 * and the context-dependent filters to BaseReadOnlyModel unchanged.
 */
using BRADEREX.AccAuthorization.BL.Setup;
using MiroLin.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
namespace BRADEREX.AccAuthorization.Web.Models.Setup
{

    public class DocumentIndexModel : BaseReadOnlyModel<DocumentVM, long>
    {


        public DocumentIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters)
            : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Both overrides reject a null argument before adding anything to it.
            if (parametersView is null)
                throw new ArgumentNullException(nameof(parametersView));

            parametersView.AddColumn<Document, long>(e => e.Code);
            parametersView.AddColumn<Document, long>(e => e.Description);
            parametersView.AddColumn<Document, long>(e => e.FileStore.Name);
            parametersView.AddColumn<Document, long>(e => e.FileStore.FileSize);
            parametersView.AddSorting<Document, long>(entity => entity.Code, OrderDirection.Asc);
        }

        protected override void FillPredefinedQuickFilter(EntityFilterParameters parametersFilter)
        {
            if (parametersFilter is null)
                throw new ArgumentNullException(nameof(parametersFilter));


            // The two fields use different operators, Like for the code and Contains for the
            // description, and each filter is registered with an empty initial value.
            parametersFilter.AddFilter<Document, long>(e => e.Code, FilterOperator.Like, "");
            parametersFilter.AddFilter<Document, long>(e => e.Description, FilterOperator.Contains, "");

        }
    }
}
