/*
 * Read-only grid for letter categories keyed by string, showing Id and Description sorted by Id.
 * The base quick filter is left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.AccAuthorization.BL.Letters;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;

namespace BRADEREX.AccAuthorization.Web.Models.Letters
{
    public class LetterCategoryIndexModel : BaseReadOnlyModel<LetterCategory, string>
    {
        public LetterCategoryIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        {
        }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
            {
                throw new ArgumentNullException(nameof(parametersView));
            }

            parametersView.AddColumn<LetterCategory, string>(entity => entity.Id);
            parametersView.AddColumn<LetterCategory, string>(entity => entity.Description);
            // Ascending sort on the string Id compares text, so an Id like "10" comes before "9".
            parametersView.AddSorting<LetterCategory, string>(entity => entity.Id, OrderDirection.Asc);
        }
    }
}
