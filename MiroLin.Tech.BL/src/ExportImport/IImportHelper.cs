/*
 * Import helper for one entity type: hooks before DB update and import, after each entity and
 * batch, undo and unreconcile checks, field calculators and operation statistics.
 */
using System;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.Tech.BL.RecEngine;

namespace MiroLin.Tech.BL.ExportImport;

public interface IImportHelper
{
	string Name { get; }

	string Description { get; }

	Type EntityType { get; }

	bool IsDefault { get; }

	IEnumerable<PropertyPathInfo> RefPropsToIgnore { get; }

	/// <summary>
	/// BeforeUpdateEntityInDB returns a bool, so the helper gives a verdict before the update,
	/// while BeforeEntityImport returns nothing.
	/// </summary>
	bool BeforeUpdateEntityInDB(IEntityWithExtenders entityExt);

	void BeforeEntityImport(IEntityWithExtenders entityExt);

	void AfterEntityImport(StructImportMetadataContainer importContainer, EngineConfigurator.StructImportContext importContext);

	void AfterBatchDone();

	void UndoStructuredImport(IncomingFile file);

	bool CanUndoImport(IncomingFile file);

	/// <summary>
	/// CanUndoPosting returns a ModuleID rather than a bool.
	/// </summary>
	ModuleID CanUndoPosting(IncomingFile file);

	bool CanUnreconcile(IncomingFile file);

	IReadOnlyCollection<IFieldCalculator> GetAvailableCalculatorsForField(PropertyPathInfo field);

	IFieldCalculator GetCalculator(string calculatorName);

	/// <summary>
	/// Takes done, updated, rejected and ignored counts for an operation code and entity code, and
	/// returns an OperationRegistry.
	/// </summary>
	OperationRegistry UpdateOperationStatistics(OperationRegistry operation, OperationStatistics.OperationCodeEnum opCode, long doneCnt, long updCnt, long rejectedCnt, long ignoredCnt, string entityCode);
}
