/*
 * Extends the general Account with reconciliation data: notes, a close date, an active flag, a set
 * of GlAccount2Rec links, and a lock state that lives in RedisLockManager rather than in the
 * database. Separate classes configure export/import, deactivation, rights, the NHibernate mapping
 * to table RC2ACC, validation and persistence. The validator's business rule calls
 * IAccount2RecRepository.IsCompUsedInRec, whose query result is cached in the ValidationRegion
 * second-level cache region, and the repository clears that region after each Account2Rec save.
 * Deleting an account first bulk-deletes its BalanceWatermarkBnkR rows in the same transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using System.Linq;
using BRADEREX.GeneralSetup.BL;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Constraints;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tools;
using BRADEREX.Reconciliation.BL.Helpers;
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL.Security;
using NHibernate.Linq;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.BalanceEngine;
using NHibernate.Validator.Engine;
using BRADEREX.Reconciliation.BL.Modularity;
using FastEnumUtility;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.RecEngine;
using System.Web.Http;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
using MiroLin.Tech.BL.DatabaseLock;
using AutoMapper;
using NHibernate.Envers.Configuration.Attributes;
using MiroLin.OData;
using MiroLin.OData.Controllers;
using System.Collections.Concurrent;

namespace BRADEREX.Reconciliation.BL.Setup
{
    using Type = System.Type;

    /// <summary>
    /// Extension of Account with a long key; the attributes register display resources, the class
    /// id and the setup category, and mark it as not a lookup entity.
    /// </summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR),typeof(SR))]
    [DisplayEntityName(nameof(Account2Rec), typeof(SR))]
    [ClassId("4DD47CF7-3754-45B4-8A8E-A147AAC68620")]
    [LookupEntity(false)]
    [MiroLin.BL.EntityUsage.EntityCategory(typeof(SetupModuleSpecificCategoryRec), EntityUsage.AllPossible, false, 11)]
    public class Account2Rec : MiroLin.BL.EntityExtender<Account, long>, IEntityActivable, IEntityActivableModel
    {
        #region Fields
        public virtual string Notes { get; set; }
        /// <summary>
        /// The backing set and its evented wrapper are kept consistent only by ConfigureRelation
        /// and SetContainer, so code should use GlAccounts rather than these fields.
        /// </summary>
        private ISet<GlAccount2Rec> _glAccounts;
        private EventedSetWrapper<GlAccount2Rec> _wrapedGlAccounts;
        #endregion

        #region Properties
        public virtual ISet<GlAccount2Rec> GlAccounts
        {
            // Returns the wrapper around the backing set; the first callback points an item's
            // Account at this entity and the second sets it to null, keeping the GlAccount2Rec
            // back-reference in step with the set.
            get { return EventedCollectionExtensions.ConfigureRelation<GlAccount2Rec, Account2Rec>(ref _glAccounts, ref _wrapedGlAccounts, (x, _) => x.Account = this, (x, _) => x.Account = null); }
            // Replaces the backing set and rebuilds the wrapper with this entity as its container.
            protected set { EventedCollectionExtensions.SetContainer<GlAccount2Rec, Account2Rec>(ref _glAccounts, ref _wrapedGlAccounts, value, this); }
        }

        /// <summary>
        /// Has no column; each read asks RedisLockManager, so the value can change between two
        /// reads without any save.
        /// </summary>
        public virtual AccLockState LockState
        {
            get { return RedisLockManager.IsEntityLocked(this) ? AccLockState.Locked : AccLockState.Unlocked; }
            set
            {
                if (value == AccLockState.Locked)
                {
                    // The || short-circuits, so LockEntityGlobally is called only when the entity
                    // is not already locked, and a repeated Locked assignment makes no lock call.
                    var lockedGlobally = RedisLockManager.IsEntityLocked(this) || RedisLockManager.LockEntityGlobally(this);
                }
                else
                {
                    // Any value other than Locked calls UnlockEntityGlobally, whether or not a
                    // lock is held.
                    RedisLockManager.UnlockEntityGlobally(this);
                }
            }
        }

        public virtual DateTime? CloseDate { get; set; }
        public virtual bool Active { get; set; } = true;
        /// <summary>
        /// Deactivation is possible only while Active is true; the AlreadyDeactivated message is
        /// returned in every case and explains a false result.
        /// </summary>
        public virtual bool CanDeactivate(out IList<string> reasonMessages)
        {
            reasonMessages = new List<string>{MiroLin.BL.SR.AlreadyDeactivated};
            return Active;
        }
        /// <summary>
        /// Mirror of CanDeactivate: true only while inactive, with AlreadyActivated explaining a
        /// false result.
        /// </summary>
        public virtual bool CanActivate(out IList<string> reasonMessages)
        {
            reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyActivated };
            return !Active;
        }
        #endregion
    }

    public class Account2RecExportImportFields : ExportImportFieldsConfig<Account2Rec>
    {
        public Account2RecExportImportFields()
        {
            // Master is left out of both export and import, and imported rows may omit Active.
            Exclude(e => e.Master, ImpExpPropExcuded.Both);
            NotRequired(e=>e.Active);
        }
    }

    public class Account2RecDeactivationModel : BaseDeativationModel<Account2Rec, long>
    {     
    }

    public class Account2RecRightDef : RepositoryFunctionalRightDef<Account2Rec, long, Account2RecRepository, AccountRights>
    {
    }
    
    public class Account2RecNhibMap : MiroLin.BL.EntityExtenderNhibMap<Account2Rec, Account, long>
    {
        public Account2RecNhibMap()
        {
            this.TableName("RC2ACC");
            // Cascade all plus delete-orphans: saving or deleting the account saves or deletes its
            // GL links, and a link removed from the set is deleted.
            this.Set(x=>x.GlAccounts, colmap => colmap.Cascade(Cascade.All.Include(Cascade.DeleteOrphans)));

            this.NotMapped(x => x.LockState);

            // Entities use the NHibernate second-level cache with read-write concurrency.
            this.Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    public class Account2RecValidator : EntityExtenderValidator<Account2Rec, Account, long>
    {
        public Account2RecValidator()
        {
            // Runs on insert, update and delete; its condition holds only when the account has no
            // GL links, and AccountIsUsedInReconciliation is the message attached to it.
            this.ValidateInstance.By((acc, _) => acc.GlAccounts.Count == 0)
                .WithMessage(SR.AccountIsUsedInReconciliation)
                .WithTags(ValidationScope.Insert, ValidationScope.Update, ValidationScope.Delete);

            // Each GL link must match the account on currency and on owning company where those
            // are set, and the owning company must have a Company2Rec row; the first failure adds
            // one message and ends the check.
            this.ValidateInstance.ByForBusinessLogicOnly((acc, validationContext) =>
            {
                foreach (var glAcc in acc.GlAccounts)
                {
                    if (glAcc.Master.Currency != null && glAcc.Account != null && ((AccountBase)glAcc.Account.Master).Currency.Id != glAcc.Master.Currency.Id)
                    {
                        validationContext.AddInvalid(SR.CurrencyBankAndGLmustBeEqual);
                        return false;
                    }

                    if (glAcc.Master.AccOwner != null && glAcc.Account != null && ((AccountBase<Company>)glAcc.Account.Master).AccOwner.Id != glAcc.Master.AccOwner.Id)
                    {
                        validationContext.AddInvalid(SR.BankAndGLAccSameCompany);
                        return false;
                    }
                }

                // Resolved from the container on each validation rather than injected.
                var compRepo = IocContainer.Get<IAccount2RecRepository>();
                if (!compRepo.IsCompUsedInRec(acc))
                {
                    validationContext.AddInvalid(SR.ValidationErrCompanyNotInRec);
                    return false;
                }
                return true;
            });
        }
    }

    public class Account2RecRepository : RepositorySecured<Account2Rec, long>, IAccount2RecRepository, IDeactivationRepository<Account2RecDeactivationModel, Account2Rec, long>
    {
        /// <summary>
        /// Cache region shared by the IsCompUsedInRec query and the clear in SaveOrUpdateImpl.
        /// </summary>
        private const string VALIDATION_REGION = "ValidationRegion";

        /// <summary>
        /// Lazy, so the Company2Rec repository is resolved only on the first IsCompUsedInRec call
        /// that has a company id.
        /// </summary>
        private readonly Lazy<IRepository<Company2Rec, int>> _comp2RecRepo;
        private IRepository<Company2Rec, int> Comp2RecRepo => _comp2RecRepo.Value;

        public Account2RecRepository(Lazy<IRepository<Company2Rec, int>> comp2RecRepository)
        {
            _comp2RecRepo = comp2RecRepository;
        }

        public bool IsCompUsedInRec(Account2Rec acc2rec)
        {
            // A null acc2rec or an owner-less account yields no id, and the method then returns
            // false.
            var compId = acc2rec?.Master.AccOwner?.Id;
            if (compId.HasValue)
            {
                // Tests whether a Company2Rec exists for the owner company, selecting only Id,
                // with the answer cached in ValidationRegion; for example, owner id 7 with an
                // RC2COM row for company 7 returns true.
                return Comp2RecRepo.Queryable
                    .Where(cmp => cmp.Master.Id == compId.Value)
                    .Select(x => x.Id)
                    .NCacheable()
                    .NCacheRegion(VALIDATION_REGION)
                    .Any();
            }

            return false;
        }

        protected override Account2Rec SaveOrUpdateImpl(Account2Rec entity)
        {
            try
            {
                return base.SaveOrUpdateImpl(entity);
            }
            finally
            {
                // The finally block clears ValidationRegion even when the save throws, so later
                // validations do not reuse cached IsCompUsedInRec answers.
                IocContainer.Get<ISessionHelper>().Clear2LCache(VALIDATION_REGION);
            }
        }

        /// <summary>
        /// Returns true without changing the model or the entity, as Activate does.
        /// </summary>
        public bool Deactivate(Account2RecDeactivationModel model, Account2Rec entity)
        {
            return true;
        }

        public bool Activate(Account2RecDeactivationModel model, Account2Rec entity)
        {
            return true;
        }

        protected override void DoDelete(Account2Rec entity)
        {
            // Both deletes share one transaction; watermark rows referencing the account through
            // Acc go first, by an NHibernate bulk delete that runs in the database without loading
            // them.
            Ses.DoInTransaction(_ =>
            {
                Ses.Query<Data.BalanceWatermarkBnkR>().Where(x=>x.Acc.Id == entity.Id).Delete();
                base.DoDelete(entity);
            });
        }
    }
}
