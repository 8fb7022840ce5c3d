/*
 * Declares the cash module's versions of nine shared category bases, covering main data,
 * management, import/export, setup, reports, portlets and balances. Each subclass overrides only
 * ModuleCode, so every other category behaviour comes from its base class.
 */
using MiroLin.BL.EntityUsage;
using MiroLin.Tech.BL;

namespace BRADEREX.Cash.BL.Modularity
{
    public class MainDataCategoryCash : MainDataCategoryBase
    {
        /// <summary>
        /// Every class in this file and BaseCashCategory returns this same literal, so a change
        /// here must be repeated in each of them.
        /// </summary>
        public override string ModuleCode => "cashm";
    }

    public class ManagementCategoryCash : ManagementCategoryBase
    {
        public override string ModuleCode => "cashm";
    }

    public class ImpExpCategoryCash : ImpExpCategoryBase
    {
        public override string ModuleCode => "cashm";
    }

    public class SetupModuleSpecificCategoryCash : SetupModuleSpecificCategoryBase
    {
        public override string ModuleCode => "cashm";
    }

    public class ReportCategoryCash : ReportCategoryBase
    {
        public override string ModuleCode => "cashm";
    }

    public class PortletCategoryCash : PortletCategoryBase
    {
        public override string ModuleCode => "cashm";
    }

    public class BalanceCategoryCash : BalanceCategoryBase
    {
        public override string ModuleCode => "cashm";
    }

    public class SetupAnalysisCategoryCash : SetupAnalysisBase
    {
        public override string ModuleCode => "cashm";
    }

    public class SetupRecCategoryCash : SetupRecCategoryBase
    {
        public override string ModuleCode => "cashm";
    }
}
