/*
 * AutoMapper profile that fills the intermediary-agent fields of a PaymentTransferJson from an
 * IntermediaryBranch2PaymentTransfer, and registers a reverse map that copies nothing.
 */
using AutoMapper;
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.SCServiceCommunication
{
    public class IntermediaryBranch2PaymentTransferJSONProfile : Profile
    {
        public IntermediaryBranch2PaymentTransferJSONProfile()
        {
            var map = CreateMap<IntermediaryBranch2PaymentTransfer, PaymentTransferJson>();
            // All members are ignored, so only the AfterMap assignments below set JSON values;
            // convention matching fills nothing.
            map.ForAllMembers(opt => opt.Ignore());
            map.AfterMap((ent, json) =>
            {
                json.IntermdediaryAgtBIC = TransactionJsonHelper.GetJsonString(ent.IntrmBnkBIC);
                json.IntermdediaryAgtName = TransactionJsonHelper.GetJsonString(ent.IntrmBnkBranchName);
                json.IntermdediaryAgtAdressLine1 = TransactionJsonHelper.GetJsonString(ent.IntrmBnkAddr1);
                json.IntermdediaryAgtAdressLine2 = TransactionJsonHelper.GetJsonString(ent.IntrmBnkAddr2);
                json.IntermdediaryAgtAdressLine3 = TransactionJsonHelper.GetJsonString(ent.IntrmBnkZIP);
                // The null-conditional keeps a missing country from throwing; GetJsonString then
                // receives null.
                json.IntermdediaryAgtCountryCode = TransactionJsonHelper.GetJsonString(ent.IntrmBnkCountry?.Id);
            });

            CreateMap<PaymentTransferJson, IntermediaryBranch2PaymentTransfer>().ForAllMembers(opt => opt.Ignore());
        }
    }
}
