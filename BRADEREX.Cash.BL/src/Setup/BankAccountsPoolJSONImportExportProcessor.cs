/*
 * Before an imported bank accounts pool is saved, its references are swapped for the matching
 * entities the import context finds in the target data. Simple references are matched by code, and
 * accounts are matched through master codes. Each ZBA setting is then detached from its source
 * identity, and its intercompany pairs are rebuilt from the pairs of the interco chart that was
 * just resolved. A null import context throws, and a missing entity returns with nothing changed.
 */
namespace BRADEREX.Cash.BL.Setup
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using MiroLin.BL;
	using MiroLin.BL.Serialization;
	using MiroLin.Tech.BL.ExportImport.Excel;
	using MiroLin.Tech.BL.ExportImport.JSON;
	using MiroLin.Tools;

	public class BankAccountsPoolJSONImportExportProcessor : JSONImportExportProcessor<BankAccountsPool, long>
	{
		protected override void ResolveOrCreateReferencedEntitiesForImport(
			EntityWithExtenders<BankAccountsPool, long> entityWithExtenders,
			JsonImportDetailsModelItem importConfigItem,
			JSONStorage storage,
			JsonImportDetailsModel importModel,
			ImportContext importContext)
		{
			if (importContext == null) throw new ArgumentNullException(nameof(importContext));

			var entity = entityWithExtenders?.Entity;
			if (entity == null)
				return;

			entity.Bank = importContext.ResolveEntity(entity.Bank, p => p.Code);
			entity.CreditRule = importContext.ResolveEntity(entity.CreditRule, p => p.Code);
			entity.DebitRule = importContext.ResolveEntity(entity.DebitRule, p => p.Code);
			entity.IntercoChart = importContext.ResolveEntity(entity.IntercoChart, p => p.Code);
			entity.PivotAccount = importContext.ResolveEntity(entity.PivotAccount, p => p.Master.Code, el => el.MasterCode);
			entity.TransactionType = importContext.ResolveEntity(entity.TransactionType, p => p.Code);
			importContext.ResolveCollection(entity, p => p.Accounts, el => el.Master.Code, el => el.MasterCode);

			// This runs after IntercoChart is resolved, so the pairs come from the resolved chart.
			// With no chart or no links the list is empty, and every ZBA pair below is then
			// dropped.
			var linkPairs = entity.IntercoChart?.Links?.SelectMany(l => l.Pairs).ToList() ??
			                new List<Intercompany.IntercoChartLinkPair>();

			entity.ZbaSettings.ForEach(
				s =>
				{
					// The id is reset to zero so the setting carries no identity from the source
					// data.
					s.Id = 0;
					s.CptAccount = importContext.ResolveEntity(s.CptAccount, p => p.Master.Code, el => el.MasterCode);
					// Each imported pair is matched to the chart pair with the same currency id
					// and the same from and to master codes; two nulls count as equal.
					// SingleOrDefault gives null when nothing matches and throws if more than one
					// pair matches.
					var newIntercoPairs = s.IntercoPairs.Select(
						p => linkPairs.SingleOrDefault(
							lp => lp.Ccy?.Id == p.Ccy?.Id &&
							      lp.From?.MasterCode == p.From?.MasterCode &&
							      lp.To?.MasterCode == p.To?.MasterCode)).ToList();

					// The list is refilled in place with only the matched pairs, so a pair with no
					// counterpart in the resolved chart is dropped without an error.
					s.IntercoPairs.Clear();
					s.IntercoPairs.AddRange(newIntercoPairs.Where(p => p != null));
				});
		}
	}
}
