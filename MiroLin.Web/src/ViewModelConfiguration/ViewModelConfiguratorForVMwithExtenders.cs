/*
 * Resolves the extender types for a view model with extenders. It rejects owner types that are
 * null, non-generic or not entity-with-extenders types, then asks the IoC container by the owner's
 * first generic argument and falls back to the base lookup.
 */
using System;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration.Metadata;

namespace MiroLin.Web.ViewModelConfiguration
{
    public class ViewModelConfiguratorForVMwithExtenders<TVMEntityToExtend, TBusinessEntityToExtend, TId> : ViewModelConfigurator<TVMEntityToExtend, TId>
        where TVMEntityToExtend : class, IVMwithExtenders<TBusinessEntityToExtend>, IEntity<TId>
        where TBusinessEntityToExtend : IEntity<TId>
        where TId : IEquatable<TId>
    {
        protected override bool TryGetEntityWithExtendersTypes(Type ownerType, out Type[] extenderTypes)
        {
            // The out parameter must be assigned before the early return.
            extenderTypes = null;
            if ((ownerType == null) || !ownerType.IsEntityWithExtendersOrBase() || !ownerType.IsGenericType)
            {
                return false;
            }
             
            // For an owner type Owner<Bar>, the container lookup uses Bar; if that lookup fails,
            // the base call overwrites extenderTypes.
            return IocContainerExt.TryGetEntityExtendersForVMType(ownerType.GetGenericArguments()[0], out extenderTypes) || base.TryGetEntityWithExtendersTypes(ownerType, out extenderTypes);
        }
    }
}
