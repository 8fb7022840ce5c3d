/*
 * Calls ODataConventionModelBuilder's generic EntitySet<T>(string) through reflection, so an
 * entity set can be registered from a runtime Type. The MethodInfo is looked up once and closed
 * over entityType on each call.
 */
using System;
using System.Reflection;
using Microsoft.AspNet.OData.Builder;

namespace MiroLin.OData.Extensions
{
    public static class ODataConventionModelBuilderExtentions
    {
        private static readonly MethodInfo _entitySetMethod = typeof(ODataConventionModelBuilder)
            .GetMethod("EntitySet", BindingFlags.Instance | BindingFlags.Public);

        public static object EntitySet(this ODataConventionModelBuilder builder, Type entityType, string entitySet)
        {
            // A null MethodInfo means the lookup found nothing, which is reported as an
            // InvalidOperationException instead of a null dereference.
            if (_entitySetMethod != null)
                return _entitySetMethod
                    .MakeGenericMethod(entityType)
                    .Invoke(builder, new object[] { entitySet });
            else
                throw new InvalidOperationException("EntitySet method is not present in ODataConventionModelBuilder");
        }
    }
}
