/*
 * Declares the link record that ties an imported file entry to its import state and its operation
 * run. It also holds import errors that can be cleared, added and read. The generic form adds the
 * long-keyed imported entity.
 */
namespace BRADEREX.GeneralSetup.BL.BankArea
{
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;

	using MiroLin;
	using MiroLin.BL;
	using MiroLin.BL.Validation;
	using MiroLin.Tech.BL.ExportImport;
	using MiroLin.Tech.BL.RecEngine;
	using MiroLin.Tools;

    using MiroLin.BL.Envers;

	public interface IFileEntryLink : IEntityExtender, IModificationTimeStamps
	{
		FileEntryImportState State
		{
			get;
			set;
		}

		OperationRegistry Run
		{
			get;
			set;
		}

		void ClearErrors();
		void AddError(IImportError error);
		IEnumerable<IImportError> GetErrors();
	}

	public interface IFileEntryLink<TImportedEntry> : IFileEntryLink
		where TImportedEntry : EntityVersioned<long>
	{
		TImportedEntry ImportedEntry
		{
			get;
			set;
		}
	}
}
