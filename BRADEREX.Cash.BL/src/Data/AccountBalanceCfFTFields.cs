/*
 * Declares the cash-flow account balance entity, which adds nothing to AccountBalanceBaseCash over
 * Account2Cash and differs from the bank balance only in its attributes, such as category order 20
 * instead of 21, together with an empty full-text field container for it.
 */
using System.Linq.Expressions;
using NHibernate.Mapping.ByCode;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tech.BL.FullText;
using MiroLin.Tools;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Cash.BL.Data
{
	[DisplayResource(typeof(MiroLin.Tech.BL.SR), typeof(SR))]
	[DisplayEntityName("AccountBalanceCf", typeof(SR))]
	[ClassId("6B7053FF-5845-4D11-89F6-07697CF2CA6F")]
    [EntityCategory(typeof(SetupModuleSpecificCategoryCash), EntityUsage.AllPossible, false, 20)]
    public class AccountBalanceCf : AccountBalanceBaseCash<Account2Cash> { }

    public class AccountBalanceCfFTFields : MiroLin.Tech.BL.FullText.FullTextFieldsContainer<AccountBalanceCf>
    {
    }
}
