/*
 * Processes import rejects for one extender type: handles each reject with its entity and context,
 * loads extenders for many rejects, orders a structure's row fields, and hooks the DB update.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.ExportImport.Excel;

namespace MiroLin.Tech.BL.ExportImport;

public interface IImportRejectHelper
{
	Type ExtenderType { get; }

	void ProcessReject(EntityWithExtenders<ImportReject, long> reject, IEntityWithExtenders entity, ImportContext context);

	/// <summary>
	/// Results are keyed by long, matching the long key of EntityWithExtenders of ImportReject.
	/// </summary>
	IDictionary<long, EntityWithExtenders<ImportReject, long>> LoadExtendersForRejects(IList<ImportReject> rejects);

	IList<StructureRowField> GetOrderedStructureRowField(Structure strct);
	void OnDBUpdate();
}

/// <summary>The reject helper of imports of T (resolved per imported entity type).</summary>
public interface IImportRejectHelper<T> : IImportRejectHelper where T : class, MiroLin.BL.IEntity
{
}
