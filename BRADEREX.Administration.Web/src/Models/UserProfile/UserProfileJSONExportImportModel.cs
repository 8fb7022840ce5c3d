/*
 * Wraps a user profile for JSON export and import by subclassing the profile type itself. Setting
 * Entity strips any NHibernate proxy and maps the entity's values onto this model. Reading Entity
 * maps this model's values back into the held entity, so edits made through the model reach the
 * entity on every read. Dashboards and app settings are built on first read and cached for later
 * reads.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.BL.NhibTune;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using ALRIMEX.Web.Main.Models.DashboardModels;
using System.Collections.Generic;
using System.Linq;

namespace BRADEREX.Administration.Web.Models.UserProfile
{
    [NonMapped]
    public class UserProfileJSONExportImportModel : MiroLin.Tech.BL.Users.UserProfile, IJSONExportImportModel<MiroLin.Tech.BL.Users.UserProfile>
    {
        /// <summary>
        /// Cached dashboard models; null until first read or until assigned.
        /// </summary>
        private ISet<ALRIMEX.Web.Main.Models.DashboardModels.DashboardModel> _dashboardsModels;
        public virtual ISet<ALRIMEX.Web.Main.Models.DashboardModels.DashboardModel> DashboardsModels
        {
            get
            {
                // The set is built once from Dashboards through IDashboardHelper. Later changes to
                // Dashboards are not reflected unless the property is reassigned.
                if (_dashboardsModels == null)
                {
                    IocContainer.UseObjectOfType<IDashboardHelper>(dashboardHelper =>
                        _dashboardsModels = Dashboards.Select(d => dashboardHelper.CreateDashboardModel(d, true, true)).ToHashSet());
                }

                return _dashboardsModels;
            }
            set => _dashboardsModels = value;
        }

        private ISet<AppSettingStoreModel> _appSettings;
        public virtual ISet<AppSettingStoreModel> AppSettings
        {
            // On first read, this queries AppSettingStore rows whose Profile Id equals this
            // model's Id. AsEnumerable moves the cast to AppSettingStoreModel into memory instead
            // of into the query.
            get =>
                _appSettings ??=
                    IocContainer.Get<IRepository<AppSettingStore, long>>().Queryable.Where(x => x.Profile.Id == Id).AsEnumerable().Select(s => (AppSettingStoreModel)s).ToHashSet();
            set => _appSettings = value;
        }

        private MiroLin.Tech.BL.Users.UserProfile _entity;
        public MiroLin.Tech.BL.Users.UserProfile Entity
        {
            get
            {
                // Each read copies the model's current values into the held entity before
                // returning it.
                IocContainer
                    .Get<IMapperHelper>()
                    .GlobalMapper
                    .Map(this, _entity);

                return _entity;
            }
            set
            {
                // The mapper receives the unproxied entity rather than the NHibernate proxy.
                _entity = value?.GetType().IsNHibProxy() == true ? value.UnProxy() as MiroLin.Tech.BL.Users.UserProfile : value;

                IocContainer
                    .Get<IMapperHelper>()
                    .GlobalMapper
                    .Map(_entity, this);
            }
        }
        public object EntityBoxed
        {
            get => Entity;
            // Assignments are discarded; the entity is set only through Entity.
            set { }
        }

        /// <summary>
        /// Neither update hook does any work for profiles.
        /// </summary>
        void IJSONExportImportModel<MiroLin.Tech.BL.Users.UserProfile>.BeforeUpdate() { }

        void IJSONExportImportModel<MiroLin.Tech.BL.Users.UserProfile>.AfterUpdate() { }
    }
}
