/*
 * Compares Currency instances by Id, so the same reference or two nulls count as equal.
 */
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.BL
{
    public sealed class CurrencyEqualityComparer : EqualityComparer<Currency>
    {
        public override bool Equals(Currency x, Currency y)
        {
            return x == y || (x != null && y != null && x.Id == y.Id);
        }

        public override int GetHashCode(Currency obj)
        {
            // A null instance and any null Id get one shared fixed hash.
            return obj?.Id != null ? obj.Id.GetHashCode() : string.Empty.GetHashCode();
        }
    }
}
