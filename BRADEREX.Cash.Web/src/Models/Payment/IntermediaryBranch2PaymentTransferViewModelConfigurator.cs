using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Web.ViewModelConfiguration;
using System;
namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// Class provides configuration of <see cref="IntermediaryBranch2PaymentTransferVM"/> viewmodel.
    /// </summary>
    public class IntermediaryBranch2PaymentTransferViewModelConfigurator : ExtenderVMConfigurator<IntermediaryBranch2PaymentTransfer, Int64>
    {
        /// <summary>
        /// Customize page of card view.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base display is set up first, and after that the same shared helper used for
            // templates configures transfers, which have an Int64 key.
            base.InitializeCustomDisplay();

            //You may write here view-specific custom configuration codes using Define() methods.
            IntermediaryBranchViewModelConfiguratorHelper.InitializeIntermediaryBranch<IntermediaryBranch2PaymentTransferViewModelConfigurator, IntermediaryBranch2PaymentTransfer, Int64>(this);
        }
    }
}
