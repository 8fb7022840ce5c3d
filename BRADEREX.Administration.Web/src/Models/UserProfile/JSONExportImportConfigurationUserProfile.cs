/*
 * Declares which collections of a user profile's JSON export/import model are written and read.
 * Filters, layouts, dashboard models and app settings go as complete collections, and the
 * Dashboard entity set is kept out. Init registers each rule with the base configuration through a
 * property lambda.
 */
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Settings;
using ALRIMEX.Web.Main.Models.DashboardModels;
using System.Collections.Generic;

namespace BRADEREX.Administration.Web.Models.UserProfile
{
    using DashboardModel = global::ALRIMEX.Web.Main.Models.DashboardModels.DashboardModel;
    public class JSONExportImportConfigurationUserProfile: JSONExportImportConfiguration<UserProfileJSONExportImportModel>
    {
        public override void Init()
        {
            // Filters and layouts travel as whole collections.
            IncludeCompleteCollection<ISet<MiroLin.Tech.BL.EntityProjectionSettings.EntityFilterParameters>>(p => p.Filters);

            IncludeCompleteCollection<ISet<MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParameters>>(p => p.Layouts);

            // Dashboard entities are left out of the JSON. Dashboards are carried as
            // DashboardsModels instead.
            Exclude<ISet<MiroLin.Tech.BL.Dashboards.Dashboard>>(p => p.Dashboards);

            IncludeCompleteCollection<ISet<DashboardModel>>(p => p.DashboardsModels);

            // App settings are also sent as a whole collection, so a profile's settings travel
            // with it.
            IncludeCompleteCollection<ISet<AppSettingStoreModel>>(p => p.AppSettings);
        }
    }
}
