/*
 * Configures AutoMapper to copy a DTSBillingStatementGroup onto a BillingStatementGroup, with
 * same-named members mapped by convention. The three postal fields whose entity names are
 * abbreviated are mapped explicitly from their full-length source names. Id, Ver, ParentFile,
 * ReportIdentification, SourceType, ImportLog and both timestamps are ignored, which leaves them
 * for the caller to set or keep.
 */
using AutoMapper;
using MiroLin.Tech.BL.ExportImport;
using System.Linq.Expressions;

namespace BRADEREX.GeneralSetup.BL.BankArea
{
    public class BillingStatementGroupProfile : Profile
    {
        public BillingStatementGroupProfile()
        {
            CreateMap<DTSBillingStatementGroup, BillingStatementGroup>()
                .ForMember(m => m.Id, m => m.Ignore())
                .ForMember(m => m.Ver, m => m.Ignore())
                .ForMember(m => m.ParentFile, m => m.Ignore())
                .ForMember(m => m.ReportIdentification, m => m.Ignore())
                .ForMember(m => m.SenderPostalAddressCntrSubDiv, m => m.MapFrom(s => s.SenderPostalAddressCountrySubDivision))
                .ForMember(m => m.ReceiverPostalAddressStrName, m => m.MapFrom(s => s.ReceiverPostalAddressStreetName))
                .ForMember(m => m.ReceiverPostalAddressCntSubDv, m => m.MapFrom(s => s.ReceiverPostalAddressCountrySubDivision))
                .ForMember(m => m.SourceType, m => m.Ignore())
                .ForMember(m => m.ImportLog, m => m.Ignore())
                .ForMember(m => m.CreationDateTime, m => m.Ignore())
                .ForMember(m => m.ModificationDateTime, m => m.Ignore());
        }
    }
}
