/*
 * Defines access rights for bank transaction comments by closing the generic comment right
 * definition over the comment type, its BankTransaction owner, a long key and the generic comment
 * repository.
 */
using MiroLin;
using NHibernate.Validator;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;

using NHibernate;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;

using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.BalanceEngine;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Users;
using MiroLin.Tech.BL.Comments;

using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Data
{
    public class BankTransactionCommentRightDef : EntityCommentBaseRightDef<BankTransactionComment, BankTransaction, long, EntityCommentRepository<BankTransactionComment, BankTransaction, long>>
    {
    }
}
