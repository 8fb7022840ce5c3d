/*
 * Configures PaymentTransferBase view models with long, taking all behaviour from its base
 * unchanged.
 */
using BRADEREX.Cash.BL.Data.Payment;
using MiroLin.Web.ViewModelConfiguration;

namespace BRADEREX.Cash.Web.Models.Payment
{
    public class PaymentTransferBaseVMConfigurator : ViewModelConfigurator<PaymentTransferBase, long>
    {

    }
}
