/*
 * Defines the data shapes for balance results and a converter from the shared date type to two
 * cash balance-type enums. BalanceResultDTO holds an account id, date, date type and balance. Its
 * copy constructor lets AccountBalanceResultDTO take an existing result and add a code to it.
 * BalanceResultWithCodeDTO is a separate shape that keys on an int Id plus a code.
 * DateTypeConverter accepts only the Value and Transaction date types and throws for any other
 * value.
 */
using System;
using AutoMapper;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.Payment;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.OData.DTO;

namespace BRADEREX.Cash.BL.OData.DTO
{
    internal class BalanceResultDTO
    {
        public long AccountId { get; set; }
        public DateTime Date { get; set; }

        public DateType DateType { get; set; }

        public decimal Balance { get; set; }

        public BalanceResultDTO() { }

        /// <summary>
        /// Copies all four properties one by one. Passing null throws a NullReferenceException on
        /// the first property read.
        /// </summary>
        public BalanceResultDTO(BalanceResultDTO balanceResultDTOBase)
        {
            AccountId = balanceResultDTOBase.AccountId;
            Date = balanceResultDTOBase.Date;
            DateType = balanceResultDTOBase.DateType;
            Balance = balanceResultDTOBase.Balance;
        }
    }
    internal class AccountBalanceResultDTO : BalanceResultDTO
    {
        public string Code { get; set; }

        /// <summary>
        /// The base copy runs before Code is assigned, so the new object carries the copied balance
        /// fields plus the given code.
        /// </summary>
        public AccountBalanceResultDTO(BalanceResultDTO balanceResultDTOBase, string code) : base(balanceResultDTOBase)
        {
            Code = code;
        }
    }

    /// <summary>
    /// Does not inherit from BalanceResultDTO, and uses an int Id rather than a long AccountId.
    /// </summary>
    internal class BalanceResultWithCodeDTO
    {
        public int Id { get; set; }

        public string Code { get; set; }
        public DateTime Date { get; set; }

        public DateType DateType { get; set; }

        public decimal Balance { get; set; }
    }


    internal static class DateTypeConverter
    {
        /// <summary>
        /// Value maps to ValueTp and Transaction maps to TransTp.
        /// </summary>
        internal static BalTypeCashBnk ConvertToCashBnk(DateType type)
        {
            switch (type)
            {
                case DateType.Value:
                    return BalTypeCashBnk.ValueTp;
                case DateType.Transaction:
                    return BalTypeCashBnk.TransTp;
            }

            // Reached for any DateType value other than Value and Transaction, because the switch
            // has no default branch.
            throw new ArgumentException("Wrong type", nameof(type));
        }
        /// <summary>
        /// Uses the same two-case mapping as ConvertToCashBnk but targets the cash-flow enum: Value
        /// becomes ValueFlow and Transaction becomes TransFlow.
        /// </summary>
        internal static BalTypeCashCf ConvertToCashCf(DateType type)
        {
            switch (type)
            {
                case DateType.Value:
                    return BalTypeCashCf.ValueFlow;
                case DateType.Transaction:
                    return BalTypeCashCf.TransFlow;
            }

            throw new ArgumentException("Wrong type", nameof(type));
        }
    }
}
