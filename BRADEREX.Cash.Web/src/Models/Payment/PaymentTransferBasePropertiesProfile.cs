/*
 * Registers an AutoMapper map from a payment-transfer properties type onto itself that copies
 * matching members but never copies Origin from the source.
 */
using BRADEREX.Cash.BL.Data.Payment;
using AutoMapper;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class PaymentTransferBasePropertiesProfile<TProperties> : Profile
        where TProperties : PaymentTransferBaseProperties, new()
    {
        public PaymentTransferBasePropertiesProfile()
        {
            this.MapProperties = CreateMap<TProperties, TProperties>()
                .ForMember(d => d.Origin,
                    o => o.Ignore());
        }

        /// <summary>
        /// Keeps the map's expression so derived profiles can add further member rules to it.
        /// </summary>
        public IMappingExpression<TProperties, TProperties> MapProperties { get; }
    }
}
