/*
 * Read-only index model over BankCorrespondenceFileStore records keyed by Int64. Its predefined
 * view shows the type and role of each record's linked FileStore. Context-dependent filters from
 * the caller are passed unchanged to the base class.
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
    public class BankCorrespondenceHistoryAttachmentIndexModel: BaseReadOnlyModel<BankCorrespondenceFileStore, Int64>
    {
        public BankCorrespondenceHistoryAttachmentIndexModel(string entityPathSuffix, IReadOnlyCollection<EntityFilterParameter> contextDependentFilters) 
            : base(entityPathSuffix, contextDependentFilters)
        { }

        protected override void FillPredefinedSettingsView(EntityViewParameters parametersView)
        {
            // Null view parameters throw before any column is added.
            if (parametersView == null)
                throw new ArgumentNullException("parametersView");

            parametersView.AddColumn<BankCorrespondenceFileStore, Int64>(entity => entity.FileStore.Type);
            parametersView.AddColumn<BankCorrespondenceFileStore, Int64>(entity => entity.FileStore.Role);
        }
    }
}
