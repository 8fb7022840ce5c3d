/*
 * Class-level marker derived from EntityConfigurationAttribute; it carries no data.
 */
using System;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExcludeFromBatchUpdateAttribute : EntityConfigurationAttribute
    {
    }
}
