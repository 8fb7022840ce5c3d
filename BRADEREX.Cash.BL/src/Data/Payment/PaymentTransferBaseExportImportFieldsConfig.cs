using MiroLin.Tech.BL.ExportImport;

namespace BRADEREX.Cash.BL.Data.Payment
{
    /// <summary>
    /// Export/import fields shared by the payment transfers: what the sending to the bank fills in (batch, file,
    /// sender, sending time, bank status, warnings) is neither exported nor imported.
    /// </summary>
    public abstract class PaymentTransferBaseExportImportFieldsConfig<T, TParticipants, TProperties> : ExportImportFieldsConfig<T>
        where T : PaymentTransferBase<TParticipants, TProperties>
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        protected PaymentTransferBaseExportImportFieldsConfig()
        {
            Exclude(e => e.BankingBatch, ImpExpPropExcuded.Both);
            Exclude(e => e.BankingFile, ImpExpPropExcuded.Both);
            Exclude(e => e.SentBy, ImpExpPropExcuded.Both);
            Exclude(e => e.SendingDateTime, ImpExpPropExcuded.Both);
            Exclude(e => e.BankingStatus, ImpExpPropExcuded.Both);
            Exclude(e => e.Warnings, ImpExpPropExcuded.Both);
        }
    }
}
