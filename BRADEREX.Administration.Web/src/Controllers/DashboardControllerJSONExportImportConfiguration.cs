/*
 * Exports and imports dashboards as JSON. Export loads the selected dashboards with their
 * portlets, turns each into a DashboardModel through IDashboardHelper, adds the models to the
 * storage and serializes it. Import takes each entity as a DashboardModel, optionally renames it,
 * and saves it under a user profile when the import container is a profile. The configuration
 * class sets both export and import availability to No.
 */
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.Dashboards;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.DashboardModels;
using System.Linq;

namespace BRADEREX.Administration.Web.Controllers
{
    public class DashboardJSONImportExportProcessor : JSONImportExportProcessor<Dashboard, long>
    {
        /// <summary>
        /// ImportEntityJSONImpl casts each incoming entity to this model type.
        /// </summary>
        public override System.Type JsonImportExportModelType => typeof(DashboardModel);

        protected override string ExportCheckedImpl(IEnumerable<long> ids, JSONStorage storage)
        {
            // FetchMany loads each dashboard's Portlets together with the dashboards in this
            // query.
            var entities = MiroLin.BL.IocContainer.Get<IRepository<Dashboard, long>>().Queryable
                .Where(p => ids.Contains(p.Id))
                .FetchMany(p => p.Portlets).ToList();

            MiroLin.BL.IocContainer.UseObjectOfType<IDashboardHelper>((IDashboardHelper helper) =>
            {
                storage.AddMany(entities.Select(d => helper.CreateDashboardModel(d, true, true)));
            });

            return MiroLin.BL.Serialization.JSON.ToJson(storage, true, true, 10);
        }

        /// <summary>
        /// entity and importModel must not be null. A null importConfigItem, or one with an empty
        /// NewCode, leaves the dashboard name unchanged.
        /// </summary>
        protected override object ImportEntityJSONImpl(object entity, JsonImportDetailsModelItem importConfigItem, JSONStorage storage,
            JsonImportDetailsModel importModel, ImportContext importContext)
        {
            if (entity == null)
            {
                throw new System.ArgumentNullException(nameof(entity));
            }

            if (importModel == null)
            {
                throw new System.ArgumentNullException(nameof(importModel));
            }

            UserProfile profile = null;
            var dashboardModel = ((DashboardModel) entity);
            if (!string.IsNullOrEmpty(importConfigItem?.NewCode)) dashboardModel.Name = importConfigItem.NewCode;

            // A profile is loaded only when the container type is UserProfile's full name and
            // ContainerId parses as a long. Example: ContainerId "42" loads profile 42; otherwise
            // null is passed to SaveImportedDashboard.
            if (importModel.ContainerType == typeof(UserProfile).FullName && long.TryParse(importModel.ContainerId, out var profileId))
            {
                profile = MiroLin.BL.IocContainer.Get<IRepository<UserProfile, long>>().Get(profileId, EagerLoadingMode.None);
            }
            return dashboardModel.SaveImportedDashboard(profile);
        }
    }

    public class DashboardJSONExportImportConfiguration : JSONExportImportConfiguration<Dashboard>
    {
        public override void Init()
        {
            // Both directions are switched off for dashboards in this configuration.
            SetExportAvailability(JSONExportImportAvailability.No);
            SetImportAvailability(JSONExportImportAvailability.No);
        }
    }
}
