/*
 * Imports and exports cash reconciliation rules as JSON. On import, the discrepancy currency is
 * resolved by id and a configured new code is applied. For new and merged rules the copy scheme is
 * matched by name, or stored afresh when no match exists. The rule then goes to the shared rule
 * import helper. Export loads the chosen rules with their copy scheme and currency fetched eagerly
 * and serializes them through the storage.
 */
namespace BRADEREX.Cash.BL.Setup.AutoRec
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using BRADEREX.Cash.BL.Setup.CopySchemeConfig;

	using MiroLin.BL;
	using MiroLin.BL.Serialization;
	using MiroLin.Tech.BL.ExportImport;
	using MiroLin.Tech.BL.ExportImport.Excel;
	using MiroLin.Tech.BL.ExportImport.JSON;
	using MiroLin.Tech.BL.RecEngine;
	using MiroLin.Tools;

	using BRADEREX.GeneralSetup.BL;

	public class CashRcnRuleJSONImportExportProcessor : JSONImportExportProcessor<CashRcnRule, long>
	{
		protected override object ImportEntityJSONImpl(object entity, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
		{
			if (importContext == null)
			{
				throw new ArgumentNullException(nameof(importContext));
			}

			CashRcnRule src = entity as CashRcnRule;
			if (src == null)
			{
				throw new ArgumentException("'entity' is null or has not CashRcnRule type", nameof(entity));
			}

			// Without a configuration item the rule is imported as new under its own code.
			importConfigItem = importConfigItem ?? (new JsonImportDetailsModelItem
			{
				ActionForEntity = ImportActionEnum.New,
				NewCode = src.Code
			});

			// The currency is resolved before any branching, so it is resolved for every import
			// action.
			src.DiscrCurrency = importContext.ResolveEntity<Currency>(src.DiscrCurrency, f => f.Id);
			if (!string.IsNullOrEmpty(importConfigItem.NewCode)) src.Code = importConfigItem.NewCode;

			if (importConfigItem.ActionForEntity == ImportActionEnum.New
				|| importConfigItem.ActionForEntity == ImportActionEnum.Merge)
			{
				// Copy schemes are matched only for New and Merge, and they are matched by Name,
				// not Id.
				CopyScheme cpySwm = importContext.ResolveEntity(src.CopyScheme, f => f.Name);

				if (cpySwm == null)
				{
					// The exported field matches and scheme id are reset to 0 before saving, so
					// the stored copies do not keep the ids they carried in the JSON.
					src.CopyScheme.FieldMatches.ForEach(f =>
					{
						f.Id = 0;
					});
					IocContainer.Get<IRepository<CopySchemeFieldMatch, long>>().Update(src.CopyScheme.FieldMatches);
					src.CopyScheme.Id = 0;
					IocContainer.Get<IRepository<CopyScheme, long>>().Update(src.CopyScheme);
					// The flush writes the new scheme and its matches before the rule import that
					// references them.
					IocContainer.Get<ISessionHelper>().Flush();
				}
				else
				{
					src.CopyScheme = cpySwm;
				}
			}

			CashRcnRule result = RcnJSONImportHelper.ImportRuleFromJSON<CashRcnRule, long, CashRcnPrm, CashRcnRuleElement, CashRcnProcess, CashRcnProcess2Rule>(importContext, storage, src, importConfigItem.ActionForEntity);

			// After a merge the result can still point at a different copy scheme than the
			// imported one. In that case it is resolved again by name.
			if (importConfigItem.ActionForEntity == ImportActionEnum.Merge && result.CopyScheme.Id != src.CopyScheme.Id)
			{
				result.CopyScheme = importContext.ResolveEntity(src.CopyScheme, f => f.Name, false);
			}

			return result;
		}

		protected override string ExportCheckedImpl(IEnumerable<long> ids, JSONStorage storage)
		{
			if (ids == null)
			{
				throw new ArgumentNullException(nameof(ids));
			}
			if (storage == null)
			{
				throw new ArgumentNullException(nameof(storage));
			}

			// The ids are copied into a list once, so the query's Contains works on a fixed
			// collection and the caller's sequence is enumerated only once.
			List<long> idsLst = ids.ToList();

			List<CashRcnRule> entitiesToExport = IocContainer.Get<IRepository<CashRcnRule, long>>().Queryable.Where(p => idsLst.Contains(p.Id)).Fetch(p => p.CopyScheme).Fetch(p => p.DiscrCurrency).ToList(); // the copy scheme and currency written as themselves, not as proxies' fields

			storage.AddMany(entitiesToExport);

			return storage.ToJson();
		}
	}
}
