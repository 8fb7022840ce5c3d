using BRADEREX.Cash.BL.BankAccountAnalysis;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tools;
using System;
using System.Collections.Generic;

namespace BRADEREX.Cash.BL.Setup;

public interface IBankContractTermRepository : IBestMatchTriangleEntityWithDateRangeRepository<BankContractTerm, long>
{
    /// <summary>
    /// Returns authorization limit and isBalanceCalculated flag by AutoCashPooling term for specified scheme with strict
    /// company
    /// </summary>
    /// <param name="autoCshPoolTerm">AutoCashPooling Term</param>
    /// <param name="date">date when to search for contract term</param>
    /// <returns>authorization limit</returns>
    decimal GetAuthLimitByAutoCshPoolTerm(AutomaticCashPoolingTerm autoCshPoolTerm, DateTime date);

    (decimal? authLimit, bool useInFC)[] GetAuthLimitByCPWFilter(CashGridFilter filter, IReadOnlyCollection<Account2Cash> accounts, IList<ICashGridPeriod> periods);
}
