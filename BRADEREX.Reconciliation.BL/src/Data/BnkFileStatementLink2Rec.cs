/*
 * Extends a BnkFileStatement, keyed by long, with file-import tracking for IFileStatementLink. It
 * holds the import state, an account reference stored as a long, the run, creation and
 * modification times, and a set of import errors. All error handling goes through ImportErrors,
 * whose getter wraps the backing set as a master-detail relation owned by this statement link.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.BankArea;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.BL;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL.Modularity;

namespace BRADEREX.Reconciliation.BL.Data
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("BnkFileStatementLink2Rec", typeof(SR))]
	[ClassId("F10533C5-371F-4426-83B7-477DD71B502F")]
	[EntityCategory(typeof(ImpExpCategoryRec), EntityUsage.None, false, 100)]
	[LookupEntity(false)]
	public class BnkFileStatementLink2Rec : EntityExtender<BnkFileStatement, long>, IFileStatementLink
	{
		#region implemnt IFileStatementLink

		public virtual FileStatementImportState State { get; set; }

		/// <summary>
		/// The account is kept as a plain long value, not as an entity reference.
		/// </summary>
		public virtual long AccountRef { get; set; }

		public virtual OperationRegistry Run { get; set; }
		public virtual DateTime CreationDateTime { get; set; }
		public virtual DateTime ModificationDateTime { get; set; }

		#region Errors management

		/// <summary>
		/// This holds the backing set and its evented wrapper, which the helpers create or replace
		/// through ref.
		/// </summary>
		private ISet<BnkFileStatementLink2RecImportError> _importErrors;
		private EventedSetWrapper<BnkFileStatementLink2RecImportError> _wrappedImportErrors;

		public virtual ISet<BnkFileStatementLink2RecImportError> ImportErrors
		{
			get
			{
				return EventedCollectionExtensions
					.ConfigureRelationForMasterDetail<BnkFileStatementLink2RecImportError, long, BnkFileStatementLink2Rec>(
						ref _importErrors, ref _wrappedImportErrors, this);
			}
			set
			{
				// SetContainer replaces both the backing set and its wrapper, so the evented view
				// stays tied to the new set.
				EventedCollectionExtensions.SetContainer(ref _importErrors, ref _wrappedImportErrors, value, this);
			}
		}

		public virtual void ClearErrors()
		{
			// Clearing through the wrapped property lets the evented wrapper see each removal.
			ImportErrors.Clear();
		}

		public virtual void AddError(IImportError error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}

			// Only the level, raw description and raw property name are copied into the new owned
			// error record.
			ImportErrors.Add(new BnkFileStatementLink2RecImportError
			{
				Level = error.Level,
				Description = error.GetRawDescription(),
				PropertyName = error.GetRawPropertyName()
			});
		}

		public virtual IEnumerable<IImportError> GetErrors()
		{
			// The live set is returned, so callers see errors that are added or cleared later.
			return ImportErrors;
		}


		#endregion

		#endregion
	}
}
