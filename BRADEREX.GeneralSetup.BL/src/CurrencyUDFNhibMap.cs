/*
 * NHibernate mapping for CurrencyUDF, adding nothing to the base EntityUDFNhibMap.
 */
using MiroLin.Tech.BL.UDF;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyUDFNhibMap : EntityUDFNhibMap<CurrencyUDF, Currency, string>
    {
    }
}
