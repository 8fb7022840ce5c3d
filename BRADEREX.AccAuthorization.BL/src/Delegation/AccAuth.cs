/*
 * Defines the stored authorization record. It links a delegatee employee, an account, a signature
 * and an operation type to amount limits, a currency, a period and a validity window, and also
 * carries a document and a template description. The constructor stamps StartDate and CreationDate
 * with the current UTC time, so a newly built record starts now until a caller sets other dates.
 * The Delegators set is created on first read.
 */
using BRADEREX.AccAuthorization.BL.Modularity;
using BRADEREX.AccAuthorization.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace BRADEREX.AccAuthorization.BL.Delegation
{
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
	[DisplayEntityName("AccAuth", typeof(SR))]
	[ClassId("25EA5125-0606-442F-A3BA-CB26FB8F2126")]
    [LookupEntity(false)]
    [EntityCategory(typeof(MainDataCategoryAuth), EntityUsage.AllPossible)]
    public class AccAuth : EntityWithWarnAndXEye<Int64>
	{
		public AccAuth()
		{
			// Each date reads the clock in its own call, so StartDate and CreationDate can differ
			// by a tick.
			InitDates();
		}

        private void InitDates()
		{
			StartDate = DateTimeHelper.UtcNow;
			CreationDate = DateTimeHelper.UtcNow;
		}

		public virtual string PackCode { get; set; }

		public virtual string Notes { get; set; }

		public virtual AccAuthStatus Status {get;set;}

		private ISet<Employee2Auth> _delegators;

		/// <summary>
		/// Never returns null: when the field is null, the first read creates an empty HashSet and
		/// stores it, so callers can add without checking. Assigning null makes the next read
		/// create a fresh set.
		/// </summary>
		public virtual ISet<Employee2Auth> Delegators
		{
			get
			{
				return _delegators ?? (_delegators = new HashSet<Employee2Auth>());
			}
			set
			{
				_delegators = value;
			}
		}

        /// <summary>
        /// This one is nullable, while LimitMin always has a value and defaults to 0.
        /// </summary>
        public virtual Decimal? LimitMax { get; set; }

        public virtual Decimal LimitMin { get; set; }

        public virtual PeriodType Period { get; set; }

		public virtual Currency Currency { get; set; }

        public virtual DateTime StartDate { get; set; }

        public virtual DateTime? EndDate { get; set; }

        public virtual AccountOperationType OperationType { get; set; }

        public virtual Account2Auth Account { get; set; }
        public virtual Employee2Auth Delegatee { get; set; }
        public virtual SignatureType Signature { get; set; }
		public virtual Document Document { get; set; }
		public virtual string OriginTemplateDescription { get; set; }

        [Display(Name = nameof(SR.EmployeeGroup),ResourceType =typeof(SR))]
        public virtual EmployeeGroup EmpGroup { get; set; }

        public virtual DateTime CreationDate { get; set; }
    }

	public class AccAuthFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<AccAuth>
	{
	}
}
