/*
 * Defines further origin kinds for cash flows. Each is a BaseOriginInstance with a fixed byte Id
 * and a localized display text, and each is marked as applicable to CashFlowOrigin.
 * StatementOriginCash then gathers ready-made instances of most of these kinds and of the
 * imported, manual and initial-or-correction origins, so callers share one object per origin
 * instead of constructing new ones.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>
    /// The same applicability attribute sits on every origin class in this file and binds it to
    /// CashFlowOrigin.
    /// </summary>
    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class TreasuryOrigin : BaseOriginInstance
    {
        /// <summary>
        /// ID_VAL is an int constant; Id converts it to byte implicitly because the constant fits,
        /// and a value over 255 would not compile. The ids used in this file are 4, 6 to 11, 13 and
        /// 20 to 22, none repeated.
        /// </summary>
        public const int ID_VAL = 4;

        public override byte Id => ID_VAL;

        public override string Display => SR.StatementOrigin_Treasury;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class ReconciliationCreatedOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 6;

        public override byte Id => ID_VAL;

        public override string Display => SR.StatementOrigin_ReconciliationCreated;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class ZBAOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 7;

        public override byte Id => ID_VAL;

        public override string Display => SR.StatementOrigin_ZBA;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class AutomaticBalancingOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 8;

        public override byte Id => ID_VAL;

        public override string Display => SR.StatementOrigin_AutomaticBalancing;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class IntercoPaymentOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 9;

        public override byte Id => ID_VAL;

        public override string Display => SR.StatementOrigin_IntercoPayment;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class PaymentOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 10;

        public override byte Id => ID_VAL;

        public override string Display => SR.StatementOrigin_Payment;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class SpotExchangeOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 11;

        public override byte Id => ID_VAL;

        /// <summary>
        /// Display uses a general resource key here, as Premium, BreakdownRule and Periodic below
        /// do, rather than a StatementOrigin_ key.
        /// </summary>
        public override string Display => SR.SpotExchange;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class PremiumOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 13;

        public override byte Id => ID_VAL;

        public override string Display => SR.Premium;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class AlgCreatedOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 20;

        public override byte Id => ID_VAL;

        public override string Display => SR.StatementOrigin_AlgCreated;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class BreakdownOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 21;

        public override byte Id => ID_VAL;

        public override string Display => SR.BreakdownRule;
    }

    [OriginInstanceApplicability(typeof(CashFlowOrigin))]
    public class PeriodicOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 22;

        public override byte Id => ID_VAL;

        public override string Display => SR.Periodic;
    }

    /// <summary>
    /// Each get-only auto-property is initialized once, when the class is first used, so every
    /// reader gets the same instance.
    /// </summary>
    public static class StatementOriginCash
    {
        public static IOriginInstance Imported { get; } = new ImportedOrigin();

        public static IOriginInstance ManualCreated { get; } = new ManualCreatedOrigin();

        public static IOriginInstance Treasury { get; } = new TreasuryOrigin();

        public static IOriginInstance InitialOrCorrection { get; } = new InitialOrCorrectionOrigin();

        public static IOriginInstance ReconciliationCreated { get; } = new ReconciliationCreatedOrigin();

        public static IOriginInstance AlgCreated { get; } = new AlgCreatedOrigin();

        public static IOriginInstance ZBA { get; } = new ZBAOrigin();

        public static IOriginInstance AutomaticBalancing { get; } = new AutomaticBalancingOrigin();

        public static IOriginInstance IntercoPayment { get; } = new IntercoPaymentOrigin();

        public static IOriginInstance Payment { get; } = new PaymentOrigin();

        public static IOriginInstance SpotExchange { get; } = new SpotExchangeOrigin();

        public static IOriginInstance Premium { get; } = new PremiumOrigin();
        public static IOriginInstance Periodic { get; } = new PeriodicOrigin();
    }
}
