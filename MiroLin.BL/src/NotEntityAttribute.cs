/*
 * Marker attribute for classes that carries no data, so only its presence matters.
 */
namespace MiroLin.BL
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class NotEntityAttribute : System.Attribute
    {
    }
}
