/*
 * Imports and exports reconciliation rules as JSON. Import casts the incoming entity to RcnRule,
 * puts the code chosen in the import settings on it, and passes the rule, the storage and the
 * action chosen for the entity to RcnJSONImportHelper. Export loads the requested rules from the
 * repository, adds them to the storage and serializes the whole storage into the returned string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.Reconciliation.BL.Data;
using BRADEREX.Reconciliation.BL.Helpers;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Setup
{
	/// <summary>
	/// Процессор для Экспорта/Импорта 
	/// Правил Сопоставлений в JSON-формате
	/// </summary>
	public class RcnRuleJSONImportExportProcessor : JSONImportExportProcessor<RcnRule, long>
	{
		/// <summary>
		/// Импортировать сущность из JSON-файла
		/// </summary>
		protected override object ImportEntityJSONImpl(object entity, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
		{
			if (entity == null)
				throw new ArgumentNullException(nameof(entity));
			if (importConfigItem == null)
				throw new ArgumentNullException(nameof(importConfigItem));

			var rule = (RcnRule)entity;
			// The rule takes its new code before the helper runs, so the helper works with the
			// rule under that code.
			rule.Code = importConfigItem.NewCode;

			return RcnJSONImportHelper.ImportRuleFromJSON<RcnRule, long, RcnPrm, RcnRuleElement, RcnProcess, RcnProcess2Rule>(importContext,
				storage, rule, importConfigItem.ActionForEntity);
		}

		/// <summary>
		/// Экспортирует указанную сущность в JSON формат
		/// </summary>
		/// <returns>Экспортированные сущности в JSON формате</returns>
		protected override string ExportCheckedImpl(IEnumerable<long> ids, JSONStorage storage)
		{
			if (storage == null)
				throw new ArgumentNullException(nameof(storage));

			// The ids are copied into a list once, and the query filters on that list. A null
			// sequence throws here, and an empty one adds no rules.
			var idsLst = ids.ToList();
			var rules = IocContainer.Get<IRepository<RcnRule, long>>().Queryable.Where(p => idsLst.Contains(p.Id)).ToList();

			storage.AddMany(rules);
			return JSON.ToJson(storage, true, true, 10);
		}

	}
}
