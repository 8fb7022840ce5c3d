/*
 * Defines the identification rule that ties a Btc2FlowCorrespondence to a condition on an account,
 * a bank branch, a bank and/or a country. The same file supplies its JSON import/export setup,
 * CRUD rights, NHibernate mapping, validator and repository. The validator calls the repository's
 * CheckExisting, so two rules with the same condition cannot both be saved. Saving or deleting a
 * rule through the repository clears the flow code and commission rule dictionaries, so lookups
 * built from these rules are rebuilt after any change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Data.CorrespondenceTable;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;
using NHibernate.Envers.Configuration.Attributes;
using NHibernate.Mapping.ByCode;
using NHibernate.Validator.Cfg.Loquacious;
using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.BL.Serialization;
using MiroLin.BL.Validation;
using MiroLin.Tech.BL;
using MiroLin.Tech.BL.ExportImport.Excel;
using MiroLin.Tech.BL.ExportImport.JSON;
using MiroLin.Tech.BL.Security;
using MiroLin.Tech.BL.Security.Rights;
using MiroLin.Tools;
using Btc2FlowCorrespondenceBmt = BRADEREX.Cash.BL.SR;

namespace BRADEREX.Cash.BL.Data.CorrespondenceTable
{
    [DisplayResource(typeof(BRADEREX.GeneralSetup.BL.SR), typeof(Cash.BL.SR))]
    [DisplayEntityName("Btc2FlowCorrespondenceBmt", typeof(BRADEREX.Cash.BL.SR))]
    [ClassId("FC48C4CE-F7B0-42F5-B977-A0C2725DDE74")]
    [EntityCategory(typeof(BRADEREX.Cash.BL.Modularity.SetupRecCategoryCash), EntityUsage.AllPossible, false, 11)]
    public class Btc2FlowCorrespondenceIdentificRule : Entity<long>,
        GeneralSetup.BL.BMT.IBMTWithCountry<Cash.BL.Setup.Account2Cash>
    {
        #region Properties

        //Select either account or branch or bank
        public virtual Account2Cash Account { get; set; }
        public virtual BankBranch BankBranch { get; set; }
        public virtual Bank Bank { get; set; }
        /// <summary>
        /// Shown to users under the "BranchCountry" resource label, although the property is named
        /// Country.
        /// </summary>
        [Display(Name = "BranchCountry", ResourceType = typeof(BRADEREX.Cash.BL.SR))]
        public virtual Country Country { get; set; }

        /// <summary>
        /// The correspondence this rule selects; the validator requires it to be set.
        /// </summary>
        public virtual Btc2FlowCorrespondence Correspondence { get; set; }

        #endregion Properties
    }

    public class Btc2FlowCorrespondenceIdentificRuleJSONImportExportProcessor : JSONImportExportProcessor<Btc2FlowCorrespondenceIdentificRule, long>
    {
        /// <summary>
        /// Replaces each reference on the imported rule with the entity found through the import
        /// context by its key, so the rule points at existing records rather than the bare copies
        /// read from JSON.
        /// </summary>
        protected override void ResolveOrCreateReferencedEntitiesForImport(EntityWithExtenders<Btc2FlowCorrespondenceIdentificRule, long> entityWithExtenders, JsonImportDetailsModelItem importConfigItem, JSONStorage storage, JsonImportDetailsModel importModel, ImportContext importContext)
        {
            // A missing context is a caller error, but a missing entity below is tolerated and
            // simply skipped.
            if (importContext == null)
            {
                throw new ArgumentNullException(nameof(importContext));
            }

            var entity = entityWithExtenders?.Entity;
            if (entity == null)
            {
                return;
            }
            // The account is matched by its master's code against the MasterCode key, while the
            // bank, branch and correspondence are matched by Code and the country by Id.
            entity.Account = importContext.ResolveEntity(entity.Account, c => c.Master.Code, c => c.MasterCode);
            entity.Bank = importContext.ResolveEntity(entity.Bank, c => c.Code, true);
            entity.BankBranch = importContext.ResolveEntity(entity.BankBranch, c => c.Code, true);
            entity.Correspondence = importContext.ResolveEntity(entity.Correspondence, c => c.Code, true);
            entity.Country = importContext.ResolveEntity(entity.Country, c => c.Id, true);
        }
    }

    public class Btc2FlowCorrespondenceIdentificRuleJSONExportImportConfiguration : JSONExportImportConfiguration<Btc2FlowCorrespondenceIdentificRule>
    {
        public override void Init()
        {
            SetExportAvailability(JSONExportImportAvailability.Available);
            SetImportAvailability(JSONExportImportAvailability.Available);
        }
    }

    #region rights

    [ClassId("2A4DC3D8-06F7-45CC-B773-5DD434F5DB74")]
    public class Btc2FlowCorrespondenceIdentificRuleRights : CrudRights<Btc2FlowCorrespondenceIdentificRule>
    {
        public override string NodeName
        {
            get
            {
                // Btc2FlowCorrespondenceBmt is the alias for Cash.BL.SR declared in the usings, so
                // this returns that resource's Btc2FlowCorrespondenceBmt string as the rights node
                // name.
                return Btc2FlowCorrespondenceBmt.Btc2FlowCorrespondenceBmt;
            }
        }
    }

    public class Btc2FlowCorrespondenceIdentificRuleRightDef : RepositoryFunctionalRightDef<Btc2FlowCorrespondenceIdentificRule, long, Btc2FlowCorrespondenceIdentificRuleRepository, Btc2FlowCorrespondenceIdentificRuleRights>
    {
    }

    #endregion rights

    #region mapping

    public class Btc2FlowCorrespondenceIdentificRuleNhibMap : NHibernate.Mapping.ByCode.Conformist.ClassMapping<Btc2FlowCorrespondenceIdentificRule>
    {
        public Btc2FlowCorrespondenceIdentificRuleNhibMap()
        {
            // Stores rules in table B2FC_IR, with a read-write second-level cache.
            MappingConvention.TableName(this, "B2FC_IR");
            Cache(c => c.Usage(CacheUsage.ReadWrite));
        }
    }

    #endregion mapping

    #region validation

    public class Btc2FlowCorrespondenceIdentificRuleValidator : ValidationDefEx<Btc2FlowCorrespondenceIdentificRule>
    {
        public Btc2FlowCorrespondenceIdentificRuleValidator()
        {
            Define(t => t.Correspondence).NotNullable();
            // The duplicate check goes to the database through the repository, so it is registered
            // as a business-logic-only instance rule rather than as a plain field constraint.
            ValidateInstance.ByForBusinessLogicOnly((bmt, validationContext) =>
            {
                var isValid = true;

                var repo = IocContainer.Get<IBtc2FlowCorrespondenceIdentificRuleRepository>();
                // CheckExisting leaves the rule itself out of the search, so saving an unchanged
                // existing rule does not report itself as a duplicate.
                if (repo.CheckExisting(bmt))
                {
                    isValid = false;
                    validationContext.AddInvalid( SR.Val_CorrespondenceWithConditionExists);
                }

                return isValid;
            });
        }
    }

    #endregion validation

    public class Btc2FlowCorrespondenceIdentificRuleRepository : RepositoryExtended<Btc2FlowCorrespondenceIdentificRule, long>,
        IBtc2FlowCorrespondenceIdentificRuleRepository
    {
        /// <summary>
        /// Check for existence of a rule with other 
        /// </summary>
        /// <param name="rule"></param>
        /// <returns></returns>
        public bool CheckExisting(Btc2FlowCorrespondenceIdentificRule rule)
        {
            if (rule == null)
            {
                throw new ArgumentNullException(nameof(rule));
            }

            var account = rule.Account;
            var bankBranch = rule.BankBranch;
            var bank = rule.Bank;
            var country = rule.Country;

            // Leaving out the rule's own id lets an existing rule be re-saved without clashing
            // with itself.
            var ignoreId = rule.Id;
            var nullCheck = account == null && bankBranch == null && bank == null && country == null;

            Btc2FlowCorrespondenceIdentificRule entity;
            if (account != null)
            {
                // An account rule clashes with any other rule for the same account, whatever
                // branch, bank or country that rule carries.
                entity = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Account.Id == account.Id);
            }
            else if (bankBranch != null)
            {
                // A branch rule only clashes with rules that have no account, and the bank and
                // country of either rule play no part.
                entity = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Account == null &&
                                                      t.BankBranch.Id == bankBranch.Id);
            }
            else if (bank != null && country != null)
            {
                // Example: Bank B with Country C clashes only with another rule that has no
                // account, no branch, Bank B and Country C. A rule with Bank B and no country does
                // not clash.
                entity = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Account == null && t.BankBranch == null &&
                                                       t.Bank.Id == bank.Id && t.Country.Id == country.Id);
            }
            else if (bank != null)
            {
                entity = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Account == null && t.BankBranch == null &&
                                                       t.Bank.Id == bank.Id && t.Country == null);
            }
            else if (country != null)
            {
                entity = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Account == null && t.BankBranch == null &&
                                                       t.Bank == null && t.Country.Id == country.Id);
            }
            else if (nullCheck)
            {
                // With nothing set, the rule clashes with any other rule whose four condition
                // fields are all null.
                entity = Queryable.FirstOrDefault(t => t.Id != ignoreId && t.Account == null && t.BankBranch == null &&
                                                       t.Bank == null && t.Country == null);
            }
            else
            {
                throw new BLException("Invalid condition specified");
            }

            return entity != null;
        }

        /// <summary>
        /// Get currency rule
        /// </summary>
        /// <param name="acc">Account2Cash</param>
        /// <param name="isForManualRcn">Whether rule is to be available for matching with ManualRcn</param>
        /// <returns></returns>
        public Btc2FlowCorrespondenceIdentificRule GetCorrespondenceRule(Account2Cash acc, bool? isForManualRcn)
        {
            if (acc == null)
            {
                throw new ArgumentNullException(nameof(acc));
            }
            return BestMatchTriangleRepositoryHelper<Account2Cash>.GetByAccountBMTWithCountry<Btc2FlowCorrespondenceIdentificRule>(Queryable, acc.Master);
        }

        protected override Btc2FlowCorrespondenceIdentificRule SaveOrUpdateImpl(Btc2FlowCorrespondenceIdentificRule entity)
        {
            // The finally block clears both dictionaries even when the save throws, so they never
            // keep data built from rules from before the attempt.
            try
            {
                return base.SaveOrUpdateImpl(entity);
            }
            finally
            {
                IocContainer.Get<Setup.IFlowCodeRepository>().ClearBTC2FlowDictionary();
                IocContainer.Get<Setup.ICommissionRuleRepository>().ClearCommissionRuleDictionary();
            }
        }

        protected override void DoDelete(Btc2FlowCorrespondenceIdentificRule entity)
        {
            try
            {
                // The dictionaries are cleared here for the same reason as in SaveOrUpdateImpl,
                // even if the delete fails.
                base.DoDelete(entity);
            }
            finally
            {
                IocContainer.Get<Setup.IFlowCodeRepository>().ClearBTC2FlowDictionary();
                IocContainer.Get<Setup.ICommissionRuleRepository>().ClearCommissionRuleDictionary();
            }
        }
    }
}
