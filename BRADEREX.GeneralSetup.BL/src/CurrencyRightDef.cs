/*
 * Ties Currency rights to CurrencyRepository rather than a generic repository.
 */
using MiroLin.Tech.BL.Security;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRightDef : RepositoryFunctionalRightDef<Currency, string, CurrencyRepository, CurrencyRights>
    {
    }
}
