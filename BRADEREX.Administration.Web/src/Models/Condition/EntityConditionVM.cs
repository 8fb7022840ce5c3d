/*
 * Maps an entity condition to and from its edit view model, and rebuilds the condition's stored
 * filter from a JSON string in the form. Initialize copies the entity into the view model, and
 * MapToModel writes it back into Owner. The profile's after-map hook then runs one transaction
 * that deletes stale filter parameters, creates new ones if needed and saves them. A failed save
 * throws ValidationException, and IsAlreadyMapped stops the hook from running twice for the same
 * view model.
 */
using AutoMapper;
using MiroLin.BL;
using MiroLin.Tech.BL.Condition;
using MiroLin.Tools;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Users;
using MiroLin.Web.ViewModels;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel;
using ALRIMEX.Web.Main.Models.FilterGridModel.ConfigurationModel.ModelHelpers;
using System;
using NHibernate.Validator.Constraints;

namespace BRADEREX.Administration.Web.Models.Condition
{
    public class EntityConditionVM : EntityCondition, IViewModel<EntityCondition>
    {
        public bool Default { get; set; }

        public bool WithExtenders { get; set; }

        public bool UseVMValidationOnModelBind { get; set; }

        public IEntity Owner { get; set; }

        public string FilterParametersStr { get; set; }

        /// <summary>
        /// This is set to true only at the end of a successful after-map, so a later map of the
        /// same instance skips the filter work.
        /// </summary>
        internal bool IsAlreadyMapped { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map<EntityCondition, EntityConditionVM>(entity as EntityCondition, this);
        }

        public void MapToModel()
        {
            // Owner must be set first, since it is the target of the map; the after-map hook then
            // runs against it.
            ViewModelHelper.Mapper.Map<EntityConditionVM, EntityCondition>(this, Owner as EntityCondition);
        }
    }

    /// <summary>
    /// Конфигурация маппинга для EntityConditionVM
    /// </summary>
    public class EntityConditionProfile : BaseViewModelProfile<EntityCondition, int, EntityConditionVM>
    {
        public EntityConditionProfile()
        {
            // Owner and the filter JSON exist only on the view model side; FilterParameters is
            // built by the after-map instead of being copied.
            MapEntitytoVM.ForMember(vm  => vm.Owner,    opt => opt.Ignore());
            MapEntitytoVM.ForMember(vm => vm.FilterParametersStr, opt => opt.Ignore());
            MapVMtoEntity.ForMember(entity => entity.FilterParameters, opt => opt.Ignore());

            MapVMtoEntity.AfterMap((vm, entity) =>
            {
                if (vm.IsAlreadyMapped)
                    return;

                try
                {
                    IocContainer.Get<ISessionHelper>().DoInTransaction(() =>
                    {
                        // ClassId picks the entity type, which is used both to check existing
                        // parameters and as the path of new ones.
                        Type type = ClassesByIdRegistry.GetTypeById(vm.ClassId);
                        var filterMap = FilterHelper.GetFilterFromJsonTyped<GridFilterModel>(vm.FilterParametersStr);
                        var entityFilterParametersRepository = IocContainer.Get<IEntityProjectionSettingsRepository<EntityFilterParameters>>();

                        // For example, parameters stored for another type, or a JSON string with
                        // no filters, cause the old record to be deleted and the reference
                        // cleared.
                        if (entity.FilterParameters != null && ((entity.FilterParameters.GetEntityType() != type) || filterMap == null || filterMap.Filters.IsNullOrEmpty()))
                        {
                            entityFilterParametersRepository.Delete(entity.FilterParameters.Id);
                            entity.FilterParameters = null;
                        }

                        // With no filters, nothing is saved, and the condition keeps no filter
                        // parameters.
                        if (filterMap == null || filterMap.Filters.IsNullOrEmpty())
                            return;

                        // New parameters take the condition's Code and the public profile, and
                        // they are marked as a Condition filter.
                        if (entity.FilterParameters == null)
                            entity.FilterParameters = new EntityFilterParameters()
                            {
                                Code = vm.Code,
                                EntityPath = type.FullName,
                                EntityPathSuffix = "*",
                                Profile = IocContainer.Get<IUserProfileRepository>().GetPublicProfile(),
                                FilterType = FilterType.Condition
                            };

                        EntityConditionFilterHelper helper = new EntityConditionFilterHelper();
                        helper.Init(entity.FilterParameters, type);

                        string res;

                        if (!helper.SaveProjectionParameters(filterMap, entity.FilterParameters, entityFilterParametersRepository, out res))
                        {
                            // Throwing rolls back the transaction; the exception is then passed
                            // on to the caller, so the form is rejected.
                            throw new ValidationException(res);
                        }
                    });
                }
                catch (ValidationException)
                {
                    throw;
                }
                finally
                {
                    // This runs both on success and on a thrown exception, so the view model
                    // always reflects the entity's current reference, which may be null after a
                    // deletion.
                    vm.FilterParameters = entity.FilterParameters;
                }

                // This is reached only when the transaction finished without an exception.
                vm.IsAlreadyMapped = true;
            });
        }
    }
}
