/*
 * A batch-edit row view model built on the currency rate entity, with nullable Ask, Bid and Avg
 * values. It copies values from an entity and back to its Owner through the shared mapper.
 */
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.Web.ViewModels;
using BRADEREX.GeneralSetup.BL;
using AutoMapper;

namespace BRADEREX.GeneralSetup.Web.Models.CurrencyRate.BatchEdit
{
    public class CurrencyRateBatchEditVM : BRADEREX.GeneralSetup.BL.CurrencyRate, IViewModel<BRADEREX.GeneralSetup.BL.CurrencyRate>
    {
        public decimal? AskNullable { get; set; }
        public decimal? BidNullable { get; set; }
        public decimal? AvgNullable { get; set; }

        public bool Default { get; set; } = true;
        public bool WithExtenders { get; set; } = true;

        public IEntity Owner { get; set; }


        public bool UseVMValidationOnModelBind { get; set; }

        public void Initialize(IEntity entity)
        {
            // The `as` cast passes null to the mapper whenever the entity is not a CurrencyRate.
            ViewModelHelper.Mapper.Map(entity as BRADEREX.GeneralSetup.BL.CurrencyRate, this);

        }

        public void MapToModel()
        {
            // Owner must be set before this call, since the row's values are written into it.
            ViewModelHelper.Mapper.Map(this, Owner as BRADEREX.GeneralSetup.BL.CurrencyRate);
        }
    }
}
