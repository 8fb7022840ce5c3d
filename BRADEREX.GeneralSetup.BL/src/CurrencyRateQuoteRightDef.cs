/*
 * Binds CurrencyRateQuote, its int-keyed extended repository and CurrencyRateQuoteRights into a
 * functional right definition.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRateQuoteRightDef : RepositoryFunctionalRightDef<CurrencyRateQuote, int, 
        IRepositoryExtended<CurrencyRateQuote, int>, CurrencyRateQuoteRights>
    {
    }
}
