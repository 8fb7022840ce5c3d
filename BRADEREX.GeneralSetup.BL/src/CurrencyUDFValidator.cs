/*
 * Validates CurrencyUDF with the base EntityUDFValidator rules and no additions.
 */
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyUDFValidator : EntityUDFValidator<CurrencyUDF, Currency, string>
    {
    }
}
