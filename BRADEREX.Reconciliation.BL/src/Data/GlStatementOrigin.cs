/*
 * Defines the balancing origin kind, with id 12 and a localized display name, applicable to GL
 * statement origin containers. StatementOriginRec holds one shared instance of each origin kind,
 * so other code can compare an entry's Origin against them.
 */
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;


namespace BRADEREX.Reconciliation.BL.Data
{
    [OriginInstanceApplicability(typeof(GlStatementOrigin))] 
    public class BalancingOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 12;

        public override byte Id => ID_VAL;

        public override string Display =>
            SR.StatementOrigin_Balancing;
    }

    /// <summary>
    /// Провенанс выданности проводок ГК.
    /// </summary>
    public static class StatementOriginRec
    {
        public static IOriginInstance Imported { get; } = new ImportedOrigin();
        public static IOriginInstance ManualCreated { get; } = new ManualCreatedOrigin();
        public static IOriginInstance Balancing { get; } = new BalancingOrigin();

        /// <summary>
        /// Начальные остатки или корректировки.
        /// </summary>
        public static IOriginInstance InitialOrCorrection { get; } = new InitialOrCorrectionOrigin();
    }
}
