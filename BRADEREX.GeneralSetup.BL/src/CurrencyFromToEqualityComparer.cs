/*
 * Treats two CurrencyRate records as equal when their source and target currency Ids match,
 * whatever their date, place or rates.
 */
using System;
using System.Collections.Generic;

namespace BRADEREX.GeneralSetup.BL
{
    public sealed class CurrencyFromToEqualityComparer : EqualityComparer<CurrencyRate>
    {
        public override bool Equals(CurrencyRate x, CurrencyRate y)
        {
            return x == y || (x != null && y != null && x.CurrFrom.Id == y.CurrFrom.Id && x.CurrTo.Id == y.CurrTo.Id);
        }

        public override int GetHashCode(CurrencyRate obj)
        {
            if (obj == null)
                throw new ArgumentNullException(nameof(obj));

            // Summing the two hashes makes a pair and its reverse collide, though Equals still
            // tells them apart.
            return obj.CurrFrom.Id.GetHashCode() + obj.CurrTo.Id.GetHashCode();
        }
    }
}
