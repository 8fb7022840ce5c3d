using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Web.ViewModelConfiguration;
using System;
namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>
    /// Class provides configuration of <see cref="IntermediaryBranch2PaymentTransferTemplateVM"/> viewmodel.
    /// </summary>
    public class IntermediaryBranch2PaymentTransferTemplateViewModelConfigurator : ExtenderVMConfigurator<IntermediaryBranch2PaymentTransferTemplate, Int32>
    {
        /// <summary>
        /// Customize page of card view.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            // The base display is set up first, and after that the shared helper adds the
            // intermediary-branch fields for templates, which have an Int32 key.
            base.InitializeCustomDisplay();

            //You may write here view-specific custom configuration codes using Define() methods.
            IntermediaryBranchViewModelConfiguratorHelper.InitializeIntermediaryBranch<IntermediaryBranch2PaymentTransferTemplateViewModelConfigurator, IntermediaryBranch2PaymentTransferTemplate, Int32>(this);
        }
    }
}
