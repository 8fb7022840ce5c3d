/*
 * Byte-backed bank balance type with TransTp stored as 0 and ValueTp as 1.
 */
namespace BRADEREX.Cash.BL.Data
{
    public enum BalTypeCashBnk : byte
    {
        TransTp = 0,

        ValueTp = 1
    }
}
