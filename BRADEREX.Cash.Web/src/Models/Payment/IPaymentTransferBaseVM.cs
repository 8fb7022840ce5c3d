using BRADEREX.Cash.BL.Data.Payment;

namespace BRADEREX.Cash.Web.Models.Payment
{
    /// <summary>Form model of a payment or a transfer, with the transfer's properties on the form.</summary>
    public interface IPaymentTransferBaseVM : IPaymentTransferPropertiesBase
    {
        long? DebIDFilterId { get; set; }
        long? CreIDFilterId { get; set; }
        long? FeeAccIDFilterId { get; set; }
        BRADEREX.Cash.BL.Setup.Account2Cash FeeAcc { get; set; }
        BRADEREX.GeneralSetup.BL.QuotationPlace QP { get; set; }
        decimal AppliedRate { get; set; }
        System.DateTime? RateDate { get; set; }
        bool TrnIsDebit { get; set; }
        bool CntrvIsDebit { get; set; }
        BRADEREX.GeneralSetup.BL.TrxDirection TrnDirection { get; set; }
        BRADEREX.GeneralSetup.BL.TrxDirection CntrvDirection { get; set; }
    }

    /// <summary>Form model of a payment or a transfer that keeps where it came from.</summary>
    public interface IPaymentTransferBaseOriginVM
    {
        string CfOriginDescription { get; set; }
        string TransactionTypeDescription { get; set; }
    }

    /// <summary>Form model of a payment whose properties stand on the form.</summary>
    public interface IPaymentTransferPropertiesVM : IVMWithConversion
    {
    }

    /// <summary>Form model of a payment or transfer template.</summary>
    public interface IEntityTemplateVM
    {
        bool IsPublic { get; set; }
    }

    /// <summary>Form model of an entity that can be created from a template.</summary>
    public interface IEntityCreatedByTemplateVM
    {
        EntityTemplateIdentificationVM EntityTemplateIdentification { get; set; }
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
