/*
 * Holds a saved filter for automatic balancing, together with its NHibernate mapping, rights node,
 * validator, tree comparer, calculated view columns and repository. The filter stores account,
 * bank, company and account-pool selections, a date interval kept as sliding-date formulas,
 * statuses, currency, date type and transaction type. The actual dates are recalculated from the
 * formulas on each read. The validator turns the selections into a set of accounts and checks the
 * interval against their initial balance dates and their currency. The repository's default filter
 * comes from GetDefault.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.SlidingDate;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.CalcFields;
using MiroLin.Tech.BL.EntityProjectionSettings;
using MiroLin.Tech.BL.Localization;
using MiroLin.Tech.BL.Reporting;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Data;
using BRADEREX.Cash.BL.Data.CPW;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup.Transaction;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Setup
{
	[DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
	[ClassId("23C9443E-B0DB-4313-8067-0893CB49668A")]
	[EntityCategory(typeof(OtherSetupCategory), EntityUsage.AllPossible, false, 50)]
	public class AutomaticBalancingFilter : BaseEntityFilterParameters, IIntervalDateFilter
	{
		/// <summary>
		/// Accounts picked one by one; when this set is empty, the validator takes its accounts
		/// from GetEntities, filtered by the filter currency.
		/// </summary>
		public virtual ISet<Account2Cash> Accounts { get; set; } = new HashSet<Account2Cash>();

		public virtual ISet<Bank> Banks { get; set; } = new HashSet<Bank>();

		public virtual ISet<Company> Companies { get; set; } = new HashSet<Company>();

		public virtual ISet<BankAccountsPool> BankAccPools { get; set; } = new HashSet<BankAccountsPool>();


		/// <summary>
		/// Start of interval
		/// </summary>
		[Display(Name = "FromDate", ResourceType = typeof(SR))]
		public virtual string FromDateFormula { get; set; } = SlidingDateCalculator.CurrentDate().ToFormula();

		/// <summary>
		/// End of interval
		/// </summary>
		[Display(Name = "ToDate", ResourceType = typeof(SR))]
		public virtual string ToDateFormula { get; set; } = SlidingDateCalculator.CurrentDateWithDayTimeLag(6).ToFormula();

		/// <summary>
		/// Gives the private profile a new AutomaticBalancingRights instance, so its rights node is
		/// the run-and-manage node for this filter.
		/// </summary>
		public override FunctionalRightsContainer GetRightContainerForPrivateProfile()
		{
			return new AutomaticBalancingRights();
		}


		/// <summary>
		/// Starts with Original, Confirmed and Actual selected; the validator rejects a null or
		/// emptied set.
		/// </summary>
		public virtual ISet<CashFlowStatus> Statuses { get; set; } = new HashSet<CashFlowStatus>
		{
			CashFlowStatus.Original, CashFlowStatus.Confirmed, CashFlowStatus.Actual
		};

		public virtual CashFlowStatus Status { get; set; } = CashFlow.DefaultStatus;

		/// <summary>
		/// Recalculated from the formula on every read, so a stored sliding formula gives a date
		/// relative to the moment of evaluation; a null or empty formula gives DateTime.MinValue.
		/// The mapping excludes this property because it is computed.
		/// </summary>
		public virtual DateTime FromDate => String.IsNullOrEmpty(FromDateFormula) ? default(DateTime) : SlidingDateCalculator.CalculateDate(FromDateFormula);

		public virtual DateTime ToDate => String.IsNullOrEmpty(ToDateFormula) ? default(DateTime) : SlidingDateCalculator.CalculateDate(ToDateFormula);

		public virtual Currency Currency { get; set; }

		public virtual CashDateType DateType { get; set; }

		public virtual CashTransactionType TransactionType { get; set; }

		public virtual bool CreateInterco { get; set; }

		/// <summary>
		/// Value maps to ValueFlow and Transaction maps to TransFlow; any other DateType value
		/// throws ArgumentException.
		/// </summary>
		public virtual BalTypeCashCf GetBalTypeByDateType()
		{
			switch(DateType)
			{
				case CashDateType.Value:
					return BalTypeCashCf.ValueFlow;
				case CashDateType.Transaction:
					return BalTypeCashCf.TransFlow;
			}
			throw new ArgumentException("DateType");
		}

		/// <summary>
		/// Returns only the first non-empty selection, in the order banks, companies, pools, so a
		/// filter with both banks and companies uses just the banks. Accounts are never considered
		/// here, and an empty set comes back when all three selections are empty.
		/// </summary>
		public virtual IReadOnlyCollection<ISelectByEntity> GetEntities()
		{
			if(!Banks.IsNullOrEmpty())
			{
				return Banks.AsReadOnlyCollection();
			}
			if(!Companies.IsNullOrEmpty())
			{
				return Companies.AsReadOnlyCollection();
			}
			if(!BankAccPools.IsNullOrEmpty())
			{
				return BankAccPools.AsReadOnlyCollection();
			}
			return new HashSet<ISelectByEntity>();
		}

		/// <summary>
		/// The EUR currency is a new object with only Id set, not one loaded from the database; all
		/// other members keep their initializer defaults.
		/// </summary>
		public static AutomaticBalancingFilter GetDefault()
		{
			var filter = new AutomaticBalancingFilter();
			filter.Currency = new Currency {Id = "EUR"};
			return filter;
		}
	}

	/// <summary>
	/// Each of the four selection sets gets its own many-to-many link table, named from TABLE_NAME
	/// plus a suffix.
	/// </summary>
	public class AutomaticBalancingFilterNhibMap : ClassMapping<AutomaticBalancingFilter>
	{
		public const string TABLE_NAME = "AB_FLTR";

		public AutomaticBalancingFilterNhibMap()
		{
			this.TableName(TABLE_NAME);
			this.NotMapped(x => x.FromDate);
			this.NotMapped(x => x.ToDate);

			this.TableName(x => x.Accounts, $"{TABLE_NAME}_2_ACC");
			Set(x => x.Accounts, _ => { }, map => map.ManyToMany());
			this.TableName(x => x.Banks, $"{TABLE_NAME}_2_BNK");
			Set(x => x.Banks, _ => { }, map => map.ManyToMany());
			this.TableName(x => x.Companies, $"{TABLE_NAME}_2_CMP");
			Set(x => x.Companies, _ => { }, map => map.ManyToMany());
			this.TableName(x => x.BankAccPools, $"{TABLE_NAME}_2_AP");
			Set(x => x.BankAccPools, _ => { }, map => map.ManyToMany());

			// Filters go in the second-level cache with read-write concurrency.
			Cache(c =>
			{
				c.Usage(CacheUsage.ReadWrite);
			});
		}
	}

	[ClassId("E40CFD84-6262-4E24-9142-9AFD77FA2E32")]
	public class AutomaticBalancingRights : RunAndManageRights<AutomaticBalancingFilter>
	{
		public override string NodeName => SR.AutomaticBalancing;
	}

	/// <summary>
	/// Has no body; its generic arguments bind the filter to its repository and rights type for
	/// projection settings.
	/// </summary>
	public class AutomaticBalancingFilterRightDef : EntityProjectionSettingsRepositoryFltDef<AutomaticBalancingFilter, AutomaticBalancingFilterRepository, AutomaticBalancingRights>
	{

	}

	public class AutomaticBalancingFilterValidator : ValidationDefEx<AutomaticBalancingFilter>
	{
		/// <summary>
		/// Tags the TransactionType rule, so that rule also runs in the balancing validation scope
		/// as well as on insert and update.
		/// </summary>
		public static string BalancingValidationTag => "Balancing";

		public AutomaticBalancingFilterValidator()
		{
			// Codes must be unique among filters, besides being required on insert and update.
			DefineUniqueIndex(x => x.Code);
			Define(x => x.Code).NotNullableAndNotEmpty().WithTags(ValidationScopeBoxed.InsAndUpdArr);
			Define(x => x.Profile).NotNullable().WithTags(ValidationScopeBoxed.InsAndUpdArr);
			Define(x => x.FromDateFormula).NotNullableAndNotEmpty();
			Define(x => x.ToDateFormula).NotNullableAndNotEmpty();
			Define(x => x.Statuses).NotNullableAndNotEmpty();
			Define(x => x.Currency).NotNullable();
			Define(x => x.TransactionType).NotNullable().WithTags(BalancingValidationTag, ValidationScopeBoxed.Insert, ValidationScopeBoxed.Update);
			// Checks the From/To interval as a whole; this needs both formulas, which the rules
			// above require.
			ValidateInstance.By(ReportDateValidatorHelper.IsIntervalValid);
			// Registered for business logic only, since it resolves accounts and balance dates
			// through repositories.
			ValidateInstance.ByForBusinessLogicOnly(IsDateMoreThanInitBalDate);
			ValidateInstance.By(IsAccountsInSameCurrency);
		}

		/// <summary>
		/// Collects the master account of either the picked accounts or the currency-filtered
		/// accounts of GetEntities. The helper then compares the filter against each account's
		/// initial balance date. The balance repository is asked for the value-date initial balance
		/// when DateType is Value and for the other kind otherwise.
		/// </summary>
		private bool IsDateMoreThanInitBalDate(AutomaticBalancingFilter filter, NHibernate.Validator.Engine.IConstraintValidatorContext validationContext)
		{
			var balanceRepo = IocContainer.Get<IAccountCfBalanceRepository>();
			// Without a currency the accounts cannot be resolved; the currency rule reports it.
			if(filter.Accounts.IsNullOrEmpty() && filter.Currency == null)
			{
				return true;
			}
			return ReportDateValidatorHelper.IsDateMoreThanInitBalDate(
				(filter.Accounts.IsNullOrEmpty()
					? IocContainer.Get<IAccount2CashRepository>().GetByEntitiesAndFilteredByCurrency(filter.GetEntities(), filter.Currency.Id, false)
					: filter.Accounts.AsReadOnlyCollection())
				.Select(x => x.Master),
				filter,
				validationContext,
				id => balanceRepo.GetInitialBalanceDate(id, filter.DateType == CashDateType.Value));
		}

		/// <summary>
		/// Explicitly picked accounts must all share the filter currency; an empty account list
		/// always passes, as does a filter without currency (its own rule reports it).
		/// </summary>
		private bool IsAccountsInSameCurrency(AutomaticBalancingFilter filter, NHibernate.Validator.Engine.IConstraintValidatorContext validationContext)
		{
			// Compares each picked account's Master currency Id with the filter currency Id; on
			// the first mismatch it records one error on Accounts, with the filter currency code
			// inserted into the message.
			if(filter.Currency != null && !filter.Accounts.IsNullOrEmpty() && filter.Accounts.Any(x => x.Master.Currency.Id != filter.Currency.Id))
			{
				validationContext.AddInvalid<AutomaticBalancingFilter, ISet<Account2Cash>>(String.Format(Cult.Inv(), SR.ValidationErrAccInSameCcy, filter.Currency.Id), f => f.Accounts);
				return false;
			}
			return true;
		}
	}

	public class AutomaticBalancingFilterTreeComparer : BaseEntityFilterParametersTreeComparer<AutomaticBalancingFilter>
	{
		
	}

	public class AutomaticBalancingFilterFieldsConfig : BaseCalcFieldsConfig<AutomaticBalancingFilter, long, object>
	{
		public IEntityViewColumnConfig FromDateSliding { get; private set; }

		public IEntityViewColumnConfig ToDateSliding { get; private set; }

		/// <summary>
		/// Built on first access and kept in _allConfigs, so every later call returns the same two
		/// column configs.
		/// </summary>
		public override IEnumerable<IEntityViewColumnConfig> AllConfigs => this._allConfigs ?? (this._allConfigs = new List<IEntityViewColumnConfig>
			{
				this.FromDateSliding,
				this.ToDateSliding,
			});

		IEnumerable<IEntityViewColumnConfig> _allConfigs;

		public AutomaticBalancingFilterFieldsConfig()
		{
			InitFields();
		}

		/// <summary>
		/// Each column reads its formula property and shows it through GetSlidingDateText; the
		/// column name comes from nameof and the caption from the matching date resource.
		/// </summary>
		void InitFields()
		{
			this.FromDateSliding = MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParametersExtensions.GetNewCalcColumn<AutomaticBalancingFilter, long>(new[] {(System.Linq.Expressions.Expression<System.Func<AutomaticBalancingFilter, object>>) (entity => entity.FromDateFormula)}, (p, _) => GetSlidingDateText(p[0] as string), nameof (FromDateSliding), SR.FromDate, (string) null, new int[1], (string) null, default (Func<string, string>[]), 0, false, false, 0, default (Type));
			this.ToDateSliding = MiroLin.Tech.BL.EntityProjectionSettings.EntityViewParametersExtensions.GetNewCalcColumn<AutomaticBalancingFilter, long>(new[] {(System.Linq.Expressions.Expression<System.Func<AutomaticBalancingFilter, object>>) (entity => entity.ToDateFormula)}, (p, _) => GetSlidingDateText(p[0] as string), nameof (ToDateSliding), SR.ToDate, (string) null, new int[1], (string) null, default (Func<string, string>[]), 0, false, false, 0, default (Type));
		}

		/// <summary>
		/// First tries to render the string as sliding-date text in the user's short date format.
		/// When that gives blank text, it converts the string as a plain DateTime filter value and
		/// formats the result in the same format.
		/// </summary>
		static string GetSlidingDateText(string date)
		{
			var sdt = SlidingDateCalculator.ConvertToText(date, UserCultureLocalizationHelper.ShortDateFormat);
			if (String.IsNullOrWhiteSpace(sdt))
			{
				sdt = ((DateTime)new FilterParameterConverter(typeof(DateTime)).ConvertValue(date)).ToString(UserCultureLocalizationHelper.ShortDateFormat);
			}
			return sdt;
		}
	}

	public class AutomaticBalancingFilterRepository : BaseReportFilterRepository<AutomaticBalancingFilter>
	{
		/// <summary>
		/// New filters therefore start with the EUR currency and the initializer defaults.
		/// </summary>
		public override AutomaticBalancingFilter GetDefaultFilter() => AutomaticBalancingFilter.GetDefault();
	}
}
