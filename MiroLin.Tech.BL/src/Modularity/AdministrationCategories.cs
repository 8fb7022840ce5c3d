using System;
using System.Linq.Expressions;
using MiroLin.BL.EntityUsage;

namespace MiroLin.Tech.BL.Modularity
{
    /// <summary>Menu category of the analysis setups of the core (portlet layouts and filters).</summary>
    public class SetupAnalysisCategoryAdm : AnalysisCategoryBase
    {
        public override string ModuleCode => "Core";
    }

    /// <summary>Menu category of users, roles and rights.</summary>
    public class UserCategory : BaseEntityCategory
    {
        public override string ModuleCode => "Core";
        public override string CategoryCode => "users";
        public override Guid CategoryUID { get; } = new Guid("796E5A34-1E24-4E54-8F0D-AAECC054C0DD");
        public override IEntityCategory ParentCategory => SetupCategoryBase.Inst;
        public override Expression<Func<string>> LocalizationExpr() => () => SR.Users;
    }

    /// <summary>Menu category of the application's configuration (settings, platform, search).</summary>
    public class ConfigurationCategory : BaseEntityCategory
    {
        public override string ModuleCode => "Core";
        public override string CategoryCode => "configuration";
        public override Guid CategoryUID { get; } = new Guid("1CEBA1D1-BE4E-4556-B7BB-FE666F0C6E20");
        public override IEntityCategory ParentCategory => SetupCategoryBase.Inst;
        public override Expression<Func<string>> LocalizationExpr() => () => SR.Configuration;
    }

    /// <summary>Menu category of the control of tasks (schedules).</summary>
    public class CoTCategory : BaseEntityCategory
    {
        public override string ModuleCode => "Core";
        public override string CategoryCode => "cot";
        public override Guid CategoryUID { get; } = new Guid("FE5F0BE3-3F38-492E-9F15-558056749FDD");
        public override IEntityCategory ParentCategory => SetupCategoryBase.Inst;
        public override Expression<Func<string>> LocalizationExpr() => () => SR.CoTCategory;
    }
}
