/*
 * Declares the term loan, the transaction kind in the Investment namespace, by closing the generic
 * TermTransaction base over the TermLoan schedule, tax, fee, penalty, setup and payment types. It
 * also implements IEntityWithAttachments so that a term loan owns TermLoanFileStore records,
 * exposed through Files.
 */
using BRADEREX.Cash.BL;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation.Core;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityTree;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.UDF;
using MiroLin.Tools;
using RALRENEX.BL.Modularity;
using RALRENEX.BL.Schedule.Term;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace RALRENEX.BL.Data.Transactions.Term.Investment
{
	[ClassId("C21ADE69-8158-4F3A-8C66-862B49C60012")]
	[DisplayResource(typeof(SR))]
	[DisplayEntityName("TermLoan", typeof(SR))]
	[LookupEntity(false)]
	[EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 60)]
	public class TermLoan : TermTransaction<TermLoan, TermLoanSchedule, TermLoanTax, TermLoanFee, TermLoanPenalty, TermLoanSetup, TermLoanPayment>, IEntityWithAttachments<TermLoanFileStore>
	{
		/// <summary>
		/// The backing set and its evented wrapper are read and written only through
		/// EventedCollectionExtensions, so the getter and setter must keep passing both together by
		/// ref.
		/// </summary>
		private ISet<TermLoanFileStore> _files;
		private EventedSetWrapper<TermLoanFileStore> _wrappedFiles;
		/// <summary>
		/// Newtonsoft.Json skips Files when serializing a term loan.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public virtual ISet<TermLoanFileStore> Files
		{
			get
			{
				// The getter returns whatever ConfigureRelationForMasterDetail gives back, with
				// TermLoan as master and Int64 as the file key type.
				return EventedCollectionExtensions.ConfigureRelationForMasterDetail<TermLoanFileStore, Int64, TermLoan>(ref _files, ref _wrappedFiles, this);
			}
			set
			{
				EventedCollectionExtensions.SetContainer<TermLoanFileStore, TermLoan>(ref _files, ref _wrappedFiles, value, this);
			}
		}
	}
}
