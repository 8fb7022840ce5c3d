/*
 * Contract for producing balancing transfers against a pivot account on a date, either from a set
 * of accounts or from proposal amounts already computed per account, and for exposing the settings
 * the service was built with.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup;

namespace BRADEREX.Cash.BL.AutomaticBalancing
{
    public interface IAutomaticBalancingService
    {
        AutomaticBalancingSettings Settings { get; }

        ResetTermsSettings ResetTermSettings { get; }

        IList<BalancingTransfer> Balance(Account2Cash pivotAccount, IReadOnlyCollection<Account2Cash> accounts, DateTime date);

        IList<BalancingTransfer> Balance(Account2Cash pivotAccount, IReadOnlyDictionary<Account2Cash, decimal> proposals, DateTime date);
    }
}
