/*
 * Defines the movable leasing transaction entity and its access rights. The entity seeds default
 * dates at construction and lazily creates its component parts. It exposes its tax, fee, penalty,
 * file and schedule sets through evented wrappers that keep each item linked to this leasing. Two
 * small classes connect it to the rights system through their generic base types.
 */
using System.Collections.Generic;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode.Impl.CustomizersImpl;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using RALRENEX.BL.Setup.Accounts;
using RALRENEX.BL.Schedule;
using RALRENEX.BL.Modularity;

namespace RALRENEX.BL.Data.Transactions
{
	[ClassId("99D6E736-DD29-4370-868A-4BA633551098")]
	[DisplayResource(typeof(SR))]
	[DisplayEntityName(nameof(MovableLeasing), typeof(SR))]
	[LookupEntity(false)]
	[EntityCategory(typeof(MainDataCategoryDI), EntityUsage.AllPossible, false, 70)]
	public class MovableLeasing :
		BaseTransactionDI,
		ITrnWithInterests,
		ITrnWithSetup<MovableLeasingSetup>,
		ITrnWithTaxes<MovableLeasing, MovableLeasingTax>,
		ITrnWithFlatFees<MovableLeasing, MovableLeasingFee>,
		ITrnWithPenalties<MovableLeasing, MovableLeasingPenalty>,
		ITrnWithSchedule<MovableLeasingSchedule>,
		ITrnWithGlobalSchedule<MovableLeasingSchedule>,
		IEntityWithAttachments<MovableLeasingFileStore>,
		ITrnWithPrevVersion<MovableLeasing>
	{
		private MovableLeasingSetup _setup;
		private MovableLeasingAmortizations _amortizations;
		private TransactionInterests _interests;
		private RegulatedInterests _regulatedInterests;
		private MovableLeasingFlows _flows;

		/// <summary>
		/// Defaults: end date one year after now (UTC), guaranty paid now, and guaranty repayment
		/// and residual payment on that end date. The dates are copied values, so changing EndDate
		/// later does not move them, and the two UtcNow reads may differ slightly. Reading Setup
		/// here already creates the setup part.
		/// </summary>
		public MovableLeasing()
		{
			Properties.EndDate = DateTimeHelper.UtcNow.AddYears(1);
			Setup.Guaranty.PaymentDate = DateTimeHelper.UtcNow;
			Setup.Guaranty.RepaymentDate = Properties.EndDate;
			Setup.Residual.PaymentDate = Properties.EndDate;
		}
		/// <summary>
		/// Plain reference that is null unless set, unlike the lazily created parts below.
		/// </summary>
		public virtual MovableLeasing PrevVersion { get; set; }

		/// <summary>
		/// As with the other parts, a null from the setter is replaced by a new empty instance on
		/// the next read.
		/// </summary>
		public virtual MovableLeasingSetup Setup
		{
			get => _setup ?? (_setup = new MovableLeasingSetup());
			set => _setup = value;
		}

		public virtual MovableLeasingAmortizations Amortizations
		{
			get => _amortizations ?? (_amortizations = new MovableLeasingAmortizations());
			set => _amortizations = value;
		}

		public virtual TransactionInterests Interests
		{
			get => _interests ?? (_interests = new TransactionInterests());
			set => _interests = value;
		}

		public virtual RegulatedInterests RegulatedInterests
		{
			get => _regulatedInterests ?? (_regulatedInterests = new RegulatedInterests());
			set => _regulatedInterests = value;
		}

		public virtual MovableLeasingFlows Flows
		{
			get => _flows ?? (_flows = new MovableLeasingFlows());
			set => _flows = value;
		}

		/// <summary>
		/// Each set pairs a raw field with an evented wrapper, and both are passed by ref. The
		/// getter sets them up with this leasing as master, and the setter routes a new set through
		/// SetContainer with the same fields.
		/// </summary>
		private ISet<MovableLeasingTax> _taxes;

		private EventedSetWrapper<MovableLeasingTax> _wrapedTaxes;
		public virtual ISet<MovableLeasingTax> Taxes
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<MovableLeasingTax, long, MovableLeasing>(ref _taxes, ref _wrapedTaxes, this); }
			set { EventedCollectionExtensions.SetContainer<MovableLeasingTax, MovableLeasing>(ref _taxes, ref _wrapedTaxes, value, this); }
		}

		private ISet<MovableLeasingFee> _fees;

		private EventedSetWrapper<MovableLeasingFee> _wrapedFees;
		public virtual ISet<MovableLeasingFee> Fees
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<MovableLeasingFee, long, MovableLeasing>(ref _fees, ref _wrapedFees, this); }
			set { EventedCollectionExtensions.SetContainer<MovableLeasingFee, MovableLeasing>(ref _fees, ref _wrapedFees, value, this); }
		}

		private ISet<MovableLeasingPenalty> _penalties;

		private EventedSetWrapper<MovableLeasingPenalty> _wrapedPenalties;
		public virtual ISet<MovableLeasingPenalty> Penalties
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<MovableLeasingPenalty, long, MovableLeasing>(ref _penalties, ref _wrapedPenalties, this); }
			set { EventedCollectionExtensions.SetContainer<MovableLeasingPenalty, MovableLeasing>(ref _penalties, ref _wrapedPenalties, value, this); }
		}

		/// <summary>
		/// Schedule items are linked by two callbacks, one pointing an item's Transaction at this
		/// leasing and the other clearing it to null, rather than by the master-detail helper used
		/// for taxes, fees and penalties.
		/// </summary>
		private ISet<MovableLeasingSchedule> _schedule;

		private EventedSetWrapper<MovableLeasingSchedule> _wrapedSchedule;

		public virtual ISet<MovableLeasingSchedule> Schedule
		{
			get
			{
				return EventedCollectionExtensions.ConfigureRelation<MovableLeasingSchedule, MovableLeasing>(ref _schedule, ref _wrapedSchedule,
					(x, _) => x.Transaction = this,
					(x, _) => x.Transaction = null);
			}
			set { EventedCollectionExtensions.SetContainer<MovableLeasingSchedule, MovableLeasing>(ref _schedule, ref _wrapedSchedule, value, this); }
		}

		/// <summary>
		/// Uses the same schedule type as Schedule but as a many-to-many relation, where the helper
		/// is given each item's Transactions collection as the opposite side.
		/// </summary>
		private ISet<MovableLeasingSchedule> _globalSchedule;
		private EventedSetWrapper<MovableLeasingSchedule> _wrapedGlobalSchedule;

		public virtual ISet<MovableLeasingSchedule> GlobalSchedule
		{
			get
			{
				return EventedCollectionExtensions.ConfigureRelationForPureMN<MovableLeasingSchedule, MovableLeasing>(ref _globalSchedule, ref _wrapedGlobalSchedule, this,
					x => x.Transactions);
			}
			set { EventedCollectionExtensions.SetContainer<MovableLeasingSchedule, MovableLeasing>(ref _globalSchedule, ref _wrapedGlobalSchedule, value, this); }
		}

		public virtual bool RecalculateSchedule { get; set; }

		private ISet<MovableLeasingFileStore> _files;

		private EventedSetWrapper<MovableLeasingFileStore> _wrappedFiles;
		
		/// <summary>
		/// Attachments are left out of Newtonsoft.Json serialization of the leasing.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public virtual ISet<MovableLeasingFileStore> Files
		{
			get { return EventedCollectionExtensions.ConfigureRelationForMasterDetail<MovableLeasingFileStore, long, MovableLeasing>(ref _files, ref _wrappedFiles, this); }
			set { EventedCollectionExtensions.SetContainer<MovableLeasingFileStore, MovableLeasing>(ref _files, ref _wrappedFiles, value, this); }
		}
	}

	/// <summary>
	/// Names the rights node with the localized MovableLeasing string.
	/// </summary>
	[ClassId("2105356F-DC84-4A52-91C5-F4BE8C37E297")]
	public class MovableLeasingRights : CrudRights<MovableLeasing>
	{
		public override string NodeName => SR.MovableLeasing;
	}
	/// <summary>
	/// The body is empty; the generic arguments alone tie the rights to a repository keyed by long.
	/// </summary>
	public class MovableLeasingRightDef : RepositoryFunctionalRightDef<MovableLeasing, long, IRepositoryExtended<MovableLeasing, long>, MovableLeasingRights>
	{
		
	}
}
