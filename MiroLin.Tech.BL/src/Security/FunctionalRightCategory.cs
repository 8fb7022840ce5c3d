using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.Security
{
    /// <summary>
    /// Категория функционального права
    /// </summary>
    public enum FunctionalRightCategory : byte
    {
        /// <summary>
        /// Доступ
        /// </summary>
        [Display(Name = SR.Keys_SR.FunctionalRightCategory_Access, ResourceType = typeof(SR))]
        Access = 0,
        
        /// <summary>
        /// Исключение доступа
        /// </summary>
        [Display(Name = SR.Keys_SR.FunctionalRightCategory_AccessException, ResourceType = typeof(SR))]
        AccessException = 1,
        
        /// <summary>
        /// Операция
        /// </summary>
        [Display(Name = SR.Keys_SR.FunctionalRightCategory_Operation, ResourceType = typeof(SR))]
        Operation = 3,

        /// <summary>
        /// Модификация
        /// </summary>
        [Display(Name = SR.Keys_SR.FunctionalRightCategory_Modification, ResourceType = typeof(SR))]
        Modification = 2
    }
}
