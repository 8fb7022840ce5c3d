/*
 * The single currency rate view model built on the entity, with two extra filter strings that the
 * edit card uses to limit the currency lookups. It maps values from an entity and back to its
 * Owner through the shared mapper.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using BRADEREX.GeneralSetup.BL;
using MiroLin.Web.ViewModels;
using AutoMapper;

namespace BRADEREX.GeneralSetup.Web.Models.CurrencyRate
{

    [DisplayEntityName("CurrencyRate", typeof(SR))]
    public class CurrencyRateVM : BRADEREX.GeneralSetup.BL.CurrencyRate, IViewModel<BRADEREX.GeneralSetup.BL.CurrencyRate>
    {
        /// <summary>
        /// Валюты фильтра
        /// </summary>
        public string CurrenciesFromFilter { get; }
        /// <summary>
        /// Валюты фильтра
        /// </summary>
        public string CurrenciesToFilter { get; }

        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;

        public IEntity Owner { get; set; }


        public bool UseVMValidationOnModelBind { get; set; }

        public void Initialize(IEntity entity)
        {
            ViewModelHelper.Mapper.Map(entity as BRADEREX.GeneralSetup.BL.CurrencyRate, this);
           
        }

        public void MapToModel()
        {
            // Owner must be set before this call, since the view model's values are written into
            // it.
            ViewModelHelper.Mapper.Map(this, Owner as BRADEREX.GeneralSetup.BL.CurrencyRate);
        }
    }
}
