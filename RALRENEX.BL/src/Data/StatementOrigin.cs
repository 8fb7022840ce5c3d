/*
 * Defines the origin kinds that statements can carry for DI transactions, one class per kind, each
 * giving a fixed byte Id and a localized Display text on top of BaseOriginInstance.
 * StatementOriginDI holds one shared instance of each kind, built once when that static class is
 * first used, so callers compare and pass around the same objects. Every class carries the same
 * applicability attribute naming CashFlowOrigin. The Ids are distinct and run from 100 to 108, but
 * the classes are declared out of Id order.
 */
using MiroLin.Tech.BL.RecEngine;

namespace RALRENEX.BL.Data
{
    /// <summary>
    /// Each property is a get-only auto-property with an initializer, so every read returns the
    /// same instance for the life of the application domain.
    /// </summary>
    public static class StatementOriginDI
    {
        public static IOriginInstance StraightLoan { get; } = new StraightLoanOrigin();
        public static IOriginInstance Discount { get; } = new DiscountOrigin();
        public static IOriginInstance BondCredit { get; } = new BondCreditOrigin();
        public static IOriginInstance TermDeposit { get; } = new TermDepositOrigin();
        public static IOriginInstance TermBorrowing { get; } = new TermBorrowingOrigin();
        public static IOriginInstance TermLoan { get; } = new TermLoanOrigin();
        public static IOriginInstance MovableLeasing { get; } = new MovableLeasingOrigin();
        public static IOriginInstance CreditLine { get; } = new CreditLineOrigin();
        public static IOriginInstance AuthorizationLine { get; } = new AuthorizationLineOrigin();
    }


    /// <summary>
    /// The attribute ties this origin to CashFlowOrigin; every origin class below repeats the same
    /// attribute, so a new origin kind would need it too to be treated alike.
    /// </summary>
    [OriginInstanceApplicability(typeof(BRADEREX.Cash.BL.Data.CashFlowOrigin))]
    public class StraightLoanOrigin : BaseOriginInstance
    {
        /// <summary>
        /// ID_VAL is an int constant but Id returns byte; the implicit conversion only compiles
        /// while the constant is between 0 and 255, so a new Id must stay in that range and must
        /// not reuse 100 to 108.
        /// </summary>
        public const int ID_VAL = 100;
        public override byte Id => ID_VAL;
        public override string Display => SR.StatementOrigin_StraightLoan;
    }

    [OriginInstanceApplicability(typeof(BRADEREX.Cash.BL.Data.CashFlowOrigin))]
    public class DiscountOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 104;
        public override byte Id => ID_VAL;
        public override string Display => SR.StatementOrigin_Discount;
    }

    [OriginInstanceApplicability(typeof(BRADEREX.Cash.BL.Data.CashFlowOrigin))]
    public class BondCreditOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 105;
        public override byte Id => ID_VAL;
        public override string Display => SR.StatementOrigin_BondCredit;
    }

    [OriginInstanceApplicability(typeof(BRADEREX.Cash.BL.Data.CashFlowOrigin))]
    public class TermDepositOrigin : BaseOriginInstance
    {
        /// <summary>
        /// TermDeposit takes 101 even though it is declared after Discount (104) and BondCredit
        /// (105), so Ids cannot be inferred from declaration order.
        /// </summary>
        public const int ID_VAL = 101;
        public override byte Id => ID_VAL;
        /// <summary>
        /// This class and the four after it read keys without the StatementOrigin_ prefix used by
        /// the first three classes.
        /// </summary>
        public override string Display => SR.TermDeposit;
    }

    [OriginInstanceApplicability(typeof(BRADEREX.Cash.BL.Data.CashFlowOrigin))]
    public class TermBorrowingOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 102;
        public override byte Id => ID_VAL;
        public override string Display => SR.TermBorrowing;
    }

    [OriginInstanceApplicability(typeof(BRADEREX.Cash.BL.Data.CashFlowOrigin))]
    public class TermLoanOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 103;
        public override byte Id => ID_VAL;
        public override string Display => SR.TermLoan;
    }

    [OriginInstanceApplicability(typeof(BRADEREX.Cash.BL.Data.CashFlowOrigin))]
    public class MovableLeasingOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 108;
        public override byte Id => ID_VAL;
        public override string Display => SR.MovableLeasing;
    }

    [OriginInstanceApplicability(typeof(BRADEREX.Cash.BL.Data.CashFlowOrigin))]
    public class CreditLineOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 106;
        public override byte Id => ID_VAL;
        public override string Display => SR.CreditLine;
    }

    [OriginInstanceApplicability(typeof(BRADEREX.Cash.BL.Data.CashFlowOrigin))]
    public class AuthorizationLineOrigin : BaseOriginInstance
    {
        public const int ID_VAL = 107;
        public override byte Id => ID_VAL;
        public override string Display => SR.AuthorizationLine;
    }
}
