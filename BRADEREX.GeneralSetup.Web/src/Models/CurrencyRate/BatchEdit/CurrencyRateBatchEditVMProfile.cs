/*
 * Maps the currency rate entity to its batch-edit view model and back. Rates travel through the
 * view model's nullable fields rather than its plain Ask, Bid and Avg.
 */
namespace BRADEREX.GeneralSetup.Web.Models.CurrencyRate.BatchEdit
{
    using BRADEREX.GeneralSetup.BL;
    using MiroLin.Web.ViewModels;

    public class CurrencyRateBatchEditVMProfile : BaseViewModelProfile<BL.CurrencyRate, int, CurrencyRateBatchEditVM>
    {
        public CurrencyRateBatchEditVMProfile()
        {
            // On the way back to the entity, a missing value becomes zero through
            // GetValueOrDefault; for example, a null AskNullable stores Ask = 0. The entity's Avg
            // is never written from the view model.
            MapVMtoEntity
                .ForMember(e => e.Ask, opt => opt.MapFrom(x => x.AskNullable.GetValueOrDefault()))
                .ForMember(e => e.Bid, opt => opt.MapFrom(x => x.BidNullable.GetValueOrDefault()))
                .ForMember(e => e.Avg, opt => opt.Ignore())
                ;

            // Toward the view model only the nullable copies are filled; the view model's own Ask,
            // Bid and Avg stay unmapped.
            MapEntitytoVM
                .ForMember(e => e.Ask, opt => opt.Ignore())
                .ForMember(e => e.Bid, opt => opt.Ignore())
                .ForMember(e => e.Avg, opt => opt.Ignore())
                .ForMember(e => e.AskNullable, opt => opt.MapFrom(x => x.Ask))
                .ForMember(e => e.BidNullable, opt => opt.MapFrom(x => x.Bid))
                .ForMember(e => e.AvgNullable, opt => opt.MapFrom(x => x.Avg))
                ;
        }
    }
}
