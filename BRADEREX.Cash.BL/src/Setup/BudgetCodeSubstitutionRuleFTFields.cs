using MiroLin.Tech.BL.FullText;

namespace BRADEREX.Cash.BL.Setup
{
    /// <summary>
    /// Conteneur des FT fields pour BudgetCodeSubstitutionRule.
    /// </summary>
    public class BudgetCodeSubstitutionRuleFTFields : FullTextFieldsContainer<BudgetCodeSubstitutionRule>
    {
    }
}
