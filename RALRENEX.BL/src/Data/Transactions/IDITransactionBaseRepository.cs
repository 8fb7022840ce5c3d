/*
 * Declares repository operations for transactions: updating currency and interest rates within an
 * optional maturity window, checking rate-update conditions, reading outstanding principal on a
 * date, listing outstandings and loading interests. The non-generic interface takes plain objects,
 * so callers can use it without knowing the transaction type. The generic interface adds typed
 * overloads, schedule recalculation, lookup of the next version and creation of a renegotiation,
 * and it inherits the extended repository with long keys. The short-term and long-term repository
 * interfaces add nothing beyond their type parameters.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL;
using static RALRENEX.BL.Setup.Transaction.RateUpdateParams;

namespace RALRENEX.BL.Data.Transactions
{
	public interface IDITransactionBaseRepository
    {
		void UpdateCurrencyRates(object entity, DateTime? maturityFrom, DateTime? maturityTo, bool flatFees);

		void UpdateInterestRates(object entity, DateTime? maturityFrom, DateTime? maturityTo, bool feesAndTaxes, bool flatFees);

		bool CheckUpdateRatesConditions(object entity, RALRENEX.BL.Setup.Transaction.RateUpdateParams updateParams);

		decimal GetOutstandingPrincipalOnDate(object entity, DateTime date);

		/// <summary>
		/// Each entry pairs a date with a decimal amount, and callers get the list read-only.
		/// </summary>
		IReadOnlyList<(DateTime, decimal)> GetTransactionOutstandings(object entity);

		TransactionInterests GetInterests(object entity);
	}

    /// <summary>
    /// An implementer must provide both the object-typed and the TTrn-typed overloads of both rate
    /// updates, since their signatures differ.
    /// </summary>
    public interface IDITransactionBaseRepository<TTrn> : IRepositoryExtended<TTrn, long>, IDITransactionBaseRepository
        where TTrn : BRADEREX.Cash.BL.Data.CashFlowsGeneration.CashFlowsGenerator
    {
		void UpdateCurrencyRates(TTrn entity, DateTime? maturityFrom, DateTime? maturityTo, bool flatFees);

		void UpdateInterestRates(TTrn entity, DateTime? maturityFrom, DateTime? maturityTo, bool feesAndTaxes, bool flatFees);

		void RecalculateSchedule(TTrn entity, bool recalcAll, UpdateInterestRatesFilter ratesFilter = null);

		TTrn GetNextVersion(TTrn entity);

		EntityWithExtenders<TTrn, long> CreateRenegotiation(EntityWithExtenders<TTrn, long> entity, RenegotiationType renegotiationType);
	}
}

namespace RALRENEX.BL.Data.Transactions.ShortTerm
{
    /// <summary>Repository of the short-term transactions.</summary>
    public interface IShortTermTransactionRepository<TTrn, TSchedule, TTax, TFee, TPenalty> : IDITransactionBaseRepository<TTrn>
        where TTrn : BaseTransactionDI, new()
    {
    }
}

namespace RALRENEX.BL.Data.Transactions.Term
{
    /// <summary>Repository of the long-term transactions.</summary>
    public interface ILongTermTransactionRepository<TTrn, TSchedule, TTax, TFee, TPenalty, TSetup, TPayment> : IDITransactionBaseRepository<TTrn>
        where TTrn : BaseTransactionDI, new()
    {
    }
}
