/*
 * Byte-keyed origin shapes: IOrigin is settable with a description, and IOriginInstance is
 * read-only with display text.
 */
using MiroLin.BL;

namespace MiroLin.Tech.BL.RecEngine
{
    public interface IOrigin
    {
        byte Id { get; set; }
        string Description { get; }
    }
    public interface IOriginInstance
    {
        byte Id { get; }
        string Display { get; }
    }
}
