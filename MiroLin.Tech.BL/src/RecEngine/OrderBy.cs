using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Members have implicit values, Ascending 0 and Descending 1; inserting a member shifts later
    /// values.
    /// </summary>
    public enum OrderBy : byte
    {
        /// <summary>
        ///     По возрастанию
        /// </summary>
        Ascending,

        /// <summary>
        ///     По убыванию
        /// </summary>
        Descending
    }
}
