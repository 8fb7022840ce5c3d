using System;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;

namespace BRADEREX.GeneralSetup.Web.Models.BankArea
{
    /// <summary>
    /// Card of an imported bank statement: read only, it shows what the file brought.
    /// </summary>
    public class BnkFileStatementViewModelConfigurator : ViewModelConfigurator<BnkFileStatement, long>
    {
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // The raw balance fields are shown through their typed counterparts (_OpeningBalanceAmount...).
            Define(e => e.Entity.OpeningBalanceAmount).SetToSkip(true);
            Define(e => e.Entity.OpeningBalanceCurrency).SetToSkip(true);
            Define(e => e.Entity.OpeningBalanceCreditIndicator).SetToSkip(true);
            Define(e => e.Entity.ClosingBalanceAmount).SetToSkip(true);
            Define(e => e.Entity.ClosingBalanceCurrency).SetToSkip(true);
            Define(e => e.Entity.ClosingBalanceCreditIndicator).SetToSkip(true);
        }
    }
}
