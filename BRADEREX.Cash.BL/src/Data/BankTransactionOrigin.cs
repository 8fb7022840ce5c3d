/*
 * Origin container for bank transactions, with display text taken from both the Cash and the
 * GeneralSetup resources; it keeps the base container's origin instances unchanged.
 */
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
    [DisplayResource(typeof (SR), typeof (GeneralSetup.BL.SR))]
    public class BankTransactionOrigin : BaseOriginContainer
    {
        public BankTransactionOrigin() : base()
        {
        }

        public BankTransactionOrigin(byte id) : base(id)
        {
        }

        public BankTransactionOrigin(IOriginInstance origin) : base(origin)
        {
        }

        /// <summary>
        /// Shared default instance, created once from id 3.
        /// </summary>
        public static BankTransactionOrigin Default { get; } = new BankTransactionOrigin((byte)3);
    }
}
