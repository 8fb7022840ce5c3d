/*
 * AutoMapper profile that maps AlertDefinition to AlertDeliveryData by matching member names.
 */
using AutoMapper;

namespace MiroLin.Tech.BL.Alerts.Delivery
{
    public class AlertDeliveryDataProfile : Profile
    {
        public AlertDeliveryDataProfile()
        {
            CreateMap<AlertDefinition, AlertDeliveryData>();
        }

    }
}
