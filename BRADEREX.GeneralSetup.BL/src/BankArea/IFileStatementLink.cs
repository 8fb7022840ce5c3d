/*
 * Declares the statement-level link record, which carries a FileStatementImportState, a long
 * account reference, the operation run and an error collection that can be cleared, added to and
 * read.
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

	public interface IFileStatementLink : IEntityExtender, IModificationTimeStamps
	{
		FileStatementImportState State
		{
			get;
			set;
		}

		long AccountRef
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
}
