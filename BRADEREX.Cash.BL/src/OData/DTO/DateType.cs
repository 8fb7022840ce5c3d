/*
 * Defines value and transaction dates with the same numbers as CashDateType, 0 and 1, but
 * int-backed and without display names.
 */
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.OData.DTO
{
    public enum DateType
    {
        Value = 0,
        Transaction = 1
    }
}
