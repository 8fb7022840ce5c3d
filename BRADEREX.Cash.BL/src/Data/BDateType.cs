/*
 * Chooses between value date, stored as 0, and transaction date, stored as 1.
 */
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Data
{
    public enum BDateType
    {
        Value = 0,

        Transaction = 1
    }
}
