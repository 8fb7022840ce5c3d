/*
 * Maps a BankingBatch to its view model through the base profile's entity-to-VM map, ignoring both
 * transfer collections during member mapping and filling Trns afterwards.
 */
using AutoMapper;
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.Web.Models.Payment;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.Localization;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BankingBatchProfile : BaseViewModelProfile<BankingBatch, BankingBatchVM>
    {
        public BankingBatchProfile()
        {
            MapEntitytoVM
                .ForMember(vm => vm.Transfers, opt => opt.Ignore())
                .ForMember(vm => vm.Trns, opt => opt.Ignore())
                .AfterMap((e, vm) =>
                {
                    // A fresh set is created on every map, so rows from an earlier mapping into
                    // the same view model are not kept.
                    vm.Trns = new HashSet<TreasuryTransferVM>();
                    ViewModelHelper.Mapper.Map(e.Transfers, vm.Trns);
                });
        }
    }
}
