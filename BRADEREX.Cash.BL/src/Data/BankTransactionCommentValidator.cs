/*
 * Validates bank transaction comments using only the rules of the generic comment validator,
 * specialized for BankTransactionComment and its BankTransaction owner.
 */
using MiroLin;
using NHibernate.Validator;
using MiroLin.BL;
using MiroLin.BL.Validation.CustomValidation.Core;

using NHibernate;

using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Data;
using MiroLin.Tools;
using MiroLin.Tech.BL.Comments;

using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Data
{
	public class BankTransactionCommentValidator : EntityCommentBaseValidator<BankTransactionComment, BankTransaction>
	{
	}
}
