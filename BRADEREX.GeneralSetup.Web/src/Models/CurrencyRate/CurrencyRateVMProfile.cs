/*
 * Configures the mapping between the currency rate entity and CurrencyRateVM on top of the base
 * profile. The two get-only filter strings are left out of the entity-to-view-model map.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using System.Web;
using BRADEREX.GeneralSetup.BL;
using AutoMapper;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.Web.Models.CurrencyRate
{
        public class CurrencyRateVMProfile : BaseViewModelProfile<BRADEREX.GeneralSetup.BL.CurrencyRate, int, CurrencyRateVM>
        {
            public CurrencyRateVMProfile() : base()
            {
                // The filter properties have no setter, so they are ignored here rather than
                // filled from the entity.
                MapEntitytoVM
                .ForMember(e=>e.CurrenciesFromFilter, opt=> opt.Ignore())
                .ForMember(e => e.CurrenciesToFilter, opt => opt.Ignore())
                ;
            }
        }
}
