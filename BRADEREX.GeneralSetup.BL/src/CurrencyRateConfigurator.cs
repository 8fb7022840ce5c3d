/*
 * Configures CurrencyRate so Ask and Bid carry CurrencyRate.SCALE decimals, like the NHibernate
 * column scale.
 */
using AutoMapper;
using MiroLin.BL.EntityConfiguration;
using MiroLin.BL.EntityConfiguration.Attributes;

namespace BRADEREX.GeneralSetup.BL
{
    public class CurrencyRateConfigurator : EntityConfiguration<CurrencyRate>
    {
        protected override void Initialize()
        {
            // Base setup runs first, so these precision settings are added on top.
            base.Initialize();

            Define(e => e.Ask).SetDecimals(CurrencyRate.SCALE);
            Define(e => e.Bid).SetDecimals(CurrencyRate.SCALE);
        }
    }
}
