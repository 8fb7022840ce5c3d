/*
 * Links CurrencyRate, its extended int-keyed repository and CurrencyRateRights into one functional
 * right definition.
 */
using MiroLin.BL;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRateRightDef : RepositoryFunctionalRightDef<CurrencyRate, int, IRepositoryExtended<CurrencyRate, int>, CurrencyRateRights>
    {
    }
}
