/*
 * Registers an AutoMapper map from IPaymentTransferIntermediaryBranch onto itself, for copying its
 * values between objects.
 */
using AutoMapper;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public class IntermediaryBranchPaymentTransferProfile : Profile
    {
        public IntermediaryBranchPaymentTransferProfile()
        {
            CreateMap<IPaymentTransferIntermediaryBranch, IPaymentTransferIntermediaryBranch>();
        }
    }
}
