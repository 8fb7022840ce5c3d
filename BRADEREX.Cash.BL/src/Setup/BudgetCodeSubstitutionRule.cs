using System.ComponentModel.DataAnnotations;
using BRADEREX.Cash.BL;
using BRADEREX.Cash.BL.Modularity;
using BRADEREX.GeneralSetup.BL;
using BRADEREX.GeneralSetup.BL.BMT;

using MiroLin.BL;
using MiroLin.BL.EntityUsage;
using MiroLin.BL.Localization;
using MiroLin.Tools;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Class de règle de substitution d'un code de budget.
    /// </summary>
    [DisplayResource(typeof(SR))]
    [DisplayEntityName(nameof(BudgetCodeSubstitutionRule), typeof(SR))]
    [ClassId("48DD1254-0984-4579-9514-B7C7FF25FB72")]
    [EntityCategory(typeof(OtherSetupCategory), EntityUsage.AllPossible, false, 11)]
    public class BudgetCodeSubstitutionRule : EntityVersioned<int>, IBMTWithCompany<Account2Cash>
    {
        /// <summary>
        /// Gets or sets the flow subcategory.
        /// </summary>
        public virtual FlowSubcategory FlowSubcategory { get; set; }

        /// <summary>
        /// Gets or sets the flow code.
        /// </summary>
        public virtual FlowCode FlowCode { get; set; }

        /// <summary>
        /// Gets or sets the account.
        /// </summary>
        public virtual Account2Cash Account { get; set; }

        /// <summary>
        /// Gets or sets the bank.
        /// </summary>
        public virtual Bank Bank { get; set; }

        /// <summary>
        /// Gets or sets the bank branch.
        /// </summary>
        public virtual BankBranch BankBranch { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        public virtual Company Company { get; set; }

        /// <summary>
        /// Gets or sets the budget code.
        /// </summary>
        public virtual BudgetCode BudgetCode { get; set; }

        /// <summary>
        /// Gets or sets the path of the field to analyze.
        /// </summary>
        public virtual string CashFlowField { get; set; }

        /// <summary>
        /// Gets or sets the estimation operator.
        /// </summary>
        [Display(Name = "Scan", ResourceType = typeof(SR))]
        public virtual bool IsSubstring { get; set; }

        /// <summary>
        /// Gets or sets the value of the CF field searched for rule to apply.
        /// </summary>
        public virtual string CashFlowFieldValue { get; set; }

        /// <summary>
        /// Gets or sets the start position of the substring of specific expression in CashFlowFieldValue.
        /// </summary>
        public virtual int StartPosition { get; set; } = 1;
    }
}
