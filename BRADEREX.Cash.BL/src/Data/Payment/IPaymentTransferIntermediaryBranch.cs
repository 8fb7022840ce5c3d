/*
 * Declares the intermediary bank fields of a payment transfer: BIC, branch name, postal code,
 * country, city and two address lines.
 */
using System;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public interface IPaymentTransferIntermediaryBranch
    {
        String IntrmBnkBIC { get; set; }

        String IntrmBnkBranchName { get; set; }

        String IntrmBnkZIP { get; set; }

        Country IntrmBnkCountry { get; set; }

        string IntrmBnkCity { get; set; }

        string IntrmBnkAddr1 { get; set; }

        string IntrmBnkAddr2 { get; set; }
    }
}
