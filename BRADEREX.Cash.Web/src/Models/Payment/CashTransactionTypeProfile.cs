/*
 * Registers an AutoMapper map from CashTransactionType to itself, so one instance can be mapped
 * onto another without mapping Category.
 */
using BRADEREX.Cash.BL.Setup.Transaction;
using AutoMapper;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class CashTransactionTypeProfile : Profile
    {
        public CashTransactionTypeProfile()
        {
            CreateMap<CashTransactionType, CashTransactionType>()
                .ForMember(e => e.Category, opt => {  opt.Ignore(); });
        }
    }
}
