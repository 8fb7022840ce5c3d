using MiroLin.Tech.BL.Security;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Classe de description des droits.
    /// </summary>
    public class BudgetCodeSubstitutionRuleRightDef
        : RepositoryFunctionalRightDef<BudgetCodeSubstitutionRule, int, BudgetCodeSubstitutionRuleRepository, BudgetCodeSubstitutionRuleRights>
    {
    }
}
