/*
 * Class-level marker derived from EntityConfigurationAttribute, with no data of its own.
 */
using System;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class IncludeToBatchUpdateExplicitAttribute : EntityConfigurationAttribute
    {
    }
}
