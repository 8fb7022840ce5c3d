using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// Тип проверки
    /// </summary>
    public enum CheckType : byte
    {
        /// <summary>
        /// Обе проверки
        /// </summary>
        [Display(Name = SR.Keys_SR.Both, ResourceType = typeof(SR)), FieldHint("CondCheckTypeDefaultHint", typeof(SR))]
        Both = 0,
        /// <summary>
        /// Проверка оригинала
        /// </summary>
        [Display(Name = SR.Keys_SR.Original, ResourceType = typeof(SR)), FieldHint("CondCheckTypeInitialHint", typeof(SR))]
        Initial = 1,
        /// <summary>
        /// Проверка модификации
        /// </summary>
        [Display(Name = SR.Keys_SR.Modified, ResourceType = typeof(SR)), FieldHint("CondCheckTypeCurrentHint", typeof(SR))]
        Current = 2,
        /// <summary>
        /// Нет проверки
        /// </summary>
        [Display(Name = SR.Keys_SR.No, ResourceType = typeof(SR)), FieldHint("CondCheckTypeNoHint", typeof(SR))]
        No = 3
    }
}
