using MiroLin;
using NHibernate.Validator;
using MiroLin.Data;
using MiroLin.BL;
using MiroLin.BL.Container;
using MiroLin.BL.Validation.CustomValidation.Core;

using NHibernate;

using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Interfaces;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Data;
using MiroLin.Tech.BL.XafExtension;
using MiroLin.Tools;
using MiroLin.Tech.BL.Comments;
using MiroLin.Tools.Exceptions;
using MiroLin.Tools.Exceptions.Metadata;
using MiroLin.Tools.ExecutionContext;

using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Data
{
	/// <summary>
	/// Uses the generic comment validation for bank transaction comments.
	/// </summary>
	public class BankTransactionCommentValidator : EntityCommentBaseValidator<BankTransactionComment, BankTransaction>
	{
	}
}
