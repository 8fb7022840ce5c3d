using BRADEREX.Cash.BL.Data;
using BRADEREX.GeneralSetup.BL.BMT;
using System.Collections.Generic;
namespace BRADEREX.Cash.BL.Setup;
/// <summary>
/// Both overloads return fee cash flows; the id-based one avoids building a full cash flow.
/// </summary>
public interface IFeeBL
{
    /// <summary>
    /// Generate fees by cashFlow
    /// </summary>
    /// <param name="cashFlow">The cashflow</param>
    /// <returns>List returned but updated cashflow</returns>
    IReadOnlyCollection<CashFlow> GetFees(CashFlow cashFlow);

    /// <summary>
    /// Generate fees by parameter, use only in case when you need fees and don't want to recreate cashflow and collect all information
    /// </summary>
    /// <param name="accountId">account</param>
    /// <param name="flowCodeId">flowcode</param>
    /// <param name="trnAmount">the amount</param>
    /// <param name="trnCurrencyId">the currency</param>
    /// <param name="isDebit">is debit</param>
    /// <param name="quotPlaceId">quotplace</param>
    /// <returns>returns list</returns>
    IReadOnlyCollection<CashFlow> GetFees(long accountId, int flowCodeId, decimal trnAmount, string trnCurrencyId, bool isDebit, int quotPlaceId);
}
