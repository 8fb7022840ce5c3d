/*
 * Extension helpers for view models: they resolve the global AutoMapper mapper, detect IViewModel
 * types, map a view-model type to the business type given as its IViewModel generic argument, and
 * push a view model's data onto a business model.
 */
using System;
using MiroLin.BL;
using MiroLin.Tools;

namespace MiroLin.Web.ViewModels
{
    /// <summary>
    /// Helper to extend IViewModel
    /// </summary>
    public static class ViewModelHelper
    {
	    /// <summary>
	    /// Resolved from the container on each access.
	    /// </summary>
	    public static AutoMapper.IMapper Mapper { get => IocContainer.Get<IMapperHelper>().GlobalMapper; }

		public static string GetOwnerPropertyName()
	    {
		    return "Owner";
	    }

	    public static bool IsOwnerPropertyName(this string propertyName)
	    {
			// The comparison is ordinal, so the match is case-sensitive, and a null name gives
			// false.
			return String.CompareOrdinal(propertyName, GetOwnerPropertyName()) == 0;
		}

		public static bool IsViewModel(this Type type)
	    {
		    if (type == null)
			    return false;

		    return type.IsImplementInterface(typeof(IViewModel));
	    }

        public static Type GetBusinessModelType(this Type type)
	    {
		    // Types that are not view models, null included, are returned unchanged.
		    if (!IsViewModel(type))
			    return type;

		    return type.GetImplementedGenericInterface(typeof(IViewModel<>)).GetGenericArguments()[0];
	    }

	    /// <summary>
	    /// Apply data from VM to model and return the model
	    /// </summary>
	    public static IEntity GetBaseBusinessModel(this IViewModel vm, IEntity model)
	    {
		    if (vm == null)
			    throw new ArgumentNullException(nameof(vm));

		    // Owner must be set before MapToModel runs; the result is read back from Owner
		    // afterwards, and the view model keeps the model as its Owner.
		    vm.Owner = model;
		    vm.MapToModel();

		    return vm.Owner;
	    }
    }
}
