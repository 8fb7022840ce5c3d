/*
 * Maps TransactionLimits to TransactionLimitsVM and ignores ReferenceCurrency, which comes from
 * the index model's calculated config and is shown read-only.
 */
using AutoMapper;

using MiroLin.BL;
using MiroLin.Web.ViewModels;

using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Setup.Payment;

namespace BRADEREX.Cash.Web.Models.Setup.Payment
{
    public class TransactionLimitsProfile : BaseViewModelProfile<TransactionLimits, short, TransactionLimitsVM>
    {
        public TransactionLimitsProfile()
        {
            MapEntitytoVM.ForMember(e => e.ReferenceCurrency, opt => opt.Ignore());
        }
    }
}
