/*
 * Configures the edit card of a fee-on-fee identification rule. InitializeCustomDisplay runs the
 * base setup and then DefineProperties, which places every rule property in one of two groups. The
 * condition group holds fee, account, branch, bank, company and the validity dates, and the second
 * group holds only the resulting fee-on-fee. The account and branch lookups are tied to the bank,
 * branch and company fields of the same rule, so their choices narrow as those fields are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using BRADEREX.Cash.BL.Setup;
using BRADEREX.GeneralSetup.BL;
using MiroLin.BL;
using MiroLin.Web.ViewModelConfiguration;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement;
using MiroLin.Web.ViewModelConfiguration.ViewModelManagement.ConventionalAttributePropertyDescriptors;
using BRADEREX.Cash.BL;

namespace BRADEREX.Cash.Web.Models
{
    /// <summary>
    /// Конфигуратор FeeOnFeeIdentificationRule.
    /// </summary>
    public class FeeOnFeeIdentificationRuleViewModelConfigurator : ViewModelConfigurator<FeeOnFeeIdentificationRule, int>
    {
        /// <summary>
        /// Определяет представления для показа.
        /// </summary>
        protected override void InitializeCustomDisplay()
        {
            base.InitializeCustomDisplay();
            DefineProperties();
        }

        private void DefineProperties()
        {
            // The caption is passed as a lambda, so SR.ConditionTab is read whenever the caption
            // is evaluated rather than fixed here.
            MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup condition = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(() => SR.ConditionTab, true, null, true, true, true);

            this.DefineOrdered<GeneralFee>(e => e.Entity.Fee)
                .SetGroup(condition)
                .SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.GeneralFee>(e => e.Code);
            // Each tuple links a field of the rule to the account property it is filtered against,
            // plus the matching code path. For example, picking branch 7 limits accounts to those
            // whose Master.Branch.Id is 7. A chosen bank narrows by Master.Branch.Bank.Id, and a
            // chosen company by Master.AccOwner.Id.
            this.DefineOrdered<Account2Cash>(e => e.Entity.Account)
                .SetGroup(condition)
                .SetLookupDisplayProperty(new PropertyPathInfo((Expression<Func<Account2Cash, string>>)(e => e.Master.Code)))
                .SetPropertyFilteredBy(new List<Tuple<PropertyPathInfo, PropertyPathInfo, PropertyPathInfo>>
                    {
                        Tuple.Create(
                            PropertyPathInfo.Create<FeeOnFeeIdentificationRule, int>(e => e.BankBranch.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Code)
                            ),
                        Tuple.Create(
                            PropertyPathInfo.Create<FeeOnFeeIdentificationRule, int>(e => e.Bank.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Bank.Id),
                            PropertyPathInfo.Create<Account2Cash, long, Account, long>(e => e.Master, d => d.Branch.Bank.Code)
                            ),
                        Tuple.Create(
                            PropertyPathInfo.Create<FeeOnFeeIdentificationRule, int>(e => e.Company.Id),
                            PropertyPathInfo.Create<Account2Cash, int>(e => e.Master.AccOwner.Id),
                            PropertyPathInfo.Create<Account2Cash, string>(e => e.Master.AccOwner.Code)
                            ),
                    });
               // The branch list is filtered the same way by a single pair: the rule's Bank.Id
               // against BankBranch.Bank.Id, with Bank.Code as the code path.
               this.DefineOrdered<BankBranch>(e => e.Entity.BankBranch)
                .SetGroup(condition)
                .SetPropertyFilteredBy(PropertyPathInfo.Create<FeeOnFeeIdentificationRule, int>(e => e.Bank.Id), PropertyPathInfo.Create<BankBranch, int>(e => e.Bank.Id), PropertyPathInfo.Create<BankBranch, string>(e => e.Bank.Code));
            // Bank and company have no filter of their own; they are the fields that the account
            // and branch lookups above depend on.
            this.DefineOrdered<Bank>(e => e.Entity.Bank)
                .SetGroup(condition);
            this.DefineOrdered<Company>(e => e.Entity.Company)
                .SetGroup(condition);
            this.DefineOrdered<DateTime?>(e => e.Entity.StartDate)
                .SetGroup(condition);
            this.DefineOrdered<DateTime?>(e => e.Entity.EndDate)
                .SetGroup(condition);

            // A second group separates the result from the conditions; it is built the same way,
            // with a caption read through a lambda.
            MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup feeOnFeeIdentificationRule = new MiroLin.Web.ViewModelConfiguration.CardGenerationManagement.PropertyGroup(() => BRADEREX.Cash.BL.SR.FeeOnFeeIdentificationRule, true, null, true, true, true);

            // FeeOnFee is a GeneralFee like Fee and is shown by its code too, but it belongs to
            // the result group.
            this.DefineOrdered<GeneralFee>(e => e.Entity.FeeOnFee)
                .SetGroup(feeOnFeeIdentificationRule)
                .SetLookupDisplayProperty<BRADEREX.Cash.BL.Setup.GeneralFee>(e => e.Code);
        }
    }
}
