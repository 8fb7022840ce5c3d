/*
 * Exports and imports user profiles as JSON, together with their layouts, filters, dashboards and
 * stored app settings. Import first picks the target profile from the new code and the chosen
 * action, then saves it. It then imports the exported profile's views, then its filters, then its
 * dashboards, rewriting old view and filter ids to the imported ones at each step, and finally
 * writes the settings. A list kept in the import context records each imported detail, so later
 * calls in the same run skip it. Export gathers the chosen profiles and their details into the
 * storage and serializes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Settings;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;
using MiroLin.Web.Models;
using ALRIMEX.Web.Main.Models.DashboardModels;

namespace BRADEREX.Administration.Web.Controllers
{
    using MiroLin.BL.Serialization;
    using MiroLin.Tech.BL.Dashboards;
    using MiroLin.Tech.BL.ExportImport.Excel;
    
    public class UserProfileJSONImportExportProcessor : JSONImportExportProcessor<UserProfile, long>
    {
        protected override object ImportEntityJSONImpl(
            object entity,
            JsonImportDetailsModelItem importConfigItem,
            JSONStorage storage,
            JsonImportDetailsModel importModel,
            ImportContext importContext)
        {
            if (entity == null) throw new ArgumentNullException(nameof(entity));
            if (importConfigItem == null) throw new ArgumentNullException(nameof(importConfigItem));
            if (importContext == null) throw new ArgumentNullException(nameof(importContext));

            // Ids of detail records already imported, each with its type, are shared through the
            // import context across all profiles in one run, so a detail is never imported twice.
            var processedDetails = importContext.GetFromCustomCachOrCreate(() => new List<(Type, long)>());
            // The repositories and the dashboard helper are also cached in the import context, so
            // each is resolved from the container once per run rather than once per profile.
            var filterRep = importContext.GetFromCustomCachOrCreate(() => IocContainer.Get<IRepository<EntityFilterParameters, long>>());
            var layaoutRep = importContext.GetFromCustomCachOrCreate(() => IocContainer.Get<IRepository<EntityViewParameters, long>>());
            var dashHelper = importContext.GetFromCustomCachOrCreate(() => IocContainer.Get<IDashboardJSONHelper>());
            var profRep = importContext.GetFromCustomCachOrCreate(() => IocContainer.Get<IRepository<UserProfile, long>>());
            var sRep = importContext.GetFromCustomCachOrCreate(() => IocContainer.Get<IRepository<AppSettingStore, long>>());


            var ImportedProfile = (UserProfile) entity;
            // The code is replaced before the lookup below, so an existing profile is matched by
            // the new code, not by the exported one.
            ImportedProfile.Code = importConfigItem.NewCode;

            var action = importConfigItem.ActionForEntity;
            var profFromDb = profRep.Queryable.Where(p => p.Code == ImportedProfile.Code).NCacheable().FirstOrDefault();

            UserProfile workingProf;
            if (profFromDb != null)
            {
                // An existing profile may only be updated: with UpdateData it is reused as it is,
                // and with UpdateSettingsWithCleaning it is cleared first; any other action fails.
                if (action != ImportActionEnum.UpdateData
                    && action != ImportActionEnum.UpdateSettingsWithCleaning)
                {
                    throw new BLException("Profile with such code already exists");
                }

                workingProf = profFromDb;
                if (action == ImportActionEnum.UpdateSettingsWithCleaning)
                {
                    workingProf.Layouts.Clear();
                    workingProf.Filters.Clear();
                    workingProf.Dashboards.Clear();

                    // Every app setting is undefined at the level derived from the profile type
                    // for this profile id, so only the imported settings remain afterwards.
                    AppSettings.Settings.ForEach(
                        s => s.Value.Undefine(
                            SettingsModel.ProfileTypeToSettingDefLevel(workingProf.Type),
                            workingProf.Id));
                }
            }
            else
            {
                // The update actions need an existing profile; other actions, ForceReplace among
                // them, save the imported entity itself.
                if (action == ImportActionEnum.UpdateData || action == ImportActionEnum.UpdateSettingsWithCleaning)
                {
                    throw new BLException("No Profile with such code exists");
                }

                workingProf = ImportedProfile;
            }

            // The exported id must be read before ForceReplace sets Id to 0, because all detail
            // records below are matched to this profile by their old profile id.
            var oldId = ImportedProfile.Id;

            if (action == ImportActionEnum.ForceReplace)
            {
                workingProf.Id = 0;
            }

            // The profile is saved before its details are attached; the settings lookup near the
            // end queries by workingProf.Id.
            profRep.Update(workingProf);

            if (storage == null) throw new ArgumentNullException(nameof(storage));

            #region Импорт layouts

            // Maps the exported view id to the imported view; after Import, the code reads the
            // view's Id as its new id.
            var oldIdsToImportedView = new Dictionary<long, EntityViewParameters>();
            if (storage.HasContainer<EntityViewParameters>())
            {
                foreach (var view in storage.GetContainerCollection<EntityViewParameters>())
                {
                    if (view.Profile != null && view.Profile.Id == oldId && !processedDetails.Contains((typeof(EntityViewParameters), view.Id)))
                    {
                        // A view whose Code and EntityPath already exist on the profile is skipped
                        // and never mapped, so a filter or dashboard link that points to it keeps
                        // the old id.
                        if (workingProf.Layouts.Any(f => f.Code == view.Code && f.EntityPath==view.EntityPath)) continue;

                        view.Profile = workingProf;
                        // The old id is kept before Import, because the view's Id is afterwards
                        // read as the new one.
                        var tn = view.Id;
                        layaoutRep.Import(view);
                        oldIdsToImportedView.Add(tn, view);
                        workingProf.Layouts.Add(view);
                        processedDetails.Add((typeof(EntityViewParameters), tn));
                    }
                }
                // PostImport is called once, with the map of every view imported for this profile.
                layaoutRep.PostImport(null, oldIdsToImportedView);
            }

            #endregion

            #region Импорт фильтров

            var oldIdsToImportedFlt = new Dictionary<long, EntityFilterParameters>();
            if (storage.HasContainer<EntityFilterParameters>())
            {
                foreach (var flt in storage.GetContainerCollection<EntityFilterParameters>())
                {
                    if (flt.Profile != null && flt.Profile.Id == oldId && !processedDetails.Contains((typeof(EntityFilterParameters), flt.Id)))
                    {
                        if (workingProf.Filters.Any(f => f.Code == flt.Code && f.EntityPath==flt.EntityPath)) continue;

                        flt.Profile = workingProf;

                        // Each of the three view references is rewritten only if that view was
                        // imported just now; for example, if exported view 7 was imported as 15,
                        // LayoutId 7 becomes 15, while an unmapped id stays unchanged.
                        if (oldIdsToImportedView.ContainsKey(flt.LayoutId))
                        {
                            flt.LayoutId = oldIdsToImportedView[flt.LayoutId].Id;
                        }

                        if (oldIdsToImportedView.ContainsKey(flt.LayAId))
                        {
                            flt.LayAId = oldIdsToImportedView[flt.LayAId].Id;
                        }

                        if (oldIdsToImportedView.ContainsKey(flt.LayBId))
                        {
                            flt.LayBId = oldIdsToImportedView[flt.LayBId].Id;
                        }

                        // The old filter id is kept for the same reason as with views; dashboard
                        // links are remapped through oldIdsToImportedFlt.
                        var tn = flt.Id;
                        filterRep.Import(flt);
                        oldIdsToImportedFlt.Add(tn, flt);
                        workingProf.Filters.Add(flt);
                        processedDetails.Add((typeof(EntityFilterParameters), tn));
                    }
                }
            }

            #endregion

            #region Импорт дашбордов

            if (storage.HasContainer<DashboardModel>())
            {
                foreach (var dsm in storage.GetContainerCollection<DashboardModel>())
                {
                    // A dashboard is taken only if it belongs to the exported profile, was not yet
                    // processed, and its name is not already on the profile, compared without
                    // case, so "Sales" is skipped when "sales" exists.
                    if (dsm.ExportedProfileId == oldId && !processedDetails.Contains((typeof(DashboardModel), dsm.Id)) &&
                        !workingProf.Dashboards.Select(f => f.Name.ToLowerInvariant()).Contains(dsm.Name.ToLowerInvariant()))
                    {
                        var dash = dsm.GetDashboard(null);

                        foreach (var l in dash.Portlets.SelectMany(p => p.Links))
                        {
                            long fltId;
                            // Links store filter and layout ids as strings; a value that does not
                            // parse as a long, or is not in the map, is left as it is, and a
                            // mapped "7" becomes "15".
                            if (long.TryParse(l.GetFilterId(), out fltId) && oldIdsToImportedFlt.ContainsKey(fltId))
                            {
                                l.SetFilterId(oldIdsToImportedFlt[fltId].Id.ToString());
                            }

                            long layoutId;
                            if (long.TryParse(l.GetLayoutId(), out layoutId) && oldIdsToImportedView.ContainsKey(layoutId))
                            {
                                l.SetLayoutId(oldIdsToImportedView[layoutId].Id.ToString());
                            }
                        }

                        dash.Profile = workingProf;
                        // The dashboard returned by ImportDashboard is the one added to the
                        // profile, not the local object.
                        var importedDfb = dashHelper.ImportDashboard(dash);
                        workingProf.Dashboards.Add(importedDfb);
                        processedDetails.Add((typeof(DashboardModel), dsm.Id));
                    }
                }
            }

            #endregion

            // The profile is saved again with its new details, and the session is flushed before
            // the settings repository is queried.
            profRep.Update(workingProf);
            IocContainer.Get<ISessionHelper>().Flush();

            if (storage.HasContainer<AppSettingStoreModel>())
            {
                foreach (AppSettingStoreModel sModel in storage.GetContainerCollection<AppSettingStoreModel>())
                {
                    if (sModel.ProfileId == oldId && !processedDetails.Contains((typeof(AppSettingStoreModel), sModel.Id)))
                    {
                        // A setting is matched by profile id and SettingId; an existing store is
                        // overwritten and a missing one is created, so importing twice does not
                        // create duplicate settings.
                        var local = sRep.Queryable
                            .FirstOrDefault(s => s.Profile.Id == workingProf.Id && s.SettingId == sModel.SettingId);

                        if (local == null)
                        {
                            local = new AppSettingStore
                            {
                                SettingId = sModel.SettingId,
                                Profile = workingProf
                            };
                        }

                        local.Value = sModel.Value;
                        sRep.Update(local);
                        processedDetails.Add((typeof(AppSettingStoreModel), sModel.Id));
                    }
                }
            }

            // When an existing profile was updated, the returned entity is that stored profile,
            // not the deserialized one.
            return workingProf;
        }

        protected override string ExportCheckedImpl(IEnumerable<long> ids, JSONStorage storage)
        {
            if (storage == null) throw new ArgumentNullException(nameof(storage));

            var sRep = IocContainer.Get<IRepository<AppSettingStore, long>>();

            // Only profiles whose ids are in the given list are exported; an empty list exports no
            // profiles.
            var prosfList = IocContainer.Get<IRepository<UserProfile, long>>()
                .Queryable
                .Where(p => ids.Contains(p.Id)).ToList();

            storage.AddMany(prosfList);

            foreach (var profile in prosfList)
            {
                // Dashboards are stored as models built by IDashboardHelper, which the import side
                // reads back through ExportedProfileId and GetDashboard.
                IocContainer.UseObjectOfType<ALRIMEX.Web.Main.Models.DashboardModels.IDashboardHelper>(helper =>
                {
                    var dfbModels = profile.Dashboards.Select(d => helper.CreateDashboardModel(d, true, true)).AsEnumerable();
                    storage.AddMany(dfbModels);
                });

                storage.AddMany(profile.Filters);
                storage.AddMany(profile.Layouts);
                
                // AsEnumerable ends the database query here, so the cast of each AppSettingStore
                // to AppSettingStoreModel runs in memory.
                storage.AddMany(
                    sRep.Queryable
                        .Where(s => s.Profile == profile)
                        .AsEnumerable()
                        .Select(s => (AppSettingStoreModel) s));
            }

            // Serializes everything gathered in the storage into the single JSON string that is
            // returned.
            var result = storage.ToJson(true, true, 10, false, true, true, false, true);
            return result;
        }
    }
}
