/*
 * Registers an AutoMapper map from PaymentTransferBase to the flat TreasuryTransferVM rows shown
 * for a banking batch. Every member is ignored by convention and then filled by hand in AfterMap,
 * so a new TreasuryTransferVM property stays empty until it is assigned there.
 */
using MiroLin.Tools;
using MiroLin.Web.ViewModels;
using AutoMapper;
using BRADEREX.Cash.BL.Data.Payment;
using BRADEREX.Cash.BL.Setup.Payment;
using MiroLin.BL.Localization;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class BalancingTransferDetailProfile : Profile
    {
        public BalancingTransferDetailProfile()
        {
            var map = CreateMap<PaymentTransferBase, TreasuryTransferVM>();
            map.ForAllMembers(opt => opt.Ignore());
            map.AfterMap((e, vm) =>
                {
                    vm.TrnNumber = e.GeneralInfo.TrnNumber;
                    // A transfer with no banking file gets an empty file id instead of
                    // dereferencing null.
                    vm.FileId = e.BankingFile == null ? string.Empty : e.BankingFile.FileId.ToStringInvariant();
                    vm.BankingStatus = e.BankingStatus;
                    vm.Warnings = e.Warnings;
                    vm.LifecycleStatus = GetStatusString(e.LifecycleStatus);
                });
        }       

        #region Helpers

        private static string GetStatusString(PaymentTransactionStatus lifecycleStatus)
        {
            // Statuses numerically past Completed display blank, while Completed and earlier ones
            // get their localized enum caption.
            if ((int) lifecycleStatus > (int) PaymentTransactionStatus.Completed)
                return string.Empty;
            return LocalizationHelper.GetEnumElementCaption<PaymentTransactionStatus>((PaymentTransactionStatus) lifecycleStatus);
        }
        #endregion
    }
}
