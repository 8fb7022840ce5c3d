/*
 * Imports structure storages one after another through the JSON import of Structure. Each entity
 * is steered by the caller's action and new code, and the failures and the ids of the imported
 * structures are gathered across all storages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiroLin.BL;
using MiroLin.BL.Serialization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tools;

namespace MiroLin.Tech.BL.Modularity
{
    public static partial class DBInitializer
    {
        /// <summary>
        /// Imports the structures of the storages, each (by source id) with its action and new code. Returns (new code, error)
        /// of the failed ones; mapIdsDestToSrc: source id to the id of the imported structure.
        /// </summary>
        public static IEnumerable<Tuple<string, string>> ImportStructuresFromJSON(IEnumerable<JSONStorage> storages, out Dictionary<long, long> mapIdsDestToSrc,
            IDictionary<long, ImportActionEnum> mapEntityIdToUpdateMode, IDictionary<long, string> mapEntityIdToNewCode)
        {
            var errors = new List<Tuple<string, string>>();
            mapIdsDestToSrc = new Dictionary<long, long>();
            foreach (var storage in storages)
            {
                var model = new JsonImportDetailsModel();
                // Each storage gets a fresh model carrying the same actions, keyed by source id as
                // invariant text. A null action map gives no entries, and a null or missing code
                // gives a null NewCode.
                foreach (var kv in mapEntityIdToUpdateMode ?? new Dictionary<long, ImportActionEnum>())
                    model.Items[kv.Key.ToStringInvariant()] = new JsonImportDetailsModelItem { ActionForEntity = kv.Value, 
                        NewCode = mapEntityIdToNewCode != null && mapEntityIdToNewCode.TryGetValue(kv.Key, out var code) ? code : null };
                new JSONImportExportProcessor<Structure, long>().ImportEntitiesWithExtendersJSON(storage, model, new ImportContext());
                // A failed item adds (NewCode, its messages joined by spaces). Any other item with
                // a result id maps its source id to that id, and a later storage overwrites an
                // earlier one.
                foreach (var item in model.Items)
                    if (item.Value.ImportResult == JsonImportResult.Failed)
                        errors.Add(Tuple.Create(item.Value.NewCode, string.Join(" ", item.Value.ImportErrorMessages)));
                    else if (item.Value.ImportResultId != null)
                        mapIdsDestToSrc[long.Parse(item.Key)] = long.Parse(item.Value.ImportResultId);
            }
            return errors;
        }
    }
}
