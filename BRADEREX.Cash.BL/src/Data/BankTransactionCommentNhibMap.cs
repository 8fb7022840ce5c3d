/*
 * Maps BankTransactionComment through the generic comment mapping, passing the prefix "BKTRN_",
 * which repeats BankTransaction's table name.
 */
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Mapping.ByCode;

using MiroLin.Tech.BL.Comments;

using BRADEREX.Cash.BL.Data;

namespace BRADEREX.Cash.BL.Data
{
	public class BankTransactionCommentNhibMap : EntityCommentBaseNhibMap<BankTransactionComment, BankTransaction>
	{
		public BankTransactionCommentNhibMap() : base("BKTRN_")
		{
		}
	}
}
