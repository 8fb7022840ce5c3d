using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.BL.Attributes;
using MiroLin.Tools;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using RALRENEX.BL.Modularity;

namespace RALRENEX.BL.Setup.Accounts
{
    /// <summary>
    /// DI extension of a company account: the accounts the transactions are booked on.
    /// </summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("Account2DI", typeof(SR))]
    [ClassId("6A0E5C1B-2F7D-4C55-9C3E-1D2A7B0E4F61")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class Account2DI : ActivableExtender2DI<AccountBaseCompany, long>
    {
        /// <summary>Free text about the account.</summary>
        public virtual string Notes { get; set; }

        /// <summary>The master as a bank account (unproxied); null when it is not one.</summary>
        public virtual Account GetAccount()
        {
            return Master.GetUnproxied() as Account;
        }
    }

    /// <summary>DI extension of the base account; it adds no fields of its own.</summary>
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("AccountBase2DI", typeof(SR))]
    [ClassId("0B7F2D43-95A1-4E0C-8D6B-3C1E9A2F5B72")]
    [LookupEntity(false)]
    [EntityCategory(typeof(SetupModuleSpecificCategoryDI))]
    public class AccountBase2DI : EntityExtender<AccountBase, long>
    {
    }

    public class Account2DINhibMap : EntityExtenderNhibMap<Account2DI, AccountBaseCompany, long>
    {
        public Account2DINhibMap()
        {
            MappingConvention.TableName<Account2DI>(this, "DI2ACC");
        }
    }

    public class AccountBase2DINhibMap : EntityExtenderNhibMap<AccountBase2DI, AccountBase, long>
    {
        public AccountBase2DINhibMap()
        {
            MappingConvention.TableName<AccountBase2DI>(this, "DI2ACC_ROOT");
        }
    }
}
