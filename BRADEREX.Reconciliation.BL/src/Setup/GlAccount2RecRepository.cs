/*
 * Repository for GL account extensions that are linked to a reconciliation account. Cloning copies
 * the notes and the linked account. Deleting also removes the GL balance watermarks of that
 * extension within one transaction.
 */
using MiroLin.Tech.BL;
using System;
using System.Linq;
using BRADEREX.Reconciliation.BL.Data;

using NHibernate.Linq;
using MiroLin.BL;
using MiroLin.Tech.BL.Security;



namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Репозиторий для работы со Счетами ДЕБЕТОР/КРЕДИТОР
	/// </summary>
	public class GlAccount2RecRepository : RepositorySecured<GlAccount2Rec, long>
	{
		/// <summary>
		/// Создаёт экземпляр класса копии переданного объекта 
		/// </summary>
		protected override GlAccount2Rec CloneImpl(GlAccount2Rec entity)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));

			// The clone refers to the same Account object as the source.
			return new GlAccount2Rec { Notes = entity.Notes, Account = entity.Account };
		}

		protected override void DoDelete(GlAccount2Rec entity)
		{
			Ses.DoInTransaction(_ =>
			{
				// The watermarks are deleted before the extension in the same transaction, so a
				// failure leaves both in place.
				Ses.Query<BalanceWatermarkGl>().Where(x => x.Acc.Id == entity.Id).Delete();
				base.DoDelete(entity);
			});
		}
		
	}
}
