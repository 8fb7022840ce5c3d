using System;

namespace MiroLin.BL.Serialization
{
    /// <summary>Left out even of the full dumps that write [JsonIgnore] properties (JsonIgnoreAttributeIgnorerContractResolver).</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class CustomJsonIgnoreAttribute : Attribute
    {
    }
}
