using System;
using System.Collections.Generic;

using NHibernate.Mapping.ByCode.Conformist;
using MiroLin.BL;
using MiroLin.BL.Localization;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Security;
using MiroLin.BL.Validation;
using MiroLin.BL.Validation.CustomValidation;
using MiroLin.BL.Validation.CustomValidation.ComparisonValidation;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.FullText;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Engine;

using BRADEREX.GeneralSetup.BL;
using BRADEREX.AccAuthorization.BL.Delegation;
using BRADEREX.AccAuthorization.BL.Modularity;

namespace BRADEREX.AccAuthorization.BL.Setup
{
	#region Entity

	/// <summary>
	/// Учетная запись, которой может быть передана авторизация
	/// </summary>
	[DisplayResource(new Type[] { typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR) })]
	[DisplayEntityName("Account2Auth", typeof(SR))]
	[ClassId("6A244F63-3997-4207-9148-1FB3DFCCB249")]
	[LookupEntity(false)]
	[EntityCategory(typeof(SetupModuleSpecificCategoryAuth), EntityUsage.AllPossible, order: 20)]
	public class Account2Auth : EntityExtender<Account, long>, IEntityActivable, IEntityActivableModel
	{
		/// <summary>
		/// Примечания
		/// </summary>
		public virtual string Notes { get; set; }

		/// <summary>
		/// Состояние блокировки счета
		/// </summary>
		public virtual AccLockState LockState
		{
			// Lock state is not stored in the entity table; it is read live from the lock manager
			// on every access.
			get
			{
				if (!RedisLockManager.IsEntityLocked(this))
				{
					return AccLockState.Unlocked;
				}
				else
				{
					return AccLockState.Locked;
				}
			}
			// Any value other than Lock unlocks globally; Lock only takes the global lock when
			// none is held, so setting Lock twice does not lock again.
			set
			{
				if (value != AccLockState.Locked)
				{
					RedisLockManager.UnlockEntityGlobally(this);
				}
				else if (!RedisLockManager.IsEntityLocked(this))
				{
					RedisLockManager.LockEntityGlobally(this);
				}
			}
		}

		/// <summary>
		/// Дата закрытия
		/// </summary>
		public virtual Nullable<DateTime> CloseDate { get; set; }

		#region IEntityActivable Members

		// The message list is filled even when deactivation is allowed; callers should read it
		// only when the result is false.
		public virtual bool CanDeactivate(out IList<string> reasonMessages)
		{
			reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyDeactivated };
			return Active;
		}

		// Same pattern as CanDeactivate: activation is allowed only for an inactive record.
		public virtual bool CanActivate(out IList<string> reasonMessages)
		{
			reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyActivated };
			return !Active;
		}

		/// <summary>
		///   Флаг активности значений.
		/// </summary>
		public virtual bool Active { get; set; } = true;

		#endregion
	}

	#endregion

	#region ImpExp Map

	/// <summary>
	/// Мап импорта / экспорта учетной записи, которой может быть передана авторизаци
	/// </summary>
	public class Account2AuthAccount2RecExportImportFields : ExportImportFieldsConfig<Account2Auth>
	{
		public Account2AuthAccount2RecExportImportFields()
		{
			// мастер-поля уже указаны в наследуемой сущности
			Exclude(e => e.Master, ImpExpPropExcuded.Imp);
			// Active may be omitted on import; a new record then keeps its default of true.
			NotRequired(e => e.Active);
		}
	}

	#endregion

	#region Model

	/// <summary>
	/// Модель, используемая для деактивации учетной записи, которой может быть передана авторизация
	/// </summary>
	public class Account2AuthDeactivationModel : BaseDeativationModel<Account2Auth, long>
	{
		/// <summary>
		/// Признак удаления делегирований с неактуальными документами
		/// </summary>
		public bool DeleteOutDatedLetters { get; set; }
		/// <summary>
		/// Признак удаления делегирований с актуальными и черновыми документами
		/// </summary>
		public bool DeleteDelegation { get; set; }
	}

	#endregion

	#region Repository

	/// <summary>
	/// Репозитарий учетной записи, которой может быть передана авторизация
	/// </summary>
	public class Account2AuthRepository : RepositoryExtended<Account2Auth, long>, IDeactivationRepository<Account2AuthDeactivationModel, Account2Auth, long>
	{
		#region IDeactivationRepository<Account2AuthDeactivationModel,Account2Auth,long> Members

		/// <summary>
		/// Активация учетной записи, к которой передаётся авторизация
		/// </summary>
		/// <param name="model">Модель</param>
		/// <param name="entity">Активизируемая учетная запись</param>
		public bool Activate(Account2AuthDeactivationModel model, Account2Auth entity)
		{
			// Activation needs no extra work beyond the flag change done by the caller, so it
			// always succeeds.
			return true;
		}

		/// <summary>
		/// Деактивация учетной записи, к которой передаётся авторизация
		/// </summary>
		/// <param name="model">Модель</param>
		/// <param name="entity">Деактивизируемая учетная запись</param>
		public bool Deactivate(Account2AuthDeactivationModel model, Account2Auth entity)
		{
			#region Деактивация
			// Deactivation cancels the account's delegations through the cancellation helper; the
			// model flags decide whether delegations with outdated letters and those with current
			// or draft letters are deleted.
			IocContainer
				.UseObjectOfType<IBaseCancellationHelper<Account2Auth, long>>((cancelHelper) =>
				{
					ISessionHelper sessionHelper = IocContainer.Get<ISessionHelper>();
					// The helper must be initialized with the account id before cancelling, since
					// the cancel call relies on that state.
					cancelHelper.Initialize(model.Id);
					cancelHelper.CancelDelegationsAndDeactivateEntity(sessionHelper,
						 model.Id,
						 model.DeleteOutDatedLetters,
						 model.DeleteDelegation,
						 false);
				});
			// Returns true whenever the helper call finishes; failures surface only as exceptions.
			return true;
			#endregion
		}
		#endregion
	}

	#endregion

	#region RightDef

	/// <summary>
	/// Настраиваемые определения прав доступа для учетной записи, которой может быть передана авторизация
	/// </summary>
	public class Account2AuthRightDef : RepositoryFunctionalRightDef<Account2Auth, long, Account2AuthRepository, AccountRights> { }

	#endregion

	#region NhibMap

	/// <summary>
	/// Маппинг для сущности Учетная запись, к которой возможно наследовать авторизацию 
	/// </summary>
	public class Account2AuthNhibMap : EntityExtenderNhibMap<Account2Auth, Account, long>
	{
		public Account2AuthNhibMap()
		{
			MappingConvention.TableName<Account2Auth>(this, "AU2ACC");
			// LockState is computed from the lock manager, so it must stay unmapped or NHibernate
			// would try to persist it as a column.
			MappingConvention.NotMapped<Account2Auth, AccLockState>(this, x => x.LockState);
			Cache(c => c.Usage(CacheUsage.ReadWrite));
		}
	}

	#endregion

	#region Validator

	/// <summary>
	///   Валидация учетной записи, к которой возможно наследовать авторизацию
	/// </summary>
	public class Account2AuthValidator : EntityExtenderValidator<Account2Auth, Account, long> { }

	#endregion
}
