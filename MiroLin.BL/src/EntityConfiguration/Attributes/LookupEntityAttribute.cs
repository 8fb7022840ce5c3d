/*
 * Class-level configuration attribute with one flag, IsComplexEntity, which is false unless the
 * constructor is given true.
 */
using System;
using JetBrains.Annotations;

namespace MiroLin.BL.EntityConfiguration.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    [UsedImplicitly]
    public sealed class LookupEntityAttribute : EntityConfigurationAttribute
    {
        public bool IsComplexEntity { get; }

        public LookupEntityAttribute(bool isComplexEntity = false) => IsComplexEntity = isComplexEntity;
    }
}
