/*
 * Adds a Cash-module extender with no fields to the general setup AccountBase. Its attributes set
 * its display name, class id and setup category, and mark it as not a lookup entity.
 */
using MiroLin.BL;
using MiroLin.BL.EntityConfiguration.Attributes;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup.Accounts
{
    [DisplayResource(typeof(GeneralSetup.BL.SR), typeof(SR))]
    [DisplayEntityName("AccountBase2Cash", typeof(SR))]
    [ClassId("5291A181-6D9B-4B91-8EEF-AB809F00FCAD")]
    [LookupEntity(false)]
    [EntityCategory(typeof(Modularity.SetupModuleSpecificCategoryCash))]
    public class AccountBase2Cash : EntityExtender<GeneralSetup.BL.AccountBase, long>
    {
    }
}
