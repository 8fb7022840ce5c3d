/*
 * Extends a BnkFileStatementEntry, keyed by long, with file-import tracking for IFileEntryLink. It
 * holds the import state, the run, creation and modification times, the imported BnkStatement and
 * a set of import errors. All error handling goes through ImportErrors, whose getter wraps the
 * backing set as a master-detail relation owned by this entry.
 */
using System;
using System.Collections.Generic;
using BRADEREX.GeneralSetup.BL.BankArea;
using BRADEREX.Reconciliation.BL.Modularity;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.RecEngine;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tools;

namespace BRADEREX.Reconciliation.BL.Data
{
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("BnkFileEntryLink2Rec", typeof(SR))]
	[ClassId("7FEF93EA-E6BB-4803-A116-A63E837BF7AE")]
	[EntityCategory(typeof(MainDataCategoryRec), EntityUsage.AllPossible, false, 21)]
	[LookupEntity(false)]
	public class BnkFileEntryLink2Rec : EntityExtender<BnkFileStatementEntry, long>, IFileEntryLink<BnkStatement>
	{
		#region implemnt IFileEntryLink

		public virtual FileEntryImportState State { get; set; }
		public virtual OperationRegistry Run { get; set; }

		public virtual DateTime CreationDateTime { get; set; }
		public virtual DateTime ModificationDateTime { get; set; }

		public virtual BnkStatement ImportedEntry { get; set; }

		#region Errors management

		/// <summary>
		/// This holds the backing set and its evented wrapper. Both are passed by ref to the
		/// helpers, which can create or replace them.
		/// </summary>
		private ISet<BnkFileEntryLink2RecImportError> _importErrors;
		private EventedSetWrapper<BnkFileEntryLink2RecImportError> _wrappedImportErrors;

		public virtual ISet<BnkFileEntryLink2RecImportError> ImportErrors
		{
			get
			{
				return EventedCollectionExtensions
					.ConfigureRelationForMasterDetail<BnkFileEntryLink2RecImportError, long, BnkFileEntryLink2Rec>(
						ref _importErrors, ref _wrappedImportErrors, this);
			}
			set
			{
				// Assigning a new set goes through SetContainer with both fields, so the backing
				// set and its wrapper are replaced together.
				EventedCollectionExtensions.SetContainer(ref _importErrors, ref _wrappedImportErrors, value, this);
			}
		}

		public virtual void ClearErrors()
		{
			// This clears through the wrapped property rather than the raw field, so the evented
			// wrapper sees the removals.
			ImportErrors.Clear();
		}

		public virtual void AddError(IImportError error)
		{
			if (error == null)
			{
				throw new ArgumentNullException("error");
			}

			// Each added error becomes a new owned record holding the level, raw description and
			// raw property name. Nothing else is kept from the source error.
			ImportErrors.Add(new BnkFileEntryLink2RecImportError
			{
				Level = error.Level,
				Description = error.GetRawDescription(),
				PropertyName = error.GetRawPropertyName()
			});
		}

		public virtual IEnumerable<IImportError> GetErrors()
		{
			// This returns the live set rather than a snapshot, so later AddError or ClearErrors
			// calls change what callers see.
			return ImportErrors;
		}


		#endregion

		#endregion
	}
}
