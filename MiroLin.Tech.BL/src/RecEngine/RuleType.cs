/*
 * Rule kinds stored as bytes 0 to 3 with localized names: cancellation on either entity side,
 * reconciliation, and generation.
 */
using MiroLin.BL.Localization;
using System.ComponentModel.DataAnnotations;

namespace MiroLin.Tech.BL.RecEngine
{
    public enum RuleType : byte
    {
        /// <summary>
        /// Ent1Cancellation and Ent2Cancellation use the Bank and Gl cancellation display keys.
        /// </summary>
        [Display(Name = SR.Keys_SR.BankCancellation, ResourceType = typeof(SR))]
        Ent1Cancellation = 0,
        [Display(Name = SR.Keys_SR.GlCancellation, ResourceType = typeof(SR))]
        Ent2Cancellation = 1,
        [Display(Name = SR.Keys_SR.Reconciliation, ResourceType = typeof(SR))]
        Reconciliation = 2,
        /// <summary>
        /// Правило генерации проводки АО
        /// </summary>
        [Display(Name = SR.Keys_SR.Generation, ResourceType = typeof(SR))]
        Generation = 3
    }
}
