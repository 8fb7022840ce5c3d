/*
 * Validates Currency on top of the natural-id checks, so a two-letter Id, a four-digit NumCode or
 * a DecimalsNumber of 5 fails.
 */
using MiroLin.BL.Validation;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyValidator : EntityWithNaturalIdValidator<Currency>
    {
        public CurrencyValidator()
        {
            Define(x => x.Id).LengthBetween(3, 3);
            Define(x => x.NumCode).LengthBetween(0, 3);
            Define(x => x.Description).NotNullableAndNotEmpty();
            Define(x => x.DecimalsNumber).LessThanOrEqualTo(4);
        }
    }
}
