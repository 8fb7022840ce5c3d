using System;
using MiroLin.BL;

namespace MiroLin.OData.DTO
{
    /// <summary>
    /// Атрибут для того, чтобы можно было указать ДТО для сущности напрямую, без указания конкретных полей
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DtoEntityAttribute : Attribute
    {
        public DtoEntityAttribute(Type underlyingType)
        {
            // A null type is rejected when the attribute is constructed.
            UnderlyingType = underlyingType ?? throw new ArgumentNullException(nameof(underlyingType));
        }

        public Type UnderlyingType { get; }
    }
}
