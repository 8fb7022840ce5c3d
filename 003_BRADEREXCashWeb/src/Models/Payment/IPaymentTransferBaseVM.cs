using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>Form model of a payment or a transfer, with the transfer's properties on the form.</summary>
    public interface IPaymentTransferBaseVM : IPaymentTransferPropertiesBase
    {
    }

    /// <summary>Form model of a payment or a transfer that keeps where it came from.</summary>
    public interface IPaymentTransferBaseOriginVM
    {
    }

    /// <summary>Form model of a payment whose properties stand on the form.</summary>
    public interface IPaymentTransferPropertiesVM : IVMWithConversion
    {
    }

    /// <summary>Form model of a payment or transfer template.</summary>
    public interface IEntityTemplateVM
    {
    }

    /// <summary>Form model of an entity that can be created from a template.</summary>
    public interface IEntityCreatedByTemplateVM
    {
    }

    /// <summary>Form model of a transaction with a currency conversion to set up.</summary>
    public interface IVMWithConversion
    {
    }

    /// <summary>Form model of the dialogue choosing a template.</summary>
    public interface IEntityTemplateDialogueVM
    {
    }
}
