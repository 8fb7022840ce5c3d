/*
 * Marker attribute with no data, allowed only on properties and fields.
 */
namespace MiroLin.BL
{
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field)]
    public sealed class SkipPropertyInMappingAttribute : System.Attribute
    {
    }
}
