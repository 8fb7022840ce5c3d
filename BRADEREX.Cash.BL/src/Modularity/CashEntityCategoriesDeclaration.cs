/*
 * Defines the cash module's own entity categories. An abstract base fixes the module code, and
 * four concrete categories each add a code, a constant GUID and a localized caption. Three of them
 * are nested under the shared setup category.
 */
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL;
using System;
using System.Linq.Expressions;

namespace BRADEREX.Cash.BL.Modularity
{
    /// <summary>
    /// Subclasses inherit ModuleCode from here and override only their category-specific members.
    /// </summary>
    public abstract class BaseCashCategory : BaseEntityCategory
    {
        public override string ModuleCode => "cashm";
    }

    public class InHouseBankingCategoryCash : BaseCashCategory
    {
        public override string CategoryCode => "inhousebanking";
        /// <summary>
        /// The GUID is initialized from a literal, so it is identical in every instance and every
        /// run.
        /// </summary>
        public override Guid CategoryUID { get; } = new Guid("45A8500D-53F8-4A80-ABFB-C9CB179FEA1F");
        /// <summary>
        /// The caption is returned as an expression tree over the resource property, not as a plain
        /// string.
        /// </summary>
        public override Expression<Func<string>> LocalizationExpr() => () => MiroLin.Tech.BL.SR.InhouseBanking;
    }

    public class BankConditionCategory : BaseCashCategory
    {
        public override string CategoryCode => "bankcondition";
        public override Guid CategoryUID { get; } = new Guid("AFFB048E-DCF2-47BC-A2F3-D8BAD7D36673");
        /// <summary>
        /// This places the category under the shared setup category; InHouseBankingCategoryCash
        /// does not override ParentCategory and keeps the base class's value.
        /// </summary>
        public override IEntityCategory ParentCategory => SetupCategoryBase.Inst;
        public override Expression<Func<string>> LocalizationExpr() => () => MiroLin.Tech.BL.SR.MenuCategory_SetupBankCondition;
    }

    public class CPWSetupCategory : BaseCashCategory
    {
        public override string CategoryCode => "setupcpw";
        public override Guid CategoryUID { get; } = new Guid("A27F8D8D-2A92-4932-8BA4-435D23E18E69");
        public override IEntityCategory ParentCategory => SetupCategoryBase.Inst;
        public override Expression<Func<string>> LocalizationExpr() => () => MiroLin.Tech.BL.SR.MenuCategory_SetupCPW;
    }

    public class OtherSetupCategory : BaseCashCategory
    {
        public override string CategoryCode => "othersetup";
        public override Guid CategoryUID { get; } = new Guid("4BC8F5F5-D019-4B64-B935-1EB3A4402950");
        public override IEntityCategory ParentCategory => SetupCategoryBase.Inst;
        public override Expression<Func<string>> LocalizationExpr() => () => MiroLin.Tech.BL.SR.MenuCategory_OtherSetup;
    }
}
