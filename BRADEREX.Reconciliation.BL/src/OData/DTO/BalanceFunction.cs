/*
 * Plain carriers for an account balance on a date. AccountBalanceResultDTO adds a code to a copy
 * of a BalanceResultDTO, while BalanceResultWithCodeDTO holds similar data with an int Id and is
 * not derived from either class.
 */
using System;

namespace BRADEREX.Reconciliation.BL.OData.DTO
{
    internal class BalanceResultDTO
    {
        public long AccountId { get; set; }

        public DateTime Date { get; set; }

        public decimal Balance { get; set; }

        public BalanceResultDTO()
        {
        }

        /// <summary>
        /// Copies the three values one field at a time. Nothing checks the argument, so passing
        /// null throws a NullReferenceException.
        /// </summary>
        public BalanceResultDTO(BalanceResultDTO balanceResultDTOBase)
        {

            this.AccountId = balanceResultDTOBase.AccountId;
            this.Date = balanceResultDTOBase.Date;
            this.Balance = balanceResultDTOBase.Balance;
        }
    }

    internal class AccountBalanceResultDTO : BalanceResultDTO
    {
        public string Code { get; set; }

        public AccountBalanceResultDTO(
            BalanceResultDTO balanceResultDTOBase,
            string code)
            : base(balanceResultDTOBase)
        {

            this.Code = code;
        }
    }

    internal class BalanceResultWithCodeDTO
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public DateTime Date { get; set; }

        public decimal Balance { get; set; }

        public BalanceResultWithCodeDTO()
        {
        }
    }
}
