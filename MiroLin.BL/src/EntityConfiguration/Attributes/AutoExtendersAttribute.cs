/*
 * Class attribute that lists extender types; the constructor checks each listed type against
 * IEntityExtender and stores them as a read-only collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class AutoExtendersAttribute : Attribute
    {
        public AutoExtendersAttribute(params Type[] extenderTypes)
        {
            // GetInterfaces includes interfaces inherited through base types, and an empty list
            // passes because All is true for no elements.
            if (!extenderTypes.All(t => t.GetInterfaces().Contains(typeof(IEntityExtender))))
            {
                throw new ArgumentException(
                    "Some of specified classes are not an extenders! Use this attr only with extenders.",
                    nameof(extenderTypes));
            }

            DependentExtenders = extenderTypes.ToList();
        }

        public IReadOnlyCollection<Type> DependentExtenders { get; }
    }
}
