using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.Data.Transaction
{
    /// <summary>
    /// A transaction with its four sections: general info (with the transaction type), participants, properties and
    /// additional info.
    /// </summary>
    public interface IBaseTransaction<TGeneralInfo, TParticipants, TProperties, TAdditionalInfo, TTrType> :
        IBaseTransactionGeneralInfo<TGeneralInfo, TTrType>, IBaseTransactionParticipants<TParticipants>,
        IBaseTransactionProperties<TProperties>, IBaseTransactionAdditionalInfo<TAdditionalInfo>
        where TGeneralInfo : TransactionGeneralInfo<TTrType>, new()
        where TParticipants : TransactionParticipants, new()
        where TProperties : TransactionProperties, new()
        where TAdditionalInfo : TransactionAdditionalInfo, new()
        where TTrType : BaseTransactionType
    {
    }
}
