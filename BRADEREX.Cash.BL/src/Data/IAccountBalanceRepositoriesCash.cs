using BRADEREX.Cash.BL.Setup;
using System;
using MiroLin.BL;
using MiroLin.Tech.BL.BalanceEngine;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
    /// <summary>Balances of cash accounts, kept by transaction date and by value date.</summary>
    public interface IAccountBalanceBaseRepositoryCash<TAccBal, TAcc, in TSt, TStId, in TStatusEnum, in TBalType> :
        IAccountBalanceBaseRepository<TAccBal, TAcc, TSt, TStId, TStatusEnum, TBalType>
        where TAccBal : AccountBalanceBaseCash<TAcc>
        where TAcc : IEntity<long>
        where TSt : EntityVersioned<TStId>
        where TStId : IEquatable<TStId>
        where TStatusEnum : struct, Enum
        where TBalType : struct, Enum
    {
    }

    /// <summary>Balances of the cash accounts computed from their cash flows.</summary>
    public interface IAccountCfBalanceRepository :
        IAccountBalanceBaseRepositoryCash<AccountBalanceCf, Account2Cash, CashFlow, long, CashFlowStatus, BalTypeCashCf>
    {
    }

    /// <summary>Balances of the cash accounts computed from their bank transactions.</summary>
    public interface IAccountBnkBalanceRepository :
        IAccountBalanceBaseRepositoryCash<AccountBalanceBnk, Account2Cash, BankTransaction, long, ReconciledEntityDefStatus, BalTypeCashBnk>
    {
    }
}
