using System;
using System.ComponentModel.DataAnnotations;
using System.Web;

namespace MiroLin.Tech.BL.RecEngine
{
    /// <summary>
    /// Values are powers of two so they combine; EditedMisc | EditedAmt is 10. NotEdited is 1, not
    /// 0, so it is a real bit that can be combined with the others.
    /// </summary>
    [Flags]
    public enum OriginFlags : byte
    {
        /// <summary>
        /// Значения изменить нельзя
        /// </summary>
        [Display(Name = SR.Keys_SR.OriginFlags_NotEdited, ResourceType = typeof(SR))]
        NotEdited = 1,
        /// <summary>
        /// Была разрешена модификация не ключевых полей
        /// </summary>
        [Display(Name = SR.Keys_SR.OriginFlags_EditedMisc, ResourceType = typeof(SR))]
        EditedMisc = 2,
        /// <summary>
        /// Была разрешена модификация ключевых полей
        /// </summary>
        [Display(Name = SR.Keys_SR.OriginFlags_EditedDims, ResourceType = typeof(SR))]
        EditedDims = 4,
        /// <summary>
        /// Была разрешена модификация суммы и валюты
        /// </summary>
        [Display(Name = SR.Keys_SR.OriginFlags_EditedAmt, ResourceType = typeof(SR))]
        EditedAmt = 8
    }
}
