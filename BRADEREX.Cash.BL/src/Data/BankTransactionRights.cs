/*
 * Declares the CRUD rights node for bank transactions, named from the localized resource. It also
 * declares the right definition that binds those rights to BankTransactionRepository with a long
 * key.
 */
using MiroLin;
using NHibernate.Validator;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;

using NHibernate;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;

using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Tools;

using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Data
{
    [ClassId("3B0FE7D4-C376-4862-A5AA-C3DBD7F231B9")]
    public class BankTransactionRights : CrudRights<BankTransaction>
    {
        /// <summary>
        /// Read on each access, so the node name follows the current resource culture.
        /// </summary>
        public override string NodeName => SR.BankTransaction;
    }

    [ClassId("382D9694-2A70-4781-A444-6D212F566AA3")]
    public class BankTransactionRightDef : RepositoryFunctionalRightDef<BankTransaction, long, BankTransactionRepository, BankTransactionRights>
    {
    }
}
