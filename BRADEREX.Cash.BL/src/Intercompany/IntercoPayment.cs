/*
 * Defines the intercompany payment entity as a BaseTransaction assembled from general info typed
 * by CashTransactionType, IntercoPaymentParticipants, IntercoPaymentProperties and additional
 * info. All of its behaviour comes from the base type and IIntercoTransaction. Its attributes give
 * it a fixed class id, display resources and an in-house banking category.
 */
using MiroLin.BL;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.Cash.BL.Data.Transaction;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.Cash.BL.Intercompany
{
    [ClassId("5DEFAC2F-612D-4649-972C-8D5900AD6E2A")]
    [DisplayResource(typeof(SR), typeof(GeneralSetup.BL.SR))]
    [DisplayEntityName("IntercoPayment", typeof(SR))]
    [EntityCategory(typeof(InHouseBankingCategoryCash), EntityUsage.AllPossible)]
    public class IntercoPayment
       : BaseTransaction<TransactionGeneralInfo<CashTransactionType>, IntercoPaymentParticipants, IntercoPaymentProperties,
            TransactionAdditionalInfo, CashTransactionType>
        , IIntercoTransaction<IntercoPayment, IntercoPaymentProperties>
    {
    }
}
