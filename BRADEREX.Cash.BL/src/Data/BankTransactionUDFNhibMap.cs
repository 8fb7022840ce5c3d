/*
 * Maps BankTransactionUDF to storage using only the generic UDF mapping for BankTransaction.
 */
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;

using MiroLin.Tech.BL.UDF;
using NHibernate.Envers;
using MiroLin.Tech.BL.Users;

namespace BRADEREX.Cash.BL.Data
{
    public class BankTransactionUDFNhibMap : EntityUDFNhibMap<BankTransactionUDF, BankTransaction, long>
    {
    }
}
