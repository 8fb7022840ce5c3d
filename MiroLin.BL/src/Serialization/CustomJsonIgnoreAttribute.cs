using System;

namespace MiroLin.BL.Serialization
{
    /// <summary>Keeps a property out of JSON even where [JsonIgnore] is overridden (JsonIgnoreAttributeIgnorerContractResolver), and out of the Excel export.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class CustomJsonIgnoreAttribute : Attribute
    {
    }
}
