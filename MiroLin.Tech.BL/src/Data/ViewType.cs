using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.Data
{
    /// <summary>
    /// Byte-backed view kinds with implicit values 0 to 2.
    /// </summary>
    public enum ViewType : byte
    {
        Grid,
        Pivot,
        Chart,
    }
}
