/*
 * Declares the borrowing kind of term transaction by closing the generic TermTransaction base over
 * the TermBorrowing schedule, tax, fee, penalty, setup and payment types. It also holds a set of
 * attached file records. The Files property keeps a plain set and an evented wrapper in two fields
 * and hands both to EventedCollectionExtensions, with this entity as the master.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule.Term;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace RALRENEX.BL.Data.Transactions.Term.Financing
{
	[ClassId("C0281641-153E-4DFE-AF2A-1428CB97B512")]
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("TermBorrowing", typeof(SR))]
	[LookupEntity(false)]
	[EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 50)]
	public class TermBorrowing : TermTransaction<TermBorrowing, TermBorrowingSchedule, TermBorrowingTax, TermBorrowingFee, TermBorrowingPenalty, TermBorrowingSetup, TermBorrowingPayment>, IEntityWithAttachments<TermBorrowingFileStore>
	{
		private ISet<TermBorrowingFileStore> _files;
		private EventedSetWrapper<TermBorrowingFileStore> _wrappedFiles;
		/// <summary>
		/// Newtonsoft.Json skips Files, so the attachments are not part of a borrowing's JSON form.
		/// </summary>
		[JsonIgnore]
		public virtual ISet<TermBorrowingFileStore> Files
		{
			get
			{
				return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TermBorrowingFileStore, Int64, TermBorrowing>(ref _files, ref _wrappedFiles, this);
			}
			set
			{
				// The setter goes through SetContainer with both backing fields and this owner,
				// never writing _files directly.
				EventedCollectionExtensions.SetContainer<TermBorrowingFileStore, TermBorrowing>(ref _files, ref _wrappedFiles, value, this);
			}
		}
	}
}
