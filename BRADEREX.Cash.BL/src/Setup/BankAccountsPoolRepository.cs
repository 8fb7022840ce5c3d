namespace BRADEREX.Cash.BL.Setup
{
	using System;
	using System.Linq;

	using MiroLin.Tech.BL;

	public class BankAccountsPoolRepository : RepositoryExtended<BankAccountsPool, long>
	{
		/// <inheritdoc />
		protected override BankAccountsPool CloneImpl(BankAccountsPool entity)
		{
			if (entity == null) throw new ArgumentNullException(nameof(entity));

			var result = base.CloneImpl(entity);

			// Пары cписков для интеркнговых ссылок
			var sourcePairs = entity.ZbaSettings.ToList();
			var clonedPairs = result.ZbaSettings.ToList();
			for (var i = 0; i < clonedPairs.Count; ++i)
			{
				// This relies on both lists having the same count and order. The cloned setting
				// gets its own copy of the source list.
				clonedPairs[i].IntercoPairs = sourcePairs[i].IntercoPairs?.ToList();
			}

			// Rebuilding the set rehashes the settings after they were changed.
			result.ZbaSettings = new System.Collections.Generic.HashSet<ZBASetting>(clonedPairs);

			return result;
		}
	}
}
