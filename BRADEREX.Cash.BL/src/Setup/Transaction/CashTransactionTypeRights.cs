/*
 * CRUD rights for CashTransactionType; the rights node is labelled with the localized
 * SR.TransactionType string.
 */
using Castle.Windsor.Configuration;
using MiroLin.BL;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.Transaction
{
	[ClassId("F2B88C69-936A-4FBE-9164-75F70EEA3120")]
    public class CashTransactionTypeRights : CrudRights<CashTransactionType>
    {
        public override string NodeName => SR.TransactionType;
    }
}
