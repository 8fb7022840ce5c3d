/*
 * Configures the edit form for Btc2GlCorrespondenceIdentificRule. The account, bank branch, bank
 * and country fields go in a condition group, and the correspondence goes in a second group. The
 * form also links lookups to each other: the account lookup is filtered by the branch, bank and
 * country chosen on the same rule, and the branch lookup by bank and country. Each link is a
 * triple of paths: the rule's own selected id, the matching id path on the looked-up entity, and a
 * description path on that entity.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using MiroLin.BL;
using BRADEREX.Reconciliation.BL.Data.CorrespondenceTable;
using BRADEREX.Reconciliation.BL.Setup;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.CardGenerationManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.GeneralSetup.BL;

namespace BRADEREX.Reconciliation.Web.Models
{
    public class Btc2GlCorrespondenceidentificRuleVmConfigurator :
        VMConfigurator<Btc2GlCorrespondenceIdentificRule, long>
    {
        /// <summary>
        /// The base display setup runs first, and the definitions below are added after it.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();

            // Group titles are passed as delegates rather than strings, so the resource text is
            // read only when a delegate is called.
            var tab = new PropertyGroup(() => SR.ConditionTab);
            // This title comes from the fully qualified BL resource class, not from the SR brought
            // in by the using directives.
            var integTab = new PropertyGroup(() => BRADEREX.Reconciliation.BL.SR.Btc2GlCorrespondence);

            // The account lookup shows the account's master code. The variable is kept so that the
            // dependency list can be attached to it below.
            var accountProperty = DefineOrdered(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, Account2Rec>>)(e => e.Account)
                )
                .SetGroup(tab)
                .SetLookupDisplayProperty<Account2Rec>(p => p.Master.Code);

            //Specify ancestors/dependants
            var dependancies = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();
            // Pairs the rule's selected branch id with the account's Branch.Id, using
            // Branch.Description as the third path. For example, a rule whose branch id is 7 is
            // matched against accounts whose Branch.Id is 7.
            dependancies.Add(
                // Base property
                Tuple.Create(
                    PropertyPathInfo.Create((Btc2GlCorrespondenceIdentificRule u) => u.BankBranch.Id)
                    // First ancestor
                    , PropertyPathInfo.Create((Account u) => u.Branch.Id)
                    // First ancestor's identifier
                    , PropertyPathInfo.Create((Account u) => u.Branch.Description)
                    )
                );
            // The bank is reached two hops away through the account's branch, not directly on the
            // account.
            dependancies.Add(
                Tuple.Create(
                    PropertyPathInfo.Create((Btc2GlCorrespondenceIdentificRule u) => u.Bank.Id)
                    // First ancestor
                    , PropertyPathInfo.Create((Account u) => u.Branch.Bank.Id)
                    // First ancestor's identifier
                    , PropertyPathInfo.Create((Account u) => u.Branch.Bank.Description)
                    )
                );
            // The country also comes through the account's branch, like the bank in the entry
            // above.
            dependancies.Add(
                Tuple.Create(
                    PropertyPathInfo.Create((Btc2GlCorrespondenceIdentificRule u) => u.Country.Id)
                    // First ancestor
                    , PropertyPathInfo.Create((Account u) => u.Branch.Country.Id)
                    // First ancestor's identifier
                    , PropertyPathInfo.Create((Account u) => u.Branch.Country.Description)
                    )
                );
            // All three pairings are attached in one call, so the account lookup carries branch,
            // bank and country constraints together.
            accountProperty.SetPropertyFilteredBy(dependancies);

            // Next case
            var bankBranchProperty = DefineOrdered(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, BankBranch>>)(e => e.BankBranch)
                )
                .SetGroup(tab);
            //Specify ancestors/dependants
            dependancies = new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>();
            // A fresh list was created above, so the list already handed to the account property
            // is not changed by these additions.
            dependancies.Add(
                // Base property
                Tuple.Create(
                    PropertyPathInfo.Create((Btc2GlCorrespondenceIdentificRule u) => u.Bank.Id)
                    // Ancestor
                    , PropertyPathInfo.Create((BankBranch u) => u.Bank.Id)
                    // Ancestor's identifier
                    , PropertyPathInfo.Create((BankBranch u) => u.Bank.Description)
                    )
                );
            dependancies.Add(
                Tuple.Create(
                    PropertyPathInfo.Create((Btc2GlCorrespondenceIdentificRule u) => u.Country.Id)
                    // Ancestor
                    , PropertyPathInfo.Create((BankBranch u) => u.Country.Id)
                    // Ancestor's identifier
                    , PropertyPathInfo.Create((BankBranch u) => u.Country.Description)
                    )
                );
            // The branch depends only on bank and country. The link runs from account to branch
            // and never the other way.
            bankBranchProperty.SetPropertyFilteredBy(dependancies);
            // Next case
            DefineOrdered(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, Bank>>)(e => e.Bank)
                )
                .SetGroup(tab);
            // Next case
            DefineOrdered(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, Country>>)(e => e.Country)
                )
                .SetGroup(tab);
            // The correspondence goes in the second group, and its lookup displays the
            // correspondence Code.
            DefineOrdered(
                (Expression<Func<Btc2GlCorrespondenceIdentificRule, Btc2GlCorrespondence>>)(e => e.Correspondence)
                )
                .SetGroup(integTab)
                .SetLookupDisplayProperty<Btc2GlCorrespondence>(p => p.Code);
        }
    }
}
