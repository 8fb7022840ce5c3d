/*
 * CRUD rights for spot exchanges, named in the rights node by the localized SpotExchange text.
 */
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using JetBrains.Annotations;

namespace BRADEREX.Cash.BL.Data.Exchange
{
    [ClassId("090E0154-F594-4D80-9113-C786F197505E")]
    public class SpotExchangeRights : CrudRights<SpotExchange>
    {
        public override string NodeName => SR.SpotExchange;
    }
}
