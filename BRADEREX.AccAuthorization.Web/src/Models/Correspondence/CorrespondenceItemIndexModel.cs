/*
 * Read-only index model over CorrespondenceItem records keyed by Int32. Its predefined view lists
 * the creation date, user code, the contact's branch code and the comment. Context-dependent
 * filters are handed unchanged to the base model.
 */
using BRADEREX.AccAuthorization.BL.Correspondence;
using BRADEREX.AccAuthorization.BL.Delegation;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using ALRIMEX.Web.Main.Models.ReadOnlyModel;
using System;
using System.Collections.Generic;

namespace BRADEREX.AccAuthorization.Web.Models.Correspondence
{
    public class CorrespondenceItemIndexModel: BaseReadOnlyModel<CorrespondenceItem, Int32>
    {
        public CorrespondenceItemIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) : base(entityPathSuffix, contextDependentFilters)
        { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<CorrespondenceItem, Int32>(entity => entity.CreationDate);
            parametersView.AddColumn<CorrespondenceItem, Int32>(entity => entity.User.Code);
            // The branch code is reached through the Contact link, so each row shows the branch
            // its contact belongs to.
            parametersView.AddColumn<CorrespondenceItem, Int32>(entity => entity.Contact.Branch.Code);
            parametersView.AddColumn<CorrespondenceItem, Int32>(entity => entity.Comment);
        }
    }
}
