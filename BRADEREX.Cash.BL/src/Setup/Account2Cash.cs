using System;
using System.Collections.Generic;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.Intercompany;
using NHibernate.Validator.Engine;
using Newtonsoft.Json;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL.DatabaseLock;
using MiroLin.Tech.BL.ExportImport;
using MiroLin.Tech.BL.Security;
using MiroLin.Tools;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Account to Cash
    /// Account entity extension class
    /// </summary>
    [MiroLin.BL.Localization.DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [MiroLin.BL.Localization.DisplayEntityName("Account2Cash", typeof(SR))]
    [ClassId("803F4EB4-411B-46D2-B82D-1731A6B7CBB6")]    
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryCash), EntityUsage.AllPossible, false, 11)]
    public class Account2Cash : EntityExtender<AccountBaseCompany, long>, ISelectByEntity, IEntityActivable
    {
        /// <summary>
        /// Notes
        /// Free text field where user can give additional comments about account/company
        /// </summary>
        public virtual string Notes { get; set; }

        /// <summary>
        /// Account lock status
        /// </summary>
        public virtual AccLockState LockState
        {
            get
            {
                // Lock state is read from the lock manager each time, not from a stored field, so
                // two reads can differ.
                bool isLocked = RedisLockManager.IsEntityLocked(this);
                return isLocked ? AccLockState.Locked : AccLockState.Unlocked;
            }
            set
            {
                // Any value other than Locked unlocks the account.
                if (value != AccLockState.Locked)
                {
                    RedisLockManager.UnlockEntityGlobally(this);
                }
                else if (!RedisLockManager.IsEntityLocked(this))
                {
                    bool accountLocked = RedisLockManager.LockEntityGlobally(this);
                }
            }
        }

        /// <summary>
        /// Get Account
        /// Unproxy method for property Master
        /// </summary>
        /// <returns></returns>
        public virtual Account GetAccount()
        {
            // Returns null when the master is not an Account.
            return Master.GetUnproxied() as Account;
        }

        /// <summary>
        /// Get Interco Account
        /// Unproxy method for property Master
        /// </summary>
        /// <returns></returns>
        public virtual IntercoAccount GetIntercoAccount()
        {
            return Master.GetUnproxied() as IntercoAccount;
        }

        /// <summary>
        /// True only when the unproxied master is an IntercoAccount.
        /// </summary>
        public virtual bool IsIntercoAccount()
        {
            return GetIntercoAccount() != null;
        }

        /// <summary>
        /// Get Name
        /// Returns Name of company
        /// </summary>
        [JsonIgnore]
        public virtual string Name
        {
            // Backed by MasterCode and not mapped to a column.
            get { return MasterCode; }
        }

        /// <summary>
        /// Close date
        /// Account close Date
        /// </summary>
        public virtual DateTime? CloseDate { get; set; }


        #region IEntityActivable

        /// <summary>
        /// Determines whether this entity could be deactivated
        /// </summary>
        /// <param name="reasonMessages">output reason messages describing decision</param>
        /// <returns>is deactivation possible</returns>
        public virtual bool CanDeactivate(out IList<string> reasonMessages)
        {
            // The message is always filled in, but the caller only needs it when the result is
            // false, which happens when the account is already inactive.
            reasonMessages = new List<string>() { MiroLin.BL.SR.AlreadyDeactivated };
            return Active;
        }

        /// <summary>
        /// Determines whether this account could be activated
        /// </summary>
        /// <param name="reasonMessages">output reason messages describing decision</param>
        /// <returns>is activation possible</returns>
        public virtual bool CanActivate(out IList<string> reasonMessages)
        {
            // The same rule as CanDeactivate in reverse: activation is refused for an account that
            // is already active.
            reasonMessages = new List<string>() { MiroLin.BL.SR.AlreadyActivated };
            return !Active;
        }

        /// <summary>
        /// Flag that determines is company in/active
        /// </summary>
        public virtual bool Active { get; set; } = true;

        #endregion
    }
}
