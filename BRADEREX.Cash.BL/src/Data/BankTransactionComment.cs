/*
 * Declares the comment entity attached to BankTransaction. All its members come from
 * EntityCommentBase, and its attributes give it a fixed class identifier and a display name from
 * the shared technical resources.
 */
using NHibernate;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator;
using NHibernate.Validator.Constraints;

using MiroLin;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.Comments;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tools;
using MiroLin.BL.EntityConfiguration.Attributes;

using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Data
{
	[ClassId("FC9EB0C0-A011-4E66-B7F4-738122CF735A")]
	[DisplayEntityName("EntityName_EntityComment", typeof(MiroLin.Tech.BL.SR))]
	public class BankTransactionComment : EntityCommentBase<BankTransaction>
	{
	}
}
