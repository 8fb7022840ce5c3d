/*
 * Declares an optional ceiling of a comparable value type; null means no ceiling is set.
 */
using System;

namespace BRADEREX.Cash.BL.Helpers
{
    public interface IStepWithCeiling<TCeiling> where TCeiling : struct, IComparable
    {
        TCeiling? Ceiling { get; set; }
    }
}
