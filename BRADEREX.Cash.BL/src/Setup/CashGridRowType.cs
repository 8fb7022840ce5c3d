/*
 * Declares three byte-backed cash grid row kinds, numbered 0 to 2.
 */
namespace BRADEREX.Cash.BL.Setup;

public enum CashGridRowType : byte
{
    System,
    Category,
    Code
}
