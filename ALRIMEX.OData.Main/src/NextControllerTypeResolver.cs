/*
 * Supplies controller types to Web API: given an assemblies resolver it behaves like the default
 * resolver, but given null it returns, as a read-only list, the implementation types of the
 * components registered in the Windsor kernel as assignable to ODataController.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http.Dispatcher;
using Castle.MicroKernel;

namespace ALRIMEX.OData.Main
{
    public sealed class NextControllerTypeResolver : DefaultHttpControllerTypeResolver
    {
        private readonly IKernel _containerKernel;

        public NextControllerTypeResolver(IKernel containerKernel)
        {
            _containerKernel = containerKernel;
        }

        public override ICollection<Type> GetControllerTypes(IAssembliesResolver assembliesResolver)
        {
            if (assembliesResolver != default)
                return base.GetControllerTypes(assembliesResolver);

            ICollection<Type> types = _containerKernel
                .GetAssignableHandlers(typeof(Microsoft.AspNet.OData.ODataController))
                .Select(e => e.ComponentModel.Implementation)
                .ToList()
                .AsReadOnly();

            return types;
        }
    }
}
