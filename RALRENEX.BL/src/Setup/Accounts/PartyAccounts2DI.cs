/*
 * Extends several account and counterparty entities with a Notes field and an on/off Active flag.
 * ActivableExtender2DI holds the flag and the two checks that decide whether activation or
 * deactivation may go ahead. Each concrete extender adds only Notes and names its master type and
 * id type. Mapping classes set each extender's table name through MappingConvention, and each
 * activable extender gets a deactivation model typed on the extender and its id. The counterparty
 * extender sits in a second namespace but reuses the same base.
 */
using BRADEREX.GeneralSetup.BL;
using System.Collections.Generic;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.Tools;
using MiroLin.BL.Attributes;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.Localization;
using RALRENEX.BL.Modularity;

namespace RALRENEX.BL.Setup.Accounts
{
    /// <summary>A DI extender that is activated and deactivated with its own flag (the deactivation cards), as Cash's account extenders are.</summary>
    public abstract class ActivableExtender2DI<TMaster, TId> : EntityExtender<TMaster, TId>, IEntityActivable
        where TMaster : Entity<TId> where TId : System.IEquatable<TId>
    {
        /// <summary>
        /// New extenders start active, so a record is in the active state until it is deactivated.
        /// CloseDate stays null until something sets it.
        /// </summary>
        protected ActivableExtender2DI()
        {
            Active = true;
        }

        public virtual bool Active { get; set; }

        public virtual System.DateTime? CloseDate { get; set; }

        /// <summary>
        /// Deactivation is allowed only while Active is true. The message list always holds the
        /// already-deactivated text, so it gives the refusal reason when the result is false and is
        /// not a reason when the result is true.
        /// </summary>
        public virtual bool CanDeactivate(out IList<string> reasonMessages)
        {
            reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyDeactivated };
            return Active;
        }

        /// <summary>
        /// This is the mirror of CanDeactivate: activation is allowed only while Active is false,
        /// with the already-activated text as the refusal reason.
        /// </summary>
        public virtual bool CanActivate(out IList<string> reasonMessages)
        {
            reasonMessages = new List<string> { MiroLin.BL.SR.AlreadyActivated };
            return !Active;
        }
    }

    /// <summary>DI extension of a counterparty account (the DI area's read-only account screens).</summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("CounterPartyAccount2DI", typeof(SR))]
    [ClassId("5B2E7A14-3C9D-4E61-A0F8-2D4B6C8E1F07")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class AccountCP2DI : ActivableExtender2DI<CounterPartyAccount, long>
    {
        /// <summary>Free text about the account.</summary>
        public virtual string Notes { get; set; }
    }

    /// <summary>DI extension of a bank branch account.</summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("BankBranchAccount2DI", typeof(SR))]
    [ClassId("7D4A9C36-5E1B-4F83-B2A0-4F6D8E0A3B29")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class AccountBB2DI : ActivableExtender2DI<BankBranchAccount, long>
    {
        /// <summary>Free text about the account.</summary>
        public virtual string Notes { get; set; }
    }

    /// <summary>DI extension of a bank account.</summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("BankAccount2DI", typeof(SR))]
    [ClassId("9F6CBE58-7A3D-4AA5-94C2-6B8FA02C5D4B")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class AccountB2DI : ActivableExtender2DI<BankAccount, long>
    {
        /// <summary>Free text about the account.</summary>
        public virtual string Notes { get; set; }
    }

    /// <summary>
    /// The three account extenders are stored in separate tables, one per master account type, each
    /// named through MappingConvention.
    /// </summary>
    public class AccountCP2DINhibMap : EntityExtenderNhibMap<AccountCP2DI, CounterPartyAccount, long>
    {
        public AccountCP2DINhibMap() { MappingConvention.TableName<AccountCP2DI>(this, "DI2ACC_CP"); }
    }

    public class AccountBB2DINhibMap : EntityExtenderNhibMap<AccountBB2DI, BankBranchAccount, long>
    {
        public AccountBB2DINhibMap() { MappingConvention.TableName<AccountBB2DI>(this, "DI2ACC_BB"); }
    }

    public class AccountB2DINhibMap : EntityExtenderNhibMap<AccountB2DI, BankAccount, long>
    {
        public AccountB2DINhibMap() { MappingConvention.TableName<AccountB2DI>(this, "DI2ACC_B"); }
    }

    /// <summary>
    /// Each deactivation model only binds the base model to one extender type and its id type.
    /// Account2DI's model is declared here with the others, although the class itself is defined in
    /// another file.
    /// </summary>
    public class Account2DIDeactivationModel : BaseDeativationModel<Account2DI, long> { }
    public class AccountCP2DIDeactivationModel : BaseDeativationModel<AccountCP2DI, long> { }
    public class AccountBB2DIDeactivationModel : BaseDeativationModel<AccountBB2DI, long> { }
    public class AccountB2DIDeactivationModel : BaseDeativationModel<AccountB2DI, long> { }
}

namespace RALRENEX.BL.Setup.Parties
{
    using MiroLin.BL.EntityUsage;
    using MiroLin.Tools;

    /// <summary>DI extension of a counterparty.</summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("CounterParty2DI", typeof(SR))]
    [ClassId("B18E0D7A-9C5F-4CC7-86E4-8DA1C24E7F6D")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class CounterParty2DI : RALRENEX.BL.Setup.Accounts.ActivableExtender2DI<CounterParty, int>
    {
        /// <summary>Free text about the counterparty.</summary>
        public virtual string Notes { get; set; }
    }

    /// <summary>
    /// Counterparties are keyed by int, so this map and the deactivation model below use int, where
    /// the account extenders use long.
    /// </summary>
    public class CounterParty2DINhibMap : EntityExtenderNhibMap<CounterParty2DI, CounterParty, int>
    {
        public CounterParty2DINhibMap() { MappingConvention.TableName<CounterParty2DI>(this, "DI2CP"); }
    }

    public class CounterParty2DIDeactivationModel : BaseDeativationModel<CounterParty2DI, int> { }
}
