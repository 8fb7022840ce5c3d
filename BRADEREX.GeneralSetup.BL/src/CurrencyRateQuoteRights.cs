/*
 * Rights for CurrencyRateQuote based on CrudRightsWOComments, shown under the fixed node name
 * CurrencyRateQuote.
 */
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.GeneralSetup.BL
{
    [ClassId("BBB02AC2-8686-4EF0-B8B0-7021592D079C")]
    public class CurrencyRateQuoteRights : CrudRightsWOComments<CurrencyRateQuote>
    {
        public override string NodeName => "CurrencyRateQuote";
    }
}
