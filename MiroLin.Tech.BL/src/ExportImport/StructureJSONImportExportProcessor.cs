/*
 * Imports a Structure hierarchy from one JSON storage by passing per-item actions and new codes to
 * DBInitializer.ImportStructuresFromJSON, then writes the outcomes back into the import model.
 * Each item is first preset to Succeeded for New actions or NoChanges otherwise. Returned errors
 * then override this with Failed plus a message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;
using MiroLin.Tech.BL.Modularity;

namespace MiroLin.Tech.BL.ExportImport
{
	public class StructureJSONImportExportProcessor : JSONImportExportProcessor<Structure, long>
	{
		protected override void ImportEntitiesWithExtendersJSONImpl(JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
		{
			// Подготавливаем данные для вызова детерминированного импорта (инициализация карт действий, кодов и.т.п.)
			var mapEntityIdToUpdateMode = importModel?.Items?.ToDictionary(i => (long) Convert.ChangeType(i.Key, typeof(long)), i => i.Value.ActionForEntity);
			var mapEntityIdToNewCode = importModel?.Items?.ToDictionary(i => (long) Convert.ChangeType(i.Key, typeof(long)), i => i.Value.NewCode);

			importModel?.Items?.ForEach(i =>
			{
				i.Value.ImportErrorMessages = new List<string>();
				i.Value.ImportResult = i.Value.ActionForEntity == ImportActionEnum.New ? JsonImportResult.Succeeded : JsonImportResult.NoChanges;
			});

			// Выполняем детерминированный импорт новой иерархии
			var mapIdsSrcToDest = DBInitializer.ImportStructuresFromJSON(new List<JSONStorage>() {storage}, out var mapIdsDestToSrc, mapEntityIdToUpdateMode, mapEntityIdToNewCode).ToList();

			// Проверяем, не вернулись ли ошибки импорта и сохраняем их
			if (mapIdsSrcToDest.Any()) {
				mapIdsSrcToDest.ForEach(i =>
				{
					// Each returned pair holds a new code and an error message. The item is found
					// by its NewCode, and First throws if no item matches.
					var currentStrucuture = importModel.Items.Values.First(j => j.NewCode == i.Item1);
					currentStrucuture.ImportResult = JsonImportResult.Failed;
					currentStrucuture.ImportErrorMessages.Add(i.Item2);
				});
			}
				
			// Сохраняем старые идентификаторы для возможности отображения экспортного пакета
			mapIdsDestToSrc.ForEach(i =>
			{
				// Each key is turned back into the invariant string form used to index Items, and
				// its value is stored as ImportResultId.
				importModel.Items[i.Key.ToStringInvariant()].ImportResultId = i.Value.ToStringInvariant();
			});
		}
	}
}
