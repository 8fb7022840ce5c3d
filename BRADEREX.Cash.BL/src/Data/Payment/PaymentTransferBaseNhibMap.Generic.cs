/*
 * Base NHibernate mapping for typed payment transfers: the constructor passes the table name to
 * the transaction mapping base and then maps T's participants and properties sections.
 */
using BRADEREX.Cash.BL.Data.CashFlowsGeneration;
using BRADEREX.Cash.BL.Data.Transaction;
using BRADEREX.Cash.BL.Setup.Transaction;

namespace BRADEREX.Cash.BL.Data.Payment
{
    public abstract class PaymentTransferBaseNhibMap<T, TParticipants, TProperties> : BaseTransactionsCashFlowsGeneratorNHibMap<T, PaymentTransferGeneralInfo, CashTransactionType>
        where T : PaymentTransferBase<TParticipants, TProperties>
        where TParticipants : PaymentTransferBaseParticipants, new()
        where TProperties : PaymentTransferBaseProperties, new()
    {
        /// <summary>
        /// Derived maps supply the table name.
        /// </summary>
        protected PaymentTransferBaseNhibMap(string tableName) : base(tableName)
        {
            this.MapParticipants<T, TParticipants>();
            this.MapProperties<T, TProperties>();
        }


    }
}
