/*
 * Declares the sections a transaction exposes: general info tied to a transaction type,
 * properties, participants and additional info. Each is a settable property whose type must derive
 * from the matching base class and have a parameterless constructor. The modification context
 * separates a plain edit from an edit caused by a cash flow update.
 */
using BRADEREX.Cash.BL.Data.Transaction.Validator;
using BRADEREX.Cash.BL.Helpers;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.Cash.BL.Setup.Transaction;
using MiroLin.BL;

namespace BRADEREX.Cash.BL.Data.Transaction
{
    public enum TransactionModificationContext
    {
        Edit,
        EditByCashFlowUpdate
    }

    public interface IBaseTransactionGeneralInfo<TGeneralInfo,TTrType> 
        where TGeneralInfo : TransactionGeneralInfo<TTrType>, new() 
        where TTrType : BaseTransactionType
    {
        TGeneralInfo GeneralInfo { get; set; }
    }

    public interface IBaseTransactionProperties<TProperties> where TProperties : TransactionProperties, new()
    {
        TProperties Properties { get; set; }
    }

    public interface IBaseTransactionParticipants<TParticipants> where TParticipants:TransactionParticipants,new()
    {
        TParticipants Participants { get; set; }
    }

    public interface IBaseTransactionAdditionalInfo<TAdditionalInfo> where TAdditionalInfo : TransactionAdditionalInfo, new()
    {
        TAdditionalInfo AdditionalInfo { get; set; }
    }
}
